/*
 * Lists the signed-in employee's check-in/check-out records for the range picked in two date
 * pickers. Online, it fetches the records a page at a time from a web service using a 1-based page
 * index. Each page is appended to one observable collection bound to the list, and each row is
 * also written to a local repository. Offline, it reads the same range back from that repository,
 * without paging. Searches and pull-to-refresh reset the index to 1, while scrolling to the last
 * shown row loads the next page until the reported total is used up.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using HRMS.CommonClass;
using HRMS.ServiceClasses;
using HRMS.AppResource;
using FFImageLoading.Forms;
using HRMS.TableAttributes;
using HRMS.TableRepository;
using System.Collections.ObjectModel;
using static HRMS.ServiceClasses.ServiceClasses;
namespace HRMS.View.CYROFEN
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CYROFENCheckInOutStatus : ContentPage
    {
        /// <summary>
        /// Record count reported by the last successful response, used by
        /// lstApplication_ItemAppearing to work out how many pages exist.
        /// </summary>
        int totalAllApplications;
        /// <summary>
        /// Page number sent as the index query parameter. Searches reset it to 1, and scrolling to
        /// the end raises it by one.
        /// </summary>
        int index = 1;
        /// <summary>
        /// URL of the current search's first page. Later pages reuse it with only the index part
        /// replaced, so they keep the dates that the first page was fetched with.
        /// </summary>
        string GlobalUrl = string.Empty;
        CheckInOutRepository repoLocationRepository;
        /// <summary>
        /// Rows shown in the list. Page 1 creates it anew, later pages add to it, and the offline
        /// path rebuilds it.
        /// </summary>
        private ObservableCollection<LstODCheckIODtl> objDtl;
        public CYROFENCheckInOutStatus()
        {
            GC.Collect();
            InitializeComponent();
            NavigationPage.SetBackButtonTitle(this, "");
            // Both pickers are capped at the current moment, so neither end of the range can be in
            // the future.
            DPickerFrom.MaximumDate = DateTime.Now;
            DPickerTo.MaximumDate = DateTime.Now;
            index = 1;
            if (App.CheckInternetConnection())
            {
                // The first load, for the pickers' default dates, is started without awaiting, so
                // it carries on after the constructor returns.
                CallWebserviceForAllLeaveStatus();
            }
            else
            {
                HelperToast.ShortMessage(AppResources.LInternetConnection);
            }
        }

        protected override void OnAppearing()
        {
            GC.Collect();
            // The repository is opened against App._dbpath on every appearance. The load uses it
            // to cache fetched rows and, when offline, as its only source.
            repoLocationRepository = new CheckInOutRepository(App._dbpath);
            index = 1;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            GC.Collect();
        }

        /// <summary>
        /// Loads one page of rows into objDtl and the list, deciding between service and local
        /// cache by the connection state at call time. The callers set index beforehand, and the
        /// method reads it but never changes it. Any exception is only logged, and whatever had
        /// been shown before stays on screen.
        /// </summary>
        async Task CallWebserviceForAllLeaveStatus()
        {
            try
            {
                if (App.CheckInternetConnection())
                {
                    string url = string.Empty;
                    string startDate = App.GetDate(DPickerFrom.Date);
                    string EndDate = App.GetDate(DPickerTo.Date);

                    // The query carries the employee code, both dates formatted by App.GetDate,
                    // and the page index.
                    url = ServiceClasses.ServiceURL.GetCheckiodata + "EmpCd=" + App.MyEmployeeId + "&FromDate=" + startDate + "&ToDate=" + EndDate + "&index=" + index;

                    // Example: if GlobalUrl ends "...&ToDate=X&index=1" and index is 3, the text
                    // from "index" onward is cut off and "index=3" is appended. The result is
                    // "...&ToDate=X&index=3".
                    if (index == 1 || GlobalUrl == string.Empty)
                    {
                        GlobalUrl = url;
                    }
                    else
                    {
                        int a = GlobalUrl.IndexOf("index");
                        GlobalUrl = GlobalUrl.Substring(0, a) + "index=" + index;
                    }

                    RootObjectLstODCheckIODtl vLeaveList;
                    if (index == 1)
                    {
                        vLeaveList = await GetResponseFromWebService.GetResponse<RootObjectLstODCheckIODtl>(url);
                    }
                    else
                    {
                        vLeaveList = await GetResponseFromWebService.GetResponse<RootObjectLstODCheckIODtl>(GlobalUrl);
                    }

                    if (vLeaveList != null)
                    {
                        if (vLeaveList.Flag)
                        {
                            AbsMain.IsVisible = true;
                            NoRecordFound.IsVisible = false;
                            lstApplication.IsVisible = true;
                            totalAllApplications = Convert.ToInt32(vLeaveList.TotalCount);
                            // Page 1 discards the old rows and clears the local cache, so the
                            // cache holds only the current search. Later pages append to the
                            // existing collection.
                            if (objDtl == null || index == 1)
                            {
                                objDtl = new ObservableCollection<LstODCheckIODtl>();
                                lstApplication.ItemsSource = null;
                                if (repoLocationRepository != null)
                                {
                                    repoLocationRepository.RemoveLocationAsync();
                                }
                            }
                            // PlaceName has line breaks turned into spaces and is trimmed, and
                            // Remarks is trimmed, so blank-looking values compare equal to ""
                            // below.
                            LstODCheckIODtl obj = new LstODCheckIODtl();
                            for (int i = 0; i < vLeaveList.LstODCheckIODtl.Count; i++)
                            {
                                obj = new LstODCheckIODtl()
                                {
                                    Branch_Cd = vLeaveList.LstODCheckIODtl[i].Branch_Cd,
                                    DeviceId = vLeaveList.LstODCheckIODtl[i].DeviceId,
                                    Emp_Cd = vLeaveList.LstODCheckIODtl[i].Emp_Cd,
                                    Loc_Cd = vLeaveList.LstODCheckIODtl[i].Loc_Cd,
                                    Latitude = vLeaveList.LstODCheckIODtl[i].Latitude,
                                    Longitude = vLeaveList.LstODCheckIODtl[i].Longitude,
                                    PlaceName = vLeaveList.LstODCheckIODtl[i].PlaceName.Replace(Environment.NewLine, " ").Trim(),
                                    Track_DateTime = vLeaveList.LstODCheckIODtl[i].Track_DateTime,
                                    Type = vLeaveList.LstODCheckIODtl[i].Type,
                                    SiteDetail = vLeaveList.LstODCheckIODtl[i].SiteDetail,
                                    SiteId = vLeaveList.LstODCheckIODtl[i].SiteId,
                                    Remarks = vLeaveList.LstODCheckIODtl[i].Remarks.Trim(),
                                    AttachementLink = vLeaveList.LstODCheckIODtl[i].AttachementLink
                                };
                                // These flags drive the row template, hiding the type, remark and
                                // place name when they are empty. The service text "Place Name Not
                                // Found." counts as empty.
                                if (obj.Type == "")
                                {
                                    obj.Visibility = false;
                                }
                                else
                                {
                                    obj.Visibility = true;
                                }
                                if (obj.Remarks == "")
                                {
                                    obj.RemarkVisible = false;
                                }
                                else
                                {
                                    obj.RemarkVisible = true;
                                }
                                if (obj.PlaceName == "Place Name Not Found." || obj.PlaceName == "")
                                {
                                    obj.PlaceNameVisible = false;
                                }
                                else
                                {
                                    obj.PlaceNameVisible = true;
                                }
                                // A missing attachment gets the placeholder image name.
                                // ImgSelfie_Tapped checks for that same name and then refuses to
                                // open the viewer.
                                if (obj.AttachementLink == null || obj.AttachementLink == "")
                                {
                                    obj.AttachementLink = "no_img_ava.png";
                                }
                                else
                                {
                                    obj.AttachementLink = vLeaveList.LstODCheckIODtl[i].AttachementLink;
                                }
                                objDtl.Add(obj);

                                // Track_DateTime must be in the form dd/MM/yyyy HH:mm:ss, and it
                                // is re-keyed as yyyy-MM-dd for the cache. A value in any other
                                // form throws, and the outer catch ends the load at that row.
                                DateTime dt = DateTime.ParseExact(obj.Track_DateTime, "dd/MM/yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
                                string date_Format = dt.ToString("yyyy-MM-dd");
                                // The same yyyy-MM-dd key is what the offline path filters on
                                // through GetDataCheckInOutByDate.
                                repoLocationRepository.AddNewLocationAsync(date_Format, obj.Track_DateTime, obj.Latitude, obj.Longitude, obj.Emp_Cd, obj.DeviceId, obj.PlaceName, obj.SiteId.ToString(), obj.Type, 0, 0, "0", obj.Remarks,true, 0,obj.AttachementLink);
                                repoLocationRepository.GetAllLocationAsync();
                            }
                            // The same collection instance stays bound, so rows appended by later
                            // pages show up through its change notifications.
                            BindingContext = objDtl;
                            lstApplication.ItemsSource = objDtl;
                        }
                        else if (!vLeaveList.Flag)
                        {
                            lstApplication.ItemsSource = null;
                            NoRecordFound.IsVisible = true;
                        }
                    }
                    else
                    {
                        lstApplication.ItemsSource = null;
                        NoRecordFound.IsVisible = true;
                        await DisplayAlert(AppResources.LError, AppResources.LServerError, AppResources.LOK);
                    }
                }
                else
                {
                    // Offline, the end bound is moved one day past the picked date, in the same
                    // yyyy-MM-dd form used when caching rows.
                    string startDate = DPickerFrom.Date.ToString("yyyy-MM-dd");
                    string toDate = DPickerTo.Date.AddDays(1).ToString("yyyy-MM-dd");

                    List<SilverCheckInOut> tblCheckInOut = repoLocationRepository.GetDataCheckInOutByDate(startDate, toDate);
                    if (tblCheckInOut != null)
                    {
                        if (tblCheckInOut.Count > 0)
                        {
                            // The offline rows replace the collection in one pass. The attachment
                            // is always the placeholder and the site detail is a fixed dash.
                            objDtl = new ObservableCollection<LstODCheckIODtl>();
                            foreach (var dt in tblCheckInOut)
                            {
                                LstODCheckIODtl obj = new LstODCheckIODtl()
                                {
                                    Track_DateTime = dt.Datetime.ToString(),
                                    Latitude = Convert.ToDouble(dt.Latitude.ToString("00.00000")),
                                    Longitude = Convert.ToDouble(dt.Longitude.ToString("00.00000")),
                                    Emp_Cd = dt.EmpCd,
                                    DeviceId = dt.DeviceID,
                                    PlaceName = dt.PlaceName.Replace(Environment.NewLine, " "),
                                    SiteId = Convert.ToInt32(dt.SiteId),
                                    Type = dt.CheckInOut_status,
                                    SiteDetail = " - ",
                                    Remarks = dt.Remarks,
                                    AttachementLink = "no_img_ava.png"
                                };
                                if (obj.Type == "")
                                {
                                    obj.Visibility = false;
                                }
                                else
                                {
                                    obj.Visibility = true;
                                }
                                if (obj.Remarks == "")
                                {
                                    obj.RemarkVisible = false;
                                }
                                else
                                {
                                    obj.RemarkVisible = true;
                                }
                                if (obj.PlaceName == "Place Name Not Found." || obj.PlaceName == "")
                                {
                                    obj.PlaceNameVisible = false;
                                }
                                else
                                {
                                    obj.PlaceNameVisible = true;
                                }
                                objDtl.Add(obj);
                            }
                            AbsMain.IsVisible = true;
                            NoRecordFound.IsVisible = false;
                            lstApplication.IsVisible = true;
                            BindingContext = objDtl;
                            lstApplication.ItemsSource = objDtl;
                        }
                        else
                        {
                            lstApplication.ItemsSource = null;
                            NoRecordFound.IsVisible = true;
                        }
                    }
                    else
                    {
                        lstApplication.ItemsSource = null;
                        NoRecordFound.IsVisible = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
        /// <summary>
        /// Clearing SelectedItem lets the same row be tapped again. Clearing it raises this handler
        /// once more with a null item, which the early return ignores.
        /// </summary>
        async void lstApplication_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            try
            {
                if (e.SelectedItem == null)
                    return;

                (sender as ListView).SelectedItem = null;
                LstODCheckIODtl item = e.SelectedItem as LstODCheckIODtl;
                // A map page opens only when both coordinates are non-zero. Otherwise, for example
                // with offline rows stored at 0,0, a toast is shown instead.
                if (item != null && (item.Latitude != 0 && item.Longitude != 0))
                {
                    await Navigation.PushAsync(new CYROFENCheckInOutMap(item));
                }
                else
                {
                    HelperToast.LongMessage(AppResources.TNoInternetAndData);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
        /// <summary>
        /// Pull-to-refresh is switched off while reloading so a second pull cannot start an
        /// overlapping load. It is switched back on after the load finishes.
        /// </summary>
        async void LstPulled(object sender, EventArgs e)
        {
            try
            {
                lstApplication.IsPullToRefreshEnabled = false;
                index = 1;
                if (App.CheckInternetConnection())
                {
                    await CallWebserviceForAllLeaveStatus();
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

        async void Handle_Tapped(object sender, EventArgs e)
        {
            try
            {
                // A range whose start is after its end is rejected before any load starts.
                if (DPickerFrom.Date > DPickerTo.Date)
                {
                    await DisplayAlert(AppResources.LMessage, AppResources.LChkinOutDtCompare, AppResources.LOK);
                    return;
                }
                Indicatior.IsRunning = true;
                // A new search always starts from the first page, which also makes the load reset
                // the collection and the cache.
                index = 1;
                await CallWebserviceForAllLeaveStatus();
                Indicatior.IsRunning = false;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);

                await DisplayAlert(AppResources.LAlert, AppResources.LNotResponding, AppResources.LOK);
            }
        }
        void ImgSelfie_Tapped(object sender, EventArgs e)
        {
            if (!App.CheckInternetConnection())
            {
                HelperToast.LongMessage(AppResources.LInternetConnection);
                return;
            }
            // If the top page is already a CYROFENSelfieViewer, tapping again does nothing, so no
            // second viewer is stacked.
            var page = Navigation.NavigationStack;
            if (page[page.Count - 1].GetType() != typeof(CYROFENSelfieViewer))

            {
                CachedImage _checkedIn_Image = (sender as CachedImage);
                // The tapped image's binding context is its row, so the selfie data comes from the
                // row the image belongs to.
                var data = _checkedIn_Image.BindingContext as LstODCheckIODtl;
                if (data == null || data.AttachementLink == null || data.AttachementLink == "no_img_ava.png")
                {
                    HelperToast.LongMessage("No Image Available!");
                    return;
                }
                Navigation.PushAsync(new CYROFENSelfieViewer(data));
            }
        }
        /// <summary>
        /// The byte count is divided by the largest unit it reaches, and below 1024 the result is
        /// "0 Bytes". Example: 1536 gives 1536 / 1024 = 1.5, shown as "1.5 KB".
        /// </summary>
        private string GetFileSize(double byteCount)
        {
            string size = "0 Bytes";
            if (byteCount >= 1073741824.0)
                size = String.Format("{0:##.##}", byteCount / 1073741824.0) + " GB";
            else if (byteCount >= 1048576.0)
                size = String.Format("{0:##.##}", byteCount / 1048576.0) + " MB";
            else if (byteCount >= 1024.0)
                size = String.Format("{0:##.##}", byteCount / 1024.0) + " KB";
            return size;
        }
        /// <summary>
        /// Clamps to the byte range. For example, -5 gives 0, 300 gives 255, and 42 gives 42.
        /// </summary>
        public static byte IntToByte(int i)
        {
            if (i < 0)
                return 0;
            if (i > 255)
                return 255;
            return Convert.ToByte(i);
        }

        async void lstApplication_ItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            try
            {
                if (totalAllApplications != 0)
                {
                    // Pages hold 10 rows, so the page count rounds up. Example: a total of 23
                    // gives 23 / 10 = 2.3, which becomes 3 pages.
                    decimal finalValue = Math.Ceiling((decimal)totalAllApplications / 10);

                    if (index > finalValue)
                        return;

                    // The next page is requested only when the row appearing is the current last
                    // element of objDtl, compared by reference.
                    if (objDtl != null && e.Item != null && e.Item == objDtl[objDtl.Count - 1])
                    {
                        // Example with 3 pages: after page 3, reaching the last row raises index
                        // to 4. Since 4 > 3, it returns. Later appearances then stop at the
                        // earlier check because index stays above the page count.
                        index = index + 1;
                        if (index > finalValue)
                            return;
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
                    }
                }
            }
            catch (Exception ex)
            {
                if (ex != null)
                {
                    Console.WriteLine(ex.Message);
                }
            }
        }
    }
}
