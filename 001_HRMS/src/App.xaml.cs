/*
 * Serves as the Xamarin.Forms application object: it keeps startup arguments and the stored user's
 * cached data in static fields that other pages read and write. The constructor opens the local
 * storage and check-in repositories and picks the first page from the first stored row, the
 * platform, the product name and an optional '~'-separated message. Depending on the product name,
 * the login and check-in flags and the hour, it then starts a periodic timer whose callback asks
 * the platform notification service to show a notification. TurnOffTimer disposes that timer so a
 * later TurnOnTimer can start it again. The rest are static helpers for connectivity checks,
 * fixed-format date strings, date parsing and hex colour codes.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using Xamarin.Forms;
using HRMS.Interface;
using Rg.Plugins.Popup.Extensions;
using HRMS.View.Login;
using HRMS.AppResource;
using System.Threading;
using System.Globalization;
using HRMS.TableRepository;
using HRMS.TableAttributes;
using Xamarin.Forms.Xaml;
using HRMS.View.MenuMaster;

namespace HRMS
{
    public partial class App : Application
    {
        /// <summary>
        /// Filled in the constructor from the platform IDevice service.
        /// </summary>
        public static string DeviceId = string.Empty;
        public static string BaseURL = string.Empty;
        public static string pname = string.Empty;

        public static bool IsLoginSuccessfull = false;
        public static bool IsAppResumeFlag = false;
        public static bool IsPressYesInLocation = false;
        public static string _DeviceToken = "";
        public static bool IsHomeFirst = true;
        public static bool menuCall = true;
        public static int DeviceHeight, DeviceWidth, DeviceNativeHeight;
        public static bool Versionflag = true;
        public static bool VersionSDKCheck = true;
        public static string CurrentPage = "";
        public static bool IsPhotoUpdate = false;
        /// <summary>
        /// Set by the constructor and passed to both repositories, so it must be assigned before
        /// they are created.
        /// </summary>
        public static string _dbpath { get; set; }
        /// <summary>
        /// Created in the constructor and assignable only inside App; other code reads it through
        /// this property.
        /// </summary>
        public static StorageRepository repoStorage { get; private set; }
        public static CheckInOutRepository objLocationRepository { get; private set; }
        public static int ExpenseType = 0;
        /// <summary>
        /// A null value means no timer is running; TurnOnTimer creates one only when this is null,
        /// and TurnOffTimer sets it back to null.
        /// </summary>
        Timer LocationTimer;

        public static string IsMobileSelfie = string.Empty;
        /// <summary>
        /// The N_ fields are filled by splitting the startup message: N_flag is part 0, N_AppDetail
        /// is part 1, and N_AppType is part 2 when a third part exists.
        /// </summary>
        public static string UpdateDeviceID,N_AppId,N_flag,N_AppType,N_AppDetail;
        /// <summary>
        /// checkLogin and checkCheckin are loaded from the first stored row; the constructor and
        /// TurnOnTimer decide from them whether the timer runs.
        /// </summary>
        public static bool checkLogin,checkCheckin,RefreshCalPage;
        public static string message = string.Empty;
        /// <summary>
        /// Balances stay "0.00" until storage is read; the constructor loads only the SL, PL, COFF
        /// and CL values, so GL, PATL and PDL keep these defaults here.
        /// </summary>
        public static string SLBalance = "0.00";
        public static string COFFBalance = "0.00";
        public static string CLBalance = "0.00";
        public static string PLBalance = "0.00";
        public static string GLBalance = "0.00";
        public static string PATLBalance = "0.00";
        public static string PDLBalance = "0.00";
        public const string FileName = "HRMSLog.txt";
        public static string cyrofenDash;
        public static double User_lat, User_long;
        public static string SiteRadius;
        public static string SiteID, SiteName;
        public static string MyProfilePicture, MyPersonalDetails, MyLeaveDetails;
        public static int GeoStart = 0;
        public static string MyEmployeeId, Role_Id, EmployeeGrade, Designation,Join_Dt;
        public App(int width, int Height, string dbpath, string url, string PName, int NativeHeight=0, string page="", string message1="")
        {
            // Assigned before the try block, so the message is kept even if initialisation below
            // throws.
            message = message1;
            try
            {
                InitializeComponent();
                _dbpath = dbpath;
                DeviceHeight = Height; DeviceWidth = width;
                BaseURL = url;
                pname = PName;
                DeviceNativeHeight = NativeHeight;
                

                DeviceId = DependencyService.Get<IDevice>().GetIdentifier();

                try
                {
                    // The tables are created before GetAllData runs, so the read works against a
                    // fresh database file as well.
                    repoStorage = new StorageRepository(_dbpath);
                    repoStorage.CreateStorageTable();
                    objLocationRepository = new CheckInOutRepository(_dbpath);
                    objLocationRepository.CreateLocationTrackTable();
                    
                    // Only the first row is used; a null or empty list sends the user to the Login
                    // page.
                    var storeList = repoStorage.GetAllData();

                    if (storeList != null && storeList.Count > 0)
                    {
                        MyEmployeeId = storeList[0].EmpCode;
                        SLBalance = storeList[0].SLBalance;
                        PLBalance = storeList[0].PLBalance;
                        COFFBalance = storeList[0].COFFBalance;
                        CLBalance = storeList[0].CLBalance;
                        Designation = storeList[0].Designation;
                        Role_Id = storeList[0].RoleID;
                        UpdateDeviceID = storeList[0].NewDeviceId;
                        checkLogin = storeList[0].IsUserLogin;
                        checkCheckin = storeList[0].IsCheckedin;

                        // Only the Android branch reads the startup message; the iOS branch below
                        // always opens MenuMaster with no message.
                        if (Device.RuntimePlatform.Equals("Android"))
                        {
                            // Only the value "N" lets a stored user go past the login page; any
                            // other value, null included, routes to Login.
                            if (UpdateDeviceID == "N")
                            { 
                               // For "silver" the stored login flag must also be true, while other
                               // product names go straight to MenuMaster.
                               if (pname == "silver")
                                {
                                    if (checkLogin != true)
                                        MainPage = new NavigationPage(new Login());
                                    else
                                    {
                                        if (!string.IsNullOrEmpty(message))
                                        {
                                            // For example "True~details" gives N_flag "True" and
                                            // N_AppDetail "details". A message without '~' makes
                                            // sep[1] throw, and the outer catch only logs it.
                                            string[] sep = message.Split('~');
                                            N_AppDetail = sep[1];
                                            N_flag = sep[0];
                                            if (sep[0] == "True")
                                            {
                                                // When the flag part is exactly "True", the whole
                                                // unsplit message is handed to MenuMaster; any other
                                                // flag opens MenuMaster without it.
                                                MainPage = new MenuMaster(true, message);
                                            
                                            }
                                            else
                                                MainPage = new MenuMaster(false, "");
                                        }
                                        else
                                        {
                                            MainPage = new MenuMaster(false,"");
                                            // Inside the "silver" branch this test is always true;
                                            // it records the home label as the current page.
                                            if (pname != "")
                                            {
                                                CurrentPage = AppResources.LHome;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    if (!string.IsNullOrEmpty(message))
                                    {
                                        string[] sep = message.Split('~');
                                        N_AppDetail = sep[1];
                                        N_flag = sep[0];
                                        // The third part is optional, so N_AppType keeps its
                                        // previous value when the message has only two parts.
                                        if (sep.Length > 2)
                                            N_AppType= sep[2];
                                        if (sep[0] == "True")
                                        {
                                            MainPage = new MenuMaster(true, message);
                                        }
                                        else
                                            MainPage = new MenuMaster(false, "");
                                    }
                                    else
                                    {
                                        MainPage = new MenuMaster(false,"");
                                        if (pname != "")
                                        {
                                            CurrentPage = AppResources.LHome;
                                        }
                                    }
                                }
                            }//Update device
                            else
                                MainPage = new NavigationPage(new Login());
                        }//Android
                        else {
                            // Same routing as Android, minus message handling.
                            if (UpdateDeviceID == "N")
                            {
                                if (pname == "silver")
                                {
                                    if (checkLogin != true)
                                        MainPage = new NavigationPage(new Login());
                                    else
                                    {
                                        MainPage = new MenuMaster(false,"");
                                        if (pname != "")
                                        {
                                            CurrentPage = AppResources.LHome;
                                        }
                                    }
                                 
                                }
                                else
                                {
                                    MainPage = new MenuMaster(false,"");
                                    if (pname != "")
                                    {
                                        CurrentPage = AppResources.LHome;
                                    }
                                }
                            }//Update device
                            else
                            MainPage = new NavigationPage(new Login());
                        }//Ios
                    }//storeList
                    else
                        MainPage = new NavigationPage(new Login());
                }
                catch (Exception ex) {
                    // Only logs; MainPage keeps whatever was last assigned, which may be nothing
                    // if the failure came first.
                    Console.WriteLine(ex.Message);
                }

                // Hour > 9 and Hour < 21 means from 10:00 up to 20:59. At 9:45 the hour is 9, so
                // no timer is started; at 20:59 the hour is 20, so it is. TurnOnTimer still
                // requires checkLogin.
                if (pname == "silver")
                {
                    if (DateTime.Now.Hour > 9)
                    {
                        if (DateTime.Now.Hour < 21)
                            TurnOnTimer();
                    }
                }
                // A second TurnOnTimer call does nothing when a timer already exists, so both
                // "silver" and the check below can reach it safely.
                if (checkLogin){
                    // "braleren" also needs an active check-in, while "elvaro" needs only the
                    // login.
                    if (pname == "braleren" && checkCheckin)
                        TurnOnTimer();
                    else if (pname == "elvaro")
                        TurnOnTimer();
                }
            }
            catch (Exception ex) { Console.WriteLine(ex.Message); }

        }
        /// <summary>
        /// Does nothing unless checkLogin is true, and creates at most one timer until TurnOffTimer
        /// clears it.
        /// </summary>
        public void TurnOnTimer()
        {
            if (checkLogin)
            {
                // 1800000 ms is 30 minutes. "elvaro" uses 3600000 ms, which is 60 minutes.
                Int64 TimerMS = 1800000;
                if (pname == "elvaro")
                    TimerMS = 3600000;
                if (LocationTimer == null)
                {
                    LocationTimer = new Timer(new TimerCallback(MethodTimer));
                    // A due time of 0 fires the first callback right away, then once per period.
                    LocationTimer.Change(0, TimerMS);
                }
            }
        }
        public void TurnOffTimer()
        {
            if (LocationTimer != null)
            {
                // Disposing stops further callbacks.
                LocationTimer.Dispose();
                LocationTimer = null;   // so that the next check-in's TurnOnTimer starts it again
            }
        }
        /// <summary>
        /// Runs on a thread-pool thread, not the UI thread. It has no awaits, and the catch blocks
        /// keep exceptions from escaping the timer callback.
        /// </summary>
        async void MethodTimer(object state)
        {
            try
            {
                try
                {
                    // Passes true to the platform notification service on every tick.
                    DependencyService.Get<INotification>().ShowNotification(true);
                }
                catch (Exception ex) { Console.WriteLine(ex.Message); }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
        protected override void OnStart()
        {
            // Marks the next home display as the first one after launch.
            IsHomeFirst = true;
        }

        protected override void OnSleep()
        {
        }

        protected override void OnResume()
        {
            // Set on every resume; nothing in this class clears it.
            IsAppResumeFlag = true;
            // On iOS only, when IsPressYesInLocation is set and GPS now reports off, the page
            // stack is replaced by a new MenuMaster and IsHomeFirst is reset.
            if (Device.RuntimePlatform.Equals("iOS"))
            {
                if (IsPressYesInLocation)
                {
                    if (!CheckGPSConnection())
                    {
                        IsHomeFirst = true;
                        MainPage = new MenuMaster(false,"");
                    }
                }
            }
        }

        public static bool CheckInternetConnection()
        {
            // Delegates to the platform implementation registered for IInternetConnectivity.
            return DependencyService.Get<IInternetConnectivity>().IsInternetConnected();
        }

        public static bool CheckGPSConnection()
        {
            return DependencyService.Get<IGPSConnectivity>().CheckGPSConnection();
        }
        

        /// <summary>
        /// Day and month are zero-padded to two digits; day 5, month 3 gives "05/03/" followed by
        /// the year, which GetDateFromString can parse back for four-digit years.
        /// </summary>
        public static string GetDate(DateTime date)
        {
            string date_day;
            string date_month;
            if (date.Day.ToString().Length == 1)
            {
                date_day = "0" + date.Day.ToString();
            }
            else {
                date_day = date.Day.ToString();
            }
            if (date.Month.ToString().Length == 1)
            {
                date_month = "0" + date.Month.ToString();
            }
            else
            {
                date_month = date.Month.ToString();
            }
            return date_day + "/" + date_month + "/" + date.Year.ToString();
        }

        /// <summary>
        /// Gives a year-month-day string with the same padding; the output matches GetSqlDate.
        /// </summary>
        public static string GetDate_ForOffline(DateTime date)
        {
            string date_day;
            string date_month;
            if (date.Day.ToString().Length == 1)
            {
                date_day = "0" + date.Day.ToString();
            }
            else
            {
                date_day = date.Day.ToString();
            }
            if (date.Month.ToString().Length == 1)
            {
                date_month = "0" + date.Month.ToString();
            }
            else
            {
                date_month = date.Month.ToString();
            }
            return date.Year.ToString() + "-" + date_month + "-" + date_day;
        }

        /// <summary>
        /// Adds a 24-hour time from the custom "HH:mm:ss" format, in which ':' is the current
        /// culture's time separator.
        /// </summary>
        public static string GetDateTime(DateTime date)
        {
            string date_day;
            string date_month;
            if (date.Day.ToString().Length == 1)
            {
                date_day = "0" + date.Day.ToString();
            }
            else
            {
                date_day = date.Day.ToString();
            }
            if (date.Month.ToString().Length == 1)
            {
                date_month = "0" + date.Month.ToString();
            }
            else
            {
                date_month = date.Month.ToString();
            }
            return date_day + "/" + date_month + "/" + date.Year.ToString() + " " + date.ToString("HH:mm:ss");
        }

        /// <summary>
        /// Year first with hyphens, for example month 3 and day 5 become "-03-05" after the year.
        /// </summary>
        public static string GetSqlDate(DateTime date)
        {
            string date_day;
            string date_month;
            if (date.Day.ToString().Length == 1)
            {
                date_day = "0" + date.Day.ToString();
            }
            else
            {
                date_day = date.Day.ToString();
            }
            if (date.Month.ToString().Length == 1)
            {
                date_month = "0" + date.Month.ToString();
            }
            else
            {
                date_month = date.Month.ToString();
            }
            return date.Year.ToString() + "-" + date_month + "-" + date_day;
        }

        public static DateTime GetDateFromString(string date)
        {
            // A null input gives the current local time. A non-null string must match "dd/MM/yyyy"
            // exactly, otherwise ParseExact throws FormatException.
            var newdate = DateTime.Now;
            if (date != null)
                newdate = DateTime.ParseExact(date, "dd/MM/yyyy", CultureInfo.InvariantCulture);
            return newdate;
        }

        public static string GetHexCode(Color color)
        {
            // Colour components run from 0 to 1 and are scaled to 0–255, with the fraction
            // dropped: R 0.5 becomes 127, written "7F". Alpha is ignored.
            int red = (int)(color.R * 255);
            int green = (int)(color.G * 255);
            int blue = (int)(color.B * 255);
            // X2 writes each value as two uppercase hex digits, giving a "#RRGGBB" string.
            string rgb = string.Format("#{0:X2}{1:X2}{2:X2}", red, green, blue);
            return rgb;
        }
    }
}
