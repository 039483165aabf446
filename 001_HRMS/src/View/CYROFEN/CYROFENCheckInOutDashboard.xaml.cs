/*
 * Shows, for a chosen date and site, each employee's latest check-in or check-out. When the device
 * is online the rows come page by page from a web service, and when it is offline they are read
 * back from local check-in/out tables. The first OnAppearing runs setup in a fixed order: profile
 * and device check, then the site list for the picker, then page 1 of the employee list.
 * GetAllEmpChkInOut is the shared loader that the search button, pull-to-refresh and the
 * scroll-to-end handler call after setting index, date and SiteID, and each online page is also
 * written to the local tables so the offline branch can show it later. Tap and selection handlers
 * push detail, map or selfie pages, reading whichever row type the list was bound to in the
 * current connectivity mode.
 */
using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using HRMS.AppResource;
using HRMS.CommonClass;
using HRMS.Interface;
using HRMS.ServiceClasses;
using static HRMS.ServiceClasses.ServiceClasses;
using HRMS.TableAttributes;
using HRMS.TableRepository;
using HRMS.View.Login;
using Plugin.Media.Abstractions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.StyleSheets;
using FFImageLoading;
using Newtonsoft.Json;

namespace HRMS.View.CYROFEN
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    /// <summary>
    /// Check In Out Dashboard.
    /// </summary>
    public partial class CYROFENCheckInOutDashboard : ContentPage
    {
        #region global declaration
        /// <summary> The Check In Out Road Map repo
        /// </summary>
        CheckInOutDtlRepository repoCheckInOutDtl = null;

        /// <summary> The Check In Out Road Map record
        /// </summary>
       List<CheckInOutRptOuter> outer = new List<CheckInOutRptOuter>();

        /// <summary> The Check In Out Road Map record
        /// </summary>
        List<CheckInOutRptInner> inner = new List<CheckInOutRptInner>();

        /// <summary> The storage repository
        /// </summary>
        public static StorageRepository repoStorage { get; private set; }

        /// <summary> The List Of Emp Check In Check Out detials
        /// </summary>
        List<LstCheckInCheckOuter> ObjlstAllEmpCheckInOut = new List<LstCheckInCheckOuter>();

        /// <summary> The Check In Check Out record
        /// </summary>
        List<LstCheckInCheckInner> ObjEmpCheckInOut = new List<LstCheckInCheckInner>();

        /// <summary> The Total Emp count 
        /// </summary>
        int totalEmpCount = 0;

        /// <summary> The Site Info Repository
        /// </summary>
        private SiteInfoRepository repoSiteInfo = null;

        /// <summary> The Site id
        /// </summary>
        private string SiteID = string.Empty;

        /// <summary> The list index
        /// </summary>
        private int index = 1;

        /// <summary> The image file
        /// </summary>
        private MediaFile file;

        /// <summary> Global URL
        /// </summary>
        private string GlobalUrl = string.Empty;

        /// <summary> The site id and site name list
        /// </summary>
        private List<KeyValuePair<string, string>> myDictionary = new List<KeyValuePair<string, string>>();

        /// <summary> User Profile
        /// </summary>
        ServiceClasses.ServiceClasses.Profile objProfile = new ServiceClasses.ServiceClasses.Profile();

        /// <summary> App Version
        /// </summary>
        IGetAppVersion AppVersion = DependencyService.Get<IGetAppVersion>();

        /// <summary> The check count for first call
        /// </summary>
        private bool check = true;

        private string jp = "";

        #endregion

        #region Constructor

        /// <summary> Check In Out Dashboard.
        /// User Emp Check In Out detail with Site info are display
        /// </summary>
        public CYROFENCheckInOutDashboard()
        {
            InitializeComponent();
            GC.Collect();

            // Clears the title of the back button that pages pushed from this one show when they
            // return here.
            NavigationPage.SetBackButtonTitle(this, "");
        }

        #endregion constructor

        /// <summary>Called when [appearing]</summary>
        protected async override void OnAppearing()

        {
            try
            {
                // The repositories are built again on every appearance from App._dbpath; the
                // loaders below depend on them being set before they run.
                base.OnAppearing();
                GC.Collect();
                repoCheckInOutDtl = new CheckInOutDtlRepository(App._dbpath);
                repoSiteInfo = new SiteInfoRepository(App._dbpath);


                // Setup runs only on the first appearance, so coming back from a detail, map or
                // selfie page keeps the loaded list, the date and the picked site.
                if (check)
                {
                    Indicatior.IsRunning = true;
//Getting Profile
                    await CheckUserProfile();

//Getting all site name
                    await GetAllSiteInfo();
                    // Position 0 is the "All" entry that GetAllSiteInfo adds with an empty key, so
                    // clearing SiteID matches it. The SelectedIndexChanged handler is attached
                    // only after this block, so this assignment does not run it.
                    PlacePicker.SelectedIndex = 0;
                    SiteID = "";

//Getting all emp in out detail                    
                    await GetAllEmpChkInOut();

                    // From here on, setup is skipped; only the event handler is attached on later
                    // appearances.
                    check = false;

                    Indicatior.IsRunning = false;
                }


                //Adding the event handler after the completion of first elements
                PlacePicker.SelectedIndexChanged += PlacePicker_SelectedIndexChanged;

            }
            catch (Exception ex)
            {

                // Setup failures are only written to the console; the user sees no message.
                Console.WriteLine(ex.Message);

            }
        }

        /// <summary>Called when [disappearing]</summary>
        protected override void OnDisappearing()
        {
            // Detaching here pairs with the attach at the end of OnAppearing, so the handler is
            // attached at most once while the page is visible.
            base.OnDisappearing();
            GC.Collect();
            //Removing the event handler after the completion of first elements
            PlacePicker.SelectedIndexChanged -= PlacePicker_SelectedIndexChanged;

        }

        #region Event Handlers

        /// <summary> Get all emp Check In Check Out detial.
        /// </summary>

        private async Task GetAllEmpChkInOut()
        {
            try
            {
                // Online, the page of rows comes from the service and is also cached; offline, the
                // list is filled only from cached CheckInOutRptOuter rows.
                if (App.CheckInternetConnection())
                {

                    Indicatior.IsRunning = true;

                    string date = string.Empty;
                    // This one date string is used as the service TrackDate, as the key for
                    // removing cached rows and as the offline filter.
                    date = App.GetDate(ChckDate.Date);

//Web service call
                    RootObjectLstCheckInCheckOuter result = await GetResponseFromWebService.GetResponse<ServiceClasses.ServiceClasses.RootObjectLstCheckInCheckOuter>(ServiceURL.GetCheckInCheckOutDtls +
                                                                                                "EmpCd=" + App.MyEmployeeId +
                                                                                                 "&TrackDate=" + date +
                                                                                                 "&SiteID=" + SiteID +
                                                                                                 "&Index=" + index.ToString());
//webservice success
                    if (result != null)
                    {

//Flag true                        
                        if (result.Flag == true)
                        {
//Remove old database for Refresh                            
                            if (index == 1)
                            {
                                // On page 1 the cached inner and outer rows for this date are
                                // removed before new ones are written, so the cache holds only the
                                // latest download. Later pages only add rows.
                                repoCheckInOutDtl.RemoveFilteredCheckInOutRptInner(date);
                                repoCheckInOutDtl.RemoveFilteredCheckInOutRptOuter(date);
                            }

                            Indicatior.IsRunning = true;
                            NoRecordFound.IsVisible = false;
                            AbsMain.IsVisible = true;
                            lstGetEmpChkData.IsVisible = true;

                            // The total row count reported by the service sets how many 20-row
                            // pages Loadmorelist will request.
                            totalEmpCount = Convert.ToInt32(result.TotalCount);

                            if (index == 1)
                            {
                                // Page 1 starts a new list; later pages are appended to the list
                                // already shown.
                                ObjlstAllEmpCheckInOut = new List<LstCheckInCheckOuter>();
                            }

                            var empCheckInOut = new LstCheckInCheckOuter();


                            // Each outer record becomes one list row, built from the employee
                            // fields plus the newest check event.
                            for (int i = 0; i < result.lstCheckInCheckOuter.Count; i++)
                            {
                                empCheckInOut = new LstCheckInCheckOuter();
                                empCheckInOut.EmpCd = result.lstCheckInCheckOuter[i].EmpCd;
                                empCheckInOut.Emp_Nm = result.lstCheckInCheckOuter[i].Emp_Nm;
                                empCheckInOut.TrackDate = result.lstCheckInCheckOuter[i].TrackDate;
                                empCheckInOut.lstCheckInCheckInner = result.lstCheckInCheckOuter[i].lstCheckInCheckInner;

                                List<LstCheckInCheckInner> innerdata = result.lstCheckInCheckOuter[i].lstCheckInCheckInner;

                                // Picks the CheckIn or CheckOut entry with the highest CheckID,
                                // and other entry types are ignored. Example: entries with CheckID
                                // 5 CheckIn and 7 CheckOut give 7, so the row gets a red pin and
                                // the check-out label.
                                LstCheckInCheckInner objCheckInOut = innerdata.OrderByDescending(x => x.CheckID).Where(chk => chk.Type == "CheckIn" || chk.Type == "CheckOut").ToList().FirstOrDefault();
                                // When an employee has no CheckIn or CheckOut entry, the row still
                                // appears but shows only the employee fields.
                                if (objCheckInOut != null)
                                {
                                    empCheckInOut.Longitude = objCheckInOut.Longitude;
                                    empCheckInOut.Latitude = objCheckInOut.Latitude;
                                    empCheckInOut.SiteDetails = objCheckInOut.SiteDetails;
                                    empCheckInOut.SiteID = objCheckInOut.SiteID.Trim();
                                    empCheckInOut.Track_DateTime = objCheckInOut.Track_DateTime.Trim();
                                    empCheckInOut.Type = objCheckInOut.Type;
                                    empCheckInOut.AttachementLink = objCheckInOut.AttachementLink;
                                    // Line breaks in the place name are replaced by spaces so the
                                    // name fits on one line.
                                    empCheckInOut.PlaceName = objCheckInOut.PlaceName.Trim().Replace(Environment.NewLine, " ");
                                    // The visibility test reads the raw PlaceName from the
                                    // service. A literal "Place Name Not Found." or an empty value
                                    // hides the place row.
                                    if ((objCheckInOut.PlaceName == "Place Name Not Found.") || (objCheckInOut.PlaceName == ""))
                                    {
                                        empCheckInOut.PlaceNameVisible = false;
                                    }
                                    else
                                    {
                                        empCheckInOut.PlaceNameVisible = true;
                                    }
                                    // A null or empty site description hides the site row.
                                    if ((objCheckInOut.SiteDetails == null) || (objCheckInOut.SiteDetails == ""))
                                    {
                                        empCheckInOut.SiteNameVisible = false;
                                    }
                                    else
                                    {
                                        empCheckInOut.SiteNameVisible = true;
                                    }
                                    empCheckInOut.Remarks = objCheckInOut.Remarks.Trim();
                                    // The test reads the untrimmed Remarks from the service, while
                                    // the row shows the trimmed copy.
                                    if ((objCheckInOut.Remarks == ""))
                                    {
                                        empCheckInOut.RemarkVisible = false;
                                    }
                                    else
                                    {
                                        empCheckInOut.RemarkVisible = true;
                                    }
                                    // CheckOut gets a red pin and CheckIn gets a green pin, each
                                    // with its own date label. The filter above allows no other
                                    // type.
                                    if (objCheckInOut.Type == "CheckOut")
                                    {
                                        empCheckInOut.Track_DateTime_Label = "Check-Out Date :";
                                        empCheckInOut.PositionImage = "pinred.png";
                                    }
                                    else if (objCheckInOut.Type == "CheckIn")
                                    {
                                        empCheckInOut.Track_DateTime_Label = "Check-In Date :";
                                        empCheckInOut.PositionImage = "pingreen.png";
                                    }
                                    // A missing link becomes the placeholder image name, which
                                    // ImgSelfie_Tapped treats as "no image".
                                    if ((objCheckInOut.AttachementLink == null) || (objCheckInOut.AttachementLink == ""))
                                    {
                                        empCheckInOut.AttachementLink = "no_img_ava.png";
                                    }
                                    else
                                    {
                                        empCheckInOut.AttachementLink = objCheckInOut.AttachementLink.Trim();
                                    }

                                }

                                ObjlstAllEmpCheckInOut.Add(empCheckInOut);

                                // The cached outer row always stores the placeholder image, not
                                // the attachment link, so rows shown offline carry no selfie.
                                repoCheckInOutDtl.AddCheckInOutRptOuter(empCheckInOut.EmpCd, empCheckInOut.Emp_Nm, empCheckInOut.TrackDate, empCheckInOut.Latitude, empCheckInOut.Longitude, empCheckInOut.PlaceName, empCheckInOut.Remarks, empCheckInOut.SiteID, empCheckInOut.SiteDetails, empCheckInOut.Track_DateTime, empCheckInOut.Type, empCheckInOut.PlaceNameVisible, empCheckInOut.RemarkVisible, empCheckInOut.Track_DateTime_Label, "no_img_ava.png", empCheckInOut.PositionImage);

                                // Every inner entry of the employee is cached, including types
                                // other than CheckIn and CheckOut, with blank extra fields and the
                                // placeholder image.
                                for (int k = 0; k < innerdata.Count; k++)
                                {
                                    repoCheckInOutDtl.AddCheckInOutRptInner(innerdata[k].CheckID, empCheckInOut.EmpCd, empCheckInOut.TrackDate, innerdata[k].Latitude, innerdata[k].Longitude, innerdata[k].PlaceName, innerdata[k].Remarks, innerdata[k].SiteDetails, innerdata[k].Track_DateTime, innerdata[k].Type, innerdata[k].PositionImage, "", "", "no_img_ava.png", false, false);
                                }
                            }
                            // ItemsSource is set to null before the same list instance is assigned
                            // again, so the ListView rebinds and shows the appended rows.
                            this.BindingContext = ObjlstAllEmpCheckInOut;
                            lstGetEmpChkData.ItemsSource = null;
                            lstGetEmpChkData.ItemsSource = ObjlstAllEmpCheckInOut;
                            Indicatior.IsRunning = false;
                            AbsMain.IsVisible = true;
                            NoRecordFound.IsVisible = false;
                        }

                        else if (result.Flag == false)
                        {
//Flag False                            
                            AbsMain.IsVisible = false;
                            // With Flag false the list area is hidden and the no-record view is
                            // shown; the cache is left as it was.
                            NoRecordFound.IsVisible = true;
                        }
                    }
                    else
                    {

//Error Message if Webservice Not Responding.                        
                        btnSearch.IsEnabled = false;
                        // With no answer from the service, the search button stays disabled until
                        // a later call gets a response.
                        AbsMain.IsVisible = false;
                        NoRecordFound.IsVisible = true;
                        await DisplayAlert(AppResources.LMessage, AppResources.LServerError, AppResources.LOK);
                    }

                    // Search is enabled again only when the service answered, whatever its Flag.
                    btnSearch.IsEnabled = result != null;
                    Indicatior.IsRunning = false;

                }

                else
                {
                    string date = string.Empty;
                    // Offline the same date formatting is used, so the date matches the TrackDate
                    // under which online rows were cached.
                    date = App.GetDate(ChckDate.Date);

//getting DB value 
                    outer = repoCheckInOutDtl.GetFilteredCheckInOutRptOuter(date, SiteID);

                    // The cached rows filtered by date and SiteID are kept in the outer field,
                    // because offline item selection passes this list on.
                    if (outer != null)
                    {
                        if (outer.Count > 0)
                        {
                            AbsMain.IsVisible = true;
                            NoRecordFound.IsVisible = false;
                            lstGetEmpChkData.ItemsSource = null;
                            lstGetEmpChkData.ItemsSource = outer;
                        }
                        else
                        {
                            AbsMain.IsVisible = false;
                            NoRecordFound.IsVisible = true;
                        }
                    }
                    else
                    {
                        AbsMain.IsVisible = false;
                        NoRecordFound.IsVisible = true;
                    }

                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            finally
            {
                // Clears the indicator on every exit path, including after an exception.
                Indicatior.IsRunning = false;
            }
        }

        /// <summary> Get all site info
        /// </summary>

        private async Task GetAllSiteInfo()
        {
            try
            {
                // Online, the site list is downloaded and cached. Offline it is rebuilt from the
                // SiteInfo table.
                if (App.CheckInternetConnection())
                {

                    Indicatior.IsRunning = true;
//Web service call                    
                    PlacePicker.Items.Clear();
                    // The picker items and myDictionary are cleared together because they are kept
                    // parallel: picker position i matches myDictionary entry i.
                    myDictionary.Clear();
                    RootObjectLstSiteInfoDtl result = await GetResponseFromWebService.GetResponse<ServiceClasses.ServiceClasses.RootObjectLstSiteInfoDtl>(ServiceURL.GetSiteInfo);
//webservice success
                    if (result != null)
                    {
//Flag true
                        if (result.Flag == true)
                        {
                            Indicatior.IsRunning = true;

                            // The "All" entry with an empty key is always at position 0, so an
                            // empty SiteID means no site filter is picked.
                            myDictionary.Add(new KeyValuePair<string, string>("", "All"));
                            PlacePicker.Items.Add(myDictionary[0].Value);

                            // Each site sits one slot after its loop index because of the "All"
                            // entry. Example: sites A and B give myDictionary ("", All), (idA, A),
                            // (idB, B) and picker items All, A, B.
                            for (int i = 0; i < result.LstSiteInfoDtl.Count; i++)
                            {
                                LstSiteInfoDtl newItem = new LstSiteInfoDtl();
                                newItem.SiteId = result.LstSiteInfoDtl[i].SiteId;
                                newItem.SiteDetail = result.LstSiteInfoDtl[i].SiteDetail;

                                myDictionary.Add(new KeyValuePair<string, string>(result.LstSiteInfoDtl[i].SiteId, result.LstSiteInfoDtl[i].SiteDetail));
                                PlacePicker.Items.Add(myDictionary[i + 1].Value);
                                // Each site is stored locally with its coordinates and radius,
                                // which is the data the offline branch reads back.
                                repoSiteInfo.AddSiteInfo(result.LstSiteInfoDtl[i].Latitude, result.LstSiteInfoDtl[i].Longitude, result.LstSiteInfoDtl[i].SiteId, result.LstSiteInfoDtl[i].SiteDetail, result.LstSiteInfoDtl[i].Radius);
                            }

                            // The picker is enabled only after a successful load.
                            PlacePicker.IsEnabled = true;
                            Indicatior.IsRunning = false;



                        }

                        else if (result.Flag == false)
                        {
//Message if no site is available.

                            if (string.IsNullOrEmpty(result.Message))
                            {
                                // Flag false shows the server's message, or a default "no site"
                                // text when the message is empty.
                                await DisplayAlert(AppResources.LMessage, AppResources.LNoSiteAvailable, AppResources.LOK);
                            }
                            else
                            {
                                await DisplayAlert(AppResources.LMessage, result.Message, AppResources.LOK);
                            }

                        }


                    }

                    else
                    {
//Error Message if Server Not Responding.                        
                        await DisplayAlert(AppResources.LError, AppResources.LServerError, AppResources.LOK);

                    }

                    Indicatior.IsRunning = false;

                }

                else
                {
                    // Offline rebuild of the picker with the same layout as the online branch:
                    // "All" at position 0 and the cached sites after it.
                    PlacePicker.Items.Clear();
                    myDictionary.Clear();
//Getting DB value
                    var list = repoSiteInfo.GetAllSiteInfo();

                    // When nothing is cached, the picker is left empty and disabled state is not
                    // changed here.
                    if (list != null && list.Count > 0)
                    {

                        myDictionary.Add(new KeyValuePair<string, string>("", "All"));
                        PlacePicker.Items.Add(myDictionary[0].Value);
                        for (int i = 0; i < list.Count; i++)
                        {
                            LstSiteInfoDtl newItem = new LstSiteInfoDtl();
                            newItem.SiteId = list[i].SiteId;
                            newItem.SiteDetail = list[i].SiteDetails;

                            myDictionary.Add(new KeyValuePair<string, string>(list[i].SiteId, list[i].SiteDetails));
                            PlacePicker.Items.Add(myDictionary[i + 1].Value);
                        }

                        PlacePicker.IsEnabled = true;
                    }
                }


            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary> Check user profile exist or not
        /// </summary>

        private async Task CheckUserProfile()
        {
            try
            {
                // The device check runs only online; offline this method does nothing.
                if (App.CheckInternetConnection())
                {
                    //Web service call
                    var result = await GetResponseFromWebService.GetResponse<Profile_RootObject>(ServiceURL.UserProfile + "UserId=" + App.MyEmployeeId);

                    //webservice success
                    if (result != null)
                    {
                        objProfile = new ServiceClasses.ServiceClasses.Profile();

                        //Flag true
                        if (result.Flag == true)
                        {

                            // Only the first profile record is checked. If its registered device
                            // equals this device the session stays, otherwise the user is logged
                            // out.
                            if (result.PrInfoList[0].DeviceId != null)
                            {
                                //Deactivate previous user
                                if (result.PrInfoList[0].DeviceId.Equals(App.DeviceId))
                                {
                                    // A push token is requested only when neither the stored
                                    // DeviceTokenURL nor App._DeviceToken holds one.
                                    if (string.IsNullOrEmpty(App.repoStorage.GetAllData()[0].DeviceTokenURL) && string.IsNullOrEmpty(App._DeviceToken))
                                    {
                                        await DependencyService.Get<IGetTokenID>().GetTokenID();
                                        // App._DeviceToken is read again after the platform call,
                                        // because that call is expected to fill it.
                                        if (string.IsNullOrEmpty(App._DeviceToken))
                                        {
                                            objProfile.DeviceTokenURL = string.Empty;
                                        }
                                        else
                                        {

                                            objProfile.DeviceTokenURL = App._DeviceToken;
                                            // The profile is saved with the new token so the
                                            // stored DeviceTokenURL check above finds it next
                                            // time.
                                            App.repoStorage.Save(objProfile);
                                        }
                                    }

                                }
                                else
                                {
                                    // The account is registered on another device: local storage
                                    // is wiped, the login flag is cleared and the app restarts at
                                    // the Login page.
                                    App.repoStorage.DeleteAllData();
                                    App.IsLoginSuccessfull = false;
                                    Application.Current.MainPage = new NavigationPage(new HRMS.View.Login.Login());
                                }
                            }

                        }
                        else if (result.Flag == false)
                        {
                            // Flag false shows the server's message as it is.
                            await DisplayAlert(AppResources.LMessage, result.Message, AppResources.LOK);

                        }
                    }
                    else
                    {
                        // No response gives the server-error alert, and the user stays on this
                        // page.
                        await DisplayAlert(AppResources.LError, AppResources.LServerError, AppResources.LOK);
                    }
                }
            }
            catch (Exception)
            {
                // Any exception during the check gives a "not responding" alert, not just a
                // console entry.
                await DisplayAlert(AppResources.LAlert, AppResources.LNotResponding, AppResources.LOK);
            }
        }

        /// <summary>PlacePicker Selected IndexChanged Event.
        /// </summary>
        private void PlacePicker_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Changes that happen while a load is running are ignored, so selection changes
                // made by code during loading do not overwrite SiteID.
                if (!Indicatior.IsRunning)
                {
                    // A SelectedIndex of -1 throws here and ends in the catch below, leaving
                    // SiteID as it was.
                    string SiteName = PlacePicker.Items[PlacePicker.SelectedIndex];

                    if (SiteName != null)
                    {
                        // The site ID is looked up by display name, so when two sites share a name
                        // the first is used. Picking a site only sets SiteID; the list reloads
                        // when Search is pressed.
                        SiteID = myDictionary.Find(site => site.Value == SiteName).Key;
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);

            }
        }

        /// <summary>list item view selected
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="SelectedItemChangedEventArgs" /> instance containing the event data.</param>
        private async void lstGetEmpChkData_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            try
            {
                // Online, the ListView holds LstCheckInCheckOuter rows; offline it holds cached
                // CheckInOutRptOuter rows, so each branch reads a different type.
                if (App.CheckInternetConnection())
                {
                    // Clearing SelectedItem below raises this event again with null, and this
                    // return ends that second call.
                    if (e.SelectedItem == null)
                    {
                        return;
                    }

                    else
                    {
                        (sender as ListView).SelectedItem = null;

                        LstCheckInCheckOuter item = e.SelectedItem as LstCheckInCheckOuter;

                        // The detail page opens only for rows whose coordinates are present and
                        // not "0", which also covers rows that had no check event.
                        if (item != null && item.Latitude != null && item.Longitude != null && item.Latitude != "0" && item.Longitude != "0")
                        {

                            // Online, the detail page gets just the tapped row.
                            await Navigation.PushAsync(new CYROFENCheckInOutDetail(item));
                        }
                        else
                        {
                            HelperToast.LongMessage(AppResources.TNoInternetAndData);
                        }
                    }
                }
                else
                {

                    // Offline, selection works only when the last cached lookup found rows.
                    if (outer != null && outer.Count > 0)
                    {
                        if (e.SelectedItem == null)
                        {
                            return;
                        }

                        else
                        {
                            (sender as ListView).SelectedItem = null;



                            // Offline, the detail page receives the whole cached list for the date
                            // and site, not the tapped row.
                            await Navigation.PushAsync(new CYROFENCheckInOutDetail(outer));


                        }
                    }
                    else
                    {
                        // Online rows without coordinates and offline pages without cached rows
                        // both end in the same toast.
                        HelperToast.LongMessage(AppResources.TNoInternetAndData);
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);

            }
        }

        /// <summary> refreshing user list by swipe
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private async void lstGetEmpChkData_Refreshing(object sender, EventArgs e)
        {
            try
            {
                (lstGetEmpChkData as ListView).IsPullToRefreshEnabled = false;
                (lstGetEmpChkData as ListView).IsRefreshing = true;
                // Pull-to-refresh is turned off while this runs and back on afterwards. The
                // filters are reset to page 1, today's date and "All", so a refresh always reloads
                // today's full list.
                index = 1;
                ChckDate.Date = DateTime.Now;
                PlacePicker.SelectedIndex = 0;
                SiteID = "";

                if (App.CheckInternetConnection())
                {
//loading activity indicator
                    Indicatior.IsRunning = true;
                    // Online, the indicator is set around the call; GetAllEmpChkInOut also sets it
                    // and clears it in its finally block.
                    await GetAllEmpChkInOut();

//dispose activity indicator
                    Indicatior.IsRunning = false;
                }
                else
                {
                    // Offline, the same loader reads the cache for today with no site filter.
                    await GetAllEmpChkInOut();
                }

                (lstGetEmpChkData as ListView).IsRefreshing = false;
                (lstGetEmpChkData as ListView).IsPullToRefreshEnabled = true;
            }

            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);

            }
        }

        /// <summary> method to call when the list is at last row for loading more item
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="ItemVisibilityEventArgs" /> instance containing the event data.</param>
        private async void Loadmorelist(object sender, ItemVisibilityEventArgs e)
        {
            try
            {
                // Nothing is requested until a loaded page has reported a nonzero total.
                if (totalEmpCount != 0)
                {
                    // Page count at 20 rows per page, rounded up. Example: a total of 45 gives 45
                    // / 20 = 2.25, which rounds up to 3 pages.
                    decimal total = Math.Ceiling(Decimal.Divide(totalEmpCount, 20));

                    // index is the page already loaded. Loading stops once index passes the page
                    // count.
                    if (index <= total)
                    {
                        if (ObjlstAllEmpCheckInOut != null)
                        {
                            // More rows are requested only when the item coming into view is the
                            // last row of the current list.
                            if (e.Item != null && e.Item == ObjlstAllEmpCheckInOut[ObjlstAllEmpCheckInOut.Count - 1])
                            {
                                // index advances before the check. Example: with 3 pages and index
                                // 3, it becomes 4, no call is made, and later appearances fail the
                                // check above.
                                index++;

                                if (index <= total)
                                {
                                    // Offline no page is loaded, but index has already advanced.
                                    if (App.CheckInternetConnection())
                                    {
                                        Indicatior.IsRunning = true; ;
                                        await GetAllEmpChkInOut();
                                        Indicatior.IsRunning = false;
                                    }

                                }
                            }
                        }
                    }
                }

            }
            catch (Exception)
            {
                // A failure while loading more shows a "not responding" alert.
                await DisplayAlert(AppResources.LAlert, AppResources.LNotResponding, AppResources.LOK);

            }
        }

        /// <summary> image tapped event
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            try
            {
                if (App.CheckInternetConnection())
                {
                    // The bound row is the service type online and the cached type offline,
                    // matching what GetAllEmpChkInOut bound to the list in each mode.
                    LstCheckInCheckOuter getCItem = (sender as Grid).BindingContext as LstCheckInCheckOuter;

                    // The map opens only when both coordinates are present and not "0".
                    if (getCItem != null && getCItem.Latitude != null && getCItem.Longitude != null && getCItem.Latitude != "0" && getCItem.Longitude != "0")
                    {
                        await Navigation.PushAsync(new CYROFENCheckInOutMap(getCItem));
                    }
                    else
                    {
                        HelperToast.LongMessage(AppResources.TNoInternetAndData);
                    }
                }
                else
                {
                    CheckInOutRptOuter getCItem = (sender as Grid).BindingContext as CheckInOutRptOuter;

                    // Same coordinate check on the cached row type, which the map page also
                    // accepts.
                    if (getCItem != null && getCItem.Latitude != null && getCItem.Longitude != null && getCItem.Latitude != "0" && getCItem.Longitude != "0")
                    {
                        await Navigation.PushAsync(new CYROFENCheckInOutMap(getCItem));
                    }
                    else
                    {
                        HelperToast.LongMessage(AppResources.TNoInternetAndData);
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary> On button search method
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private async void btnSearch_Clicked(object sender, EventArgs e)
        {
            try
            {
                // With nothing picked, the search covers all sites.
                if (PlacePicker.SelectedIndex == -1)
                {
                    SiteID = "";
                }
                // A new search starts again at page 1, so the loader replaces the cached rows for
                // the date and starts a new list.
                index = 1;
                await GetAllEmpChkInOut();

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);

            }
        }

        /// <summary> Event method to call page in full screen
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void ImgSelfie_Tapped(object sender, EventArgs e)
        {
//Getting BindingContext
            if (App.CheckInternetConnection())
            {
                // The viewer is not pushed when it is already on top of the stack, so a second tap
                // does not open a second copy. The push below is not awaited.
                if (Navigation.NavigationStack[Navigation.NavigationStack.Count - 1].GetType() != typeof(CYROFENSelfieViewer))
                {
                    LstCheckInCheckOuter selectedItem = (sender as CachedImage).BindingContext as LstCheckInCheckOuter;

                    // The placeholder name set by GetAllEmpChkInOut means the row has no selfie.
                    if (selectedItem != null && selectedItem.AttachementLink != null && selectedItem.AttachementLink != "no_img_ava.png")
                    {
//Opening image on Next Page
                        Navigation.PushAsync(new CYROFENSelfieViewer(selectedItem));
                    }
                    else
                    {
                        HelperToast.LongMessage("No Image Available!");
                    }
                }
            }
            else
            {
                // Selfies open only online, since cached rows store only the placeholder.
                HelperToast.LongMessage(AppResources.LInternetConnection);
            }
        }
        /// <summary> Convert a byte count into a formatted string
        /// </summary>
        /// <param name="byteCount">The byte count.</param>
        /// <returns></returns>
        String GetFileSize(double byteCount)
        {
            // Units step at 1024 bytes. The "##.##" format gives up to two decimals. Example: 1536
            // gives 1536 / 1024 = 1.5, so "1.5 KB". Any count under 1024 returns "0 Bytes".
            String size = "0 Bytes";
            if (byteCount >= 1073741824.0)
                size = String.Format("{0:##.##}", byteCount / 1073741824.0) + " GB";
            else if (byteCount >= 1048576.0)
                size = String.Format("{0:##.##}", byteCount / 1048576.0) + " MB";
            else if (byteCount >= 1024.0)
                size = String.Format("{0:##.##}", byteCount / 1024.0) + " KB";
            return size;
        }

        /// <summary> Ints to byte.
        /// </summary>
        /// <param name="i">The i.</param>
        /// <returns></returns>
        public static byte IntToByte(int i)
        {
            // Clamps to the byte range. Example: -5 gives 0, 300 gives 255 and 128 gives 128.
            if (i < 0)
            {
                return 0;
            }
            else if (i > 255)
            {
                return 255;
            }
            else
            {
                return Convert.ToByte(i);
            }
        }
        /// <summary> On back button presse
        /// </summary>
        /// <returns></returns>
        protected override bool OnBackButtonPressed()
        {
            // Returning false lets the default back-button handling run.
            return false;
        }
    }
}
#endregion
