/*
 * A Xamarin.Forms page lists the signed-in employee's check-in and check-out records between two
 * picked dates. When online, CallWebserviceForAllLeaveStatus builds a paged query, fetches one
 * page and appends its rows to objDtl, which is bound to the list. Handle_Tapped and LstPulled
 * reset index to 1 before calling it, and Loadmorelist raises index when the last row scrolls into
 * view. When offline, the same method instead rebuilds the whole list from the local repository
 * created in OnAppearing. A toolbar item toggles this page in the favorites held by MenuMaster's
 * repository, and the back button replaces the main page with the menu.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using HRMS.AppResource;
using HRMS.CommonClass;
using HRMS.ServiceClasses;
using static HRMS.ServiceClasses.ServiceClasses;
using HRMS.TableAttributes;
using HRMS.TableRepository;

using HRMS.View.MenuMaster;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace HRMS.View.Attendance
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CheckInOutStatus : ContentPage
    {
          
        /// <summary>
        /// One-based page number sent as the index query value. A new search or a pull resets it to
        /// 1, and Loadmorelist increments it.
        /// </summary>
        int index = 1;
        /// <summary>
        /// TotalCount from the latest online response. Loadmorelist derives the page count from it
        /// and requests nothing while it is zero.
        /// </summary>
        int totalAllApplications = 0;
        /// <summary>
        /// URL of the first page. Later pages reuse it with only the index part replaced, so they
        /// keep the date range of the first request.
        /// </summary>
        string GlobalUrl = string.Empty;
        /// <summary>
        /// Status message from the favorite check. SetFavoriteImage treats "1" as already a
        /// favorite.
        /// </summary>
        string isExists = "";
        /// <summary>
        /// Status message left by the repository after the last add or remove.
        /// </summary>
        string favoriteStatus = "";
        BralerenCheckInOutRepository repoBralerenCheckInOut;
        /// <summary>
        /// Rows shown in the list. Online page 1 replaces it, later pages append to it, and the
        /// offline path rebuilds it.
        /// </summary>
        ObservableCollection<LstODCheckIODtl> objDtl;
        public CheckInOutStatus()
        {
            InitializeComponent();
            System.GC.Collect();
            NavigationPage.SetBackButtonTitle(this, "");
            AddFavoriteImage();
            // Capping both pickers at today keeps future dates out of the query.
            DPickerFrom.MaximumDate = DateTime.Now;
            DPickerTo.MaximumDate = DateTime.Now;
        }
        protected override void OnAppearing()
        {
            System.GC.Collect();
            // The repository is created on every appearance; the offline branch depends on it
            // being set.
            repoBralerenCheckInOut= new BralerenCheckInOutRepository(App._dbpath);
            // Results are cleared on each appearance, so the user must search again to see
            // records.
            lstApplication.ItemsSource = null;
            AbsMain.IsVisible = false;
            NoRecordFound.IsVisible = true;
        }
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            System.GC.Collect();
        }
        async Task CallWebserviceForAllLeaveStatus()
        {
            try
            {
                if (App.CheckInternetConnection())
                {
                    string _url = string.Empty;
                    var fromDate = App.GetDate(DPickerFrom.Date);
                    var toDate = App.GetDate(DPickerTo.Date);
                   
                     // With index 2 the query ends in "&index=2". The date values come from
                     // App.GetDate applied to the picker dates.
                     _url =  ServiceURL.GetCheckiodata  + "EmpCd=" + App.MyEmployeeId
                    +"&FromDate=" + fromDate + "&"
                    + "ToDate=" + toDate
                    +"&index="+index.ToString();
                    // Page 1, or an empty GlobalUrl, stores the freshly built URL. Otherwise
                    // everything from the first "index" onward is cut off and rebuilt. For
                    // example, "...&index=1" with index 3 becomes "...&index=3", while the stored
                    // dates stay unchanged.
                    if (index == 1 || GlobalUrl == string.Empty)
                    {
                        GlobalUrl = _url;
                    }
                    else
                    {
                        var PageStartPoint = GlobalUrl.IndexOf("index");
                        GlobalUrl = GlobalUrl.Substring(0, PageStartPoint) + "index=" + index.ToString();

                    }
                    RootObjectLstODCheckIODtl objCheck;
                    if (index == 1)
                    {
                      // Page 1 uses the URL built from the current pickers; later pages use
                      // GlobalUrl.
                      objCheck = await GetResponseFromWebService.GetResponse<RootObjectLstODCheckIODtl>(_url);

                    }
                    else
                    {
                      objCheck = await GetResponseFromWebService.GetResponse<RootObjectLstODCheckIODtl>(GlobalUrl);
                    }
                      

                    if (objCheck != null)
                    {
                        if (objCheck.Flag == true)
                        {
                            AbsMain.IsVisible = true;
                            NoRecordFound.IsVisible = false;
                            lstApplication.IsVisible = true;
                            // This count drives how many pages Loadmorelist will request.
                            totalAllApplications = Convert.ToInt32(objCheck.TotalCount);
                            // A new collection on page 1 lets a new search replace earlier rows,
                            // while later pages append to the existing ones.
                            if (objDtl == null || index == 1)
                            {
                                objDtl = new ObservableCollection<LstODCheckIODtl>();
                            }
                            LstODCheckIODtl obj = new LstODCheckIODtl();
                            for (int i = 0; i < objCheck.LstODCheckIODtl.Count; i++)
                            {
                                // Each row is copied field by field. Line breaks in PlaceName
                                // become spaces and the result is trimmed, so it shows on one
                                // line.
                                obj = new LstODCheckIODtl
                                {


                                    Branch_Cd = objCheck.LstODCheckIODtl[i].Branch_Cd,
                                    DeviceId = objCheck.LstODCheckIODtl[i].DeviceId,
                                    Emp_Cd = objCheck.LstODCheckIODtl[i].Emp_Cd,
                                    Loc_Cd = objCheck.LstODCheckIODtl[i].Loc_Cd,
                                    Latitude = objCheck.LstODCheckIODtl[i].Latitude,
                                    Longitude = objCheck.LstODCheckIODtl[i].Longitude,
                                    PlaceName = objCheck.LstODCheckIODtl[i].PlaceName.Replace(Environment.NewLine, " ").Trim(),

                                    Track_DateTime = objCheck.LstODCheckIODtl[i].Track_DateTime,
                                    Type = objCheck.LstODCheckIODtl[i].Type,
                                    SiteDetail = objCheck.LstODCheckIODtl[i].SiteDetail,
                                    SiteId = objCheck.LstODCheckIODtl[i].SiteId,
                                    Remarks = objCheck.LstODCheckIODtl[i].Remarks
                                };
                                // These flags feed the row bindings. Only an exactly empty Type
                                // hides its part, so a null Type still counts as visible.
                                if (obj.Type == "")
                                {
                                    obj.Visibility = false;
                                }
                                else
                                {
                                    obj.Visibility = true;
                                }
                                if (string.IsNullOrEmpty(obj.Remarks))
                                {
                                    obj.RemarkVisible = false;
                                }
                                else
                                {
                                    obj.RemarkVisible = true;
                                }
                                // The text "Place Name Not Found." is treated like an empty name
                                // and hides the place line.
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
                            // Clearing and then assigning rebinds the list to objDtl after the
                            // rows are appended.
                            lstApplication.ItemsSource = null;
                            lstApplication.ItemsSource = objDtl;
                        }
                        else if (objCheck.Flag == false)
                        {
                            // A false Flag means no records, so the empty-state view is shown.
                            lstApplication.ItemsSource = null;
                            AbsMain.IsVisible = false;
                            NoRecordFound.IsVisible = true;
                        }
                    }
                    else
                    {
                        // A null response is treated as a server failure. The list is cleared and
                        // an error alert follows.
                        lstApplication.ItemsSource = null;
                        AbsMain.IsVisible = false;
                        NoRecordFound.IsVisible = true;

                        await DisplayAlert(AppResources.LError, AppResources.LServerError, AppResources.LOK);
                    }
                }
                else
                {
                    // The upper bound is the day after the To date, so records made during the To
                    // day itself fall within the range. For example, From 1st and To 5th queries
                    // up to the 6th.
                    var extList = repoBralerenCheckInOut.GetDataCheckInOutByDate(App.GetDate(DPickerFrom.Date),App.GetDate(DPickerTo.Date.AddDays(1)));
                    if (extList != null)
                    {
                        if (extList.Count > 0)
                        {
                            // Offline data is not paged. The list is rebuilt in full, and
                            // totalAllApplications keeps its last online value.
                            objDtl = new ObservableCollection<LstODCheckIODtl>();


                            foreach (BralerenCheckInOut item in extList)
                            {
                                // Latitude and longitude are rounded to five decimals by
                                // formatting and parsing back, so 12.3456789 becomes "12.34568"
                                // and then 12.34568. SiteDetail is a fixed " - ", and Remarks is
                                // not copied, so RemarkVisible keeps its default.
                                LstODCheckIODtl obj = new LstODCheckIODtl()
                                {
                                    Track_DateTime = item.Datetime,
                                    Latitude = Convert.ToDouble(item.Latitude.ToString("00.00000")),
                                    Longitude = Convert.ToDouble(item.Longitude.ToString("00.00000")),
                                    Emp_Cd = item.EmpCd,
                                    DeviceId = item.DeviceID,
                                    PlaceName = item.PlaceName.Replace(Environment.NewLine, " "),
                                    SiteId = Convert.ToInt32(item.SiteId),

                                    Type = item.CheckInOut_status,
                                    SiteDetail = " - "

                                };

                                if (obj.Type == "")
                                {
                                    obj.Visibility = false;
                                }
                                else
                                {
                                    obj.Visibility =true;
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
                            // The list is shown only when at least one stored row exists.
                            AbsMain.IsVisible = true;
                            NoRecordFound.IsVisible = false;
                            lstApplication.IsVisible = true;
                            lstApplication.ItemsSource = objDtl;
                        }
                        else
                        {
                            // Both an empty list and a null result show the empty-state view.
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
            catch (Exception Ex)
            {
             
                // Failures are only written to the console. The page keeps whatever visibility
                // state was set before the exception.
                Console.WriteLine(Ex.Message);
            }
        }

        void lstApplication_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            try
            {
                // Clearing SelectedItem below raises this event again with null, and this check
                // ends that second call.
                if (e.SelectedItem == null)
                {
                    return;
                }
                (sender as ListView).SelectedItem = null;
            }
            catch (Exception Ex)
            {
             
                Console.WriteLine(Ex.Message);
            }
        }

        async void LstPulled(object sender, EventArgs e)
        {
            try
            {
                // Pull-to-refresh is disabled during the load so another pull cannot start a
                // second request. The reload always begins at page 1 with the current dates.
                lstApplication.IsPullToRefreshEnabled = false;
                if (App.CheckInternetConnection())
                {
                    index = 1;
                    await CallWebserviceForAllLeaveStatus();
                }
                else
                {
                    // Offline, a pull shows only a toast and does not fall back to local data.
                    HelperToast.ShortMessage(AppResources.LInternetConnection);
                }
                lstApplication.IsRefreshing = false;
                lstApplication.IsPullToRefreshEnabled = true;
            }
            catch (Exception Ex)
            {
             
                Console.WriteLine(Ex.Message);
            }

        }
        /// <summary>
        /// This runs as each row appears, but only the last row of objDtl triggers the next page.
        /// </summary>
        async void Loadmorelist(object sender, ItemVisibilityEventArgs e)
        {
            try
            {
                if (totalAllApplications != 0)
                {

                    // Pages are counted as ten rows each. TotalCount 25 gives Math.Ceiling(2.5) =
                    // 3, so after page 3's last row index becomes 4 and no request is made.
                    decimal totalPages = Math.Ceiling(totalAllApplications / 10m);
                    if (index <= totalPages)
                    {
                        if (objDtl != null)
                        {
                            if (e.Item != null)
                            {
                                // The appearing item is compared by reference with the last row in
                                // the collection.
                                if (e.Item == objDtl[objDtl.Count - 1])
                                {
                                    index++;
                                    if (index <= totalPages)
                                    {
                                        if (App.CheckInternetConnection())
                                        {

                                            // The spinner covers only the fetch of the extra page.
                                            Indicatior.IsRunning = true;
                                            await CallWebserviceForAllLeaveStatus();
                                            Indicatior.IsRunning = false;
                                        }
                                        else
                                        {
                                            // When offline, nothing was loaded, so the page
                                            // number is set back.
                                            index--;
                                            await DisplayAlert(AppResources.LAlert, AppResources.LInternetConnection, AppResources.LOK);
                                        }
                                    }
                                }
                            }
                        }
                    }

                }
            }
            catch (Exception Ex)
            {
                if (Ex != null)
                {

                    Console.WriteLine(Ex.Message);
                }
            }
        }

            /// <summary>
            /// A search is refused when From is later than To. Otherwise paging restarts at page 1.
            /// </summary>
            private async void Handle_Tapped(object sender, EventArgs e)
            {
                try
                {
                if (DPickerFrom.Date > DPickerTo.Date)
                {
                    await DisplayAlert(AppResources.LMessage, AppResources.LChkinOutDtCompare, AppResources.LOK);
                }
                else
                {
                    index = 1;
                    Indicatior.IsRunning = true;
                    await CallWebserviceForAllLeaveStatus();
                    Indicatior.IsRunning = false;
                }

                }
                catch (Exception Ex)
                {
                 
                    Console.WriteLine(Ex.Message);
                    // Unlike the other handlers, a failure here also alerts the user.
                    await DisplayAlert(AppResources.LAlert, AppResources.LNotResponding, AppResources.LOK);
                }
            }




        protected override bool OnBackButtonPressed()
        {
            // The menu becomes the new root page, and returning true stops the default back
            // navigation.
            Application.Current.MainPage = new MenuMaster.MenuMaster(false, "");
            return true;
        }

        void AddFavoriteImage()
        {
            isExists = string.Empty;
            // The favorite state is read before the item is added, so the icon starts in the right
            // state.
            CheckFavorite();

            // The Command is empty; the toggling is done in the Clicked handler attached below.
            var tbi = new ToolbarItem
            {
                Icon = "favourite_normal.png",
                Command = new Command(() =>
                {

                }),
                Order = ToolbarItemOrder.Default,
                Priority = 0,
            };
            ToolbarItems.Add(tbi);
            SetFavoriteImage(tbi);
            tbi.Clicked += delegate
            {
                // The current icon file name decides the direction: the normal icon means add, and
                // any other icon means remove.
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

        void SetFavoriteImage(ToolbarItem tbi)
        {
            if (isExists == "1")
            { tbi.Icon = "favourite_hover.png"; }
            else
            {
                tbi.Icon = "favourite_normal.png";
            }
        }
        public void SetFavorite()
        {
            // The ToString() of the page on top of the navigation stack is stored with the title
            // and employee id.
            Page page = Navigation.NavigationStack.LastOrDefault();
            MenuMaster.MenuMaster.repoFavorite.AddNewMyFavorite(Title, page.ToString(), App.MyEmployeeId);
            favoriteStatus= MenuMaster.MenuMaster.repoFavorite.StatusMessage;
        }
        public void RemoveFavorite()
        {
            // The favorite is removed by title and employee id only.
            MenuMaster.MenuMaster.repoFavorite.RemoveMyFavorite(Title, App.MyEmployeeId);
            favoriteStatus = MenuMaster.MenuMaster.repoFavorite.StatusMessage;
        }

        public void CheckFavorite()
        {
            // The result comes back through StatusMessage rather than a return value, and it is
            // copied into isExists for SetFavoriteImage.
            MenuMaster.MenuMaster.repoFavorite.CheckMyFavoriteExists(Title, App.MyEmployeeId);
            isExists= MenuMaster.MenuMaster.repoFavorite.StatusMessage;
        }







    }
}
