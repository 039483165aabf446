/*
 * Loads the signed-in employee's award and punishment records from a web service each time the
 * page appears. Each record is turned into a display row and the rows are bound to a list view,
 * while a picker filters the cached rows by type without a new request. When there is no
 * connection, or the service reports failure, the list is hidden and a no-record panel is shown
 * instead. A toolbar icon toggles the page in a shared favorites repository, and each repository
 * call's result is read back from its StatusMessage.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Services;
using static HRMS.ServiceClasses.ServiceClasses;
using HRMS.ServiceClasses;
using HRMS.CommonClass;


namespace HRMS.View.Miscellaneous
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AwardMemo : ContentPage
    {
        /// <summary>
        /// Display rows from the last successful fetch; this stays null until a fetch succeeds, and
        /// the picker handler treats null as having no records.
        /// </summary>
        List<SbAwardList> lstobjSbAwardList;
        SbAwardList  objSbAwardList;
        /// <summary>
        /// Captured once when the page is built, then used both in the request URL and as EmpID on
        /// every row.
        /// </summary>
        String _empCode = App.MyEmployeeId;
        /// <summary>
        /// Receives the repository StatusMessage from CheckFavorite; only the value "1" makes the
        /// toolbar icon start highlighted.
        /// </summary>
        string isExists = "";
        string favoriteStatus = "";

        public AwardMemo ()
		{
            InitializeComponent ();

            NavigationPage.SetBackButtonTitle(this, "");
            AddFavoriteImage();
            // The handler is detached while the index is reset to -1 so that no filtering runs
            // before any data exists, then it is reattached.
            PckrType.SelectedIndexChanged -= PckrType_SelectedIndexChanged;
            PckrType.SelectedIndex = -1;
            PckrType.SelectedIndexChanged += PckrType_SelectedIndexChanged;
            // Clearing the selection right away means a tapped row never stays highlighted.
            lstAwardMemo.ItemSelected += (sender, e) =>
            {
                (sender as ListView).SelectedItem = null;
            };

        }

        protected async override void OnAppearing ()
        {
            try {
                if (App.CheckInternetConnection())
                {
                    actIndicator2.IsRunning = true;
                    // If the index actually changes, this runs PckrType_SelectedIndexChanged
                    // before the fetch, so it filters whatever rows are cached; the awaited fetch
                    // then rebinds the full list.
                    PckrType.SelectedIndex = 0;
                    await CallWebServiceForAwardData();
                    actIndicator2.IsRunning = false;
                }
                else
                {
                    PckrType.SelectedIndex = -1;
                    lstAwardMemo.IsVisible = false;
                    stkForNoRecordFound.IsVisible = true;
                }

            }
            catch (Exception ee)
            {
                System.Console.WriteLine(ee.Message);
            }
        }

     
        async System.Threading.Tasks.Task CallWebServiceForAwardData()
        {
            try
            {               
              

                // The employee code is appended straight after "EmpCd=" onto the GetAwardList base
                // URL.
                RootObject_Award _objAward = await GetResponseFromWebService.GetResponse<RootObject_Award>(ServiceURL.GetAwardList + "EmpCd=" + _empCode);

                // A false Flag hides the list and shows the no-record panel, and it leaves any
                // previously cached rows untouched.
                if (_objAward.Flag)
                {
                    // Reverses an earlier no-record state, for example after an offline
                    // appearance, before the new rows are bound.
                    if (!lstAwardMemo.IsVisible || stkForNoRecordFound.IsVisible)
                    {
                        lstAwardMemo.IsVisible = true;
                        stkForNoRecordFound.IsVisible = false;
                    }

                    lstobjSbAwardList = new List<SbAwardList>();
                    for (int i = 0; i < _objAward.SbAwardList.Count; i++)
                    {

                        objSbAwardList = new SbAwardList()
                        {
                            EmpID = _empCode,
                            TranDt = _objAward.SbAwardList[i].TranDt,
                            EmployeeName = _objAward.SbAwardList[i].EmployeeName + " (" + _objAward.SbAwardList[i].Designation + ")",
                            Division = _objAward.SbAwardList[i].Division,
                            TypeName = _objAward.SbAwardList[i].TypeName,
                            Award_cash = _objAward.SbAwardList[i].BenefitTypeShortCd + " " + _objAward.SbAwardList[i].Award_cash,
                            Action_taken = _objAward.SbAwardList[i].Action_taken,
                            Award_Puni = _objAward.SbAwardList[i].Award_Puni,
                        };

                        // The row labels depend on the code: "A" gives Award/Reward and "P" gives
                        // Punishment/Fine. Any other code leaves Type and RewardType unset.
                        if (_objAward.SbAwardList[i].Award_Puni == "A")
                        {
                            objSbAwardList.Type = "Award :";
                            objSbAwardList.RewardType = "Reward :";
                        }
                        else if (_objAward.SbAwardList[i].Award_Puni == "P")
                        {
                            objSbAwardList.Type = "Punishment :";
                            objSbAwardList.RewardType = "Fine :";
                        }

                        lstobjSbAwardList.Add(objSbAwardList);
                    }

                    // The full unfiltered list is bound whatever the picker currently shows.
                    lstAwardMemo.ItemsSource = lstobjSbAwardList;
                }
                else
                {
                    lstAwardMemo.IsVisible = false;
                    stkForNoRecordFound.IsVisible = true;
                }

            }
            catch(Exception er)
            {
                System.Console.WriteLine(er.Message);
            }
        }

        public void PckrType_SelectedIndexChanged(Object sender, EventArgs e)
        {
            // An index of -1, set by the constructor or by the offline branch, means nothing is
            // selected, so no filtering is done.
            if (PckrType.SelectedIndex < 0)
                return;

            // Filtering is chosen by the picker's item text. Text other than "Award" or
            // "Punishment" shows every cached row and skips the connectivity check.
            string _type = PckrType.Items[PckrType.SelectedIndex];

            if (_type == "Award")
            {
                if (App.CheckInternetConnection())
                {
                    if (lstobjSbAwardList != null)
                    {
                        // This filters only the cached rows and sends no new request; a connection
                        // is still required before the cache is used.
                        List<SbAwardList> _objAward = lstobjSbAwardList.Where(a => a.Award_Puni == "A").ToList();

                        if (_objAward != null)
                        {
                            lstAwardMemo.ItemsSource = _objAward;
                        }
                        else
                        {
                            lstAwardMemo.IsVisible = false;
                            stkForNoRecordFound.IsVisible = true;
                        }
                            
                    }
                    else
                    {
                        lstAwardMemo.IsVisible = false;
                        stkForNoRecordFound.IsVisible = true;
                    }
                }
                else
                {                    
                    lstAwardMemo.IsVisible = false;
                    stkForNoRecordFound.IsVisible = true;
                }
            }
            else if(_type == "Punishment")
            {
                if (App.CheckInternetConnection())
                {
                    if (lstobjSbAwardList != null)
                    {
                        // Works the same way as the Award branch, keeping only rows whose code is
                        // "P".
                        List<SbAwardList> _objPunishment = lstobjSbAwardList.Where(a => a.Award_Puni == "P").ToList();

                        if (_objPunishment != null)
                        {
                            lstAwardMemo.ItemsSource = _objPunishment;
                        }
                        else
                        {
                            lstAwardMemo.IsVisible = false;
                            stkForNoRecordFound.IsVisible = true;
                        }                            
                    }
                    else
                    {
                        lstAwardMemo.IsVisible = false;
                        stkForNoRecordFound.IsVisible = true;
                    }
                }
                else
                {
                    lstAwardMemo.IsVisible = false;
                    stkForNoRecordFound.IsVisible = true;
                }
            }
            else
            {
                if (lstobjSbAwardList != null)
                {
                    lstAwardMemo.ItemsSource = lstobjSbAwardList;
                }
                else
                {
                    lstAwardMemo.IsVisible = false;
                    stkForNoRecordFound.IsVisible = true;
                }
                    
            }
        }


        /// <summary>
        /// Instead of popping the page, back navigation replaces the whole MainPage with a new
        /// MenuMaster. Returning true stops the default back handling.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            MenuMaster.MenuMaster objMaster;
            objMaster = new MenuMaster.MenuMaster(false, "");
            Application.Current.MainPage = objMaster;

            return true;
        }

        private void AddFavoriteImage()
        {
            // check status
            isExists = String.Empty;
            // This must run before SetFavoriteImage, because that method reads the isExists value
            // set here.
            CheckFavorite();

            ToolbarItem tbi = null;
            // The command is empty; toggling is done by the Clicked handler attached below.
            tbi = new ToolbarItem("", "favourite_normal.png",
            () => {

            }, ToolbarItemOrder.Default, 1);
            ToolbarItems.Add(tbi);

            SetFavoriteImage(tbi);

            tbi.Clicked += (sender, args) => {
                // The icon file name serves as the favorite state: the normal icon means not yet a
                // favorite, so a click adds it, and otherwise a click removes it.
                if ((string)tbi.Icon == "favourite_normal.png")
                {
                    tbi.Icon = "favourite_hover.png";
                    SetFavorite();
                    HelperToast.ShortMessage(Title + " added to favorite.");
                }
                else
                {
                    tbi.Icon = "favourite_normal.png";
                    RemoveFavorite();
                    HelperToast.ShortMessage(Title + " removed from favorite.");
                }

            };
        }

        private void SetFavoriteImage(ToolbarItem tbi)
        {
            if (isExists == "1")
                tbi.Icon = "favourite_hover.png";
            else
                tbi.Icon = "favourite_normal.png";
        }

        public void SetFavorite()
        {
            // The top page of the navigation stack, turned into text, is stored with the title and
            // employee id to identify the favorite.
            Page currentPg = Navigation.NavigationStack.LastOrDefault();
            MenuMaster.MenuMaster.repoFavorite.AddNewMyFavorite(this.Title, currentPg.ToString(), App.MyEmployeeId);
            favoriteStatus = MenuMaster.MenuMaster.repoFavorite.StatusMessage;
        }

        public void RemoveFavorite()
        {
            MenuMaster.MenuMaster.repoFavorite.RemoveMyFavorite(this.Title, App.MyEmployeeId);
            favoriteStatus = MenuMaster.MenuMaster.repoFavorite.StatusMessage;
        }

        /// <summary>
        /// The favorite is looked up by page Title and employee id; the repository's answer comes
        /// back through StatusMessage, not a return value.
        /// </summary>
        public void CheckFavorite()
        {
            MenuMaster.MenuMaster.repoFavorite.CheckMyFavoriteExists(this.Title, App.MyEmployeeId);
            isExists = MenuMaster.MenuMaster.repoFavorite.StatusMessage;
        }

    }
}
