/*
 * Runs the attendance check-in/check-out screen. Each page instance loads the employee's history
 * once, either as ten-record pages from a web service or, when offline, as today's rows from a
 * local table. The newest record decides whether the button offers CheckIn or CheckOut. On click,
 * the page reads the device position and rejects it when it lies farther from
 * App.User_lat/App.User_long than the site radius. Otherwise it reverse-geocodes the position,
 * posts a record and reloads page 1. That reload resets App.GeoStart, which then decides whether
 * the app timer is turned on or off and whether a local row is written.
 */
using HRMS.AppResource;
using HRMS.CommonClass;
// using HRMS.Helpers;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using HRMS.ServiceClasses;
using System.Collections.Generic;
using System.Linq;
using HRMS.TableRepository;
using Plugin.Geolocator.Abstractions;
using Plugin.Geolocator;
using HRMS.Interface;
// using HRMS.Behavior;
using static HRMS.ServiceClasses.ServiceClasses;
using Xamarin.Forms.Xaml;
using HRMS.View.MenuMaster;
using Newtonsoft.Json;
using HRMS.TableAttributes;
using Xamarin.Forms.Maps;
using System.Collections.ObjectModel;

namespace HRMS.View.Attendance
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CheckInOut : ContentPage
    {
        /// <summary>
        /// Backing list for lstApplication: page 1 and the offline load create a new collection,
        /// and each later page is appended to it.
        /// </summary>
        ObservableCollection<LstODCheckIODtl> objDtl;
        Dictionary<string, string> DicLeaveType = new Dictionary<string, string>();
        ServiceClasses.ServiceClasses.Profile objProfile = new ServiceClasses.ServiceClasses.Profile();
        /// <summary>
        /// One-based page number sent to the service. It is reset to 1 on appearing, on
        /// pull-to-refresh and after a successful post; Loadmorelist advances it.
        /// </summary>
        int index = 1;
        /// <summary>
        /// URL of the most recent history request; for pages after the first it is rebuilt with the
        /// new page number.
        /// </summary>
        string GlobalUrl = string.Empty;
        /// <summary>
        /// These texts are shown on the button and are also posted as the record Type, and the
        /// history check looks for "Out" in that Type, so changing them changes the data sent and
        /// read back.
        /// </summary>
        string str_checkin = "CheckIn";
        string str_checkout = "CheckOut";
        /// <summary>
        /// Holds the favorite repository's StatusMessage; SetFavoriteImage treats "1" as already a
        /// favorite.
        /// </summary>
        string isExists = "";
        string favoriteStatus = "";

        public CheckInOut()
        {
            InitializeComponent();
            GC.Collect();
            NavigationPage.SetBackButtonTitle(this, "");
            AddFavoriteImage();
            // Starts as check-in until the history load finds an open check-in.
            btninout.Text = str_checkin;
            lbl_time.Text = "";
        }

        protected async override void OnAppearing()
        {
            GC.Collect();
            // The repository is created again on every appearance; both the offline history load
            // and the post-success logging in Btninout_Clicked use it.
            MenuMaster.MenuMaster.repoBralerenCheckInOut = new BralerenCheckInOutRepository(App._dbpath);
            base.OnAppearing();
            // Makes the first history request fetch page 1.
            index = 1;
            Indicatior.IsRunning = true;
            frmSitename.IsEnabled = false;
            // Kept disabled while loading; only the valid-site branch below enables it again.
            btninout.IsEnabled = false;

            // History is fetched only on this instance's first appearance; returning from the site
            // picker only refreshes the site label and radius.
            if (IsFirst)
            {
                await CallWebserviceForAllLeaveStatus();
                IsFirst = false;
            }

            // A site counts as chosen only when App.SiteName is set to something other than the
            // placeholder and App.SiteRadius is present; only then can the button be used.
            if (App.SiteName != null && App.SiteName != AppResources.LSiteName && App.SiteRadius != null)
            {
                if (App.SiteRadius != null)
                {
                    lblsiteName.Text = App.SiteName;
                    // Copied into the static field that Btninout_Clicked compares the measured
                    // distance against.
                    Fixed_Radius = App.SiteRadius;
                }
                else
                {
                    lblsiteName.Text = AppResources.LSiteName;
                }
                frmSitename.IsEnabled = true;
                btninout.IsEnabled = true;
            }
            else if (App.SiteName == AppResources.LSiteName)
            {
                lblsiteName.Text = App.SiteName;
            }
            else
            {
                lblsiteName.Text = AppResources.LSiteName;
            }
            Indicatior.IsRunning = false;
            frmSitename.IsEnabled = true;
        }
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            GC.Collect();
        }

        #region Service

        /// <summary>
        /// Online, fetches page `index` of the check-in/out history and appends or replaces list
        /// rows. It also sets the button from the newest record and, on page 1, updates
        /// App.GeoStart, App.SiteName and App.SiteID. Offline, it rebuilds the list from today's
        /// local rows.
        /// </summary>
        private async Task CallWebserviceForAllLeaveStatus()
        {
            try
            {
                if (App.CheckInternetConnection())
                {
                    string Finalurl = string.Empty;

                    // For example, page 3 gives "...EmpCd=<id>&index=3" appended to the base
                    // address.
                    Finalurl = ServiceURL.GetCheckiodata + "EmpCd=" + App.MyEmployeeId + "&index=" + index.ToString();

                    // Page 1, or an empty GlobalUrl, stores the full URL. Otherwise everything
                    // before the first "index" is kept and the number is replaced, so
                    // "...&index=2" becomes "...&index=3".
                    if (index == 1 || GlobalUrl == string.Empty)
                    {
                        GlobalUrl = Finalurl;
                    }
                    else
                    {
                        int indexPosition = GlobalUrl.IndexOf("index");
                        GlobalUrl = GlobalUrl.Substring(0, indexPosition) + "index=" + index.ToString();
                    }
                    RootObjectLstODCheckIODtl leaveapplication;
                    if (index == 1)
                    {
                        leaveapplication = await GetResponseFromWebService.GetResponse<RootObjectLstODCheckIODtl>(Finalurl);
                    }
                    else
                    {
                        leaveapplication = await GetResponseFromWebService.GetResponse<RootObjectLstODCheckIODtl>(GlobalUrl);
                    }

                    if (leaveapplication != null)
                    {
                        if (leaveapplication.Flag == true)
                        {
                            // The total record count that Loadmorelist turns into a page count; 0
                            // turns paging off.
                            totalAllApplications = Convert.ToInt32(leaveapplication.TotalCount);

                            // Only the first page sets the button state, because the newest record
                            // is its first element. A newest non-empty Type containing "Out" means
                            // the next action is check-in.
                            if (index == 1)
                            {
                                // ElementAt(0) needs at least one record with a non-empty Type;
                                // otherwise the exception goes to the catch at the end and the
                                // list is not rebound.
                                if (Convert.ToString(leaveapplication.LstODCheckIODtl.Where(a => a.Type != "").ElementAt(0).Type).Contains("Out"))
                                {
                                    btninout.Text = str_checkin;
                                    lbl_time.Text = "";
                                    // Btninout_Clicked reads App.GeoStart after its reload: 0 here
                                    // means the last action was a check-out.
                                    App.GeoStart = 0;
                                }
                                else
                                {
                                    // The open check-in's site is restored globally, so
                                    // OnAppearing shows it and a check-out posts the same SiteID.
                                    App.SiteName = Convert.ToString(leaveapplication.LstODCheckIODtl.Where(a => a.Type != "").ElementAt(0).SiteDetail);
                                    App.SiteID = Convert.ToString(leaveapplication.LstODCheckIODtl.Where(a => a.Type != "").ElementAt(0).SiteId);
                                    btninout.Text = str_checkout;
                                    lbl_time.Text = "Checked-In @" + Convert.ToString(leaveapplication.LstODCheckIODtl.Where(a => a.Type != "").ElementAt(0).Track_DateTime);
                                    // After a successful check-in, this reload sets 1, which makes
                                    // the click handler start the timer.
                                    App.GeoStart = 1;
                                }
                            }

                            // A null collection is also replaced here, so a later page still
                            // starts a fresh list if the first load never built one.
                            if (objDtl == null || index == 1)
                            {
                                objDtl = new ObservableCollection<LstODCheckIODtl>();
                            }


                            foreach (var item in leaveapplication.LstODCheckIODtl)
                            {
                                // Line breaks from multi-line addresses are flattened so the place
                                // shows on one line.
                                item.PlaceName = item.PlaceName.Replace(System.Environment.NewLine, " ");
                                // Rows with an empty Type get Visibility false; the online branch
                                // chooses the newest state only from rows where Type is not empty.
                                if (item.Type == "")
                                {
                                    item.Visibility = false;
                                }
                                else
                                {
                                    item.Visibility = true;
                                }

                                // "Place Name Not Found." is the same text the click handler posts
                                // when geocoding finds no address, so such rows, and rows with an
                                // empty place, hide the place name.
                                if (item.PlaceName == "Place Name Not Found." || item.PlaceName == "")
                                {
                                    item.PlaceNameVisible = false;
                                }
                                else
                                {
                                    item.PlaceNameVisible = true;
                                }

                                objDtl.Add(item);
                            }

                            lstApplication.ItemsSource = objDtl;
                            AbsMain.IsVisible = true;
                            NoRecordFound.IsVisible = false;
                            lstApplication.IsVisible = true;
                        }
                        else if (!leaveapplication.Flag)
                        {
                            if (objDtl != null)
                            {
                                foreach (var item in leaveapplication.LstODCheckIODtl)
                                {
                                    item.PlaceName = item.PlaceName.Replace(System.Environment.NewLine, " ");
                                    if (item.Type == "")
                                    {
                                        item.Visibility = false;
                                    }
                                    else
                                    {
                                        item.Visibility = true;
                                    }

                                    if (item.PlaceName == "Place Name Not Found." || item.PlaceName == "")
                                    {
                                        item.PlaceNameVisible = false;
                                    }
                                    else
                                    {
                                        item.PlaceNameVisible = true;
                                    }

                                    objDtl.Add(item);
                                }
                                lstApplication.ItemsSource = objDtl;
                                AbsMain.IsVisible = true;
                                NoRecordFound.IsVisible = false;
                                lstApplication.IsVisible = true;
                            }
                            else if (objDtl == null && index <= 1)
                            {
                                AbsMain.IsVisible = false;
                                NoRecordFound.IsVisible = true;
                            }
                        }
                    }
                    else
                    {
                        // A null response counts as a server error: the button is disabled and the
                        // list is hidden.
                        btninout.IsEnabled = false;
                        AbsMain.IsVisible = false;
                        NoRecordFound.IsVisible = true;
                        await this.DisplayAlert(AppResources.LError, AppResources.LServerError, AppResources.LOK);
                    }
                }
                else
                {
                    // Offline, only rows whose date falls between today and tomorrow, as formatted
                    // by App.GetDate, are read back.
                    List<BralerenCheckInOut> lstcheckin = MenuMaster.MenuMaster.repoBralerenCheckInOut.GetDataCheckInOutByDate(App.GetDate(DateTime.Now), App.GetDate(DateTime.Now.AddDays(1)));

                    if (lstcheckin != null)
                    {
                        if (lstcheckin.Count > 0)
                        {
                            objDtl = new ObservableCollection<LstODCheckIODtl>();
                            foreach (var item in lstcheckin)
                            {
                                // Rows are mapped from the local table into the same item type the
                                // service returns, so the list template works for both.
                                LstODCheckIODtl newitem = new LstODCheckIODtl()
                                {
                                    Track_DateTime = item.Datetime,
                                    Latitude = Convert.ToDouble(item.Latitude.ToString("00.00000")),
                                    Longitude = Convert.ToDouble(item.Longitude.ToString("00.00000")),
                                    Emp_Cd = item.EmpCd,
                                    DeviceId = item.DeviceID,
                                    PlaceName = item.PlaceName.Replace(System.Environment.NewLine, " "),
                                    SiteId = Convert.ToInt32(item.SiteId),
                                    Type = item.CheckInOut_status,
                                    SiteDetail = " - ",
                                };

                                if (newitem.Type == "")
                                {
                                    newitem.Visibility = false;
                                }
                                else
                                {
                                    newitem.Visibility = true;
                                }

                                if (newitem.PlaceName == "Place Name Not Found." || newitem.PlaceName == "")
                                {
                                    newitem.PlaceNameVisible = false;
                                }
                                else
                                {
                                    newitem.PlaceNameVisible = true;
                                }
                                objDtl.Add(newitem);

                            }

                            NoRecordFound.IsVisible = false;
                            lstApplication.IsVisible = true;
                            lstApplication.ItemsSource = objDtl;
                            // Offline the button stays disabled, because posting needs a
                            // connection.
                            btninout.IsEnabled = false;

                            // Unlike the online branch, this reads the first row without skipping
                            // empty Type values, and App.GeoStart is left unchanged.
                            if (Convert.ToString(objDtl.ElementAt(0).Type).Contains("Out"))
                            {
                                btninout.Text = str_checkin;
                                lbl_time.Text = "";
                            }
                            else
                            {
                                btninout.Text = str_checkout;
                                lbl_time.Text = "Checked-In @" + Convert.ToString(objDtl.ElementAt(0).Track_DateTime);
                            }
                        }
                        else
                        {
                            // No local rows for today means the next action is check-in.
                            btninout.Text = str_checkin;
                            btninout.IsEnabled = false;
                            AbsMain.IsVisible = false;
                            NoRecordFound.IsVisible = true;
                        }
                    }
                    else
                    {
                        HelperToast.LongMessage(AppResources.TNoInternetAndData);
                        btninout.Text = str_checkin;
                        btninout.IsEnabled = false;
                        AbsMain.IsVisible = false;
                        NoRecordFound.IsVisible = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure is only logged; the controls keep whatever state they had reached.
                System.Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Posts the employee code and the current local time as an auto-attendance entry after
        /// each successful check-in/out; failures are logged and do not stop the caller's reload.
        /// </summary>
        private async Task CallWebservicePostAutoAttnd()
        {
            try
            {
                string requestJson = JsonConvert.SerializeObject(new PostAutoAttndDtlObvivia()
                {
                    EmpCd = App.MyEmployeeId,
                    AttnedTime = DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"),
                });
                RootObjectPostAutoAttndDtlObvivia RootObject = await GetResponseFromWebService.GetResponsePostData<RootObjectPostAutoAttndDtlObvivia>(ServiceURL.PostAutoAttndDtlObvivia, requestJson);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

        }

        #endregion

        /// <summary>
        /// Clearing the selection raises this event again with a null item, which the guard returns
        /// on; no row stays highlighted, and tapping the same row fires again.
        /// </summary>
        private void lstApplication_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            if (e.SelectedItem == null)
            {
                return;
            }

            (sender as ListView).SelectedItem = null;
        }
        /// <summary>
        /// Pull-to-refresh reloads from page 1. Pull is disabled during the load so a second pull
        /// cannot start an overlapping request.
        /// </summary>
        private async void LstPulled(object sender, EventArgs e)
        {
            try
            {

                lstApplication.IsPullToRefreshEnabled = false;
                index = 1;
                if (App.CheckInternetConnection())
                {
                    Indicatior.IsRunning = true;
                    await CallWebserviceForAllLeaveStatus();
                    Indicatior.IsRunning = false;
                }
                else
                {
                    HelperToast.ShortMessage(AppResources.LInternetConnection);
                }
                lstApplication.IsRefreshing = false;
                lstApplication.IsPullToRefreshEnabled = true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
        /// <summary>
        /// Runs as rows scroll into view. When the last row of objDtl appears, it requests the next
        /// page, with ten records per page.
        /// </summary>
        private async void Loadmorelist(object sender, ItemVisibilityEventArgs e)
        {
            try
            {
                if (totalAllApplications != 0)
                {
                    // For example, 25 records give Math.Ceiling(2.5) = 3 pages. On page 3, index
                    // becomes 4, which fails the inner check, so no request is made.
                    decimal TotalPages = Math.Ceiling((decimal)totalAllApplications / 10);
                    if (index <= TotalPages)
                    {
                        if (objDtl != null)
                        {
                            if (e.Item != null)
                            {
                                // Reference comparison: only the very last bound item triggers the
                                // next page.
                                if (e.Item == objDtl[objDtl.Count - 1])
                                {
                                    index = index + 1;
                                    if (index <= TotalPages)
                                    {
                                        if (App.CheckInternetConnection())
                                        {
                                            Indicatior.IsRunning = true;
                                            await CallWebserviceForAllLeaveStatus();
                                            Indicatior.IsRunning = false;
                                        }
                                        else
                                        {
                                            // Offline, the page number is rolled back so that the
                                            // next time the last row appears, the same page is
                                            // retried.
                                            index = index - 1;
                                            await this.DisplayAlert(AppResources.LAlert, AppResources.LInternetConnection, AppResources.LOK);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (ex != null)
                    System.Console.WriteLine(ex.Message);
            }
        }

        private static string Fixed_Radius;
        int totalAllApplications;


        /// <summary>
        /// Validates the chosen site, permission, connectivity, GPS and position, and confirms with
        /// the user. It then reverse-geocodes, posts the record and, on success, reloads history
        /// and updates the timer, the local log and the stored check-in flag.
        /// </summary>
        private async void Btninout_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (Device.RuntimePlatform.Equals("Android"))
                {
                    // On Android, location permission is requested before any position read.
                    await CheckLocPermission();
                }

                // The placeholder label means no site has been picked yet.
                if (lblsiteName.Text == AppResources.LSiteName)
                {
                    await DisplayAlert("Message", "Please Select Site Name for Check In !", AppResources.LOK);
                    return;
                }
                // Both controls are disabled against double posting; the finally block re-enables
                // them after every early return, exception or completion.
                stckSiteLoc.IsEnabled = false;
                btninout.IsEnabled = false;
                if (App.CheckInternetConnection())
                {
                    // With GPS off, the user is offered the location settings and the method
                    // returns without posting.
                    if (!App.CheckGPSConnection())
                    {
                        if (await this.DisplayAlert(AppResources.NewHomeTitleLocationIOS, AppResources.NewHomeLocationIOS, AppResources.LYes, AppResources.LNo))
                        {
                            DependencyService.Get<IMoveToLocationSetting>().MoveToLocationSetting();
                        }
                        return;
                    }
                    Indicatior.IsRunning = true;
                    bool GPS_Avaialability = App.CheckGPSConnection();
                    Plugin.Geolocator.Abstractions.Position position = null;
                    if (GPS_Avaialability)
                    {
                        // iOS reads the position synchronously through a platform service. Other
                        // platforms use Geolocator with a 200 m desired accuracy and a 20-second
                        // timeout.
                        if (Device.RuntimePlatform.Equals("iOS"))
                        {
                            Indicatior.IsRunning = true;
                            IGPSConnectivity GPS = DependencyService.Get<IGPSConnectivity>();
                            position = GPS.GetCurrentPossition();
                        }
                        else
                        {
                            Indicatior.IsRunning = true;
                            var locator = CrossGeolocator.Current;
                            locator.DesiredAccuracy = 200;

                            position = await locator.GetPositionAsync(TimeSpan.FromSeconds(20));
                        }
                        if (position != null)
                        {
                            Indicatior.IsRunning = true;
                            // Distance returns metres, so the radius is compared in metres; a 150
                            // m distance against radius "100" is rejected.
                            double distance = Distance(position.Latitude, position.Longitude);
                            if (distance > Convert.ToDouble(Fixed_Radius))
                            {
                                await DisplayAlert(AppResources.LMessage, "Your are at wrong site as you have selected different site while Check-In. Please select same site !", AppResources.LOK);
                                return;
                            }
                            else
                            {
                                // The prompt reuses the button text, e.g. "Are you sure you want
                                // CheckOut?".
                                if (await DisplayAlert("", "Are you sure you want " + btninout.Text + "?", "Yes", "No"))
                                {
                                    Indicatior.IsRunning = true;
                                    string placename = "";
                                    try
                                    {
                                        // The first geocoder address is used. If the geocoder
                                        // throws, placename stays empty and the post still goes
                                        // ahead.
                                        Geocoder geoCoder = new Geocoder();
                                        Xamarin.Forms.Maps.Position position1 = new Xamarin.Forms.Maps.Position(position.Latitude, position.Longitude);
                                        IEnumerable<string> possibleAddresses = await geoCoder.GetAddressesForPositionAsync(position1);
                                        if (possibleAddresses != null)
                                        {
                                            placename = possibleAddresses.FirstOrDefault() ?? "Place Name Not Found.";
                                        }
                                        else
                                        {
                                            placename = "Place Name Not Found.";
                                        }
                                    }
                                    catch (Exception e1)
                                    {
                                        Console.WriteLine(e1.Message);
                                    }

                                    // The place name is cut to maxLength (250) characters before
                                    // posting; the character-array count equals the string length.
                                    if (placename.ToCharArray().Count() > maxLength)
                                    {
                                        placename = placename.Substring(0, maxLength);
                                    }


                                    // The service takes a JSON array, here holding a single
                                    // record.
                                    List<Post_checkiodataexcCYROFEN> lstpostdata = new List<Post_checkiodataexcCYROFEN>();
                                    Post_checkiodataexcCYROFEN parametersobj = new Post_checkiodataexcCYROFEN()
                                    {
                                        Emp_Cd = App.MyEmployeeId,
                                        Latitude = Convert.ToDouble(string.Format("{0:0.00000}", position.Latitude)),
                                        Longitude = Convert.ToDouble(string.Format("{0:0.00000}", position.Longitude)),
                                        PlaceName = placename,
                                        DeviceId = App.DeviceId,
                                        Type = btninout.Text,
                                        SiteId = App.SiteID,
                                        IsInside = true,
                                    };
                                    lstpostdata.Add(parametersobj);
                                    var requestJson = JsonConvert.SerializeObject(lstpostdata);

                                    Postcheckioresponse RootObject = await GetResponseFromWebService.GetResponsePostData<Postcheckioresponse>(ServiceURL.PostCheckiodata, requestJson);
                                    if (RootObject != null)
                                    {
                                        if (RootObject.Flag)
                                        {
                                            Indicatior.IsRunning = true;
                                            HelperToast.ShortMessage("Check-In/Out Successfully.");
                                            // The order matters: the reload starts at page 1,
                                            // replacing the list, and sets App.GeoStart from the
                                            // newest record, which the branch below reads.
                                            index = 1;

                                            await CallWebservicePostAutoAttnd();
                                            await CallWebserviceForAllLeaveStatus();

                                            // 1 means the reload found an open check-in: the first
                                            // stored user is flagged as checked in, the timer
                                            // starts and a local row is added. 0 turns the timer
                                            // off and adds a row; any other value stops
                                            // geofencing.
                                            if (App.GeoStart == 1)
                                            {
                                                StorageRepository repo = new StorageRepository(App._dbpath);
                                                List<StorageList> objLstStorageList = repo.GetAllData();
                                                if (objLstStorageList != null && objLstStorageList.Count > 0)
                                                {
                                                    objLstStorageList[0].IsCheckedin = true;
                                                    repo.UpdateUserCheckin(objLstStorageList[0].EmpCode, objLstStorageList[0].IsCheckedin);
                                                }

                                                (Application.Current as App).TurnOnTimer();
                                                string DateForTable = App.GetDateTime(DateTime.Now);
                                                // This local row is what the offline branch of
                                                // CallWebserviceForAllLeaveStatus reads back; the
                                                // timestamp comes from App.GetDateTime.
                                                MenuMaster.MenuMaster.repoBralerenCheckInOut.AddNewCheckInOut(DateForTable, parametersobj.Latitude, parametersobj.Longitude, parametersobj.Emp_Cd, parametersobj.DeviceId, parametersobj.PlaceName, parametersobj.SiteId, parametersobj.Type, App.User_lat, App.User_long, App.SiteRadius, parametersobj.IsInside, 0);
                                            }
                                            else if (App.GeoStart == 0)
                                            {
                                                (Application.Current as App).TurnOffTimer();
                                                string DateForTable = App.GetDateTime(DateTime.Now);
                                                MenuMaster.MenuMaster.repoBralerenCheckInOut.AddNewCheckInOut(DateForTable, parametersobj.Latitude, parametersobj.Longitude, parametersobj.Emp_Cd, parametersobj.DeviceId, parametersobj.PlaceName, parametersobj.SiteId, parametersobj.Type, App.User_lat, App.User_long, App.SiteRadius, parametersobj.IsInside, 0);
                                            }
                                            else
                                            {
                                                DependencyService.Get<IGeoFencingService>().StopGeoFencingService();
                                            }
                                            Indicatior.IsRunning = false;
                                        }
                                        else
                                        {
                                            await this.DisplayAlert(AppResources.LMessage, RootObject.Message, AppResources.LOK);
                                        }
                                    }
                                    else
                                    {
                                        await this.DisplayAlert(AppResources.LError, AppResources.LServerError, AppResources.LOK);
                                    }
                                    Indicatior.IsRunning = false;
                                }
                                Indicatior.IsRunning = false;
                            }
                        }
                        else
                        {
                            await this.DisplayAlert(AppResources.LMessage, "Location is disabled or not detected !", AppResources.LOK);
                        }
                        Indicatior.IsRunning = false;
                    }
                    else
                    {
                        Indicatior.IsRunning = false;
                        if (await this.DisplayAlert(AppResources.NewHomeTitleLocationIOS, AppResources.NewHomeLocationIOS, AppResources.LYes, AppResources.LNo))
                        {
                            DependencyService.Get<IMoveToLocationSetting>().MoveToLocationSetting();
                        }
                    }
                }
                else
                {
                    HelperToast.ShortMessage(AppResources.LInternetConnection);
                }
                return;
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.Message);
            }
            finally
            {
                Indicatior.IsRunning = false;
                stckSiteLoc.IsEnabled = true;
                btninout.IsEnabled = true;
            }
        }

        /// <summary>
        /// Shows a notification through the platform service, then clears the busy indicator and
        /// re-enables the button. The (object) signature matches System.Threading.TimerCallback.
        /// </summary>
        private async void MethodTimer(object state)
        {
            try
            {
                DependencyService.Get<INotification>().ShowNotification(true);
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.Message);
            }
            finally
            {
                Indicatior.IsRunning = false;
                btninout.IsEnabled = true;
            }

        }

        /// <summary>
        /// Per-instance flag, so a new CheckInOut page loads its history again.
        /// </summary>
        bool IsFirst = true;

        /// <summary>
        /// Opens the site picker with the current label. OnAppearing re-reads App.SiteName and
        /// App.SiteRadius when this page shows again.
        /// </summary>
        private async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            try
            {
                if (Device.RuntimePlatform.Equals("Android"))
                {
                    await CheckLocPermission();
                }

                string SiteStr = lblsiteName.Text;
                await Navigation.PushAsync(new Site.SiteMaster(SiteStr));

            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.Message);
            }
        }
        string placeholder = "";
        /// <summary>
        /// Upper limit on the posted place-name length.
        /// </summary>
        int maxLength = 250;

        /// <summary>
        /// Haversine distance in metres between the given point and App.User_lat/App.User_long,
        /// with an earth radius of 6371 km. For example, a latitude difference of only 0.001° gives
        /// about 111 m. The catch returns 0, which passes the radius check.
        /// </summary>
        public double Distance(double Latitude1, double Longitude1)
        {
            try
            {
                double R = 6371; // Radius of the earth in km
                var Latitude = App.User_lat - Latitude1;
                var Longitude = App.User_long - Longitude1;
                var dLat = ToRadian(Latitude);
                var dLon = ToRadian(Longitude);
                var a =
                       Math.Sin(dLat / 2) * Math.Sin(dLat / 2) +
                        Math.Cos(ToRadian(Latitude1)) * Math.Cos(ToRadian(App.User_lat)) *
                        Math.Sin(dLon / 2) * Math.Sin(dLon / 2);
                // The Math.Min clamp keeps rounding error from pushing the Asin argument above 1.
                var c = 2 * Math.Asin(Math.Min(1, Math.Sqrt(a)));
                double d = R * c;
                return d * 1000; // Distance in m
            }
            catch (Exception e1)
            {
                System.Console.WriteLine(e1.Message);
                return 0;
            }
        }
        /// <summary>
        /// Degrees to radians; 180 gives π.
        /// </summary>
        double ToRadian(double val)
        {
            return (Math.PI / 180) * val;
        }

        /// <summary>
        /// If fine location is not granted, asks for coarse and fine location and waits for the
        /// answer. The result is not checked, so callers continue either way.
        /// </summary>
        private async Task CheckLocPermission()
        {
            PermissionObject permissionsObj = new PermissionObject()
            {
                Permissions = new string[] {
                "android.permission.ACCESS_COARSE_LOCATION",
                "android.permission.ACCESS_FINE_LOCATION",
            },
                PermissionToTest = "android.permission.ACCESS_FINE_LOCATION",
                Reason = "Access Location",
                AsPopup = true
            };
            if (!DependencyService.Get<IGetLocPermission>().Has(permissionsObj))
            {
                DependencyService.Get<IGetLocPermission>().RequestPermissionsReason(permissionsObj);
                var PermissionResult = await permissionsObj.Result.Task;
            }
        }
        /// <summary>
        /// Replaces the root page with MenuMaster instead of popping; returning true stops the
        /// default back navigation.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            App.Current.MainPage = new MenuMaster.MenuMaster(false, "");
            return true;

        }

        #region Favorite
        /// <summary>
        /// Adds a toolbar star whose icon shows the favorite state. A click flips the icon and adds
        /// or removes this page's Title in the favorites repository.
        /// </summary>
        private void AddFavoriteImage()
        {
            // Cleared so that a stale value cannot survive if CheckFavorite fails to set it.
            isExists = string.Empty;
            CheckFavorite();
            ToolbarItem tbi = new ToolbarItem();
            // The Command does nothing; all toggling happens in the Clicked handler below.
            tbi = new ToolbarItem()
            {
                Text = "",
                Icon = "favourite_normal.png",
                Command = new Command(() =>
                {
                    return;
                })
            };
            this.ToolbarItems.Add(tbi);

            SetFavoriteImage(tbi);

            tbi.Clicked += delegate
            {
                var img = tbi.Icon;

                // The current icon name is the only record of the state, so the icon is checked
                // before it is changed.
                if ((string)img == "favourite_normal.png")
                {

                    tbi.Icon = "favourite_hover.png";

                    this.SetFavorite();
                    HelperToast.ShortMessage(this.Title + " added to favorite.");
                }
                else
                {

                    tbi.Icon = "favourite_normal.png";

                    this.RemoveFavorite();
                    HelperToast.ShortMessage(this.Title + " removed from favorite.");
                }

            };
        }

        private void SetFavoriteImage(ToolbarItem tbi)
        {
            if (isExists == "1")
            {
                tbi.Icon = "favourite_hover.png";
            }
            else
            {
                tbi.Icon = "favourite_normal.png";
            }
        }

        /// <summary>
        /// Stores Title with the ToString of the top page in the navigation stack; the repository
        /// result is kept in favoriteStatus.
        /// </summary>
        public void SetFavorite()
        {
            var pageName = Navigation.NavigationStack.LastOrDefault();
            MenuMaster.MenuMaster.repoFavorite.AddNewMyFavorite(Title, pageName.ToString(), App.MyEmployeeId);
            favoriteStatus = MenuMaster.MenuMaster.repoFavorite.StatusMessage;
        }

        public void RemoveFavorite()
        {
            MenuMaster.MenuMaster.repoFavorite.RemoveMyFavorite(Title, App.MyEmployeeId);
            favoriteStatus = MenuMaster.MenuMaster.repoFavorite.StatusMessage;
        }

        /// <summary>
        /// The repository reports existence through StatusMessage, which AddFavoriteImage turns
        /// into the initial icon.
        /// </summary>
        public void CheckFavorite()
        {
            MenuMaster.MenuMaster.repoFavorite.CheckMyFavoriteExists(Title, App.MyEmployeeId);
            isExists = MenuMaster.MenuMaster.repoFavorite.StatusMessage;
        }



        #endregion
    }
}
