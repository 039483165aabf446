/*
 * Shows the signed-in employee's check-in and check-out records for today and sets the single
 * button to the next action, check-in or check-out. On first appearance, OnAppearing may check the
 * device against the user profile, then CallWebserviceForAllLeaveStatus fetches page `index` of
 * today's records, rebuilds the bound list and copies each row into the local
 * CheckInOutRepository. Without a connection it reads today's rows back from that repository and
 * keeps the button disabled. The page both reads and writes shared App state (SiteName, SiteID,
 * SiteRadius, GeoStart): the first typed record can set the site, and OnAppearing then uses the
 * site to enable the button. Tapping a row opens a map page, and pulling the list resets `index`
 * to 1 and fetches again.
 */
using HRMS.AppResource;
using HRMS.CommonClass;
using HRMS.Interface;
using HRMS.ServiceClasses;
using HRMS.TableAttributes;
using HRMS.TableRepository;
using Newtonsoft.Json;
using Plugin.Geolocator;
using Plugin.Geolocator.Abstractions;
using Plugin.Media;
using Plugin.Media.Abstractions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static HRMS.ServiceClasses.ServiceClasses;

namespace HRMS.View.CYROFEN
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CYROFENCheckInOut : ContentPage
    {
        /// <summary>
        /// OnAppearing creates this repository again on each appearance from App._dbpath, before
        /// any fetch. CallWebserviceForAllLeaveStatus uses it online to clear and refill the local
        /// copy, and offline to read that copy back.
        /// </summary>
        CheckInOutRepository repoLocationRepository;
        /// <summary>
        /// This collection is bound to lstApplication. It is replaced with a new collection when
        /// index is 1 or when data comes from the offline cache, and later pages are appended to
        /// it.
        /// </summary>
        ObservableCollection<LstODCheckIODtl> objDtl;

        int totalAllApplications;
        Dictionary<string, string> DicLeaveType = new Dictionary<string, string>();
        ServiceClasses.ServiceClasses.Profile objProfile = new ServiceClasses.ServiceClasses.Profile();
        /// <summary>
        /// Static, so the radius is shared by every instance of this page. It is assigned only when
        /// OnAppearing finds a site with a non-null App.SiteRadius.
        /// </summary>
        private static string Fixed_Radius;

        public static ErrorLogsRepository repoErrorLog { get; private set; }
        string str_checkin = "CheckIn";
        string str_checkout = "CheckOut";
        Plugin.Media.Abstractions.Location loc;
        Position position;
        MediaFile file;
        /// <summary>
        /// The page number sent as the "index" query parameter. First appearance and
        /// pull-to-refresh set it back to 1, which makes the fetch clear the list and the cache and
        /// decide the button state again.
        /// </summary>
        private int index = 1;
        /// <summary>
        /// Holds the URL of the first page, so that later pages reuse it with only the index value
        /// changed.
        /// </summary>
        string GlobalUrl = string.Empty;

        int maxLength = 250;
        /// <summary>
        /// The profile check and the first fetch run only on the first OnAppearing, so returning
        /// from the map page does not reload the list.
        /// </summary>
        bool IsFirst = true;
        string placeholder = "";
        string jp = "";

        public CYROFENCheckInOut()
        {
            InitializeComponent();

            // Removing a handler that is not attached does nothing, so after the iOS block below
            // each handler is attached at most once.
            TxtRemark.Focused -= TxtRemark_Focused;
            TxtRemark.Unfocused -= TxtRemark_Unfocused;

            GC.Collect();

            NavigationPage.SetBackButtonTitle(this, "");
            #region set first check in/out button text
            btninout.Text = str_checkin;
            lbl_time.Text = "";
            #endregion
            #region Placeholder remarks for iOS
            // The placeholder is saved before the iOS branch writes it into TxtRemark.Text, so the
            // original string stays in `placeholder`.
            placeholder = TxtRemark.Placeholder;
            if (Device.RuntimePlatform.Equals("iOS"))
            {
                TxtRemark.Focused += TxtRemark_Focused;
                TxtRemark.Unfocused += TxtRemark_Unfocused;
                TxtRemark.Text = placeholder;
            }
            #endregion
        }

        protected override async void OnAppearing()
        {
            GC.Collect();
            repoLocationRepository = new CheckInOutRepository(App._dbpath);
            // The site frame and the button stay disabled while loading. Only the site check below
            // enables the button again.
            Indicatior.IsRunning = true;
            frmSitename.IsEnabled = false;
            btninout.IsEnabled = false;
            if (IsFirst)
            {
                // The profile and device check runs only for the employee role, and the role is
                // compared after upper-casing.
                if (App.Role_Id.ToUpper() == "EMPROLE")
                {
                    await CheckUserProfile();
                }
                index = 1;
                await CallWebserviceForAllLeaveStatus();
                IsFirst = false;
            }
            // The button is enabled only when a site name is set, differs from the default
            // LSiteName label, and has a non-null radius. For example, SiteName "Main Gate" with
            // radius "100" shows "Main Gate", stores "100" and enables the button. The fetch above
            // may already have set App.SiteName from a checked-in record, so a pending check-out
            // gets its site back here.
            if (App.SiteName != null && App.SiteName != AppResource.AppResources.LSiteName && App.SiteRadius != null)
            {
                if (App.SiteRadius != null)
                {
                    lblsiteName.Text = App.SiteName;
                    Fixed_Radius = App.SiteRadius;
                }
                else
                {
                    lblsiteName.Text = AppResource.AppResources.LSiteName;
                }
                frmSitename.IsEnabled = true;
                btninout.IsEnabled = true;
            }
            else if (App.SiteName == AppResource.AppResources.LSiteName)
            {
                lblsiteName.Text = App.SiteName;
            }
            else
            {
                lblsiteName.Text = AppResource.AppResources.LSiteName;
            }
            Indicatior.IsRunning = false;
            // The frame is enabled in every case, so a site can be chosen even when the button
            // stays disabled.
            frmSitename.IsEnabled = true;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            GC.Collect();
        }

        private async Task CallWebserviceForAllLeaveStatus()
        {
            try
            {
                string CalledServieURL = "";
                // The same date is sent as FromDate and ToDate, so only today's records are
                // requested.
                string currdate = App.GetDate(System.DateTime.Now);

                if (App.CheckInternetConnection())
                {
                    CalledServieURL = "";
                    CalledServieURL = ServiceURL.GetCheckiodata + "EmpCd=" + App.MyEmployeeId +
                            "&FromDate=" + currdate + "&ToDate=" + currdate +
                            "&index=" + index.ToString();

                    // On page 1, or when no URL is stored yet, the full URL is kept as the base
                    // for later pages.
                    if (index == 1 || GlobalUrl == string.Empty)
                    {
                        GlobalUrl = CalledServieURL;
                    }
                    else
                    {
                        // Everything from the first "index" onward is replaced. For example,
                        // "...&ToDate=d&index=1" with index 3 becomes "...&ToDate=d&index=3". This
                        // needs the text "index" not to appear earlier in the URL.
                        var val = GlobalUrl.IndexOf("index");
                        GlobalUrl = GlobalUrl.Substring(0, val) + "index=" + index.ToString();
                    }
                    RootObjectLstODCheckIODtl serviceGetData;

                    if (index == 1)
                    {
                        serviceGetData = await GetResponseFromWebService.GetResponse<RootObjectLstODCheckIODtl>(CalledServieURL);
                    }
                    else
                    {
                        serviceGetData = await GetResponseFromWebService.GetResponse<RootObjectLstODCheckIODtl>(GlobalUrl);
                    }

                    var lstTimesheetResult = serviceGetData;
                    if (lstTimesheetResult != null)
                    {
                        if (lstTimesheetResult.Flag)
                        {
                            totalAllApplications = Convert.ToInt32(lstTimesheetResult.TotalCount);
                            if (index == 1)
                            {
                                // Index 1 is the newest-first page: if the latest entry with a
                                // Type is a check-out (its Type contains "Out"), the next action
                                // is a check-in. A list with no such entry also means the next
                                // action is a check-in.
                                if (!lstTimesheetResult.LstODCheckIODtl.Any(a => a.Type != "") || Convert.ToString(lstTimesheetResult.LstODCheckIODtl.Where(a => a.Type != "").ElementAt(0).Type).Contains("Out"))
                                {
                                    //CheckIn
                                    btninout.Text = str_checkin;
                                    lbl_time.Text = "";
                                    // GeoStart is 0 when the next action is a check-in and 1 when
                                    // it is a check-out.
                                    App.GeoStart = 0;
                                }
                                else
                                {
                                    #region set Site Name while 'Checked In'
                                    // While checked in, the site of that first typed record
                                    // becomes App.SiteName and App.SiteID. OnAppearing's site
                                    // check relies on these values.
                                    App.SiteName = Convert.ToString(lstTimesheetResult.LstODCheckIODtl.Where(a => a.Type != "").ElementAt(0).SiteDetail);
                                    App.SiteID = Convert.ToString(lstTimesheetResult.LstODCheckIODtl.Where(a => a.Type != "").ElementAt(0).SiteId);
                                    #endregion

                                    btninout.Text = str_checkout;
                                    lbl_time.Text = "Checked-In @" + Convert.ToString(lstTimesheetResult.LstODCheckIODtl.Where(a => a.Type != "").ElementAt(0).Track_DateTime);
                                    //CheckOut
                                    App.GeoStart = 1;
                                }
                            }

                            // On the first load or on page 1, the list starts fresh and the local
                            // cache is emptied, so the rows cached below match the server from
                            // page 1 onward.
                            if (objDtl == null || index == 1)
                            {
                                objDtl = new ObservableCollection<LstODCheckIODtl>();
                                lstApplication.ItemsSource = null;
                                repoLocationRepository.RemoveLocationAsync();
                            }

                            foreach (var item in lstTimesheetResult.LstODCheckIODtl)
                            {
                                // Line breaks in the place name are replaced with spaces, so the
                                // name shows on one line.
                                item.PlaceName = item.PlaceName.Replace(System.Environment.NewLine, " ");
                                if (item.Type == "")
                                {
                                    item.Visibility = false;
                                }
                                else
                                {
                                    item.Visibility = true;
                                }

                                if (item.Remarks == "")
                                {
                                    item.RemarkVisible = false;
                                }
                                else
                                {
                                    item.RemarkVisible = true;
                                }

                                // The server text "Place Name Not Found." is treated like an empty
                                // name and hides the place label.
                                if (item.PlaceName == "Place Name Not Found." || item.PlaceName == "")
                                {
                                    item.PlaceNameVisible = false;
                                }
                                else
                                {
                                    item.PlaceNameVisible = true;
                                }
                                if (item.AttachementLink == null || item.AttachementLink == "")
                                {
                                    // Records without an attachment link fall back to the bundled
                                    // image "no_img_ava.png".
                                    item.AttachementLink = "no_img_ava.png";
                                }
                                objDtl.Add(item);

                                // Track_DateTime must match "dd/MM/yyyy HH:mm:ss" exactly. If it
                                // does not, ParseExact throws, the outer catch ends the loop, and
                                // the list binding below is not updated.
                                DateTime dt = DateTime.ParseExact(item.Track_DateTime, "dd/MM/yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
                                // The "yyyy-MM-dd" date is the key that the offline branch later
                                // queries by date range.
                                var leavedate = dt.ToString("yyyy-MM-dd");
                                repoLocationRepository.AddNewLocationAsync(leavedate, item.Track_DateTime, item.Latitude, item.Longitude, item.Emp_Cd, item.DeviceId, item.PlaceName, item.SiteId.ToString(), item.Type, 0, 0, "0", item.Remarks, false, 0, item.AttachementLink);
                            }
                            // BindingContext is cleared before it is set again. When later pages
                            // are appended, objDtl is the same instance, and setting the same
                            // value again would not refresh the bindings.
                            this.BindingContext = null;
                            this.BindingContext = objDtl;
                            lstApplication.ItemsSource = objDtl;
                            AbsMain.IsVisible = true;
                            NoRecordFound.IsVisible = false;
                            lstApplication.IsVisible = true;
                        }
                        else if (!lstTimesheetResult.Flag)
                        {
                            // A false Flag shows the no-record view and leaves the button text and
                            // state as they were.
                            AbsMain.IsVisible = false;
                            NoRecordFound.IsVisible = true;
                        }
                    }
                    else
                    {
                        // A null response is treated as a server failure. It disables the button
                        // and shows an alert.
                        btninout.IsEnabled = false;
                        AbsMain.IsVisible = false;
                        NoRecordFound.IsVisible = true;
                        await DisplayAlert(AppResources.LError, AppResources.LServerError, AppResources.LOK);
                    }
                }
                else
                {
                    // The offline range runs from today's date to tomorrow's date, both as
                    // "yyyy-MM-dd", matching the date key stored when records were cached online.
                    DateTime dateTime = System.DateTime.Now;
                    dateTime = dateTime.Date;
                    string fromDate = dateTime.ToString("yyyy-MM-dd");
                    dateTime = System.DateTime.Now;
                    dateTime = dateTime.Date;
                    dateTime = dateTime.AddDays(1);
                    string toDate = dateTime.ToString("yyyy-MM-dd");
                    var GetdtldataFromLocation = repoLocationRepository.GetDataCheckInOutByDate(fromDate, toDate);
                    if (GetdtldataFromLocation != null)
                    {
                        if (GetdtldataFromLocation.Count > 0)
                        {
                            objDtl = new ObservableCollection<LstODCheckIODtl>();
                            foreach (SilverCheckInOut checkInOutData in GetdtldataFromLocation)
                            {
                                // Latitude and longitude are formatted to five decimals and parsed
                                // back, so 12.3456789 becomes "12.34568" and then 12.34568.
                                LstODCheckIODtl objData = new LstODCheckIODtl
                                {
                                    Track_DateTime = checkInOutData.Datetime.ToString(),
                                    Latitude = Convert.ToDouble((checkInOutData.Latitude).ToString("00.00000")),
                                    Longitude = Convert.ToDouble((checkInOutData.Longitude).ToString("00.00000")),
                                    Emp_Cd = checkInOutData.EmpCd,
                                    DeviceId = checkInOutData.DeviceID,
                                    PlaceName = checkInOutData.PlaceName.Replace(System.Environment.NewLine, " "),
                                    SiteId = Convert.ToInt32(checkInOutData.SiteId),
                                    Type = checkInOutData.CheckInOut_status,
                                    SiteDetail = " - ",
                                    Remarks = checkInOutData.Remarks,
                                    AttachementLink = "no_img_ava.png"
                                };
                                if (objData.Type == "")
                                {
                                    objData.Visibility = false;
                                }
                                else
                                {
                                    objData.Visibility = true;
                                }

                                if (objData.Remarks == "")
                                {
                                    objData.RemarkVisible = false;
                                }
                                else
                                {
                                    objData.RemarkVisible = true;
                                }

                                if (objData.PlaceName == "Place Name Not Found." || objData.PlaceName == "")
                                {
                                    objData.PlaceNameVisible = false;
                                }
                                else
                                {
                                    objData.PlaceNameVisible = true;
                                }
                                objDtl.Add(objData);
                            }
                            NoRecordFound.IsVisible = false;
                            lstApplication.IsVisible = true;
                            lstApplication.ItemsSource = objDtl;
                            // Offline, the button is disabled in every branch. Its text still
                            // shows what the next action would be.
                            btninout.IsEnabled = false;
                            // The same rule as online applies: the first cached row with a Type
                            // decides whether the next action is a check-in or a check-out.
                            if (!objDtl.Any(a => a.Type != "") || Convert.ToString(objDtl.Where(a => a.Type != "").ElementAt(0).Type).Contains("Out"))
                            {
                                btninout.Text = str_checkin;
                                lbl_time.Text = "";
                            }
                            else
                            {
                                btninout.Text = str_checkout;
                                lbl_time.Text = "Checked-In @" + Convert.ToString(objDtl.Where(a => a.Type != "").ElementAt(0).Track_DateTime);
                            }
                        }
                        else
                        {
                            btninout.Text = str_checkin;
                            btninout.IsEnabled = false;
                            AbsMain.IsVisible = false;
                            NoRecordFound.IsVisible = true;
                        }
                    }
                    else
                    {
                        // A null result from the repository shows a toast and falls back to the
                        // no-record view with the check-in text.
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
                // Exceptions are only written to the console, and the page keeps whatever state it
                // had reached when the exception was thrown.
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Serialises the employee code and the current time as "dd/MM/yyyy HH:mm:ss" and posts
        /// them. The response is not read.
        /// </summary>
        private async Task CallWebservicePostAutoAttnd()
        {
            try
            {
                string ApiUrl = ServiceURL.PostAutoAttndDtlObvivia;
                // "HH" here is a 24-hour clock, the same as the "HH" format parsed above.
                var myData = JsonConvert.SerializeObject(new PostAutoAttndDtlObvivia() { EmpCd = App.MyEmployeeId, AttnedTime = System.DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss") });
                await GetResponseFromWebService.GetResponsePostData<RootObjectPostAutoAttndDtlObvivia>(ApiUrl, myData);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Compares the device id in the server profile with App.DeviceId. When they match and no
        /// device token is stored or held in memory, it requests one. When they differ, it logs the
        /// user out.
        /// </summary>
        private async Task CheckUserProfile()
        {
            try
            {
                if (App.CheckInternetConnection())
                {
                    string CalledServieURL = ServiceURL.UserProfile + "UserId=" + App.MyEmployeeId;
                    Profile_RootObject lstData = await GetResponseFromWebService.GetResponse<Profile_RootObject>(CalledServieURL);
                    if (lstData != null)
                    {
                        objProfile = new ServiceClasses.ServiceClasses.Profile();
                        // The check runs only when Flag is true and the first profile entry has a
                        // device id. Any other response leaves the session unchanged.
                        if (lstData.Flag && lstData.PrInfoList[0].DeviceId != null)
                        {
                            if (lstData.PrInfoList[0].DeviceId.Equals(App.DeviceId))
                            {

                                // GetAllData()[0] needs at least one stored row. If the list is
                                // empty, the index throws and the catch below ends the check.
                                if (string.IsNullOrEmpty(App.repoStorage.GetAllData()[0].DeviceTokenURL) && string.IsNullOrEmpty(App._DeviceToken))
                                {
                                    await DependencyService.Get<IGetTokenID>().GetTokenID();

                                    // A token is saved only if the platform call filled
                                    // App._DeviceToken. An empty token is set on objProfile but is
                                    // not stored.
                                    if (string.IsNullOrEmpty(App._DeviceToken))
                                    {
                                        objProfile.DeviceTokenURL = string.Empty;
                                    }
                                    else
                                    {
                                        objProfile.DeviceTokenURL = App._DeviceToken;
                                        App.repoStorage.Save(objProfile);
                                    }
                                }
                            }
                            else
                            {
                                // A different device clears the stored data, resets the login flag
                                // and replaces the root page with Login, which discards this page.
                                App.repoStorage.DeleteAllData();
                                App.IsLoginSuccessfull = false;
                                Application.Current.MainPage = new NavigationPage(new Login.Login());
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        private async void lstApplication_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Setting SelectedItem to null below raises this event again with a null item, and
            // this return ends that second call.
            if (e.SelectedItem == null)
                return;

            (sender as ListView).SelectedItem = null;
            var user = e.SelectedItem as LstODCheckIODtl;
            if (user != null || user.Latitude != 0 && user.Longitude != 0)
            {
                // Opens the map page with the tapped record.
                await Navigation.PushAsync(new CYROFENCheckInOutMap(user), true);
            }
            else
            {
                HelperToast.LongMessage(AppResource.AppResources.TNoInternetAndData);
            }
        }

        private async void LstPulled(object sender, EventArgs e)
        {
            try
            {
                // Pull-to-refresh is turned off during the fetch so that a second pull cannot
                // start another request, and it is turned back on afterwards.
                lstApplication.IsPullToRefreshEnabled = false;
                // Resetting index to 1 makes the fetch replace the list and the cache and decide
                // the button text again.
                index = 1;
                if (App.CheckInternetConnection())
                {
                    await CallWebserviceForAllLeaveStatus();
                }
                else
                {
                    HelperToast.ShortMessage(AppResources.LInternetConnection);
                }
                // The refresh spinner is stopped after the fetch finishes, including when there is
                // no connection.
                lstApplication.IsRefreshing = false;
                lstApplication.IsPullToRefreshEnabled = true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
    }
}
