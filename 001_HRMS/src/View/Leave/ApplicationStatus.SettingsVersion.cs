/*
 * Shows a list of leave applications filtered by a date range and a status code, building the
 * whole screen in code and filling the list from a local database after a chain of sync calls. The
 * constructor lays out the controls, applies colours and picker visibility from settings, and
 * starts GetauthorizedEmployees. That method reads office and employee rows, syncs the
 * organisation structure or the user's employees from remote services, and collects
 * ObjCCAuthorizing. When it finishes it queues GetLeaveStatus on the main thread, which maps the
 * picker index to a status code, queries applications for RelevantEmployeeID, may refresh the
 * leave-plan end date, and binds one LeaveApplicationStatus per row, each with at most one AM, PM
 * or full-day chip. Pull-to-refresh repeats the query through LstPulled, sharing datefrom, dateto,
 * the picker and the NoRecordFound/list visibility toggle, and load failures are shown to the
 * user, who may store them as an error log.
 */
using FFImageLoading;
using HRMS.AppResource;
using HRMS.Controls;
using HRMS.Datamodel.MyProfileAPIMODEL;
using HRMS.DataModelLayer;
using HRMS.DataModelLayer.DataBase_Model;
using HRMS.DataModelLayer.DataBase_Service;
using HRMS.DataModelLayer.Model;
using HRMS.DataModelLayer.Model.AddDelegateInformation;
using HRMS.DataModelLayer.Model.HomeCoreApiConsume;
using HRMS.DataModelLayer.Model.LeaveApplicationRequest;
using HRMS.DataModelLayer.Service.AddDelegate;
using HRMS.DataModelLayer.Service.LeaveRequest;
using HRMS.DataModelLayer.Service.MasterData;
using HRMS.Model;
using HRMS.Services.MasterData;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace HRMS.View.Leave
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ApplicationStatus : ContentPage
    {
        /// <summary>
        /// Employee whose applications are queried; parsed from Settings.UserID in the constructor,
        /// so a non-numeric id makes the constructor throw FormatException.
        /// </summary>
        int RelevantEmployeeID;
        /// <summary>
        /// yyyy-MM-dd strings of the range being queried, rewritten by GetLeaveStatus and LstPulled
        /// just before each local query.
        /// </summary>
        string datefrom;
        string dateto;
        /// <summary>
        /// List the three status tap handlers index with the integer held in each image's ClassId,
        /// reading that entry's FirstLastName for the next page.
        /// </summary>
        ObservableCollection<Customclass> EmployeeLeave;
        /// <summary>
        /// Order matters: InitializeComponent must run first because every later line touches the
        /// controls and the Resources dictionary it creates. GetauthorizedEmployees comes last, so
        /// the pickers and dates already hold their starting values when it eventually triggers the
        /// first query.
        /// </summary>
        public ApplicationStatus()
        {
            InitializeComponent();
            Title =AppResources.TitleApplicationStatus;
            BackgroundImage = AppResources.BackgroundImage;
            #region Custom Color

            // InitializeComponent registered a default Color_visibility under this key; a
            // non-empty Settings.labelColor replaces that entry with one built from the setting.
            if (!string.IsNullOrEmpty(Settings.labelColor))
            {
                Resources["ColorVisibility"] = new Color_visibility(Settings.labelColor);
            }
            #endregion
            // ResourceColor looks in the page dictionary first; these keys are not among its two
            // converters, so the application's resources decide, or Color.Default when a key is
            // absent there too.
            LblForApprove.TextColor = ResourceColor("ApproveLabelColor");
            LblForPending.TextColor = ResourceColor("PendingLabelColor");
            LblForReject.TextColor = ResourceColor("RejectLabelColor");

            // The picker is shown only when the setting is exactly the lowercase string "true".
            // Null or any other text hides it and forces index 0, which GetLeaveStatus and
            // LstPulled turn into status code "P". When shown, its index is left as is, and an
            // index outside 0 to 2, such as the unset -1, maps to code "X".
            if (Settings.Leave_ApplicationStatus_RowType != null)
            {
                if (Settings.Leave_ApplicationStatus_RowType == "true")
                {
                    RowTypePicker.IsVisible = true;
                }
                else
                {
                    RowTypePicker.IsVisible = false;
                    PckrStatusType.SelectedIndex = 0;
                }
            }
            else
            {
                RowTypePicker.IsVisible = false;
                PckrStatusType.SelectedIndex = 0;
            }
            LblForApprove.FontAttributes = FontAttributes.Bold;
            LblForPending.FontAttributes = FontAttributes.Bold;
            LblForReject.FontAttributes = FontAttributes.Bold;
            PckrStatusType.FontFamily = FontHelper.LabelRegularFont();
            PckrStatusType.FontSize = 16;
            NoRecordFound.IsVisible = false;
            RelevantEmployeeID = int.Parse(Settings.UserID);
            // Both pickers start at today, so the first automatic query covers a single day: both
            // bounds format to the same yyyy-MM-dd string.
            DPickerFrom.NullableDate = DateTime.Now;
            DPickerTo.NullableDate = DateTime.Now;
            // async void and not awaited: the constructor returns at once and the list fills
            // later; exceptions raised inside the method are not caught by the constructor.
            GetauthorizedEmployees();
        }

        #region LAYOUT
        /// <summary>
        /// Controls built in InitializeComponent and kept as fields so the constructor, handlers
        /// and loaders can change their text, colour, visibility and items.
        /// </summary>
        private Grid MainGrid;
        private StackLayout RowTypePicker;
        private MyPicker PckrStatusType;
        private Image imgForApprove;
        private Label LblForApprove;
        private Image imgForPending;
        private Label LblForPending;
        private Image imgForReject;
        private Label LblForReject;
        private Grid RowFromToDatePicker;
        private DPPicker DPickerFrom;
        private DPPicker DPickerTo;
        private Image ImgSearch;
        private Frame NoRecordFound;
        private AbsoluteLayout AbsMain;
        private ListView lstApplication;
        private ActivityIndicator Indicatior;

        /// <summary>
        /// Builds the page in code on a four-row grid: the application-type picker row, a
        /// three-column row of Approved/Pending/Rejected image-and-label pairs, the from/to date
        /// pickers with a search icon, and a last star-height row where NoRecordFound and the list
        /// overlay share one cell, so visibility alone decides which shows. Resources is replaced
        /// by a new dictionary holding only the two converters. Each status image and label starts
        /// with ClassId "false"; the list recycles cells, allows uneven rows and pull-to-refresh,
        /// and its ActivityIndicator sits over it in the same absolute layout.
        /// </summary>
        private void InitializeComponent()
        {
            Title = AppResources.TitleApplicationStatus;
            BackgroundImage = AppResources.BackgroundImage;
            Resources = new ResourceDictionary();
            Resources.Add("VisibilityConverter", new Status_Visibilty());
            Resources.Add("ColorVisibility", new Color_visibility());

            MainGrid = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                RowSpacing = 5,
                Padding = new OnIdiom<Thickness> { Phone = new Thickness(10, 10, 10, 10), Tablet = new Thickness(20, 20, 20, 20) },
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Star }
                }
            };

            PckrStatusType = new MyPicker
            {
                Title = "Application Type",
                Style = (Style)Application.Current.Resources["Picker"]
            };
            RowTypePicker = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Children =
                {
                    new Label { Style = (Style)Application.Current.Resources["FormKeyLabel"], Text = AppResources.LApplicationType },
                    PckrStatusType
                }
            };
            MainGrid.Children.Add(RowTypePicker, 0, 0);

            var StatusGrid = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Star }
                },
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                }
            };
            StatusGrid.Children.Add(new Label { Style = (Style)Application.Current.Resources["FormKeyLabel"], Text = "Application Status:" }, 0, 3, 0, 1);

            var ApproveTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            ApproveTap.Tapped += imgForApprove_Tapped;
            imgForApprove = new Image { Source = "check_nor.png", Aspect = Aspect.Fill, ClassId = "false", VerticalOptions = LayoutOptions.Center };
            imgForApprove.GestureRecognizers.Add(ApproveTap);
            LblForApprove = new Label { Text = "Approved", ClassId = "false", Style = (Style)Application.Current.Resources["FormSmallLabel"] };
            var ApproveGrid = new Grid
            {
                ColumnSpacing = 3,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Star }
                }
            };
            ApproveGrid.Children.Add(imgForApprove, 0, 0);
            ApproveGrid.Children.Add(LblForApprove, 1, 0);
            StatusGrid.Children.Add(ApproveGrid, 0, 1);

            var PendingTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            PendingTap.Tapped += imgForPending_Tapped;
            imgForPending = new Image { Source = "check_nor.png", Aspect = Aspect.Fill, ClassId = "false", VerticalOptions = LayoutOptions.Center };
            imgForPending.GestureRecognizers.Add(PendingTap);
            LblForPending = new Label { Text = "Pending", ClassId = "false", Style = (Style)Application.Current.Resources["FormSmallLabel"] };
            var PendingGrid = new Grid
            {
                ColumnSpacing = 3,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Star }
                }
            };
            PendingGrid.Children.Add(imgForPending, 0, 0);
            PendingGrid.Children.Add(LblForPending, 1, 0);
            StatusGrid.Children.Add(PendingGrid, 1, 1);

            var RejectTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            RejectTap.Tapped += imgForReject_Tapped;
            imgForReject = new Image { Source = "check_nor.png", Aspect = Aspect.Fill, ClassId = "false", VerticalOptions = LayoutOptions.Center };
            imgForReject.GestureRecognizers.Add(RejectTap);
            LblForReject = new Label { Text = "Rejected", ClassId = "false", Style = (Style)Application.Current.Resources["FormSmallLabel"] };
            var RejectGrid = new Grid
            {
                ColumnSpacing = 3,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Star }
                }
            };
            RejectGrid.Children.Add(imgForReject, 0, 0);
            RejectGrid.Children.Add(LblForReject, 1, 0);
            StatusGrid.Children.Add(RejectGrid, 2, 1);
            MainGrid.Children.Add(StatusGrid, 0, 1);

            RowFromToDatePicker = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Auto }
                },
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                }
            };
            RowFromToDatePicker.Children.Add(new Label
            {
                Text = AppResources.LFrom,
                Style = (Style)Application.Current.Resources["FormKeyLabel"],
                Margin = new OnIdiom<Thickness> { Phone = new Thickness(0, 5, 0, 0), Tablet = new Thickness(0, 15, 0, 0) }
            }, 0, 0);
            RowFromToDatePicker.Children.Add(new Label
            {
                Text = AppResources.LTo,
                Style = (Style)Application.Current.Resources["FormKeyLabel"],
                Margin = new OnIdiom<Thickness> { Phone = new Thickness(0, 5, 0, 0), Tablet = new Thickness(0, 15, 0, 0) }
            }, 1, 0);
            DPickerFrom = new DPPicker { Style = (Style)Application.Current.Resources["DPPicker"] };
            RowFromToDatePicker.Children.Add(DPickerFrom, 0, 1);
            DPickerTo = new DPPicker { Style = (Style)Application.Current.Resources["DPPicker"] };
            RowFromToDatePicker.Children.Add(DPickerTo, 1, 1);
            var SearchTapGesture = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            SearchTapGesture.Tapped += SearchTap;
            ImgSearch = new Image
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.Center,
                Source = "SearchGrey.png",
                HeightRequest = 20,
                WidthRequest = 20
            };
            ImgSearch.GestureRecognizers.Add(SearchTapGesture);
            RowFromToDatePicker.Children.Add(ImgSearch, 2, 1);
            MainGrid.Children.Add(RowFromToDatePicker, 0, 2);

            NoRecordFound = new Frame
            {
                Style = (Style)Application.Current.Resources["NoRecordFrameStyle"],
                Content = new Label
                {
                    TextColor = Xamarin.Forms.Color.FromHex("#585858"),
                    HorizontalTextAlignment = TextAlignment.Center,
                    FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                    VerticalTextAlignment = TextAlignment.Center,
                    Text = AppResources.NewHomeNoRecord
                }
            };
            MainGrid.Children.Add(NoRecordFound, 0, 3);

            lstApplication = new ListView(ListViewCachingStrategy.RecycleElement)
            {
                SeparatorVisibility = SeparatorVisibility.None,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Xamarin.Forms.Color.Transparent,
                HasUnevenRows = true,
                IsPullToRefreshEnabled = true
            };
            lstApplication.ItemAppearing += Loadmorelist;
            lstApplication.Refreshing += LstPulled;
            Indicatior = new ActivityIndicator { Style = (Style)Application.Current.Resources["ActivityIndicator"] };
            AbsMain = new AbsoluteLayout();
            AbsMain.Children.Add(lstApplication, new Rectangle(0, 0, 1, 1), AbsoluteLayoutFlags.All);
            AbsMain.Children.Add(Indicatior, new Rectangle(0, 0, 1, 1), AbsoluteLayoutFlags.All);
            MainGrid.Children.Add(AbsMain, 0, 3);

            Content = MainGrid;
        }
        #endregion

        #region PickerStatus Color Set On Pending Or Rejected Or Approved

        /// <summary>
        /// Colours the picker text by index in the same order the loaders use for status codes: 0
        /// pending ("P"), 1 rejected ("R"), 2 approved ("A"). Any other index, such as -1 when
        /// nothing is selected, leaves the current colour unchanged.
        /// </summary>
        private void PckrStatusType_SelectedIndexChanged(object sender, EventArgs e)
        {
            var IsPendingOrRejectedORApproved = PckrStatusType.SelectedIndex;
            if (IsPendingOrRejectedORApproved == 0)
            {
                PckrStatusType.TextColor = ResourceColor("PendingLabelColor");
            }
            else if (IsPendingOrRejectedORApproved == 1)
            {
                PckrStatusType.TextColor = ResourceColor("RejectLabelColor");
            }
            else if (IsPendingOrRejectedORApproved == 2)
            {
                PckrStatusType.TextColor = ResourceColor("ApproveLabelColor");
            }
        }

        /// <summary>
        /// A colour of the page's resources, else of the application's. InitializeComponent's
        /// dictionary holds only the two converters, so a key neither defines gives the default
        /// colour instead of throwing.
        /// </summary>
        private Xamarin.Forms.Color ResourceColor(string key)
        {
            object value;
            // A key that is found but holds a value other than a Color throws InvalidCastException
            // here instead of falling through to the application lookup.
            if (Resources != null && Resources.TryGetValue(key, out value))
                return (Xamarin.Forms.Color)value;
            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
                return (Xamarin.Forms.Color)value;
            return Xamarin.Forms.Color.Default;
        }

        #endregion
        #region ONAPPEARING
        protected override void OnAppearing()
        {
            base.OnAppearing();

            // The flag is cleared before the message is sent, so one raised flag produces one
            // UpdateApplicationStatus message however often the page reappears afterwards; the
            // page itself is the sender.
            if (Settings.IsApplyLeaveSCF)
            {
                Settings.IsApplyLeaveSCF = false;
                MessagingCenter.Send<ApplicationStatus>(this, "UpdateApplicationStatus");
            }
        }
        #endregion

        #region STATUS IMAGE CLICK

        private async void imgForApprove_Tapped(object sender, EventArgs e)
        {
            // ClassId is parsed as an integer and used twice: as the index into EmployeeLeave for
            // the name and as the second ApprovalList argument. The first argument ("true" here)
            // tells the status apart, while the literal 1, null and the current year are passed
            // unchanged.
            await Navigation.PushAsync(new ApprovalList("true", Convert.ToInt32(imgForApprove.ClassId), 1, EmployeeLeave[Convert.ToInt32(imgForApprove.ClassId)].FirstLastName, null, Convert.ToInt32(DateTime.Now.Year)));
        }

        private async void imgForPending_Tapped(object sender, EventArgs e)
        {
            // Same call shape as the approve handler but with "false"; the reject handler passes
            // "FALSE", so pending and rejected differ only in the letter case of that argument.
            await Navigation.PushAsync(new ApprovalList("false", Convert.ToInt32(imgForPending.ClassId), 1, EmployeeLeave[Convert.ToInt32(imgForPending.ClassId)].FirstLastName, null, Convert.ToInt32(DateTime.Now.Year)));
        }

        private async void imgForReject_Tapped(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new ApprovalList("FALSE", Convert.ToInt32(imgForReject.ClassId), 1, EmployeeLeave[Convert.ToInt32(imgForReject.ClassId)].FirstLastName, null, Convert.ToInt32(DateTime.Now.Year)));
        }
        #endregion


        #region Get My Dependent List
        /// <summary>
        /// Rebuilt by GetauthorizedEmployees and read by GetLeaveStatus, which runs one full load
        /// pass per entry; it is created anew on each call, so a second call never appends to an
        /// older list.
        /// </summary>
        ObservableCollection<AuthorizingEmployees> ObjCCAuthorizing;
        /// <summary>
        /// Gathers the employees for this page, syncing local tables with remote services along the
        /// way, and ends by queueing GetLeaveStatus. Office, organisation and employee values all
        /// come from the first row of each local table. Two sources are possible: local
        /// organisation-structure employees, or, when that office has none, a delegate check
        /// followed by an employee download.
        /// </summary>
        private async void GetauthorizedEmployees()
        {
            // Offline exits before any loader is shown and before GetLeaveStatus is queued, so the
            // list stays empty until a pull-to-refresh.
            bool InternetStatus = await CheckInternetStateInLeave();
            if (InternetStatus == false)
            {
                return;
            }

            await ActivityIndicatorShowHide(true, AppResources.LoaderGettingInformation_);
            bool Status = false;
            Indicatior.IsRunning = false;
            Indicatior.IsVisible = false;
            // empDetailtimestamp starts at this fixed base value; each lookup below may replace
            // it, and every empty table resets it to the same value.
            DateTime empDetailtimestamp = new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            int OrgId = 0;
            int DutyStationId = 0;
            int OfficeId = 0;
            OrgDbService OdS = new OrgDbService();
            List<OrganizationDb> OrgId1 = await OdS.GetOrg();
            // OfficeId stays 0 when no organisation or office row exists, and that 0 is then
            // passed to every office-scoped query and service call below.
            if (OrgId1.Count > 0)
            {
                OrgId = OrgId1[0].OrganisationID;
                OfficeDbService OfficeDbS = new OfficeDbService();
                var Office = await OfficeDbS.GetOffice();
                if (Office.Count() > 0)
                {
                    OfficeId = Office[0].OfficeID;
                }
                else
                {
                    OfficeId = 0;
                }
            }
            else
            {
                empDetailtimestamp = new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            }
            EmployeeInformationDbService EDBS = new EmployeeInformationDbService();
            var EmpInfo = await EDBS.GetEmployeeInformation();
            if (EmpInfo.Count() > 0)
            {
                empDetailtimestamp = EmpInfo[0].TimeStamp;
                DutyStationId = EmpInfo[0].CostCenterID;
            }
            else
            {
                empDetailtimestamp = new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            }
            MyEmployeeDetailDbService CCDS = new MyEmployeeDetailDbService();
            // Looks up the current user within OfficeId; when found, that row's EmpDetailTimeStamp
            // is the one passed to DataSynMyEmployee.
            var MyEmp = await CCDS.GetEmployeewithUserID(int.Parse(Settings.UserID), OfficeId);
            if (MyEmp.Count() > 0)
            {
                empDetailtimestamp = MyEmp[0].EmpDetailTimeStamp;
                DutyStationId = MyEmp[0].EmpDutyStationID;
                bool Empresponse = await CommonMasterApiService.Instance.DataSynMyEmployee(int.Parse(Settings.UserID), empDetailtimestamp);
            }


            AuthorizingEmployees obj;
            ObjCCAuthorizing = new ObservableCollection<AuthorizingEmployees>();
            ObjCCAuthorizing.Clear();
            OrgDetailDbService ODDS = new OrgDetailDbService();
            var CCDetalOrg = await ODDS.GetOrgDuty(OfficeId);
            // Whatever the earlier steps left in empDetailtimestamp, this block replaces it, so
            // GetORgStructure receives the first org-detail row's TimeStamp, or the base value
            // when the office has no rows.
            if (CCDetalOrg.Count() > 0)
            {
                if (CCDetalOrg[0].TimeStamp == new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc))
                {
                    empDetailtimestamp = new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                }
                else
                {
                    empDetailtimestamp = CCDetalOrg[0].TimeStamp;
                }
            }
            else
            {
                empDetailtimestamp = new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            }


            HttpResponseMessage response = new HttpResponseMessage();
            OrgStructureServices OSS = new OrgStructureServices();
            response = await OSS.GetORgStructure(empDetailtimestamp, OfficeId);
            // Compares the status name text, so only a 200 response counts as success; any other
            // status skips the save and leaves the local structure as it was.
            if (response.StatusCode.ToString() == "OK")
            {
                var EmpDetails = JSonConvertDeSerializeobject.DeserializeObject<List<MyActingMyEmployeeDetail>>(response.Content.ReadAsStringAsync().Result);
                if (EmpDetails.Count() > 0)
                {
                    empDetailtimestamp = EmpDetails[0].Timestamp;
                    for (int i = 0; i < EmpDetails.Count; i++)
                    {
                        await ODDS.SaveOrgStructureAsync(EmpDetails, OfficeId);
                    }
                }
            }
            EmployeeDbService EDS = new EmployeeDbService();
            // The employee list is read after the optional structure save; sorting by
            // FirstLastName fixes the display order used below.
            var Employees = await ODDS.GetAllEmployees(OfficeId);
            var ArhcivedEmployees = await EDS.GetEmployee(int.Parse(Settings.UserID));
            var LocalEmp = Employees.OrderBy(x => x.FirstLastName).ToList();
            // With local employees present, the current user (taken from GetEmployee, not from
            // this list) goes first, then every sorted employee whose UserID differs from
            // Settings.UserID, so the user never appears twice. E.g. sorted Ann(5), Ben(7), Cy(9)
            // with user 5 gives user 5, Ben, Cy.
            if (LocalEmp.Count() > 0)
            {
                obj = new AuthorizingEmployees();
                obj.UserId = ArhcivedEmployees[0].UserID;
                obj.Designation = ArhcivedEmployees[0].DutyPositionName;
                obj.Name = ArhcivedEmployees[0].FirstLastName;
                obj.ImageUrl = ArhcivedEmployees[0].ImageURL;
                ObjCCAuthorizing.Add(obj);
                foreach (var item in LocalEmp)
                {
                    if (item.UserID != int.Parse(Settings.UserID))
                    {
                        obj = new AuthorizingEmployees();
                        obj.UserId = item.UserID;
                        obj.Designation = item.DutyPositionName;
                        obj.Name = item.FirstLastName;
                        obj.ImageUrl = item.ImageURL;
                        ObjCCAuthorizing.Add(obj);
                    }
                }
            }
            else
            {
                // No local employees for this office: the dependents request is built from
                // OfficeId, the user id and the current timestamp, but it is sent only after the
                // delegate check below returns true.
                AllMyDependents AllD = new AllMyDependents();
                AllD.DestinationId = OfficeId;
                AllD.UserId = int.Parse(Settings.UserID);
                AllD.Timestamp = empDetailtimestamp;

                APIServices objapiservices = new APIServices();
                EmployeeInformation MyEmloyee = new EmployeeInformation();
                EmployeeInformationDbService eds = new EmployeeInformationDbService();
                // The signed-in employee's delegate id, user id and duty station come from the
                // first element of the JSON list stored in Settings.ListEmployee.
                var LoginEmployee = JSonConvertDeSerializeobject.DeserializeObject<List<GetEmployeeHomeData>>(Settings.ListEmployee);
                MyEmloyee.AddDelegateId = Convert.ToInt32(LoginEmployee[0].AddDelegateId);
                MyEmloyee.UserID = Convert.ToInt32(LoginEmployee[0].UserID);
                MyEmloyee.CostCenterID = Convert.ToInt32(LoginEmployee[0].DutyStationID);

                HttpResponseMessage responseemployee = new HttpResponseMessage();
                ChangeDelegateServices ObjDelegateService = new ChangeDelegateServices();
                responseemployee = await ObjDelegateService.Delegate(MyEmloyee.AddDelegateId, OfficeId, false);
                // The Delegate response body is read as a JSON boolean; false skips the whole
                // download and leads to the fallback entry below.
                var StatusOfObj = JSonConvertDeSerializeobject.DeserializeObject<bool>(responseemployee.Content.ReadAsStringAsync().Result);
                if (StatusOfObj == true)
                {
                    // The employee download runs on a worker thread via Task.Run, and its response
                    // replaces the earlier org-structure response in the same variable.
                    response = await Task.Run(() => objapiservices.GetEmployeesDataAPIServices(AppSettingsResource.GetEmployeesDataAPI, AllD));
                    if (response.StatusCode.ToString() == "OK")
                    {
                        var LstEmployees = JSonConvertDeSerializeobject.DeserializeObject<List<MyEmployeeDetail>>(response.Content.ReadAsStringAsync().Result);

                        if (LstEmployees != null && LstEmployees.Count > 0)
                        {
                            empDetailtimestamp = LstEmployees[0].Timestamp;
                        }
                        if (LstEmployees != null && LstEmployees.Count > 0)
                        {

                            var empStatus = await eds.GetEmployeeInformation();

                            if (empStatus.Count > 0)
                            {
                                // Only UserID and DutyStationID of this copied record are used
                                // afterwards: the user's duty station is taken from the first
                                // downloaded employee, then synced and written back with
                                // UpdateEmployeeDutyStationID. The copy is made only when local
                                // employee information exists.
                                EmployeeInformationDb employeeInformation = new EmployeeInformationDb { BusinessArea = empStatus[0].BusinessArea, ContractType = empStatus[0].ContractType, CostCenterID = empStatus[0].CostCenterID, CostCenterName = empStatus[0].CostCenterName, DateofJoining = empStatus[0].DateofJoining, DepartmentName = empStatus[0].DepartmentName, DutyPositionID = empStatus[0].DutyPositionID, DutyPositionName = empStatus[0].DutyPositionName, DutyStationID = LstEmployees[0].DutyStationId, DutyStationName = empStatus[0].DutyStationName, EmployeeGroupName = empStatus[0].EmployeeGroupName, EmployeeID = empStatus[0].EmployeeID, EmployeeSubGroupName = empStatus[0].EmployeeSubGroupName, EmployementClass = empStatus[0].EmployementClass, EmpStatusId = empStatus[0].EmpStatusId, EmpStatusName = empStatus[0].EmpStatusName, EmpStausdate = empStatus[0].EmpStausdate, FullName = empStatus[0].FullName, ImageUrl = empStatus[0].ImageUrl, IsSelf = empStatus[0].IsSelf, OfficeID = OfficeId, Organization = empStatus[0].Organization, OrganisationID = empStatus[0].OrganisationID, Phone = empStatus[0].Phone, PositionLatitude = empStatus[0].PositionLatitude, PositionLongitude = empStatus[0].PositionLongitude, ReportingDottedLineToEmpID = empStatus[0].ReportingDottedLineToEmpID, ReportingDottedLineToEmpName = empStatus[0].ReportingDottedLineToEmpName, ReportingDottedLineToPositionID = empStatus[0].ReportingDottedLineToPositionID, ReportingDottedLineToPositionName = empStatus[0].ReportingDottedLineToPositionName, ReportingLocation = empStatus[0].ReportingLocation, ReportingManagerEmail = empStatus[0].ReportingManagerEmail, ReportingManagerEmpID = empStatus[0].ReportingManagerEmpID, ReportingManagerImageUrl = empStatus[0].ReportingManagerImageUrl, ReportingManagerName = empStatus[0].ReportingManagerName, ReportingManagerPhone = empStatus[0].ReportingManagerPhone, ReportingManagerPositionID = empStatus[0].ReportingManagerPositionID, ReportingManagerPositionName = empStatus[0].ReportingManagerPositionName, StructureID = empStatus[0].StructureID, Timestamp = empStatus[0].Timestamp, UserID = empStatus[0].UserID, UserTypeID = empStatus[0].UserTypeID, WorkEmailAddress = empStatus[0].WorkEmailAddress, WorkLocation = empStatus[0].WorkLocation };
                                bool Empresponsep = await CommonMasterApiService.Instance.DataSynMyEmployee((int)employeeInformation.UserID, empDetailtimestamp);
                                int Count = await eds.UpdateEmployeeDutyStationID((int)employeeInformation.UserID, employeeInformation.DutyStationID);
                            }
                            // Leave balances are synced and the downloaded employees saved for
                            // OfficeId; Status becomes true only after all of this, marking the
                            // download path as complete.
                            var SynLeaveBal = await CommonMasterApiService.Instance.DataSynEmployeeLeaveBalance();
                            MyEmployeeDetailDbService OMDBS = new MyEmployeeDetailDbService();
                            await OMDBS.SavemyEmpDetailonlyAsync(LstEmployees, OfficeId);
                            Status = true;
                        }
                    }
                }
                // Any failed step on the download path (delegate false, a non-OK response, or an
                // empty list) ends here, adding only the current user from the archived employee
                // record.
                if (Status == false)
                {
                    obj = new AuthorizingEmployees();
                    obj.UserId = ArhcivedEmployees[0].UserID;
                    obj.Designation = ArhcivedEmployees[0].DutyPositionName;
                    obj.Name = ArhcivedEmployees[0].FirstLastName;
                    obj.ImageUrl = ArhcivedEmployees[0].ImageURL;
                    ObjCCAuthorizing.Add(obj);
                }
                // Runs after either outcome above, adding employees returned for the manager and
                // level-two staff settings, so ObjCCAuthorizing can hold entries from both the
                // fallback and this query.
                var ListCCWithEmployee = await EDS.GetEmployeewithDDAPP(GobalSetting.Manager, GobalSetting.StaffL2);
                if (ListCCWithEmployee.Count() > 0)
                {
                    var LocalEmp1 = ListCCWithEmployee.OrderBy(x => x.FirstLastName).ToList();
                    if (LocalEmp1.Count() > 0)
                    {
                        obj = new AuthorizingEmployees();
                        // The lead entry is the query's own first row, taken before sorting; the
                        // loop then adds each sorted row except the current user.
                        obj.UserId = ListCCWithEmployee[0].UserID;
                        obj.Designation = ListCCWithEmployee[0].DutyPositionName;
                        obj.Name = ListCCWithEmployee[0].FirstLastName;
                        obj.ImageUrl = ListCCWithEmployee[0].ImageURL;
                        ObjCCAuthorizing.Add(obj);
                        foreach (var item in LocalEmp1)
                        {
                            if (item.UserID != int.Parse(Settings.UserID))
                            {
                                obj = new AuthorizingEmployees();
                                obj.UserId = item.UserID;
                                obj.Designation = item.DutyPositionName;
                                obj.Name = item.FirstLastName;
                                obj.ImageUrl = item.ImageURL;
                                ObjCCAuthorizing.Add(obj);
                            }
                        }
                    }
                }
            }
            // Notification counts are synced before the loader is hidden and the list load is
            // queued.
            var SynNotificationCount = await CommonMasterApiService.Instance.DataSynNotification();
            await ActivityIndicatorShowHide(false, AppResources.LoaderGettingInformation_);
            // Queued on the main thread and not awaited, because GetLeaveStatus touches controls
            // and Resources.
            Device.BeginInvokeOnMainThread(() => GetLeaveStatus());
        }
        /// <summary>
        /// Returning true stops the platform's default back handling; the page pops itself instead,
        /// queued on the main thread.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                await Navigation.PopAsync();
            });
            return true;
        }
        #endregion

        #region GetLEave And Status

        /// <summary>
        /// Loads and binds the applications list. For each entry of ObjCCAuthorizing it runs one
        /// complete pass inside its own try block, so a failure in one pass is reported and the
        /// next pass still runs; each successful pass replaces ItemsSource, leaving the last pass's
        /// result on screen.
        /// </summary>
        private async void GetLeaveStatus()
        {
            foreach (var row in ObjCCAuthorizing)
            {
                try
                {
                    await ActivityIndicatorShowHide(true, AppResources.CreatingHomeMasterSync);
                    // Both picker dates must hold values; if either is null, both bounds become
                    // today, so a cleared To date gives a one-day range from today to today.
                    if (DPickerFrom.NullableDate.HasValue && DPickerTo.NullableDate.HasValue)
                    {
                        datefrom = DPickerFrom.NullableDate.Value.ToString("yyyy-MM-dd");
                        dateto = DPickerTo.NullableDate.Value.ToString("yyyy-MM-dd");
                    }
                    else
                    {
                        datefrom = DateTime.Now.ToString("yyyy-MM-dd");
                        dateto = DateTime.Now.ToString("yyyy-MM-dd");

                    }
                    // Index to status code: 0 "P", 1 "R", 2 "A", anything else "X"; the code goes
                    // with the two date strings and RelevantEmployeeID into the local query.
                    var Status = PckrStatusType.SelectedIndex;
                    string Type;
                    if (Status == 0)
                    {
                        Type = "P";
                    }
                    else if (Status == 1)
                    {
                        Type = "R";
                    }
                    else if (Status == 2)
                    {
                        Type = "A";
                    }
                    else
                    {
                        Type = "X";
                    }

                    LeaveStatusMasterDbService Dblc = new LeaveStatusMasterDbService();

                    // Timings go to Debug.WriteLine, whose calls are compiled out without the
                    // DEBUG symbol; they do not affect the result.
                    Stopwatch stopwatchForMethod = Stopwatch.StartNew();


                    var DbLeaveType = await Dblc.GetLeaveApplicationStatusWithDateAsync(datefrom, dateto, Type, RelevantEmployeeID);

                    stopwatchForMethod.Stop();
                    Debug.WriteLine($"Execution Time: {stopwatchForMethod.ElapsedMilliseconds} ms");



                    EmployeeInformationDbService eds = new EmployeeInformationDbService();

                    stopwatchForMethod.Restart();
                    var GetEmployeeInformation = await eds.GetEmployeeInformation();

                    stopwatchForMethod.Stop();
                    Debug.WriteLine($"Execution Time: {stopwatchForMethod.ElapsedMilliseconds} ms");

                    ApprovalLeaveService objLeaveApprovalService;
                    objLeaveApprovalService = new ApprovalLeaveService();

                    DateTime Date = new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                    APIServices objapiservices = new APIServices();

                    stopwatchForMethod.Restart();
                    // When CallLeaveExpandBalanceLeave returns false, the balance is fetched
                    // directly: the API is asked from the base date for the first local employee's
                    // UserID, the result goes through ExpandGetMyLeaveBalanceAsync1, and its
                    // return value is saved as that employee's LeavePlanEndDate.
                    bool ResponseLeave = await CommonMasterApiService.Instance.CallLeaveExpandBalanceLeave();

                    stopwatchForMethod.Stop();
                    Debug.WriteLine($"Execution Time: {stopwatchForMethod.ElapsedMilliseconds} ms");
                    if (ResponseLeave == false)
                    {

                        stopwatchForMethod.Restart();
                        var responseExpandLeave = await objapiservices.GetLeaveExpandBalance(AppSettingsResource.GetLeaveExpandBalance, Date, GetEmployeeInformation[0].UserID);
                        stopwatchForMethod.Stop();
                        Debug.WriteLine($"Execution Time: {stopwatchForMethod.ElapsedMilliseconds} ms");

                        var expendLstEmployeewiseLeaveBalance = JSonConvertDeSerializeobject.DeserializeObject<List<LeaveMaster>>(responseExpandLeave.Content.ReadAsStringAsync().Result);

                        EmployeeInformationDb employeeInformation = new EmployeeInformationDb { };

                        if (GetEmployeeInformation.Any())
                        {
                            employeeInformation.UserID = GetEmployeeInformation[0].UserID;
                        }

                        var LeavePlan = await objLeaveApprovalService.ExpandGetMyLeaveBalanceAsync1(expendLstEmployeewiseLeaveBalance, 1, employeeInformation);

                        GetEmployeeInformation[0].LeavePlanEndDate = LeavePlan;

                        await eds.AddorUpdateAsync(GetEmployeeInformation[0]);


                        // After the direct refresh, the background leave-balance marker in app
                        // data is set from GobalSetting.
                        AppSettingData.IsBackGroundWorkingInLeaveBalance = GobalSetting.BackGroundUserIdInLeaveBalance_Now;


                    }
                    stopwatchForMethod.Restart();
                    // Used below to decode each row's Reason with JavaScriptStringDecode before
                    // display.
                    JavaScriptEncode JvsEncoder = new JavaScriptEncode();

                    stopwatchForMethod.Stop();
                    Debug.WriteLine($"Execution Time: {stopwatchForMethod.ElapsedMilliseconds} ms");

                    // Rows are copied into LeaveApplicationStatus objects; Designation and
                    // CostCenterName come from the signed-in employee's record, so every row shows
                    // the same values, and ApproveStatusId is copied into
                    // ApproveRejectPendingColor as well.
                    if (DbLeaveType.Any())
                    {
                        ObservableCollection<LeaveApplicationStatus> LeaveApproval = new ObservableCollection<LeaveApplicationStatus>();
                        int Length;

                        stopwatchForMethod.Restart();
                        foreach (var items in DbLeaveType)
                        {
                            int LeaveTypesLength;
                            ObservableCollection<LeaveTypes> LeaveTypes = new ObservableCollection<LeaveTypes>();
                            // Caps the chip count at one: a LeaveCount above 1 gives one pass
                            // starting at position 1, a LeaveCount of 1 gives the same, and 0 or
                            // less gives no chip. E.g. LeaveCount 4 with LeaveDatesType
                            // "am,pm,am,pm" yields a single chip from the first token.
                            if (items.LeaveCount > 1)
                            {
                                LeaveTypesLength = 1;
                                Length = 1;
                            }
                            else
                            {
                                LeaveTypesLength = items.LeaveCount;
                                Length = items.LeaveCount;
                            }
                            // Length counts the passes left and LeaveTypesLength is the 1-based
                            // token position given to CheckAmPm; with Length at most 1, the body
                            // runs once or not at all.
                            while (Length > 0)
                            {
                                var Check = CheckAmPm(items.LeaveDatesType, LeaveTypesLength);
                                // CheckAmPm returns an AppResources label, and the AM or PM
                                // colours apply only when that label equals the literal "AM" or
                                // "PM"; any other text takes the full-day colours.
                                if (Check == "AM")
                                {
                                    LeaveTypes.Add(
                                                   new LeaveTypes
                                                   { LeaveType = AppResources.LAM, BackgroundColor = ResourceColor("FrameAMBackgroundColor"), TextColor = ResourceColor("FrameAMTextColor") }
                                                   );

                                }
                                else if (Check == "PM")
                                {
                                    LeaveTypes.Add(
                                                    new LeaveTypes
                                                    { LeaveType = AppResources.LPM, BackgroundColor = ResourceColor("FramePMBackgroundColor"), TextColor = ResourceColor("FramePMTextColor") }
                                                    );
                                }
                                else
                                {
                                    LeaveTypes.Add(
                                                    new LeaveTypes
                                                    { LeaveType = AppResources.LFullDay, BackgroundColor = ResourceColor("FrameFDBackgroundColor"), TextColor = ResourceColor("FrameFDTextColor") }
                                                    );
                                }
                                Length--;
                                LeaveTypesLength++;
                            }

                            LeaveApproval.Add(new LeaveApplicationStatus
                            {
                                LeaveApplyID = items.LeaveApplyID,
                                Reason = JvsEncoder.JavaScriptStringDecode(items.Reason),
                                LeaveStatusID = items.LeaveStatusID,
                                LeaveStatusCode = items.LeaveStatusCode,
                                LeaveStatus = items.LeaveStatus,
                                LeaveTypeID = items.LeaveTypeID,
                                LeaveTypeName = items.LeaveTypeName,
                                HexCode = items.HexCode,
                                LeaveFrom = items.LeaveFrom,
                                LeaveTo = items.LeaveTo,
                                LeaveCount = items.LeaveCount,
                                ApproveStatusId = items.ApproveStatusId,
                                ApproveRejectPendingColor = items.ApproveStatusId,
                                LeaveFourmTo = items.LeaveFourmTo,
                                LeaveDatesType = items.LeaveDatesType,
                                IsAM = items.IsAM,
                                IsPM = items.IsPM,
                                AMPMByIcions = items.AMPMByIcions,
                                LeaveTypes = LeaveTypes,
                                ApplicantUserName = eds.GetEmployeeNameAsync(items.UserId),
                                ApprovalUserName = eds.GetEmployeeNameAsync(items.ApprovalId),
                                Designation = GetEmployeeInformation[0].DutyPositionName,
                                CostCenterName = GetEmployeeInformation[0].DutyStationName,
                                UserId = items.UserId,
                                ApprovalId = items.ApprovalId
                            });
                        }
                        // NoRecordFound and the list share the last grid row, so the two
                        // visibility flags are always set as a pair.
                        NoRecordFound.IsVisible = false;
                        lstApplication.IsVisible = true;
                        lstApplication.ItemsSource = LeaveApproval;
                    }
                    else
                    {
                        NoRecordFound.IsVisible = true;
                        lstApplication.IsVisible = false;
                    }
                }
                catch (Exception ex)
                {
                    // The StackTrace is taken from the outermost exception before ex is walked
                    // inward below; its last frame supplies the line number appended to the
                    // message, which is 0 when no symbol file is present.
                    var st = new StackTrace(ex, true);
                    var allMessages = ex.Message;
                    var allStacktrace = ex.StackTrace;
                    // Inner messages and traces are prefixed, so the innermost comes first: an
                    // outer "A" with inner "B" gives "B A".
                    while (ex.InnerException != null)
                    {
                        allMessages = ex.InnerException.Message + " " + allMessages;
                        allStacktrace = ex.InnerException.StackTrace + " " + allStacktrace;
                        ex = ex.InnerException;
                    }

                    var frame = st.GetFrame(st.FrameCount - 1);
                    var Line = frame.GetFileLineNumber();
                    allMessages = allMessages + " " + AppResources.LineNumber + Line;
                    // The user decides whether the details are stored; answering No saves nothing
                    // and the loop moves on to the next pass.
                    bool SendErrorLog = await DisplayAlert(string.Empty, allMessages + System.Environment.NewLine + " " + AppResources.SentInformation, AppResources.Yes, AppResources.No);
                    if (SendErrorLog)
                    {
                        ErrorLogServices ObjErrorLogSer = new ErrorLogServices();
                        ErrorLog ObjErr = new ErrorLog();
                        ObjErr.Timestamp = DateTime.Now;
                        ObjErr.UserID = (int)GobalSetting.UserID;
                        // The log records the current time, GobalSetting's user id and platform,
                        // and the fixed control name "LeaveConsole.xaml".
                        ObjErr.ControlName = "LeaveConsole.xaml";
                        ObjErr.Description = allMessages;
                        ObjErr.StackTrace = allStacktrace;
                        ObjErr.Platform = GobalSetting.DevicePlatform;
                        await ObjErrorLogSer.SaveErrorLog(ObjErr);
                    }
                }
                finally
                {
                    // Runs after every pass, success or failure, so the loader is hidden after
                    // each entry and shown again at the start of the next.
                    await ActivityIndicatorShowHide(false, AppResources.CreatingHomeMasterSync);
                }
            }
        }

        /// <summary>
        /// Picks one comma-separated token by 1-based position and converts it: 1 reads token 0, 2
        /// reads token 1, and any other count, including 0 or 4, reads token 2. A string with fewer
        /// tokens than that position throws IndexOutOfRangeException, and a null string throws
        /// NullReferenceException on Split.
        /// </summary>
        private string CheckAmPm(string LeaveDatesType, int Count)
        {
            // Tokens keep surrounding spaces, so "am, pm" gives " pm" as token 1, which
            // ConvertLeaveDayType then treats as a full day.
            string[] words = LeaveDatesType.Split(',');

            if (Count == 1)
            {
                var converted = ConvertLeaveDayType(words[0]);
                return converted;
            }
            else if (Count == 2)
            {
                var converted = ConvertLeaveDayType(words[1]);
                return converted;
            }
            else
            {
                var converted = ConvertLeaveDayType(words[2]);
                return converted;
            }
        }

        /// <summary>
        /// Case-insensitive match on "am" or "pm" returns the matching label; any other token,
        /// including an empty one, means a full day. A null token throws NullReferenceException.
        /// </summary>
        private string ConvertLeaveDayType(string Type)
        {
            if (Type.Equals("am", StringComparison.OrdinalIgnoreCase))
            {
                return AppResources.LAM;
            }
            else if (Type.Equals("pm", StringComparison.OrdinalIgnoreCase))
            {
                return AppResources.LPM;
            }
            else
            {
                return AppResources.LFullDay;
            }
        }
        #endregion

        #region LIST PULLED
        /// <summary>
        /// Pull-to-refresh handler doing one pass of the GetLeaveStatus work: it clears the list
        /// first so stale rows vanish while loading, then queries with the current pickers and
        /// rebuilds the rows. Unlike GetLeaveStatus it runs once, not once per ObjCCAuthorizing
        /// entry, and it records no timings.
        /// </summary>
        private async void LstPulled(object sender, EventArgs e)
        {
            lstApplication.ItemsSource = null;
            try
            {
                await ActivityIndicatorShowHide(true, AppResources.CreatingHomeMasterSync);
                if (DPickerFrom.NullableDate.HasValue && DPickerTo.NullableDate.HasValue)
                {
                    datefrom = DPickerFrom.NullableDate.Value.ToString("yyyy-MM-dd");
                    dateto = DPickerTo.NullableDate.Value.ToString("yyyy-MM-dd");
                }
                else
                {
                    datefrom = DateTime.Now.ToString("yyyy-MM-dd");
                    dateto = DateTime.Now.ToString("yyyy-MM-dd");

                }
                var Status = PckrStatusType.SelectedIndex;
                string Type;
                if (Status == 0)
                {
                    Type = "P";
                }
                else if (Status == 1)
                {
                    Type = "R";
                }
                else if (Status == 2)
                {
                    Type = "A";
                }
                else
                {
                    Type = "X";
                }
                LeaveStatusMasterDbService Dblc = new LeaveStatusMasterDbService();
                var DbLeaveType = await Dblc.GetLeaveApplicationStatusWithDateAsync(datefrom, dateto, Type, RelevantEmployeeID);

                EmployeeInformationDbService eds = new EmployeeInformationDbService();
                var GetEmployeeInformation = await eds.GetEmployeeInformation();

                ApprovalLeaveService objLeaveApprovalService;
                objLeaveApprovalService = new ApprovalLeaveService();

                DateTime Date = new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                APIServices objapiservices = new APIServices();

                // Same fallback as in GetLeaveStatus: a false result triggers a direct balance
                // fetch and a new LeavePlanEndDate for the first local employee.
                var ResponseLeave = await CommonMasterApiService.Instance.CallLeaveExpandBalanceLeave();
                if (ResponseLeave == false)
                {
                    var responseExpandLeave = await objapiservices.GetLeaveExpandBalance(AppSettingsResource.GetLeaveExpandBalance, Date, GetEmployeeInformation[0].UserID);
                    var expendLstEmployeewiseLeaveBalance = JSonConvertDeSerializeobject.DeserializeObject<List<LeaveMaster>>(responseExpandLeave.Content.ReadAsStringAsync().Result);

                    EmployeeInformationDb employeeInformation= new EmployeeInformationDb { };
                    
                    if (GetEmployeeInformation.Any())
                    {
                        employeeInformation.UserID = GetEmployeeInformation[0].UserID;
                    }

                    var LeavePlan = await objLeaveApprovalService.ExpandGetMyLeaveBalanceAsync1(expendLstEmployeewiseLeaveBalance, 1, employeeInformation);
                    GetEmployeeInformation[0].LeavePlanEndDate = LeavePlan;
                    await eds.AddorUpdateAsync(GetEmployeeInformation[0]);
                    AppSettingData.IsBackGroundWorkingInLeaveBalance = GobalSetting.BackGroundUserIdInLeaveBalance_Now;

                }
                JavaScriptEncode JvsEncoder = new JavaScriptEncode();
                if (DbLeaveType.Any())
                {
                    ObservableCollection<LeaveApplicationStatus> LeaveApproval = new ObservableCollection<LeaveApplicationStatus>();
                    int Length;
                    foreach (var items in DbLeaveType)
                    {
                        int LeaveTypesLength;
                        ObservableCollection<LeaveTypes> LeaveTypes = new ObservableCollection<LeaveTypes>();
                        if (items.LeaveCount > 1)
                        {
                            LeaveTypesLength = 1;
                            Length = 1;
                        }
                        else
                        {
                            LeaveTypesLength = items.LeaveCount;
                            Length = items.LeaveCount;
                        }
                        while (Length > 0)
                        {
                            var Check = CheckAmPm(items.LeaveDatesType, LeaveTypesLength);
                            if (Check == "AM")
                            {
                                LeaveTypes.Add(
                                               new LeaveTypes
                                               { LeaveType = AppResources.LAM, BackgroundColor = ResourceColor("FrameAMBackgroundColor"), TextColor = ResourceColor("FrameAMTextColor") }
                                               );

                            }
                            else if (Check == "PM")
                            {
                                LeaveTypes.Add(
                                                new LeaveTypes
                                                { LeaveType = AppResources.LPM, BackgroundColor = ResourceColor("FramePMBackgroundColor"), TextColor = ResourceColor("FramePMTextColor") }
                                                );
                            }
                            else
                            {
                                LeaveTypes.Add(
                                                new LeaveTypes
                                                { LeaveType = AppResources.LFullDay, BackgroundColor = ResourceColor("FrameFDBackgroundColor"), TextColor = ResourceColor("FrameFDTextColor") }
                                                );
                            }
                            Length--;
                            LeaveTypesLength++;
                        }

                        LeaveApproval.Add(new LeaveApplicationStatus
                        {
                            LeaveApplyID = items.LeaveApplyID,
                            Reason = JvsEncoder.JavaScriptStringDecode(items.Reason),
                            LeaveStatusID = items.LeaveStatusID,
                            LeaveStatusCode = items.LeaveStatusCode,
                            LeaveStatus = items.LeaveStatus,
                            LeaveTypeID = items.LeaveTypeID,
                            LeaveTypeName = items.LeaveTypeName,
                            HexCode = items.HexCode,
                            LeaveFrom = items.LeaveFrom,
                            LeaveTo = items.LeaveTo,
                            LeaveCount = items.LeaveCount,
                            ApproveStatusId = items.ApproveStatusId,
                            ApproveRejectPendingColor = items.ApproveStatusId,
                            LeaveFourmTo = items.LeaveFourmTo,
                            LeaveDatesType = items.LeaveDatesType,
                            IsAM = items.IsAM,
                            IsPM = items.IsPM,
                            AMPMByIcions = items.AMPMByIcions,
                            LeaveTypes = LeaveTypes,
                            ApplicantUserName = eds.GetEmployeeNameAsync(items.UserId),
                            ApprovalUserName = eds.GetEmployeeNameAsync(items.ApprovalId),
                            Designation = GetEmployeeInformation[0].DutyPositionName,
                            CostCenterName = GetEmployeeInformation[0].DutyStationName,
                            UserId = items.UserId,
                            ApprovalId = items.ApprovalId
                        });
                    }
                    NoRecordFound.IsVisible = false;
                    lstApplication.IsVisible = true;
                    lstApplication.ItemsSource = LeaveApproval;
                }
                else
                {
                    NoRecordFound.IsVisible = true;
                    lstApplication.IsVisible = false;
                }
            }
            catch (Exception ex)
            {
                // Error handling matches GetLeaveStatus: innermost message first, line number from
                // the outermost trace's last frame, and a log stored only if the user agrees.
                var st = new StackTrace(ex, true);
                var allMessages = ex.Message;
                var allStacktrace = ex.StackTrace;
                while (ex.InnerException != null)
                {
                    allMessages = ex.InnerException.Message + " " + allMessages;
                    allStacktrace = ex.InnerException.StackTrace + " " + allStacktrace;
                    ex = ex.InnerException;
                }

                var frame = st.GetFrame(st.FrameCount - 1);
                var Line = frame.GetFileLineNumber();
                allMessages = allMessages + " " + AppResources.LineNumber + Line;
                bool SendErrorLog = await DisplayAlert(string.Empty, allMessages + System.Environment.NewLine + " " + AppResources.SentInformation, AppResources.Yes, AppResources.No);
                if (SendErrorLog)
                {
                    ErrorLogServices ObjErrorLogSer = new ErrorLogServices();
                    ErrorLog ObjErr = new ErrorLog();
                    ObjErr.Timestamp = DateTime.Now;
                    ObjErr.UserID = (int)GobalSetting.UserID;
                    ObjErr.ControlName = "LeaveConsole.xaml";
                    ObjErr.Description = allMessages;
                    ObjErr.StackTrace = allStacktrace;
                    ObjErr.Platform = GobalSetting.DevicePlatform;
                    await ObjErrorLogSer.SaveErrorLog(ObjErr);
                }
            }
            finally
            {
                await ActivityIndicatorShowHide(false, AppResources.CreatingHomeMasterSync);
                // Resets the list's pull spinner in every case; without it the refresh indicator
                // would keep spinning after an error.
                lstApplication.IsRefreshing = false;
            }
        }

        #endregion
    }

}
