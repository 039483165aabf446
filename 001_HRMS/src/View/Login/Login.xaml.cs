/*
 * Drives the sign-in screen. It checks that username and password are filled in, then sends them
 * with the URL-encoded device id to either the login service or the device-update service. On a
 * flagged reply it builds the local SQLite repositories, downloads and saves the user profile, and
 * replaces the app's main page with MenuMaster. The profile call fills static App fields such as
 * the leave balances and sets TotalInsertedData, which the caller reads afterwards to decide
 * whether login succeeded. Behaviour branches on App.pname, with "silver" and "elvaro" taking
 * their own paths for table reset, tokens and leave balances. A further group of methods fills
 * place names for offline check-in records through a reverse-geocoding request and posts them in
 * one batch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Newtonsoft.Json;
using HRMS.AppResource;
using HRMS.Interface;
using Xamarin.Forms;
using System.Threading.Tasks;
using HRMS.TableRepository;
using System.Net;
using HRMS.TableAttributes;
using HRMS.ServiceClasses;
using static HRMS.ServiceClasses.ServiceClasses;
using HRMS.View.MenuMaster;

namespace HRMS.View.Login
{
    public partial class Login : ContentPage
    {
        #region Class Level Declaration
        /// <summary>
        /// These statics have the same names as those on MenuMaster, but InitalizeCreateTable and
        /// DeleteTables in this class work on MenuMaster's copies, not these.
        /// </summary>
        public static AttendanceDetailsRepository repoAttendanceDetails { get; set; }
        public static TimeSheetRepository repoTimeSheet { get; set; }
        public static HolidaysRepository repoHolidays { get; set; }
        public static CheckInOutRepository repoCheckInOut { get; set; }
        public static CheckInOutDtlRepository repoCheckInOutDtl { get; set; }
        public static SiteInfoRepository repoSiteInfo { get; set; }
        public static BralerenCheckInOutRepository repoBralerenCheckInOut { get; set; }
        public static ApplicationStatusDetailRepository repoApplicationStatusDetail { get; set; }
        public static ApplicationApprovalRepository repoApplicationApproval { get; set; }
        public static NewsLetterDetailRepository repoNewsLetterDetail { get; set; }
        public static VacancyDetailRepository repoVacancyDetail { get; set; }
        public static MyFavoriteRepository repoFavorite { get; set; }
        public static ResourceManagementRepository repoResourceManagementRepository { get; set; }
        public static TravelApplicationRepository repoTravelApplicationRepository { get; set; }
        public static TravelExpenseRepository repoTravelExpenseRepository { get; set; }
        public static TravelModeRepository repoTravelModeRepository { get; set; }
        public static LocalConveyanceRepository repoLocalConveyanceRepository { get; set; }
        public static LodgingExpenseRepository repoLodgingExpenseRepository { get; set; }
        public static MealExpenseRepository repoMealExpenseRepository { get; set; }
        public static PersonalConveyanceRepository repoPersonalConveyanceRepository { get; set; }
        public static OtherExpenseRepository repoOtherExpenseRepository { get; set; }
        public static LocationRepository repoLocationRepository { get; set; }
        #endregion

        #region Public Property Declaration
        /// <summary>
        /// Employee code of the signed-in user, copied from the saved profile in
        /// CallWebServiceForUserProfile; it stays empty until a profile reply is accepted.
        /// </summary>
        public string empCode = "";
        #endregion

        #region private Fileds

        /// <summary>
        /// Holds the return value of App.repoStorage.Save for the profile; both login methods treat
        /// a value above zero as success. It is written only when a profile is saved, so a later
        /// failed attempt on the same page leaves the earlier count in place.
        /// </summary>
        private int TotalInsertedData = 0;
        /// <summary>
        /// Profile built from the server reply; a new object replaces it on each accepted profile
        /// response.
        /// </summary>
        private ServiceClasses.ServiceClasses.Profile objProfile = new ServiceClasses.ServiceClasses.Profile();
        /// <summary>
        /// Device id is URL-encoded once when the page is created, so it can be appended directly
        /// to every query string below.
        /// </summary>
        private string Encode_DeviceID = System.Net.WebUtility.UrlEncode(App.DeviceId);

        /// <summary>
        /// Reverse-geocoding request template whose {0} and {1} are filled with latitude and
        /// longitude in GetOfflineLocationData; the reply is read as XML.
        /// </summary>
        private string googleAPI = "http://maps.googleapis.com/maps/api/geocode/xml?latlng={0},{1}&sensor=false";
        /// <summary>
        /// Addresses from the latest geocoding reply; set to null when a lookup fails, so the
        /// caller falls back to a fixed place name.
        /// </summary>
        private List<string> listOfAddress = new List<string>();
        /// <summary>
        /// Offline check-in records that GetOfflineLocationData posts; a null or empty list makes
        /// that method do nothing.
        /// </summary>
        private List<SilverCheckInOut> lcListOffline = new List<SilverCheckInOut>();

        #endregion

        #region "ctor"
        /// <summary>
        /// Builds the page and wires the forgot-password link, except for the "silver" build, which
        /// hides the link and does not clear stored data.
        /// </summary>
        public Login()
        {
            InitializeComponent();
            // Forces a full garbage collection while the page is built.
            GC.Collect();

            // Pages pushed from this one show an empty back-button title.
            NavigationPage.SetBackButtonTitle(this, "");

            // Only when the native height is exactly 2436 is the version label centred vertically
            // and given a 10-unit bottom margin; every other height keeps the XAML layout.
            if (App.DeviceNativeHeight == 2436)
            {
                lblVersion.VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center;
                lblVersion.Margin = new Thickness(0, 0, 0, 10);
            }

            if (App.pname != "silver")
            {
                TapGestureRecognizer tap_ForgotPassword = new TapGestureRecognizer();
                tap_ForgotPassword.Tapped += ForgotPasswordClick_Tapped;
                LblForgotPassword.GestureRecognizers.Add(tap_ForgotPassword);

                // Every non-"silver" build clears App.repoStorage each time this page is
                // constructed, so a profile stored in an earlier session does not survive a return
                // to login.
                App.repoStorage.DeleteAllData();
            }
            else
            {
                LblForgotPassword.IsVisible = false;
            }

            var myAppVersionInterface = DependencyService.Get<IGetAppVersion>();
            // Joins the version reported by the platform IGetAppVersion service with the date
            // taken from the resources.
            lblVersion.Text = "Version : v" + myAppVersionInterface.GetMyAppVersion() + " | Updated Date : " + AppResources.VersionDate;
        }

        /// <summary>
        /// Makes sure the storage table exists each time the page is shown, because the profile
        /// save in CallWebServiceForUserProfile writes to it.
        /// </summary>
        protected override void OnAppearing()
        {
            App.repoStorage.CreateStorageTable();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Collects again once the page leaves the screen.
            GC.Collect();
        }
        #endregion

        #region User - Defined Methods

        /// <summary>
        /// Shows one alert for whichever field is empty, and checks the both-empty case first so
        /// the user gets a single combined message. It returns nothing and does not stop the
        /// caller; the web-service methods repeat the non-empty check and simply skip the request
        /// when a field is empty.
        /// </summary>
        private void CheckUsernamePasswordData()
        {
            if (String.IsNullOrEmpty(TxtUsername.Text) && (String.IsNullOrEmpty(TxtPassword.Text)))
            {
                DisplayAlert(AppResources.LMessage, AppResources.VUsernamePassword, AppResources.LOK);
            }
            else if (String.IsNullOrEmpty(TxtUsername.Text))
            {
                DisplayAlert(AppResources.LMessage, AppResources.VUsername, AppResources.LOK);
            }
            else if (String.IsNullOrEmpty(TxtPassword.Text))
            {
                DisplayAlert(AppResources.LMessage, AppResources.VPassword, AppResources.LOK);
            }
        }

        /// <summary>
        /// Checks the credentials against the server and, on success, prepares the local tables,
        /// saves the profile, registers the push token and opens MenuMaster. Every failure is
        /// reported with an alert rather than thrown to the button handler.
        /// </summary>
        private async Task CallWebServiceForLogin()
        {
            // Does nothing silently when a field is empty, because CheckUsernamePasswordData has
            // already shown the alert.
            if (!String.IsNullOrEmpty(TxtUsername.Text) && !String.IsNullOrEmpty(TxtPassword.Text))
            {
                try
                {                   
                    // Credentials are URL-encoded so that characters such as & or = do not break
                    // the query string.
                    var strUserName = WebUtility.UrlEncode(TxtUsername.Text);
                    var strPassword = WebUtility.UrlEncode(TxtPassword.Text);
                    var baseUrl = App.BaseURL;

                    // The query sends UserName, Password and DeviceId, in that order, appended
                    // directly to the service prefix.
                    UserLogin_check_Up response = await GetResponseFromWebService.GetResponse<UserLogin_check_Up>(ServiceURL.LoginUri_Check_Username_Password + "UserName=" + strUserName + "&Password=" + strPassword + "&DeviceId=" + Encode_DeviceID);

                    // A null reply is treated as a server error; a reply whose Flag is false shows
                    // the server's own message instead.
                    if (response != null)
                    {
                        if (response.Flag)
                        {
                            // Connectivity is checked again after the login reply, since the
                            // profile and token calls below also need the network.
                            if (App.CheckInternetConnection())
                            {
                                // Tables must exist before the profile is saved and before
                                // MenuMaster reads its repositories.
                                this.InitalizeCreateTable();

                                // Fills TotalInsertedData and the App profile fields. It reports
                                // its own errors, so this method sees the outcome only through
                                // TotalInsertedData.
                                await CallWebServiceForUserProfile(response.Emp_Cd);

                                IGetTokenID o = DependencyService.Get<IGetTokenID>();
                                // Token registration runs for every build on this path, unlike the
                                // device-update path, which skips it for "elvaro".
                                await o.GetTokenID();

                                // A save count of zero means the profile never reached local
                                // storage, so the user stays on the login page and sees a storage
                                // error.
                                if (TotalInsertedData > 0)
                                {
                                    App.IsLoginSuccessfull = App.checkLogin = true;
                                    // Replacing MainPage discards this login page; the false and
                                    // empty arguments are passed to MenuMaster as they stand.
                                    App.Current.MainPage = new MenuMaster.MenuMaster(false, "");
                                    // Any non-empty pname marks Home as the current page.
                                    if (App.pname != "")
                                    {
                                        App.CurrentPage = AppResources.LHome;
                                    }
                                }
                                else
                                {
                                    await DisplayAlert(AppResources.LMessage, AppResources.LSqliteConnectionError, AppResources.LOK);
                                }

                                // App.checkLogin is also set inside CallWebServiceForUserProfile
                                // whenever the profile reply is flagged, so the timer can start
                                // even when the save count was zero.
                                if (App.checkLogin)
                                {
                                    (Xamarin.Forms.Application.Current as App).TurnOnTimer();
                                }
                            }
                            else
                            {
                                await DisplayAlert(AppResources.LAlert, AppResources.LInternetConnection, AppResources.LOK);
                            }
                        }
                        else
                        {
                            if (!response.Flag)
                            {
                                await DisplayAlert(AppResources.LMessage, response.Message, AppResources.LOK);
                            }
                        }
                    }
                    else
                    {
                        await DisplayAlert(AppResources.LError, AppResources.LServerError, AppResources.LOK);
                    }
                }
                catch (Exception exp)
                {
                    // Any exception, network failures included, ends here with a not-responding
                    // alert and the message written to the console.
                    await DisplayAlert(AppResources.LAlert, AppResources.LNotResponding, AppResources.LOK);
                    Console.WriteLine(exp.Message);
                }
            }
        }

        /// <summary>
        /// Follows the same flow as CallWebServiceForLogin but calls the device-update service. It
        /// differs in three ways: "silver" drops and recreates all local tables first, "elvaro"
        /// skips token registration, and success sets only App.IsLoginSuccessfull and never starts
        /// the timer.
        /// </summary>
        private async Task CallWebServiceForUpdateDeviceID()
        {
            if (!String.IsNullOrEmpty(TxtUsername.Text) && !String.IsNullOrEmpty(TxtPassword.Text))
            {
                try
                {
                    string strUserName = WebUtility.UrlEncode(TxtUsername.Text);
                    string strPassword = WebUtility.UrlEncode(TxtPassword.Text);
                    Userlogin_Updatedevice responseupdatedevice = await GetResponseFromWebService.GetResponse<Userlogin_Updatedevice>(ServiceURL.LoginUri_Update_DeviceId + "UserName=" + strUserName + "&Password=" + strPassword + "&DeviceId=" + Encode_DeviceID);
                    if (responseupdatedevice != null)
                    {
                        if (responseupdatedevice.Flag)
                        {
                            if (App.CheckInternetConnection())
                            {
                                if (App.pname == "silver")
                                {
                                    // DeleteTables dereferences MenuMaster's repositories, so they
                                    // must be created first; otherwise the first drop would throw
                                    // and be swallowed by the catch in DeleteTables.
                                    this.InitalizeCreateTable();
                                    await DeleteTables();
                                }

                                // Recreates every table after the drop; for other builds this is
                                // the first and only creation.
                                this.InitalizeCreateTable();

                                await this.CallWebServiceForUserProfile(responseupdatedevice.Emp_Cd);

                                if (App.pname != "elvaro")
                                {
                                    IGetTokenID o = DependencyService.Get<IGetTokenID>();
                                    await o.GetTokenID();
                                }

                                // Same success test as the login path: at least one profile row
                                // saved.
                                if (this.TotalInsertedData > 0)
                                {
                                    App.IsLoginSuccessfull = true;

                                    App.Current.MainPage = new MenuMaster.MenuMaster(false, "");
                                    if (App.pname != "")
                                    {
                                        App.CurrentPage = AppResources.LHome;
                                    }
                                }
                                else
                                {
                                    await DisplayAlert(AppResources.LMessage, AppResources.LSqliteConnectionError, AppResources.LOK);
                                }
                            }
                            else
                            {
                                await DisplayAlert(AppResources.LAlert, AppResources.LInternetConnection, AppResources.LOK);
                            }
                        }
                        else
                        {
                            if (!responseupdatedevice.Flag)
                            {
                                await DisplayAlert(AppResources.LMessage, responseupdatedevice.Message, AppResources.LOK);
                            }
                        }
                    }
                    else
                    {
                        await DisplayAlert(AppResources.LError, AppResources.LServerError, AppResources.LOK);
                    }
                }
                catch (WebException ex)
                {
                    await DisplayAlert(AppResources.LAlert, AppResources.LNotResponding, AppResources.LOK);
                    Console.WriteLine(ex.Message);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
            }
        }

        /// <summary>
        /// Downloads the profile for EmpCode, copies the first PrInfoList entry into objProfile and
        /// into static App fields, then saves it to App.repoStorage and keeps the returned count in
        /// TotalInsertedData. Only the first entry is read, so an empty list throws; because only
        /// WebException is caught here, that exception reaches the calling login method.
        /// </summary>
        private async Task CallWebServiceForUserProfile(string EmpCode)
        {
            try
            {
                Profile_RootObject objProfileList = await GetResponseFromWebService.GetResponse<Profile_RootObject>(ServiceURL.UserProfile + "UserId=" + EmpCode);

                if (objProfileList != null)
                {
                    if (objProfileList.Flag)
                    {
                        // Text fields such as BranchCd, EmpName and Join_Dt turn null into
                        // string.Empty, while Photo, the state and country fields and the leave
                        // fields keep null, so code reading those must handle null. DeviceId and
                        // DeviceTokenURL come from App rather than from the server.
                        this.objProfile = new ServiceClasses.ServiceClasses.Profile
                        {
                            BranchCd = objProfileList.PrInfoList[0].BranchCd != null ? objProfileList.PrInfoList[0].BranchCd : string.Empty,
                            Designation = objProfileList.PrInfoList[0].Designation != null ? objProfileList.PrInfoList[0].Designation : string.Empty,
                            EmpCode = objProfileList.PrInfoList[0].EmpCode != null ? objProfileList.PrInfoList[0].EmpCode : string.Empty,
                            EmpName = objProfileList.PrInfoList[0].EmpName != null ? objProfileList.PrInfoList[0].EmpName : string.Empty,
                            Grade = objProfileList.PrInfoList[0].Grade != null ? objProfileList.PrInfoList[0].Grade : string.Empty,
                            HOD = objProfileList.PrInfoList[0].HOD != null ? objProfileList.PrInfoList[0].HOD : string.Empty,
                            LocCd = objProfileList.PrInfoList[0].LocCd != null ? objProfileList.PrInfoList[0].LocCd : string.Empty,
                            ReportingTo = objProfileList.PrInfoList[0].ReportingTo != null ? objProfileList.PrInfoList[0].ReportingTo : string.Empty,
                            Unit = objProfileList.PrInfoList[0].Unit != null ? objProfileList.PrInfoList[0].Unit : string.Empty,
                            Photo = objProfileList.PrInfoList[0].Photo != null ? objProfileList.PrInfoList[0].Photo : null,

                            Join_Dt = objProfileList.PrInfoList[0].Join_Dt != null ? objProfileList.PrInfoList[0].Join_Dt : string.Empty,
                            RoleID = objProfileList.PrInfoList[0].RoleID,
                            StateCd = objProfileList.PrInfoList[0].StateCd != null ? objProfileList.PrInfoList[0].StateCd : null,
                            StateName = objProfileList.PrInfoList[0].StateName != null ? objProfileList.PrInfoList[0].StateName : null,
                            CountryCd = objProfileList.PrInfoList[0].CountryCd != null ? objProfileList.PrInfoList[0].CountryCd : null,
                            CountryName = objProfileList.PrInfoList[0].CountryName != null ? objProfileList.PrInfoList[0].CountryName : null,
                            DeviceId = App.DeviceId,
                            NewDeviceId = "N",

                            LeaveType = objProfileList.PrInfoList[0].LeaveType != null ? objProfileList.PrInfoList[0].LeaveType : null,
                            LeaveBalance = objProfileList.PrInfoList[0].LeaveBalance != null ? objProfileList.PrInfoList[0].LeaveBalance : null,

                            DeviceTokenURL = App._DeviceToken,
                            CLBalance = objProfileList.PrInfoList[0].CLBalance != null ? objProfileList.PrInfoList[0].CLBalance : null,
                            COFFBalance = objProfileList.PrInfoList[0].COFFBalance != null ? objProfileList.PrInfoList[0].COFFBalance : null,
                            PLBalance = objProfileList.PrInfoList[0].PLBalance != null ? objProfileList.PrInfoList[0].PLBalance : null,
                            SLBalance = objProfileList.PrInfoList[0].SLBalance != null ? objProfileList.PrInfoList[0].SLBalance : null,

                            IsUserLogin = true,
                        };
                        // The same code goes to this page's field and to App.MyEmployeeId for use
                        // by other screens.
                        empCode = this.objProfile.EmpCode;
                        App.MyEmployeeId = this.objProfile.EmpCode;

                        // Every accepted profile ends with App.checkLogin true, whichever branch
                        // runs below; this block only repeats that for "silver".
                        if (App.pname == "silver")
                        {
                            App.checkLogin = true;
                        }

                        if (App.pname == "elvaro")
                        {
                            App.checkLogin = true;
                            // "elvaro" reads the four named balance fields directly and
                            // substitutes "0.00" for null or empty values; for example, a null
                            // CLBalance becomes "0.00".
                            App.CLBalance = string.IsNullOrEmpty(this.objProfile.CLBalance) ? "0.00" : this.objProfile.CLBalance;
                            App.PLBalance = string.IsNullOrEmpty(this.objProfile.PLBalance) ? "0.00" : this.objProfile.PLBalance;
                            App.COFFBalance = string.IsNullOrEmpty(this.objProfile.COFFBalance) ? "0.00" : this.objProfile.COFFBalance;
                            App.SLBalance = string.IsNullOrEmpty(this.objProfile.SLBalance) ? "0.00" : this.objProfile.SLBalance;

                        }
                        else
                        {
                            //Leave Type and Leave Balance
                            App.checkLogin = true;

                            // Other builds receive parallel comma lists: LeaveType "CL,PL,SL" with
                            // LeaveBalance "5,3.5,2" pairs CL with 5, PL with 3.5 and SL with 2. A
                            // null LeaveType or LeaveBalance throws on Split.
                            List<string> types = objProfileList.PrInfoList[0].LeaveType.Split(',').ToList();
                            List<string> balances = objProfileList.PrInfoList[0].LeaveBalance.Split(',').ToList();
                            // Zip stops at the shorter list. With types "CL,PL,SL" and balances
                            // "5,3.5", only CL and PL are set, and SL keeps its previous App
                            // value.
                            var leaveDetails = types.Zip(balances, (s, i) => new { LeaveType = s, LeaveBalance = i }).ToList();

                            // Codes not listed below are ignored, and for a repeated code the last
                            // balance wins; balances are stored as the server's strings.
                            for (int i = 0; i < leaveDetails.Count; i++)
                            {
                                if (leaveDetails[i].LeaveType == "COFF")
                                {
                                    App.COFFBalance = leaveDetails[i].LeaveBalance;
                                }
                                else if (leaveDetails[i].LeaveType == "GL")
                                {
                                    App.GLBalance = leaveDetails[i].LeaveBalance;
                                }
                                else if (leaveDetails[i].LeaveType == "PATL")
                                {
                                    App.PATLBalance = leaveDetails[i].LeaveBalance;
                                }
                                else if (leaveDetails[i].LeaveType == "PDL")
                                {
                                    App.PDLBalance = leaveDetails[i].LeaveBalance;
                                }
                                else if (leaveDetails[i].LeaveType == "PL")
                                {
                                    App.PLBalance = leaveDetails[i].LeaveBalance;
                                }
                                else if (leaveDetails[i].LeaveType == "CL")
                                {
                                    App.CLBalance = leaveDetails[i].LeaveBalance;
                                }
                                else if (leaveDetails[i].LeaveType == "SL")
                                {
                                    App.SLBalance = leaveDetails[i].LeaveBalance;
                                }
                            }
                        }
                        App.Designation = this.objProfile.Designation;
                        App.Join_Dt = this.objProfile.Join_Dt;
                        // RoleID is taken straight from the reply rather than from objProfile,
                        // though both hold the same value.
                        App.Role_Id = objProfileList.PrInfoList[0].RoleID;
                        // Save's return value decides login success in the callers; a profile that
                        // fails to save leaves the App fields filled but keeps the user on this
                        // page.
                        TotalInsertedData = App.repoStorage.Save(this.objProfile);
                    }
                    else
                    {
                        // A Flag of false shows the server's message, while a null reply shows the
                        // generic server error.
                        if (!objProfileList.Flag)
                        {
                            await DisplayAlert(AppResources.LMessage, objProfileList.Message, AppResources.LOK);

                        }
                    }
                }
                else
                {
                    await DisplayAlert(AppResources.LError, AppResources.LServerError, AppResources.LOK);
                }
            }
            catch (WebException exp)
            {
                Console.WriteLine(exp.Message);
            }
        }

        /// <summary>
        /// Initialize the necessaries tables.
        /// </summary>
        private void InitalizeCreateTable()
        {
            // Each repository is opened on App._dbpath and then asked to create its table, so
            // MenuMaster's static repositories are non-null before MenuMaster or DeleteTables use
            // them. Running this again replaces the repository objects with new ones on the same
            // path.
            MenuMaster.MenuMaster.repoAttendanceDetails = new AttendanceDetailsRepository(App._dbpath);
            MenuMaster.MenuMaster.repoAttendanceDetails.CreateTable();

            MenuMaster.MenuMaster.repoTimeSheet = new TimeSheetRepository(App._dbpath);
            MenuMaster.MenuMaster.repoTimeSheet.CreateTable();

            MenuMaster.MenuMaster.repoHolidays = new HolidaysRepository(App._dbpath);
            MenuMaster.MenuMaster.repoHolidays.CreateTable();

            // The check-in repository creates its location-track table rather than a table named
            // after itself.
            MenuMaster.MenuMaster.repoCheckInOut = new CheckInOutRepository(App._dbpath);
            MenuMaster.MenuMaster.repoCheckInOut.CreateLocationTrackTable();

            // Check-in detail uses two tables, outer and inner; both are created here and both are
            // dropped in DeleteTables.
            MenuMaster.MenuMaster.repoCheckInOutDtl = new CheckInOutDtlRepository(App._dbpath);
            MenuMaster.MenuMaster.repoCheckInOutDtl.CreateCheckInOutRptOuterTable();
            MenuMaster.MenuMaster.repoCheckInOutDtl.CreateCheckInOutRptInnerTable();

            MenuMaster.MenuMaster.repoSiteInfo = new SiteInfoRepository(App._dbpath);
            MenuMaster.MenuMaster.repoSiteInfo.CreateSiteInfoTable();

            MenuMaster.MenuMaster.repoBralerenCheckInOut = new BralerenCheckInOutRepository(App._dbpath);
            MenuMaster.MenuMaster.repoBralerenCheckInOut.CreateBralerenCheckInOutTable();

            MenuMaster.MenuMaster.repoApplicationStatusDetail = new ApplicationStatusDetailRepository(App._dbpath);
            MenuMaster.MenuMaster.repoApplicationStatusDetail.CreateTable();

            MenuMaster.MenuMaster.repoApplicationApproval = new ApplicationApprovalRepository(App._dbpath);
            MenuMaster.MenuMaster.repoApplicationApproval.CreateTable();

            MenuMaster.MenuMaster.repoNewsLetterDetail = new NewsLetterDetailRepository(App._dbpath);
            MenuMaster.MenuMaster.repoNewsLetterDetail.CreateTable();

            MenuMaster.MenuMaster.repoVacancyDetail = new VacancyDetailRepository(App._dbpath);
            MenuMaster.MenuMaster.repoVacancyDetail.CreateTable();

            MenuMaster.MenuMaster.repoFavorite = new MyFavoriteRepository(App._dbpath);
            MenuMaster.MenuMaster.repoFavorite.CreateMyFavoriteTable();


            MenuMaster.MenuMaster.repoResourceManagementRepository = new HRMS.TableRepository.ResourceManagementRepository(App._dbpath);
            MenuMaster.MenuMaster.repoResourceManagementRepository.CreateTable();

            MenuMaster.MenuMaster.repoTravelApplicationRepository = new HRMS.TableRepository.TravelApplicationRepository(App._dbpath);
            MenuMaster.MenuMaster.repoTravelApplicationRepository.CreateTable();

            MenuMaster.MenuMaster.repoTravelExpenseRepository = new HRMS.TableRepository.TravelExpenseRepository(App._dbpath);
            MenuMaster.MenuMaster.repoTravelExpenseRepository.CreateTable();

            MenuMaster.MenuMaster.repoTravelModeRepository = new HRMS.TableRepository.TravelModeRepository(App._dbpath);
            MenuMaster.MenuMaster.repoTravelModeRepository.CreateTable();

            MenuMaster.MenuMaster.repoLocalConveyanceRepository = new HRMS.TableRepository.LocalConveyanceRepository(App._dbpath);
            MenuMaster.MenuMaster.repoLocalConveyanceRepository.CreateTable();

            MenuMaster.MenuMaster.repoLodgingExpenseRepository = new HRMS.TableRepository.LodgingExpenseRepository(App._dbpath);
            MenuMaster.MenuMaster.repoLodgingExpenseRepository.CreateTable();

            MenuMaster.MenuMaster.repoMealExpenseRepository = new HRMS.TableRepository.MealExpenseRepository(App._dbpath);
            MenuMaster.MenuMaster.repoMealExpenseRepository.CreateTable();

            MenuMaster.MenuMaster.repoPersonalConveyanceRepository = new HRMS.TableRepository.PersonalConveyanceRepository(App._dbpath);
            MenuMaster.MenuMaster.repoPersonalConveyanceRepository.CreateTable();

            MenuMaster.MenuMaster.repoOtherExpenseRepository = new HRMS.TableRepository.OtherExpenseRepository(App._dbpath);
            MenuMaster.MenuMaster.repoOtherExpenseRepository.CreateTable();

            // This repository also uses CreateLocationTrackTable and is separate from
            // App.objLocationRepository, which the offline methods below use.
            MenuMaster.MenuMaster.repoLocationRepository = new HRMS.TableRepository.LocationRepository(App._dbpath);
            MenuMaster.MenuMaster.repoLocationRepository.CreateLocationTrackTable();
        }

        #endregion

        #region Events
        private void ForgotPasswordClick_Tapped(object sender, EventArgs e)
        {
            // Pushes onto the current navigation stack; the call is not awaited.
            Navigation.PushAsync(new ForgetPass.ForgotPassword());
        }

        /// <summary>
        /// Handler for the device-update login button: shows the spinner around
        /// CallWebServiceForUpdateDeviceID when the device is online, and otherwise shows a
        /// connection alert.
        /// </summary>
        private async void UpdateDeviceWithLoginButton_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Only shows an alert for empty fields; execution continues, and the web-service
                // method skips empty credentials itself.
                CheckUsernamePasswordData();

                if (App.CheckInternetConnection())
                {
                    actIndicator2.IsRunning = true;
                    await this.CallWebServiceForUpdateDeviceID();
                    actIndicator2.IsRunning = false;
                }
                else
                {
                    await DisplayAlert(AppResources.LAlert, AppResources.LInternetConnection, AppResources.LOK);
                }
            }
            catch (WebException exp)
            {
                await DisplayAlert(AppResources.LAlert, AppResources.LNotResponding, AppResources.LOK);
                Console.WriteLine(exp.Message);
            }
            finally
            {
                // Stops the spinner even when the awaited call throws.
                actIndicator2.IsRunning = false;
            }
        }

        /// <summary>
        /// Handler for the normal login button; it has the same shape as
        /// UpdateDeviceWithLoginButton_Clicked but calls CallWebServiceForLogin.
        /// </summary>
        private async void LoginButton_Clicked(object sender, EventArgs e)
        {
            try
            {
                this.CheckUsernamePasswordData();

                if (App.CheckInternetConnection())
                {
                    actIndicator2.IsRunning = true;
                    await CallWebServiceForLogin();
                    actIndicator2.IsRunning = false;
                }
                else
                {
                    await DisplayAlert(AppResources.LAlert, AppResources.LInternetConnection, AppResources.LOK);
                }
            }
            catch (WebException exp)
            {
                await DisplayAlert(AppResources.LAlert, AppResources.LNotResponding, AppResources.LOK);
                Console.WriteLine(exp.Message);
            }
            finally
            {
                actIndicator2.IsRunning = false;
            }

        }


        #endregion

        #region "Methods"
        /// <summary>
        /// Drops every local table in a fixed order and recreates only the storage table at once,
        /// so the profile can be saved next. It relies on InitalizeCreateTable having set
        /// MenuMaster's repositories; if one drop throws, the remaining drops are skipped and the
        /// error is only logged. It contains no await, so all the work finishes before the returned
        /// task.
        /// </summary>
        private async Task DeleteTables()
        {
            //Deleting Sqlite Tables
            try
            {
                App.repoStorage.DropTable();
                // Recreated at once because the caller saves the new profile through
                // App.repoStorage, and InitalizeCreateTable does not rebuild this table.
                App.repoStorage.CreateStorageTable();

                MenuMaster.MenuMaster.repoAttendanceDetails.DropTable();
                MenuMaster.MenuMaster.repoTimeSheet.DropTable();
                MenuMaster.MenuMaster.repoHolidays.DropTable();
                MenuMaster.MenuMaster.repoCheckInOut.DropTable();
                // The inner table is dropped before the outer one, the reverse of creation order.
                MenuMaster.MenuMaster.repoCheckInOutDtl.DropCheckInOutRptInnerTable();
                MenuMaster.MenuMaster.repoCheckInOutDtl.DropCheckInOutRptOuterTable();
                MenuMaster.MenuMaster.repoSiteInfo.DropSiteInfoTable();
                MenuMaster.MenuMaster.repoBralerenCheckInOut.DropCheckInOutTable();
                MenuMaster.MenuMaster.repoApplicationStatusDetail.DropTable();
                MenuMaster.MenuMaster.repoApplicationApproval.DropTable();
                MenuMaster.MenuMaster.repoNewsLetterDetail.DropTable();
                MenuMaster.MenuMaster.repoVacancyDetail.DropTable();
                MenuMaster.MenuMaster.repoFavorite.DropMyFavoriteTable();

                MenuMaster.MenuMaster.repoResourceManagementRepository.DropTable();
                MenuMaster.MenuMaster.repoTravelApplicationRepository.DropTable();
                MenuMaster.MenuMaster.repoTravelExpenseRepository.DropTable();
                MenuMaster.MenuMaster.repoTravelModeRepository.DropTable();
                MenuMaster.MenuMaster.repoLocalConveyanceRepository.DropTable();
                MenuMaster.MenuMaster.repoLodgingExpenseRepository.DropTable();
                MenuMaster.MenuMaster.repoMealExpenseRepository.DropTable();
                MenuMaster.MenuMaster.repoPersonalConveyanceRepository.DropTable();
                MenuMaster.MenuMaster.repoOtherExpenseRepository.DropTable();

                MenuMaster.MenuMaster.repoLocationRepository.DropTable();
            }
            catch (Exception exp)
            {
                Console.WriteLine(exp.Message);
            }
        }

        /// <summary>
        /// Turns each offline record into a Post_checkiodata, looks up a place name for its
        /// coordinates, then posts all records as one JSON array; when the server flags success, it
        /// clears the filtered local location rows. Any error, including one raised by a single
        /// record, abandons the whole batch and is only logged.
        /// </summary>
        private async Task GetOfflineLocationData()
        {
            try
            {
                if (lcListOffline != null && lcListOffline.Count > 0)
                {
                    List<Post_checkiodata> PunchInOutResult = new List<Post_checkiodata>();

                    foreach (SilverCheckInOut item in lcListOffline)
                    {
                        // Coordinates are rounded to five decimals by formatting and parsing back;
                        // for example, 12.3456789 becomes "12.34568" and then 12.34568.
                        Post_checkiodata _objBal = new Post_checkiodata
                        {
                            Latitude = Convert.ToDouble(item.Latitude.ToString("00.00000")),
                            Longitude = Convert.ToDouble(item.Longitude.ToString("00.00000")),
                            PlaceName = item.PlaceName,
                            Type = item.CheckInOut_status,
                            Emp_Cd = item.EmpCd,
                            DeviceId = item.DeviceID,
                            SiteId = item.SiteId,
                            IsInside = item.IsInside
                        };

                        // The coordinates are formatted to five decimals again to fill {0} and {1}
                        // of googleAPI.
                        var requestUri = string.Format(googleAPI, Convert.ToDouble(string.Format("{0:0.00000}", _objBal.Latitude)), Convert.ToDouble(string.Format("{0:0.00000}", _objBal.Longitude)));
                        XElement result = null;

                        try
                        {
                            // XElement.Load fetches and parses the URL synchronously; any failure
                            // leaves result null, so the fallback place name is used.
                            result = XElement.Load(requestUri);
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine(ex.Message);
                            result = null;
                        }

                        List<string> addressList = new List<string>();

                        // The status text is compared with the same resource string used for the
                        // OK button; a reply with no status element throws here and ends the
                        // batch.
                        if (result != null && result.Element("status").Value == AppResources.LOK)
                        {
                            List<string> lines = new List<string>();
                            listOfAddress = new List<string>();

                            // Collects the formatted_address of every result in reply order; only
                            // the first is used.
                            foreach (XElement element in result.Descendants("result"))
                            {
                                lines.Add(element.Element("formatted_address").Value);
                            }

                            listOfAddress = lines;
                        }
                        else
                        {
                            listOfAddress = null;
                        }

                        if (listOfAddress != null)
                        {
                            // Replaces the PlaceName copied from the record. An OK reply with no
                            // result elements leaves the list empty, so this index throws and ends
                            // the batch.
                            _objBal.PlaceName = listOfAddress[0].ToString();
                        }
                        else
                        {
                            // Fallback text sent to the server when the lookup fails.
                            _objBal.PlaceName = "Place Name Not Found.";
                        }

                        PunchInOutResult.Add(_objBal);
                    }

                    if (PunchInOutResult != null && PunchInOutResult.Count > 0)
                    {
                        // All records go in one request, so the server accepts or rejects them
                        // together.
                        string responseJSON = JsonConvert.SerializeObject(PunchInOutResult);

                        Postcheckioresponse Postcheckioresult = await GetResponseFromWebService.GetResponsePostData<Postcheckioresponse>(ServiceURL.PostCheckiodata, responseJSON);

                        // A null reply throws here and is caught below; a false Flag keeps the
                        // local rows.
                        if (Postcheckioresult.Flag)
                        {
                            // Not awaited; removal starts only after the post has been flagged as
                            // successful.
                            App.objLocationRepository.RemoveFilteredLocationAsync();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Get Location data from LocalDB.
        /// </summary>
        /// <returns>DB - Location data.</returns>
        private List<SilverCheckInOut> GetLocation_LocalDB()
        {
            try
            {
                // The table is created before reading, so a database that never held location data
                // can still be queried.
                App.objLocationRepository.CreateLocationTrackTable();
                return App.objLocationRepository.GetFilteredLocationAsync();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                // Returns null on any error, so callers must check for null as well as for an
                // empty list; GetOfflineLocationData handles both.
                return null;
            }
        }
        #endregion
    }
}
