/*
 * Shows the employee's submitted applications (leave, OD and other types), filtered by a date
 * range, at most one status and one application type. When online, it builds a query URL from the
 * date pickers, the three status images and the type picker, fetches page `index`, adds the rows
 * to an observable collection bound to the list view, and caches rows in a local repository. When
 * offline, it reads that repository and filters it with the same controls. Paging relies on the
 * shared `index` and `totalAllApplications` fields: appearing, searching and pull-to-refresh reset
 * `index` to 1 and rebuild the list, while scrolling to the last row raises it. A toolbar item
 * shows and toggles whether this page's title is stored as a favorite for the employee.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using HRMS.CommonClass;
using HRMS.TableAttributes;
using HRMS.TableRepository;
using HRMS.ServiceClasses;

namespace HRMS.View.Leave
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ApplicationStatus : ContentPage
    {
        #region Variables
        /// <summary>
        /// Bound to the list view. It is replaced when page 1 or offline data loads, and later
        /// pages are appended to it.
        /// </summary>
        ObservableCollection<ServiceClasses.ServiceClasses.LstApplicationStatusDtl> objLstApplicationStatusDtl = new ObservableCollection<ServiceClasses.ServiceClasses.LstApplicationStatusDtl>();
        /// <summary>
        /// Holds the TotalCount from the last successful response. Loadmorelist divides it into
        /// pages of 10, and while it is 0 no further pages are requested.
        /// </summary>
        int totalAllApplications = 0;
        /// <summary>
        /// These flags mirror the ClassId of the three status images. The tap handlers keep at most
        /// one of them true.
        /// </summary>
        bool IsImgRejectChecked = false;
        bool IsImgApproveChecked = false;
        bool IsImgPendingChecked = false;
        /// <summary>
        /// The 1-based page number sent as the `index` query parameter.
        /// </summary>
        int index = 1;
        ServiceClasses.ServiceClasses.LstApplicationStatusDtl objtempLstApplicationStatusDtl;
        /// <summary>
        /// The URL of the last page-1 query. Later pages reuse it with only the index replaced, so
        /// filter changes made after page 1 don't apply until a reset.
        /// </summary>
        string GlobalUrl = string.Empty;
        #endregion

        /// <summary>
        /// The repository's StatusMessage from CheckMyFavoriteExists. The value "1" selects the
        /// highlighted favorite icon.
        /// </summary>
        string isExists = "";
        string favoriteStatus = "";

        /// <summary>
        /// Starts with no type selected (SelectedIndex -1). An online query then still sends LA,
        /// while the offline filter gets an empty type.
        /// </summary>
        public ApplicationStatus()
        {
            try
            {
                InitializeComponent();
                if (App.pname != "elvaro")
                {
                    this.Title = AppResource.AppResources.LStatusNew;
                }
                else
                {
                    this.Title = AppResource.AppResources.LStatus;
                }
                AddFavoriteImage();
                // The order of these items fixes the index mapping used online and offline: 0 LA,
                // 1 OD, 2 COFF, 3 MP, 4 LCEG. When pname is "silver" only the first two are added,
                // so indices 2 to 4 cannot be chosen.
                PckrStatusType.Items.Add(AppResource.AppResources.LLeaveApplication);
                PckrStatusType.Items.Add(AppResource.AppResources.LODApplication);

                if (App.pname != "silver")
                {
                    PckrStatusType.Items.Add(AppResource.AppResources.LCOFFApplication);
                    PckrStatusType.Items.Add(AppResource.AppResources.LMissingPunchApplication);
                    PckrStatusType.Items.Add(AppResource.AppResources.LLateComeEarlyGo);
                }
                
                PckrStatusType.SelectedIndex = -1;
                // Clearing the selection at once keeps rows from staying highlighted after a tap.
                lstApplication.ItemSelected += (sender, e) =>
                {
                    ((ListView)sender).SelectedItem = null;

                };
            }
            catch (Exception ex) { Console.WriteLine(ex.Message); }
        }

        /// <summary>
        /// Takes the dates as day/month/year strings and preselects the first type. A date string
        /// in any other format makes ParseExact throw, and this constructor has no catch, so the
        /// exception reaches whoever creates the page.
        /// </summary>
        public ApplicationStatus(string frmDate, string toDate)
        {
            InitializeComponent();
            if (App.pname != "")
            {
                this.Title = AppResource.AppResources.LStatusNew;
            }
            else
            {
                this.Title = AppResource.AppResources.LStatus;
            }
            AddFavoriteImage();
            PckrStatusType.Items.Add(AppResource.AppResources.LLeaveApplication);
            PckrStatusType.Items.Add(AppResource.AppResources.LODApplication);
            if (App.pname != "silver")
            {
                PckrStatusType.Items.Add(AppResource.AppResources.LCOFFApplication);
                PckrStatusType.Items.Add(AppResource.AppResources.LMissingPunchApplication);
                PckrStatusType.Items.Add(AppResource.AppResources.LLateComeEarlyGo);
            }


            // Index 0 maps to LA in both the URL and the offline filter.
            PckrStatusType.SelectedIndex = 0;

            // A picker is shown, enabled and set only when its string is non-empty. Otherwise it
            // keeps the state it has after InitializeComponent.
            if (!string.IsNullOrEmpty(frmDate) )
            {
                DPickerFrom.IsVisible = true;
                DPickerFrom.IsEnabled = true;
                DPickerFrom.Date =Convert.ToDateTime(DateTime.ParseExact(frmDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture));
            }

            if (!string.IsNullOrEmpty(toDate) )
            {
                DPickerTo.IsVisible = true;
                DPickerTo.IsEnabled = true;
                DPickerTo.Date = Convert.ToDateTime(DateTime.ParseExact(toDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture));
            }


            lstApplication.ItemSelected += (sender, e) =>
            {
                ((ListView)sender).SelectedItem = null;

            };
        }


        // Overridden MEthods
        #region OnAppearing

        protected override async void OnAppearing()
        {
            // Runs each time the page is shown, so returning to it reloads from page 1.
            base.OnAppearing();

            if (App.CheckInternetConnection())
            {
                // A new repository is placed in the shared static MenuMaster field before the
                // fetch that saves into it. The offline branch uses whatever repository that field
                // already holds.
                MenuMaster.MenuMaster.repoApplicationStatusDetail = new ApplicationStatusDetailRepository(App._dbpath);
                index = 1;
                this.Indicatior.IsRunning = true;
                await CallWebserviceForAllLeaveStatus();
                this.Indicatior.IsRunning = false;
            }
            else
            {
                GetDataFromLocalDB();
            }

        }

        #endregion

        #region Webservice Implementation

        /// <summary>
        /// Loads page `index` from the service. On page 1 it replaces the bound collection; on
        /// later pages it appends to it. Each item is also offered to the local cache. A null
        /// response shows a server-error alert, and any exception is only written to the console.
        /// </summary>
        private async Task CallWebserviceForAllLeaveStatus()
        {
            try
            {
                string url = string.Empty;

                // Status is R, A or P, tested in that order, or empty when none is checked. For
                // example, Approve checked and type picker at 1 give
                // "&Status=A&LeaveType=OD&index=1". Both -1 and 0 give LA.
                url = ServiceClasses.ServiceURL.GetAllApplicationStatus + "EmpCd=" + App.MyEmployeeId + ""
                   + "&FromDate=" + App.GetDate(DPickerFrom.Date) + "&ToDate=" + App.GetDate(DPickerTo.Date) + "&Status=" + (IsImgRejectChecked == true ? "R" : (IsImgApproveChecked == true ? "A" : (IsImgPendingChecked == true ? "P" : ""))) + "" +
                    "&LeaveType=" + (PckrStatusType.SelectedIndex == -1 ? "LA" : (PckrStatusType.SelectedIndex == 0 ? "LA" : (PckrStatusType.SelectedIndex == 1 ? "OD" : (PckrStatusType.SelectedIndex == 2 ? "COFF" : (PckrStatusType.SelectedIndex == 3 ? "MP" : (PckrStatusType.SelectedIndex == 4 ? "LCEG" : ""))))))
                    + "&index=" + index;

                // The page-1 URL is remembered. For later pages the text is cut at the first
                // "index" and the new number is appended. For example, "...&index=1" becomes
                // "...&index=3" when index is 3.
                if (index == 1 || GlobalUrl == string.Empty)
                {
                    GlobalUrl = url;
                }
                else
                {
                    int startindex = GlobalUrl.IndexOf("index");
                    GlobalUrl = GlobalUrl.Substring(0, startindex) + "index=" + index;
                }
                ServiceClasses.ServiceClasses.RootObject_LstApplicationStatusDtl ApplicationUrldata;
                // Page 1 uses the URL just built from the current controls, while later pages use
                // GlobalUrl, which keeps the filters captured at page 1.
                if (index == 1)
                {
                    ApplicationUrldata = await ServiceClasses.GetResponseFromWebService.GetResponse<ServiceClasses.ServiceClasses.RootObject_LstApplicationStatusDtl>(url);
                }
                else
                {
                    ApplicationUrldata = await ServiceClasses.GetResponseFromWebService.GetResponse<ServiceClasses.ServiceClasses.RootObject_LstApplicationStatusDtl>(GlobalUrl);

                }

                if (ApplicationUrldata != null)
                {

                    if (ApplicationUrldata.Flag == true)
                    {
                        AbsMain.IsVisible = true;
                        NoRecordFound.IsVisible = false;
                        lstApplication.IsVisible = true;


                        // A new query starts a new collection. Setting ItemsSource to null first
                        // detaches the old one until the list is rebound at the end of the loop.
                        if (objLstApplicationStatusDtl == null || index == 1)
                        {
                            this.lstApplication.ItemsSource = null;
                            objLstApplicationStatusDtl = new ObservableCollection<ServiceClasses.ServiceClasses.LstApplicationStatusDtl>();

                        }
                        totalAllApplications = Convert.ToInt32(ApplicationUrldata.TotalCount);
                        
                        foreach (ServiceClasses.ServiceClasses.LstApplicationStatusDtl iteams in ApplicationUrldata.LstApplicationStatusDtl)
                        {
                            // Empty reasons become " -- " before the item is both shown and
                            // cached, so the cache also stores the placeholder.
                            if (iteams.Reason == "")
                            {
                                iteams.Reason = " -- ";

                            }
                            objLstApplicationStatusDtl.Add(iteams);

                            // Rows are cached when no cached row has the same AppNo and status, so
                            // an application whose status changed is saved again with its new
                            // values. GetData is read once per item.
                            if (!MenuMaster.MenuMaster.repoApplicationStatusDetail.GetData().Exists(s => s.AppNo == iteams.AppNo && s.Status == iteams.Status))
                            {
                                MenuMaster.MenuMaster.repoApplicationStatusDetail.Save(iteams);
                            }
                            
                        }

                        // Rebinding is needed on page 1, where a new collection was created. On
                        // later pages it reassigns the same collection.
                        this.lstApplication.ItemsSource = objLstApplicationStatusDtl;
                    }

                    else if (ApplicationUrldata.Flag == false)
                    {
                        AbsMain.IsVisible = false;
                        NoRecordFound.IsVisible = true;
                    }
                }
                else
                {
                    AbsMain.IsVisible = false;
                    NoRecordFound.IsVisible = true;
                    await DisplayAlert(AppResource.AppResources.LError, AppResource.AppResources.LServerError, "OK");
                }
            }
            catch (Exception ex) { Console.WriteLine(ex.Message); }
        }

        #endregion

        #region TapGestureRecognizer For All Images

        /// <summary>
        /// Each image's ClassId holds "true" or "false" as its checked state. Checking one unchecks
        /// the other two, and tapping a checked image again unchecks it, leaving no status filter.
        /// Only the flags change here; results update on the next search.
        /// </summary>
        public void imgForReject_Tapped(object sender, EventArgs args)
        {
            Image image = sender as Image;
            if (imgForReject.ClassId == "false")
            {
                image.Source = "check_sel.png";
                image.ClassId = "true";
                IsImgRejectChecked = true;
                if (imgForApprove.ClassId == "true")
                {
                    imgForApprove.Source = "check_nor.png";
                    imgForApprove.ClassId = "false";
                    IsImgApproveChecked = false;
                }
                if (imgForPending.ClassId == "true")
                {
                    imgForPending.Source = "check_nor.png";
                    imgForPending.ClassId = "false";
                    IsImgPendingChecked = false;
                }
            }
            else
            {
                image.Source = "check_nor.png";
                image.ClassId = "false";
                IsImgRejectChecked = false;

            }
        }
        /// <summary>
        /// Same exclusive toggle as for Reject, for the Approve image.
        /// </summary>
        public void imgForApprove_Tapped(object sender, EventArgs args)
        {
            Image image = sender as Image;
            if (imgForApprove.ClassId == "false")
            {
                image.Source = "check_sel.png";
                image.ClassId = "true";
                IsImgApproveChecked = true;
                if (imgForReject.ClassId == "true")
                {
                    imgForReject.Source = "check_nor.png";
                    imgForReject.ClassId = "false";
                    IsImgRejectChecked = false;
                }
                if (imgForPending.ClassId == "true")
                {
                    imgForPending.Source = "check_nor.png";
                    imgForPending.ClassId = "false";
                    IsImgPendingChecked = false;
                }
            }
            else
            {
                image.Source = "check_nor.png";
                image.ClassId = "false";
                IsImgApproveChecked = false;

            }
        }
        /// <summary>
        /// Same exclusive toggle as for Reject, for the Pending image.
        /// </summary>
        public void imgForPending_Tapped(object sender, EventArgs args)
        {
            Image image = sender as Image;
            if (imgForPending.ClassId == "false")
            {
                image.Source = "check_sel.png";
                image.ClassId = "true";
                IsImgPendingChecked = true;
                if (imgForReject.ClassId == "true")
                {
                    imgForReject.Source = "check_nor.png";
                    imgForReject.ClassId = "false";
                    IsImgRejectChecked = false;
                }

                if (imgForApprove.ClassId == "true")
                {
                    imgForApprove.Source = "check_nor.png";
                    imgForApprove.ClassId = "false";
                    IsImgApproveChecked = false;
                }
            }
            else
            {
                image.Source = "check_nor.png";
                image.ClassId = "false";
                IsImgPendingChecked = false;

            }
        }


        #endregion

        #region Other Methods

        /// <summary>
        /// The search image is disabled until loading ends, so a second tap cannot start an
        /// overlapping load. Online searches restart at page 1.
        /// </summary>
        private async void SearchTap(object sender, EventArgs e)
        {
            this.ImgSearch.IsEnabled = false;
            if (App.CheckInternetConnection())
            {
                index = 1;
                this.Indicatior.IsRunning = true;
                await CallWebserviceForAllLeaveStatus();
                this.Indicatior.IsRunning = false;
            }
            else
            {
                GetDataFromLocalDB();
            }
            this.ImgSearch.IsEnabled = true;
        }

        /// <summary>
        /// Unchecks all three status images and clears the type picker, which matches the filters
        /// the first constructor starts with.
        /// </summary>
        private void ClearForm()
        {
            imgForReject.Source = "check_nor.png";
            imgForReject.ClassId = "false";
            IsImgRejectChecked = false;
            imgForPending.Source = "check_nor.png";
            imgForPending.ClassId = "false";
            IsImgPendingChecked = false;
            imgForApprove.Source = "check_nor.png";
            imgForApprove.ClassId = "false";
            IsImgApproveChecked = false;
            PckrStatusType.SelectedIndex = -1;

        }
        /// <summary>
        /// Pull-to-refresh is disabled while reloading so another pull cannot start a second load.
        /// IsRefreshing is cleared afterwards to hide the refresh spinner.
        /// </summary>
        private async void LstPulled(object sender, EventArgs e)
        {
            this.lstApplication.IsPullToRefreshEnabled = false;
            index = 1;
            if (App.CheckInternetConnection())
            {
                this.Indicatior.IsRunning = true;
                await CallWebserviceForAllLeaveStatus();
                this.Indicatior.IsRunning = false;
            }
            else
            {
                GetDataFromLocalDB();
            }

            this.lstApplication.IsRefreshing = false;
            this.lstApplication.IsPullToRefreshEnabled = true;
        }

        /// <summary>
        /// Fires as rows appear and asks for the next page only when the row that appears is the
        /// current last one. With a total of 23, pages = ceil(2.3) = 3. The last row at index 1
        /// moves index to 2 and fetches, and the same happens at 2. At 3 the index moves to 4,
        /// which exceeds 3, so nothing is fetched and the index stays at 4 until a reset.
        /// </summary>
        private async void Loadmorelist(object sender, ItemVisibilityEventArgs e)
        {
            try
            {
                if (totalAllApplications != 0)
                {
                    // Assumes the service returns 10 rows per page. The decimal division keeps the
                    // remainder so a partial last page counts.
                    decimal NoOfRecords = Math.Ceiling((decimal)totalAllApplications / 10);
                    if ((index) <= (NoOfRecords) && objLstApplicationStatusDtl != null)
                    {
                        // Comparing with the last element keeps earlier rows that come into view
                        // from triggering loads.
                        if (e.Item != null && e.Item == objLstApplicationStatusDtl[objLstApplicationStatusDtl.Count - 1])
                        {
                            index++;
                            if ((index) <= (NoOfRecords))
                            {
                                if (App.CheckInternetConnection())
                                {
                                    this.Indicatior.IsRunning = true;
                                    await CallWebserviceForAllLeaveStatus();
                                    this.Indicatior.IsRunning = false;
                                }
                                else
                                {
                                    // Offline, no further pages are fetched, and index steps
                                    // back. The next scroll to the end therefore asks for the
                                    // same page again.
                                    index--;
                                    await DisplayAlert(AppResource.AppResources.LAlert, AppResource.AppResources.LInternetConnection, "OK");
                                }

                            }
                        }
                    }
                }
            }
            catch (Exception ex) { if (ex != null) { Console.WriteLine(ex.Message); } }
        }


        /// <summary>
        /// Rebuilds the bound collection from cached rows, filtered with the same controls as the
        /// online query. Any failure is only written to the console and leaves the list as it was.
        /// </summary>
        private void GetDataFromLocalDB()
        {
            try
            {
                List<ApplicationStatusDetail> lstCommonDataCenter = MenuMaster.MenuMaster.repoApplicationStatusDetail.GetData();

                if (lstCommonDataCenter != null)
                {
                    objLstApplicationStatusDtl = new ObservableCollection<ServiceClasses.ServiceClasses.LstApplicationStatusDtl>();

                    List<ApplicationStatusDetail> filteredApp = new List<ApplicationStatusDetail>();
                    if (lstCommonDataCenter.Count > 0)
                    {
                        NoRecordFound.IsVisible = false;
                        lstApplication.IsVisible = true;

                        var FromDate = App.GetDate_ForOffline(DPickerFrom.Date);
                        var ToDate = App.GetDate_ForOffline(DPickerTo.Date);
                        // The offline filter uses full words such as "Approved", whereas the
                        // online query sends single letters.
                        var status = IsImgRejectChecked == true ? "Rejected" : (IsImgApproveChecked == true ? "Approved" : (IsImgPendingChecked == true ? "Pending" : string.Empty));
                        // Unlike the online query, no type selection gives an empty string here
                        // instead of LA.
                        var LeaveType = PckrStatusType.SelectedIndex == -1 ? string.Empty : (PckrStatusType.SelectedIndex == 0 ? "LA" : (PckrStatusType.SelectedIndex == 1 ? "OD" : (PckrStatusType.SelectedIndex == 2 ? "COFF" : (PckrStatusType.SelectedIndex == 3 ? "MP" : (PckrStatusType.SelectedIndex == 4 ? "LCEG" : string.Empty)))));
                        

                        filteredApp = MenuMaster.MenuMaster.repoApplicationStatusDetail.GetFilterData(FromDate, ToDate, status, LeaveType);

                        if (filteredApp.Count > 0)
                        {
                            for (int i = 0; i < filteredApp.Count; i++)
                            {

                                // Each cached row is copied field by field into the service item
                                // type the list view is bound to.
                                objtempLstApplicationStatusDtl = new ServiceClasses.ServiceClasses.LstApplicationStatusDtl()
                                {
                                    AppDate = filteredApp[i].AppDate,
                                    ApplicationFor = filteredApp[i].ApplicationFor,
                                    AttnDate = filteredApp[i].AttnDate,
                                    FromDate = filteredApp[i].FromDate,
                                    Leave = filteredApp[i].Leave,
                                    NoOfDays = filteredApp[i].NoOfDays,
                                    NoofCoff = filteredApp[i].NoofCoff,
                                    PunchTime = filteredApp[i].PunchTime,
                                    Reason = filteredApp[i].Reason,
                                    Status = filteredApp[i].Status,
                                    ToDate = filteredApp[i].ToDate,
                                    Type = filteredApp[i].Type,
                                    TypeName = filteredApp[i].TypeName
                                };

                                this.objLstApplicationStatusDtl.Add(objtempLstApplicationStatusDtl);
                            }
                            this.lstApplication.ItemsSource = objLstApplicationStatusDtl;
                        }
                        else
                        {
                            // The repository has rows, but none match the filters.
                            lstApplication.IsVisible = false;
                            NoRecordFound.IsVisible = true;
                        }

                    }
                    else
                    {
                        // The repository returned an empty list.
                        lstApplication.IsVisible = false;
                        NoRecordFound.IsVisible = true;
                    }
                }
                else
                {
                    lstApplication.IsVisible = false;
                    NoRecordFound.IsVisible = true;
                }

            }
            catch (Exception ex) { Console.WriteLine(ex.Message); }
        }



        /// <summary>
        /// Returning false when other pages lie beneath lets the default back navigation pop this
        /// page. When this page is the root, the main page is replaced by a new MenuMaster, and
        /// returning true consumes the press.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            if (Navigation.NavigationStack != null && Navigation.NavigationStack.Count > 1)
            {
                return false;
            }
            Application.Current.MainPage = new MenuMaster.MenuMaster(false, "");
            return true;
        }

        #region Favorites

        /// <summary>
        /// Reads the favorite state first, because CheckFavorite is keyed on Title. Both
        /// constructors therefore set Title before calling this method. A click compares the
        /// current icon file with "favourite_normal.png" to decide between adding and removing, so
        /// the icon itself is the toggle state.
        /// </summary>
        private void AddFavoriteImage()
        {
            isExists = string.Empty;
            CheckFavorite();

            ToolbarItem tbi = null;
            // The command action is empty. Adding and removing are handled by the Clicked handler
            // attached below.
            tbi = new ToolbarItem("", "favourite_normal.png", () =>
            {
            }, ToolbarItemOrder.Default, 1);

            this.ToolbarItems.Add(tbi);

            SetFavoriteImage(tbi);

            tbi.Clicked += (object sender, EventArgs e) =>
            {
                if ((string)tbi.Icon == "favourite_normal.png")
                {
                    tbi.Icon = (FileImageSource)FileImageSource.FromFile("favourite_hover.png");
                    SetFavorite();
                    HelperToast.ShortMessage(this.Title + " added to favorite.");
                }
                else
                {
                    tbi.Icon = (FileImageSource)FileImageSource.FromFile("favourite_normal.png");
                    RemoveFavorite();
                    HelperToast.ShortMessage(this.Title + " removed from favorite.");
                }
            };
        }

        private void SetFavoriteImage(ToolbarItem tbi)
        {
            if (isExists == "1")
            {
                tbi.Icon = (FileImageSource)FileImageSource.FromFile("favourite_hover.png");
            }
            else
            {
                tbi.Icon = (FileImageSource)FileImageSource.FromFile("favourite_normal.png");
            }
        }

        public void SetFavorite()
        {
            // Stores the title together with the ToString() of the page on top of the navigation
            // stack, read at the moment of the click.
            var page = Navigation.NavigationStack.LastOrDefault();
            MenuMaster.MenuMaster.repoFavorite.AddNewMyFavorite(Title, page.ToString(), App.MyEmployeeId);
            favoriteStatus = MenuMaster.MenuMaster.repoFavorite.StatusMessage;
        }

        public void RemoveFavorite()
        {
            MenuMaster.MenuMaster.repoFavorite.RemoveMyFavorite(Title, App.MyEmployeeId);
            favoriteStatus = MenuMaster.MenuMaster.repoFavorite.StatusMessage;
        }

        /// <summary>
        /// The repository reports its result through StatusMessage, which is copied into isExists
        /// for SetFavoriteImage.
        /// </summary>
        public void CheckFavorite()
        {
            MenuMaster.MenuMaster.repoFavorite.CheckMyFavoriteExists(Title, App.MyEmployeeId);
            isExists = MenuMaster.MenuMaster.repoFavorite.StatusMessage;
        }
        #endregion

        #endregion





    }
}
