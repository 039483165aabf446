/*
 * A Xamarin.Forms page lets an approver view pending applications by type and, for some App.pname
 * values, by role type, loading them from a web service when online or from the local database
 * when offline. The constructors only set the title and back-button text and record how the page
 * was opened. OnAppearing fills the pickers, sets their first selection and loads the first list,
 * and subscribes each picker's change handler only after setting its index, so that setting the
 * first selection does not start a second load. The two picker handlers share Key and RoleType,
 * which together choose what the next load requests. While actIndicator2 is running, either
 * handler ignores new picker changes.
 */
using AiForms.Layouts;
// using HRMS.Abstraction_Interface;
using HRMS.AppResource;
using HRMS.CommonClass;
using HRMS.Controls;
// using HRMS.DAL.Services.ApplicationApproval;
using HRMS.ServiceClasses;
using static HRMS.ServiceClasses.ServiceClasses;
using HRMS.TableAttributes;
using HRMS.TableRepository;
using HRMS.View.MenuMaster;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace HRMS.View.Leave
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [XamlFilePath("View\\Leave\\ApplicationApproval.xaml")]
    public partial class ApplicationApproval : ContentPage
    {
        /// <summary>
        /// Both values are read from App once, when the page is constructed; RoleType is later
        /// overwritten by the role picker handler with a key from dicObjForFillRoleType.
        /// </summary>
        string _EmpCode = App.MyEmployeeId;
        string RoleType = App.Role_Id;
        List<LeaveApproval> lstCommanApproval;
        /// <summary>
        /// Maps an application key such as "LA" or "OD" to the text shown in PckrApplicationType;
        /// the handler reverses this lookup to turn the picked text back into Key.
        /// </summary>
        Dictionary<string, string> dicObjForFillData;
        /// <summary>
        /// Maps a role key to its display text ("HOD" to "HOD", "RPTTO" to "Reporting To"), so
        /// picker index 0 is HOD and index 1 is RPTTO.
        /// </summary>
        Dictionary<string, string> dicObjForFillRoleType;

        string isExists = "";

        TapGestureRecognizer tapGestureRecognizerForSelectAllImage = new TapGestureRecognizer();
        TapGestureRecognizer tapGestureRecognizerForSelectAllLabel = new TapGestureRecognizer();
        public bool fromNoti = false;
        string favoriteStatus = "";
        /// <summary>
        /// Holds the key of the application type currently shown, for example "LA" or "COFF"; both
        /// picker handlers pass it to the loader.
        /// </summary>
        string Key;

        LeaveLst objLeaveLst;
        List<LeaveLst> objLstLeaveLst;
        OnDutyLst objOnDutyLst;
        List<OnDutyLst> objLstOnDutyLst;
        COFFLst objCOFFLst;
        List<COFFLst> objLstCOFFLst;
        LCEGLst objLCEGLst;
        List<LCEGLst> objLstLCEGLst;
        MissPunchLst objMissPunchLst;
        List<MissPunchLst> objLstMissPunchLst;
        List<LeaveLst> tempobj;
        List<OnDutyLst> tempobj1;
        List<COFFLst> tempobj2;
        List<MissPunchLst> tempobj3;
        List<LCEGLst> tempobj4;

        /// <summary>
        /// True only when the page is built through the string overload; OnAppearing uses it to
        /// choose between the home flow and the notification flow.
        /// </summary>
        bool IsComesFromHome;

        Grid MainGrid;
        MyPicker PckrApplicationType;
        Label lblRoleType;
        MyPicker PckrRoleType;
        StackLayout stkForApproveReject;
        Grid grdButtons;
        Image imgSelectAll;
        Label lblSelectAll;
        Button btnApprove;
        Button btnReject;
        Frame stkForNoRecordFound;
        AbsoluteLayout AbsMain;
        ListView lstLeaveNotificationDetails;
        ListView lstLeaveNotificationDetailsNew;
        ListView lstMissPunchNotificationDetails;
        ListView lstCOFFNotificationDetails;
        ListView lstCOFFNotificationDetailsNew;
        ListView lstODNotificationDetails;
        ListView lstODNotificationDetailsNew;
        ListView lstLCEGNotificationDetails;
        ListView lstLCEGNotificationDetailsNew;
        ActivityIndicator actIndicator2;
        ActivityIndicator actIndicator1;

        /// <summary>
        /// Both branches of this check end with the same title assignment as the other
        /// constructors: TitleApplicationApproval for "elvaro", TitleApplicationApprovalNew
        /// otherwise.
        /// </summary>
        public ApplicationApproval()
        {   
            InitializeComponent();
           

            if (App.pname!= "elvaro")
            {
                Title = AppResources.TitleApplicationApprovalNew;
            }
            else
            {
                Title = AppResources.TitleApplicationApproval;
            }
            AddFavoriteImage();
            NavigationPage.SetBackButtonTitle(this, "");
            IsComesFromHome = false;
        }

        /// <summary>
        /// The string overload only marks the page as opened from home; with IsComesFromHome true,
        /// OnAppearing always loads the leave list first.
        /// </summary>
        public ApplicationApproval(String Flag = "")
        {
         
            InitializeComponent();
           
            if (App.pname == "elvaro")
            {
                Title = AppResources.TitleApplicationApproval;
            }
            else
            {
                Title = AppResources.TitleApplicationApprovalNew;
            }
            AddFavoriteImage();
            NavigationPage.SetBackButtonTitle(this, "");
            IsComesFromHome = true;
        }
        /// <summary>
        /// With Fromnotification true, fromNoti is set and IsComesFromHome keeps its default of
        /// false, so OnAppearing takes the notification branch and OnDisappearing can clear
        /// App.N_flag on iOS.
        /// </summary>
        public ApplicationApproval(bool Fromnotification = false)
        {
          
            InitializeComponent();
           
            if (App.pname == "elvaro")
            {
                Title = AppResources.TitleApplicationApproval;
            }
            else
            {
                Title = AppResources.TitleApplicationApprovalNew;
            }
            AddFavoriteImage();
            NavigationPage.SetBackButtonTitle(this, "");

            if (Fromnotification)
            {
                this.fromNoti = Fromnotification;
            }
            else
            {
                IsComesFromHome = false;
            }
        }
      
        protected async override void OnAppearing()
        {
            try
            {
                // The repository is recreated on every appearance from the current database path
                // and stored on MenuMaster as shared state.
                MenuMaster.MenuMaster.repoApplicationApproval = new ApplicationApprovalRepository(App._dbpath);

                // Select-all starts cleared each time the page appears; the ClassId "false"
                // strings hold the selection state that the image and label share.
                imgSelectAll.Source = AppResources.ImgNotificationSelectionFalse;
                imgSelectAll.ClassId = "false";
                lblSelectAll.ClassId = "false";

                if (IsComesFromHome)
                {
                    // In the home flow online, the grid is hidden and the controls disabled until
                    // the first leave load has been awaited, so the user cannot change a picker
                    // mid-load.
                    if (App.CheckInternetConnection())
                    {
                        actIndicator1.IsRunning = true;
                        DisableAllControl(false);
                        MainGrid.IsVisible = false;

                        FillApplicationTypePicker();

                        // Only these three pname values show the role picker, and only they use
                        // the role-aware loader below.
                        if (App.pname == "braleren" || App.pname == "lorrobex" || App.pname == "silver")
                        {
                            lblRoleType.IsVisible = true;
                            PckrRoleType.IsVisible = true;
                            // HOD may switch roles, so the picker stays editable on index 0; RPTTO
                            // is locked to index 1 and greyed. Any other Role_Id leaves the role
                            // picker with no selection.
                            if (App.Role_Id == "HOD")
                            {
                                PckrRoleType.IsEnabled = true;
                                PckrRoleType.SelectedIndex = 0;
                            }
                            else if(App.Role_Id == "RPTTO")
                            {
                                PckrRoleType.IsEnabled = false;
                                PckrRoleType.BackgroundColor = Color.FromHex("#E5E5E5");
                                PckrRoleType.SelectedIndex = 1;
                            }
                            // The role handler is attached only after its index has been set, so
                            // the assignments above do not trigger a load.
                            PckrRoleType.SelectedIndexChanged += PckrRoleType_SelectedIndexChanged;
                        }
                        else
                        {
                            lblRoleType.IsVisible = false;
                            PckrRoleType.IsVisible = false;
                            // With the role controls hidden, the application-type picker spans two
                            // grid columns in place of the hidden role controls.
                            PckrApplicationType.SetValue(Grid.ColumnSpanProperty, 2);
                        }
                        PckrApplicationType.SelectedIndex = 0;

                        // Attached after SelectedIndex is set to 0, so the initial leave load
                        // happens only once, through the awaited call below, and not through the
                        // handler.
                        PckrApplicationType.SelectedIndexChanged += PckrApplicationType_SelectedIndexChanged;

                        if (App.pname == "braleren" || App.pname == "lorrobex" || App.pname == "silver")
                        {
                            await CallGetServiceForGetApplicationDataNew("LA", RoleType);
                        }
                        else
                        {
                            await CallGetServiceForGetApplicationData("LA");
                        }


                        Key = "LA";
                        stkForApproveReject.IsVisible = true;
                        MainGrid.IsVisible = true;
                        DisableAllControl(true);
                        actIndicator1.IsRunning = false;
                    }
                    else
                    {
                        // Offline, the same picker setup runs but the data comes from
                        // GetDataFromLocalDB, and no activity indicator is started.
                        HelperToast.ShortMessage(AppResources.OffLineModeAlert);
                        FillApplicationTypePicker();

                        if (App.pname == "braleren" || App.pname == "lorrobex" || App.pname == "silver")
                        {
                            lblRoleType.IsVisible = true;
                            PckrRoleType.IsVisible = true;
                            if (App.Role_Id == "HOD")
                            {
                                PckrRoleType.IsEnabled = true;
                                PckrRoleType.SelectedIndex = 0;
                            }
                            else if (App.Role_Id == "RPTTO")
                            {
                                PckrRoleType.IsEnabled = false;
                                PckrRoleType.BackgroundColor = Color.FromHex("#E5E5E5");
                                PckrRoleType.SelectedIndex = 1;
                            }
                            PckrRoleType.SelectedIndexChanged += PckrRoleType_SelectedIndexChanged;
                        }
                        else
                        {
                            lblRoleType.IsVisible = false;
                            PckrRoleType.IsVisible = false;
                            PckrApplicationType.SetValue(Grid.ColumnSpanProperty, 2);
                        }
                        PckrApplicationType.SelectedIndex = 0;

                        GetDataFromLocalDB("LA");
                        Key = "LA";
                        PckrApplicationType.SelectedIndexChanged += PckrApplicationType_SelectedIndexChanged;
                    }
                }
                else
                {
                    // The comparison is case-sensitive against "True", while the handlers and
                    // OnDisappearing write "false", so any value other than exactly "True" goes to
                    // the else branch.
                    if (App.N_flag == "True")
                    {
                        actIndicator1.IsRunning = true;
                        DisableAllControl(false);
                        MainGrid.IsVisible = false;

                        FillApplicationTypePicker();

                        if (App.pname == "braleren" || App.pname == "lorrobex" || App.pname == "silver")
                        {
                            lblRoleType.IsVisible = true;
                            PckrRoleType.IsVisible = true;
                            if (App.Role_Id == "HOD")
                            {
                                PckrRoleType.IsEnabled = true;
                                PckrRoleType.SelectedIndex = 0;
                            }
                            else if (App.Role_Id == "RPTTO")
                            {
                                PckrRoleType.IsEnabled = false;
                                PckrRoleType.BackgroundColor = Color.FromHex("#E5E5E5");
                                PckrRoleType.SelectedIndex = 1;
                            }
                            PckrRoleType.SelectedIndexChanged += PckrRoleType_SelectedIndexChanged;
                        }
                        else
                        {
                            lblRoleType.IsVisible = false;
                            PckrRoleType.IsVisible = false;
                            PckrApplicationType.SetValue(Grid.ColumnSpanProperty, 2);
                        }

                        // The notification's application type chooses the picker index and key:
                        // "Leave" gives index 0 and "LA", "C-Off" gives index 2 and "COFF",
                        // matching the five-entry order in FillApplicationTypePicker. Any other
                        // value loads nothing and leaves Key unchanged.
                        if (App.N_AppType == "Leave")
                        {
                            PckrApplicationType.SelectedIndex = 0;
                            if (App.pname == "braleren" || App.pname == "lorrobex" || App.pname == "silver")
                            {
                                await CallGetServiceForGetApplicationDataNew("LA", RoleType);
                            }
                            else
                            {
                                await CallGetServiceForGetApplicationData("LA");
                            }
                            Key = "LA";
                        }
                        else if (App.N_AppType == "C-Off")
                        {

                            PckrApplicationType.SelectedIndex = 2;
                            if (App.pname == "braleren" || App.pname == "lorrobex" || App.pname == "silver")
                            {
                                await CallGetServiceForGetApplicationDataNew("COFF", RoleType);
                            }
                            else
                            {
                                await CallGetServiceForGetApplicationData("COFF");
                            }
                            Key = "COFF";
                        }
                        MainGrid.IsVisible = true;
                        DisableAllControl(true);
                        actIndicator1.IsRunning = false;
                        PckrApplicationType.SelectedIndexChanged += PckrApplicationType_SelectedIndexChanged;
                    }
                    else
                    {
                        // The handler is detached while the index is set to -1, because with it
                        // attached the handler would read Items[-1]. The page then opens with no
                        // type chosen and the approve and reject controls hidden.
                        PckrApplicationType.SelectedIndexChanged -= PckrApplicationType_SelectedIndexChanged;
                        PckrApplicationType.SelectedIndex = -1;
                        PckrApplicationType.SelectedIndexChanged += PckrApplicationType_SelectedIndexChanged;
                        // Here the role handler is attached before the role index is set below, so
                        // setting index 0 or 1 fires it; it then updates RoleType but loads
                        // nothing, because PckrApplicationType.SelectedIndex is still -1.
                        PckrRoleType.SelectedIndexChanged += PckrRoleType_SelectedIndexChanged;
                        stkForApproveReject.IsVisible = false;
                        grdButtons.IsVisible = false;

                        FillApplicationTypePicker();

                        if (App.pname == "braleren" || App.pname == "lorrobex" || App.pname == "silver")
                        {
                            lblRoleType.IsVisible = true;
                            PckrRoleType.IsVisible = true;
                            if (App.Role_Id == "HOD")
                            {
                                PckrRoleType.IsEnabled = true;
                                PckrRoleType.SelectedIndex = 0;
                            }
                            else if (App.Role_Id == "RPTTO")
                            {
                                PckrRoleType.IsEnabled = false;
                                PckrRoleType.BackgroundColor = Color.FromHex("#E5E5E5");
                                PckrRoleType.SelectedIndex = 1;
                            }
                        }
                        else
                        {
                            lblRoleType.IsVisible = false;
                            PckrRoleType.IsVisible = false;
                            PckrApplicationType.SetValue(Grid.ColumnSpanProperty, 2);
                        }

                        DisableAllControl(true);
                    }
                }          

            }
            catch (Exception ex)
            {
                // Any exception in the setup is only written to the console, so the page stays in
                // whatever state it had reached, possibly with controls disabled or the grid
                // hidden.
                Console.WriteLine(ex.Message);
            }
        }

        protected override void OnDisappearing()
        {
          
            // On iOS the notification flag is cleared only when the page was opened from a
            // notification; on Android it is cleared on every disappearance.
            if (Device.RuntimePlatform.Equals("iOS") && fromNoti)
            {
                App.N_flag = "false";
            }
            if (Device.RuntimePlatform.Equals("Android"))
            {
                App.N_flag = "false";
            }
            App.IsAppResumeFlag = false;

            
            // Only the application-type handler is detached here; the next OnAppearing attaches it
            // again.
            PckrApplicationType.SelectedIndexChanged -= PckrApplicationType_SelectedIndexChanged;
        }
        public void FillApplicationTypePicker()
        {
            // The picker is filled only while it is empty, so the repeated calls from each
            // OnAppearing do not add duplicate entries.
            if (PckrApplicationType.Items.Count <= 0)
            {
                if (App.pname == "silver")
                {
                    // The "silver" list has two entries, so for it index 2 does not exist, while
                    // the other list puts COFF at index 2.
                    dicObjForFillData = new Dictionary<string, string>
                {
                    { "LA",  AppResources.LLeaveApplication },
                    { "OD",  AppResources.LODApplication }
                };
                }
                else
                {
                    dicObjForFillData = new Dictionary<string, string>
                {
                    { "LA",  AppResources.LLeaveApplication },
                    { "OD",  AppResources.LODApplication },
                    { "COFF", AppResources.LCOFFApplication },
                    { "MP", AppResources.LMissingPunchApplication },
                    { "LCEG",AppResources.LLateComeEarlyGo}
                };
                }
                // Picker positions follow the order in which these values are enumerated, which
                // the fixed indexes 0 and 2 in OnAppearing rely on.
                foreach (var item in dicObjForFillData.Values)
                {
                    PckrApplicationType.Items.Add(item);
                }
            }

            if (App.pname == "braleren" || App.pname == "lorrobex" || App.pname == "silver")
            {
                // Filled once, like the type picker; index 0 is "HOD" and index 1 is "Reporting
                // To", matching the indexes OnAppearing chooses for each Role_Id.
                if (PckrRoleType.Items.Count <= 0)
                {
                    dicObjForFillRoleType = new Dictionary<string, string>
                {
                    { "HOD",  "HOD" },
                    { "RPTTO",  "Reporting To" }
                };

                    foreach (var item in dicObjForFillRoleType.Values)
                    {
                        PckrRoleType.Items.Add(item);
                    }
                }

            }
        }


        async void PckrApplicationType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // actIndicator2 is running only during an online load started by one of the handlers,
            // so a change made during that load is ignored and does not start a second request.
            if (actIndicator2.IsRunning == false)
            {
                grdButtons.IsVisible = true;
                // Choosing a type by hand ends notification mode, so a later OnAppearing no longer
                // follows App.N_AppType.
                App.N_flag = "false";

                imgSelectAll.Source = AppResources.ImgNotificationSelectionFalse;
                imgSelectAll.ClassId = "false";
                lblSelectAll.ClassId = "false";

                var objApplicationType = sender as Picker;

                if (objApplicationType != null)
                {
                    // The selected display text is looked up among the dictionary values to get
                    // its key; for example, picking the text of AppResources.LODApplication gives
                    // Key "OD". If no value matches, FirstOrDefault returns a default pair and Key
                    // becomes null.
                    Key = dicObjForFillData.FirstOrDefault(x => x.Value == objApplicationType.Items[objApplicationType.SelectedIndex]).Key;

                    if (App.CheckInternetConnection())
                    {
                        actIndicator2.IsRunning = true;
                        DisableAllControl(false);
                        if (App.pname == "braleren" || App.pname == "lorrobex" || App.pname == "silver")
                        {
                            // Role-aware loading waits until a role is also chosen; with the role
                            // picker at -1 only Key is updated.
                            if (PckrRoleType.SelectedIndex != -1)
                            {
                                await CallGetServiceForGetApplicationDataNew(Key, RoleType);
                            }
                        }
                        else
                        {
                            await CallGetServiceForGetApplicationData(Key);
                        }
                        
                        DisableAllControl(true);
                        actIndicator2.IsRunning = false;
                    }
                    else
                    {
                        // Offline, the local load runs without the indicator or disabling
                        // controls, so the guard at the top of the handler does not block further
                        // changes.
                        GetDataFromLocalDB(Key);
                    }
                }
            }
        }
        /// <summary>
        /// Mirrors the application-type handler, but updates RoleType from the role picker and
        /// reloads the current Key for it.
        /// </summary>
        async void PckrRoleType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (actIndicator2.IsRunning == false)
            {
                grdButtons.IsVisible = true;
                App.N_flag = "false";

                imgSelectAll.Source = AppResources.ImgNotificationSelectionFalse;
                imgSelectAll.ClassId = "false";
                lblSelectAll.ClassId = "false";

                var objApplicationType = sender as Picker;

                if (objApplicationType != null)
                {
                    // For example, "Reporting To" at index 1 maps back to RoleType "RPTTO", which
                    // the role-aware loader then receives together with the current Key.
                    RoleType = dicObjForFillRoleType.FirstOrDefault(x => x.Value == objApplicationType.Items[objApplicationType.SelectedIndex]).Key;

                    if (App.CheckInternetConnection())
                    {
                        actIndicator2.IsRunning = true;
                        DisableAllControl(false);
                        if (App.pname == "braleren" || App.pname == "lorrobex" || App.pname == "silver")
                        {
                            // With no application type chosen yet (index -1), as in the
                            // notification else branch of OnAppearing, only RoleType changes and
                            // nothing is loaded.
                            if (PckrApplicationType.SelectedIndex != -1)
                            {
                                await CallGetServiceForGetApplicationDataNew(Key, RoleType);
                            }
                        }
                        else
                        {
                            await CallGetServiceForGetApplicationData(Key);
                        }
                        
                        DisableAllControl(true);
                        actIndicator2.IsRunning = false;
                    }
                    else
                    {
                        // Offline, the local load uses only Key, so the newly chosen role has no
                        // effect on the data shown.
                        GetDataFromLocalDB(Key);
                    }
                }
            }
        }
        /// <summary>
        /// Builds the application-type choices from the server instead of the fixed lists: each
        /// item's Value becomes a dictionary key and its Text is appended to the picker in the
        /// order received.
        /// </summary>
        private async Task CallWebServiceForFillApplication()
        {
            try
            {
                RootObjectLeaveType objRootObjectLeaveType = await GetResponseFromWebService.GetResponse<RootObjectLeaveType>(ServiceURL.GetFillApplication);

                if (objRootObjectLeaveType != null)
                {
                    // When the response Flag is false, the server's message is shown and the
                    // picker is disabled; a null response shows the generic server error and
                    // leaves the picker unchanged.
                    if (objRootObjectLeaveType.Flag == true)
                    {
                        dicObjForFillData = new Dictionary<string, string>();
                        foreach (LstListComboData item in objRootObjectLeaveType.lstListComboData)
                        {
                            // Dictionary.Add throws on a repeated Value; the catch below then only
                            // logs it, and the items added before that point stay in both the
                            // dictionary and the picker.
                            dicObjForFillData.Add(item.Value, item.Text);
                            PckrApplicationType.Items.Add(item.Text);
                        }
                    }
                    else
                    {
                        await DisplayAlert(AppResources.LMessage, objRootObjectLeaveType.Message, AppResources.LOK);
                        PckrApplicationType.IsEnabled = false;
                    }
                }
                else
                {
                    await DisplayAlert(AppResources.LError, AppResources.LServerError, AppResources.LOK);
                }

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

    }
}
