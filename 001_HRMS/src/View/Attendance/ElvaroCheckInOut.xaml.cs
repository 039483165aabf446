/*
 * Lets the employee check in or check out with a GPS position, and shows today's punches in a
 * paged list. On each appearance it asks for location permission on Android, then loads page 1 of
 * today's records from the web service. When offline it reads them from the local
 * LocationRepository table instead. The first record's type decides whether the button offers
 * CheckIn or CheckOut. Scrolling to the last row bumps index and appends the next page.
 * Pull-to-refresh and a successful punch reset index to 1 and reload. A punch reads the position,
 * reverse-geocodes a place name, posts both and reloads.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using FFImageLoading.Transformations;
using HRMS.AppResource;
using HRMS.CommonClass;
using HRMS.Interface;
using HRMS.ServiceClasses;
using static HRMS.ServiceClasses.ServiceClasses;
using HRMS.TableAttributes;
using HRMS.TableRepository;
using Newtonsoft.Json;
using Plugin.Geolocator;
using Plugin.Geolocator.Abstractions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace HRMS.View.Attendance
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ElvaroCheckInOut : ContentPage
    {

        /// <summary>
        /// TotalCount from the last successful online response. While it is zero, Loadmorelist
        /// never requests another page.
        /// </summary>
        int totalAllApplications;

        /// <summary>
        /// One-based page number sent as the index query parameter. OnAppearing, LstPulled and a
        /// successful punch reset it to 1; Loadmorelist increments it.
        /// </summary>
        int index = 1;

        /// <summary>
        /// URL of the last paged request. For later pages, everything from its first "index" onward
        /// is replaced with the new page number.
        /// </summary>
        string GlobalUrl = string.Empty;

        /// <summary>
        /// The button text doubles as the confirmation wording and as the Type value posted with a
        /// punch, so these strings are sent to the server.
        /// </summary>
        string str_checkin = "CheckIn";
            string str_checkout = "CheckOut";

        /// <summary>
        /// Reverse-geocoded place names longer than this are cut to this many characters before
        /// posting.
        /// </summary>
        int maxLength = 250;
        private LocationRepository repoLocationRepository;
        /// <summary>
        /// Rows gathered across all loaded pages. It is rebuilt on page 1, and Loadmorelist
        /// compares the visible item with its last element.
        /// </summary>
        ObservableCollection<LstODCheckIODtl> objDtl;
        /// <summary>
        /// Shows CheckIn with no time until the first load decides the real state.
        /// </summary>
        public ElvaroCheckInOut()
        {
            InitializeComponent();
            btninout.Text = str_checkin;
            lbl_time.Text = "";
        }

        /// <summary>
        /// Permission is awaited before loading so that a prompt finishes first. The repository is
        /// created here, before the load, because the offline branch reads it.
        /// </summary>
        protected async override void OnAppearing()
        {
            if (Device.RuntimePlatform.Equals("Android"))
            {
                await CheckLocPermission();
            }
            repoLocationRepository = new LocationRepository(App._dbpath);
            index = 1;
            await CallWebserviceForAllLeaveStatus();
        }

        protected override void OnDisappearing()
        {
            GC.Collect();
        }
        /// <summary>
        /// Loads one page of today's records and sets the list, the no-record view, the button text
        /// and the check-in time from the result. Exceptions are only written to the console, and
        /// the finally block always stops the indicator.
        /// </summary>
        async Task CallWebserviceForAllLeaveStatus()
        {
            try
            {
                Indicatior.IsRunning = true;
                if (App.CheckInternetConnection())
                {
                    string endUrl = string.Empty;

                    #region block of code for forming an URL 
                    // FromDate and ToDate are both today, so only today's punches are requested.
                    string date = App.GetDate(DateTime.Now);

                    #region forming URL with joining 1st part and 2nd part

                    endUrl = ServiceURL.GetCheckiodata + "EmpCd=" + App.MyEmployeeId + "&FromDate=" + date + "&ToDate=" + date
                                 + "&index=" + index;

                    RootObjectLstODCheckIODtl objApplication = null;

                    RootObjectLstODCheckIODtl Roots;

                    // For page 1, or on the first call, the full URL is stored. Otherwise the
                    // stored URL is cut at its first "index" and the new number is added, e.g.
                    // "...&index=1" becomes "...&index=2" when index is 2.
                    if (index == 1 || GlobalUrl == string.Empty)
                    {
                        GlobalUrl = endUrl;
                    }
                    else
                    {
                        var indexOfIndex = GlobalUrl.IndexOf("index");
                        GlobalUrl = GlobalUrl.Substring(0, indexOfIndex) + "index=" + index;
                    }
                    #endregion

                    #endregion
                    if (index == 1)
                        Roots = await GetResponseFromWebService.GetResponse<RootObjectLstODCheckIODtl>(endUrl);

                    else
                    Roots = await GetResponseFromWebService.GetResponse<RootObjectLstODCheckIODtl>(GlobalUrl);

                    objApplication = Roots;
                   

                    if (objApplication != null)
                    {
                        // Flag true means records were returned; false shows the no-record view
                        // and leaves the list and button as they were.
                        if (objApplication.Flag)
                        {
                            AbsMain.IsVisible = true;
                            NoRecordFound.IsVisible = false;
                            lstApplication.IsVisible = true;

                            totalAllApplications = Convert.ToInt32(objApplication.TotalCount);
                            if (index == 1)
                            {
                                // Only page 1 sets the button, from its first element. A type
                                // containing "Out" means the next action is CheckIn; otherwise the
                                // next action is CheckOut and the check-in time is shown.
                                if (Convert.ToString(objApplication.LstODCheckIODtl.ElementAt(0).Type).Contains("Out"))
                                {
                                    btninout.Text = str_checkin;
                                    lbl_time.Text = "";
                                }
                                else
                                {
                                    btninout.Text = str_checkout;
                                    lbl_time.Text = "Checked-In @" + Convert.ToString(objApplication.LstODCheckIODtl.ElementAt(0).Track_DateTime);
                                }
                            }

                            // Page 1 starts a fresh collection so a reload does not duplicate
                            // rows; later pages append to the existing one.
                            if (objDtl == null || index == 1)
                            {
                                objDtl = new ObservableCollection<LstODCheckIODtl>();
                            }

                            foreach (var item in objApplication.LstODCheckIODtl)
                            {
                                objDtl.Add(item);
                            }

                            lstApplication.ItemsSource = objDtl;
                            return;
                        }
                        else if (!objApplication.Flag)
                        {
                            AbsMain.IsVisible = false;
                            NoRecordFound.IsVisible = true;
                            return;
                        }
                    }
                    else
                    {
                        // A null response is treated as a server failure and hides the list.
                        AbsMain.IsVisible = false;
                        NoRecordFound.IsVisible = true;
                        await DisplayAlert(AppResources.LError, AppResources.LServerError, "OK");
                    }
                }
                else
                {
                    // Offline rows are bound directly and objDtl is left untouched, so infinite
                    // scrolling does not page through them. The button state comes from their
                    // first row's CheckInOut_status.
                    List<tbl_CheckInOut> objClmDtl = repoLocationRepository.GetData_CheckInout();
                    if (objClmDtl != null)
                    {
                        if (objClmDtl.Count > 0)
                        {
                            AbsMain.IsVisible = true;
                            NoRecordFound.IsVisible = false;
                            lstApplication.IsVisible = true;
                            lstApplication.ItemsSource = objClmDtl;
                            if (Convert.ToString(objClmDtl.ElementAt(0).CheckInOut_status).Contains("Out"))
                            {
                                btninout.Text = str_checkin;
                                lbl_time.Text = "";
                            }
                            else
                            {
                                btninout.Text = str_checkout;
                                lbl_time.Text = "Checked-In @" + Convert.ToString(objClmDtl.ElementAt(0).Datetime);
                            }
                        }
                        else
                        {
                            // An empty or missing local table defaults the button to CheckIn.
                            NoRecordFound.IsVisible = false;
                            lstApplication.IsVisible = true;
                            btninout.Text = str_checkin;
                        }
                    }
                    else
                    {
                        NoRecordFound.IsVisible = false;
                        lstApplication.IsVisible = true;
                        btninout.Text = str_checkin;
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            finally
            {
                Indicatior.IsRunning = false;
            }
        }
        /// <summary>
        /// Pull-to-refresh is disabled while reloading to prevent overlapping reloads, and is
        /// re-enabled at the end even when offline.
        /// </summary>
        private async void LstPulled(object sender, EventArgs e)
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
                HelperToast.ShortMessage(AppResource.AppResources.LInternetConnection);
            }
            lstApplication.IsRefreshing = false;
            lstApplication.IsPullToRefreshEnabled = true;
        }
        // _____ Infinite Scrolling In List View_____//

        private async void Loadmorelist(object sender, ItemVisibilityEventArgs e)
        {
            // Loads the next page when the last accumulated row becomes visible. TotalCount is
            // assumed to come in pages of ten.
            try
            {
                if (totalAllApplications != 0)
                {
                    // Example: a TotalCount of 23 gives Math.Ceiling(2.3) = 3 pages. When index is
                    // 3, the increment makes it 4, which fails the inner check, so no request is
                    // sent.
                    decimal totalPages = Math.Ceiling((decimal)totalAllApplications / 10);
                    if (index <= totalPages)
                    {
                        if (objDtl != null)
                        {
                            if (e.Item != null)
                            {
                                // This is a reference comparison against the last element of
                                // objDtl, so only reaching the end of the list triggers loading.
                                if (e.Item == objDtl[objDtl.Count - 1])
                                {
                                    index++;
                                    if (index <= totalPages)
                                    {
                                        if (App.CheckInternetConnection())
                                        {
                                            Indicatior.IsRunning = true;
                                            await CallWebserviceForAllLeaveStatus();
                                            Indicatior.IsRunning = false;
                                        }
                                        else
                                        {
                                            // The increment is undone so that the next scroll to
                                            // the end retries the same page.
                                            index--;
                                            await DisplayAlert(AppResources.LAlert, AppResources.LInternetConnection, "OK");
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
                // Any failure while paging is reported as a not-responding alert.
                await DisplayAlert(AppResources.LAlert, AppResources.LNotResponding, "OK");
            }
        }

        // ___________ Icon Clicked_______//

        async void btninout_Clicked(object sender, EventArgs e)
        {
            // Posts a check-in or check-out with the current position. Errors from the location
            // and post steps, and from the handler as a whole, are logged as stack traces to
            // HRMSLog.txt.
            try
            {

                if (Device.RuntimePlatform.Equals("Android"))
                {
                    await CheckLocPermission();
                }

                // The button stays disabled until the finally block, which blocks double punches
                // while a request is in flight.
                btninout.IsEnabled = false;

                if (App.CheckInternetConnection())
                {
                    // With GPS off, the user may open location settings. Nothing is posted in that
                    // case, so the user must tap again.
                    if (!App.CheckGPSConnection())
                    {
                        if (!await DisplayAlert(AppResource.AppResources.NewHomeTitleLocationIOS, AppResource.AppResources.NewHomeLocationIOS, AppResource.AppResources.LYes, AppResource.AppResources.LNo))
                        {
                            return;
                        }
                        DependencyService.Get<IMoveToLocationSetting>().MoveToLocationSetting();
                    }
                    else
                    {
                        // The prompt uses the current button text, which is also the Type that
                        // will be posted.
                        if (!await DisplayAlert("", "Are you sure you want " + btninout.Text + "?", "Yes", "No"))
                        {
                            return;
                        }
                        Indicatior.IsRunning = true;

                        if (App.CheckGPSConnection())  //Check wheater GPS is On or OFF? If on then it gives TRUE.
                        {
                            // An exception from positioning, geocoding or posting is stored here
                            // so its stack trace can be saved after the inner try block ends.
                            int isStatus = 0;
                            Exception TaskExecption = null;

                            Position position = null;
                            try
                            {
                                // iOS reads the position through a platform service. Other
                                // platforms use Plugin.Geolocator with DesiredAccuracy 200 and a
                                // 20-second timeout.
                                if (Device.RuntimePlatform.Equals("iOS"))
                                {
                                    IGPSConnectivity objIGpsConnectivity = DependencyService.Get<IGPSConnectivity>();
                                    position = objIGpsConnectivity.GetCurrentPossition();
                                }
                                else
                                {
                                    var locator = CrossGeolocator.Current;
                                    locator.DesiredAccuracy = 200;
                                    position = await locator.GetPositionAsync(TimeSpan.FromSeconds(20));
                                }

                                if (position != null)
                                {
                                    string placename = "";
                                    try
                                    {
                                        // A geocoding failure is caught here, so the punch is
                                        // still posted, with an empty place name.
                                        Xamarin.Forms.Maps.Geocoder geoCoder = new Xamarin.Forms.Maps.Geocoder();
                                        Xamarin.Forms.Maps.Position xx = new Xamarin.Forms.Maps.Position(position.Latitude, position.Longitude);
                                        IEnumerable<string> approximateLines = await geoCoder.GetAddressesForPositionAsync(xx);
                                        if (approximateLines != null)
                                        {
                                            // Only the first address line is kept. If there is
                                            // none, a fixed "not found" text is used.
                                            placename = approximateLines.FirstOrDefault() ?? "Place Name Not Found.";
                                        }
                                        else
                                        {
                                            placename = "Place Name Not Found.";
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        Console.WriteLine(ex.Message);
                                    }
                                    // Example: a 300-character address is cut to its first 250
                                    // characters.
                                    if ((placename.ToCharArray().Count()) > maxLength)
                                    {
                                        placename = placename.Substring(0, maxLength);
                                    }

                                    #region block of code to fire service to Post check In or Check Out Data
                                    List<Post_checkiodata> objLst = new List<Post_checkiodata>();
                                    // Coordinates are rounded to five decimals by formatting and
                                    // parsing, e.g. 12.3456789 becomes 12.34568.
                                    var objPunch = new Post_checkiodata
                                    {
                                        Emp_Cd = App.MyEmployeeId,
                                        Latitude = Convert.ToDouble(string.Format("{0:0.00000}", position.Latitude)),
                                        Longitude = Convert.ToDouble(string.Format("{0:0.00000}", position.Longitude)),
                                        PlaceName = placename,
                                        DeviceId = App.DeviceId,
                                        Type = btninout.Text,
                                    };
                                    objLst.Add(objPunch);
                                    // The payload is a JSON array holding this single punch.
                                    string ObjData = JsonConvert.SerializeObject(objLst);
                                    var objFiodataresponse = await GetResponseFromWebService.GetResponsePostData<Postcheckioresponse>(ServiceURL.PostCheckiodata, ObjData);
                                    if (objFiodataresponse != null)
                                    {
                                        // On success the list reloads from page 1, which also
                                        // flips the button to the next action. On refusal, the
                                        // server's own message is shown.
                                        if (objFiodataresponse.Flag)
                                        {
                                            HelperToast.ShortMessage("Check-In/Out Successfully.");
                                            index = 1;
                                            await CallWebserviceForAllLeaveStatus();

                                        }
                                        else
                                        {
                                            await DisplayAlert(AppResources.LMessage, objFiodataresponse.Message, "OK");
                                        }
                                    }
                                    else
                                    {
                                        await DisplayAlert(AppResources.LError, AppResources.LServerError, "OK");
                                    }
                                    #endregion
                                }
                                else
                                {
                                    // A null position is reported, and no punch is posted.
                                    await DisplayAlert(AppResources.LMessage, "Location is disabled or not detected !", "OK");
                                }
                            }
                            catch (Exception ex)
                            {
                                isStatus = 1;
                                TaskExecption = ex;
                            }

                            // Only the stack trace is logged; the user sees no alert for these
                            // failures.
                            if (isStatus == 1)
                            {
                                Exception objErr = TaskExecption;
                                position = null;
                                await DependencyService.Get<ISaveException>().SaveTextAsync("HRMSLog.txt", objErr.StackTrace);
                            }
                        }
                    }
                }
                else  // If Internet connetction is unavailble
                {
                    HelperToast.ShortMessage(AppResource.AppResources.LInternetConnection);
                }
            }
            catch (Exception Ex)
            {
                await DependencyService.Get<ISaveException>().SaveTextAsync("HRMSLog.txt", Ex.StackTrace);
            }
            finally
            {
                // This runs on every path, including the early returns after declined prompts, so
                // the button is always re-enabled.
                Indicatior.IsRunning = false;
                btninout.IsEnabled = true;
            }
            
        }

        /// <summary>
        /// Requests coarse and fine location, testing for fine. If fine location is not already
        /// granted, it requests both and awaits the request's Result task, so callers continue only
        /// after that task completes.
        /// </summary>
        private async System.Threading.Tasks.Task CheckLocPermission()
        {
            PermissionObject request = new PermissionObject
            {
                Permissions = new[] { "android.permission.ACCESS_COARSE_LOCATION", "android.permission.ACCESS_FINE_LOCATION" },
                PermissionToTest = "android.permission.ACCESS_FINE_LOCATION",
                Reason = "Access Storage",
                AsPopup = true
            };
            if (!DependencyService.Get<IGetLocPermission>().Has(request))
            {
                DependencyService.Get<IGetLocPermission>().RequestPermissionsReason(request);
                await request.Result.Task;
            }
        }
    }
}
