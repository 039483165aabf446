/*
 * A travel-expense list page loads the employee's travel applications from a paged web service, or
 * from the local travel-expense table when there is no connection, and shows them in a ListView.
 * The search fields are a date range, an application number and two pairs of mutually exclusive
 * checkboxes (pending/approved, applied/not applied). The checkbox state lives both in each
 * image's ClassId string and in boolean fields, which are read when the query is built. Online
 * results are also written to the local repository, so the offline path can later filter them. Tap
 * handlers open the expense form, the application form or the expense summary for the tapped row,
 * and a toolbar item toggles this page as a favorite.
 */
using HRMS.AppResource;
using HRMS.CommonClass;
using HRMS.ServiceClasses;
using static HRMS.ServiceClasses.ServiceClasses;
using HRMS.TableRepository;
using HRMS.View.MenuMaster;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace HRMS.View.Travel
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TravelExpenseList : ContentPage
    {
        /// <summary>
        /// Collection bound to the list. Online loads append to it page by page; offline loads
        /// rebuild it from local rows.
        /// </summary>
        private ObservableCollection<SbFindMode> objLstSbFindMode;
        private SbFindMode objSbFindMode;

        /// <summary>
        /// Page number sent to the service. It starts at 1 and is reset to 1 by every new search,
        /// refresh, appearance and filter tap. Loadmorelist increases it.
        /// </summary>
        int index = 1;
        string GlobleURL = string.Empty;
        /// <summary>
        /// Filter flags that mirror the ClassId of the four checkbox images. Each pair
        /// (pending/approval, applied/not applied) is kept so that at most one of the two is true.
        /// </summary>
        bool IsImgPendingChecked, IsImgApprovalChecked, IsImgAppliedChecked, IsImgNotAppliedChecked;

        /// <summary>
        /// Total record count from the last online response. Loadmorelist uses it to work out how
        /// many pages exist.
        /// </summary>
        int totalItems;
        /// <summary>
        /// Holds the favorite repository's StatusMessage after CheckFavorite. The value "1" shows
        /// the filled favorite icon.
        /// </summary>
        string isExists = "";
        string favoriteStatus = "";
        public TravelExpenseList()
        {
            InitializeComponent();

            // Must run after InitializeComponent because the favorite lookup and toast messages
            // use this.Title.
            AddFavoriteImage();

            NavigationPage.SetBackButtonTitle(this, "");
            // Replaces the shared repository on MenuMaster, so the rest of this page reads and
            // writes the local table through this instance.
            MenuMaster.MenuMaster.repoTravelExpenseRepository = new TravelExpenseRepository(App._dbpath);

            // Clearing the selection right away keeps a row from staying highlighted and lets the
            // same row raise the event again. Navigation happens through the image taps instead.
            lst.ItemSelected += (sender, e) =>
            {
                var item = (ListView)sender;
                item.SelectedItem = null;
                return;
            };
        }
        /// <summary>
        /// Reloads page 1 each time the page appears, including when returning from a form pushed
        /// by this page. Any earlier paging is discarded.
        /// </summary>
        protected async override void OnAppearing()
        {
            base.OnAppearing();
            index = 1;
            if (App.CheckInternetConnection())
            {
                DisableAllControls(false);
                await GetTravelApplicationList();
                // The date format is applied only after the online load finishes. The offline
                // branch leaves the pickers' format unchanged.
                DPickerFrom.Format = "dd/MM/yyyy";
                DPickerTo.Format = "dd/MM/yyyy";
                DisableAllControls(true);
            }
            else
            {
                HelperToast.ShortMessage(AppResources.OffLineModeAlert);
                GetDataFromLocalDB();
            }
        }

        /// <summary>
        /// Builds the query from the current filters and fetches one page. Page 1 starts a fresh
        /// collection; later pages are appended to the existing one. The merged list is then sorted
        /// by travel start date, newest first. Every call is preceded by DisableAllControls(false)
        /// and followed by DisableAllControls(true), which makes the loading indicator run while it
        /// waits.
        /// </summary>
        async Task GetTravelApplicationList()
        {
            try
            {
                string Url = string.Empty;
                // Approval wins if both flags were set, though the tap handlers keep them
                // exclusive. With neither checked, an empty value is sent and the service filter
                // is left open.
                string strIsApprove = IsImgApprovalChecked ? "A" : IsImgPendingChecked ? "P" : "";
                string strIsExpenseApplied = IsImgAppliedChecked ? "Y" : IsImgNotAppliedChecked ? "N" : "";
                // An inverted range stops the search before any request. ClearForm resets the text
                // box and the checkboxes but not the two dates.
                if (DPickerFrom.Date > DPickerTo.Date)
                {
                    await DisplayAlert(AppResources.LMessage, "To Date should be greater than the From Date", "OK");
                    ClearForm();
                    return;
                }

                // Example: employee E1, app number blank, Pending checked, no applied filter and
                // page 2 gives
                // "...Emp_Cd=E1&FromDate=..&ToDate=..&AppNo=&IsApproved=P&IsExpenseApplied=&index=2".
                // The dates are formatted by App.GetDate.
                Url = ServiceURL.GetAllTravelDetailsList + "Emp_Cd=" + App.MyEmployeeId + "&FromDate=" + App.GetDate(DPickerFrom.Date) + "&ToDate=" + App.GetDate(DPickerTo.Date) + "&AppNo="+ (!string.IsNullOrEmpty(txtAppNo.Text)?txtAppNo.Text : string.Empty) + "&IsApproved="+ strIsApprove + "&IsExpenseApplied=" + strIsExpenseApplied + "&index=" + index;
                GlobleURL = Url;
                var LstData = await GetResponseFromWebService.GetResponse<RootObjectTravelFindAppList>(GlobleURL);
                if (LstData != null)
                {
                    // A false Flag hides the list and shows the no-record label, without touching
                    // the collection already loaded.
                    if (LstData.Flag == true)
                    {
                        lst.IsVisible = true;
                        NoRecordFound.IsVisible = false;
                        // The null check covers the first load. index == 1 discards rows from an
                        // earlier search so that results are not mixed.
                        if (objLstSbFindMode == null || index == 1)
                            objLstSbFindMode = new ObservableCollection<SbFindMode>();

                        foreach (var items in LstData.SbFindMode)
                        {
                            // An empty TravelExpenseApplicationID means no expense has been filed
                            // for the application, so the row shows the edit icon. Otherwise it
                            // shows the summary icon, which Summary_img_Tapped resolves by that
                            // ID.
                            if (string.IsNullOrEmpty(items.TravelExpenseApplicationID))
                            {
                                items.EditImgVisibility = true;
                                items.SummaryImgVisibility = false;
                                // The currency suffix is appended to the value stored in the
                                // object itself, so the local copy saved below holds the suffixed
                                // text.
                                items.GrandTotal = items.GrandTotal + " ₹";
                                // Skips rows already shown, matched by ApplicationID, so a page
                                // fetched twice does not duplicate entries.
                                if (!objLstSbFindMode.Any(s => s.ApplicationID == items.ApplicationID))
                                {
                                    objLstSbFindMode.Add(items);
                                }

                                // GetData reads the whole local table for every item. Rows already
                                // stored by ApplicationID are not saved again, so later server
                                // changes to them are not written locally.
                                if (!MenuMaster.MenuMaster.repoTravelExpenseRepository.GetData().Exists(s => s.ApplicationID == items.ApplicationID))
                                {
                                    MenuMaster.MenuMaster.repoTravelExpenseRepository.Save(items);
                                }
                            }
                            else
                            {
                                items.EditImgVisibility = false;
                                items.SummaryImgVisibility = true;
                                items.GrandTotal = items.GrandTotal + " ₹";
                                if (!objLstSbFindMode.Any(s => s.ApplicationID == items.ApplicationID))
                                {
                                    objLstSbFindMode.Add(items);
                                }

                                if (!MenuMaster.MenuMaster.repoTravelExpenseRepository.GetData().Exists(s => s.ApplicationID == items.ApplicationID))
                                {
                                    MenuMaster.MenuMaster.repoTravelExpenseRepository.Save(items);
                                }
                            }
                        }

                        //2. For Pagination
                        totalItems = Convert.ToInt32(LstData.TotalCount);

                        // The sorted copy replaces the field, so later pages append to the sorted
                        // list, and Loadmorelist compares against its last item. A TravelFromDate
                        // not in dd/MM/yyyy makes ParseExact throw; the catch then leaves the list
                        // on its previous source.
                        objLstSbFindMode = new ObservableCollection<SbFindMode>(objLstSbFindMode.OrderByDescending(i => DateTime.ParseExact(i.TravelFromDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)));
                        lst.ItemsSource = objLstSbFindMode;
                    }
                    else
                    {
                        lst.IsVisible = false;
                        NoRecordFound.IsVisible = true;
                    }
                }
                else
                {
                    // A null response from GetResponse is reported as a server error. Exceptions
                    // are only written to the console.
                    await DisplayAlert(AppResources.LError, AppResources.LServerError, "OK");
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
        /// <summary>
        /// Pull-to-refresh is switched off while loading so that a second pull cannot start an
        /// overlapping load. ClearForm runs first, so the refreshed list drops the text and
        /// checkbox filters but keeps the date range.
        /// </summary>
        async void LstPulled(object sender, EventArgs e)
        {
            lst.IsPullToRefreshEnabled = false;
            ClearForm();
            index = 1;
            if (App.CheckInternetConnection())
            {
                DisableAllControls(false);
                await GetTravelApplicationList();
                DisableAllControls(true);
            }
            else
            {
                GetDataFromLocalDB();
            }
            // Ends the pull spinner on both the online and offline paths.
            lst.IsRefreshing = false;
            lst.IsPullToRefreshEnabled = true;
        }
        /// <summary>
        /// Runs as rows scroll into view and fetches the next page once the last row of the
        /// collection appears.
        /// </summary>
        async void Loadmorelist(object sender, ItemVisibilityEventArgs e)
        {
            try
            {
                if (totalItems != 0)
                {
                    // Page count assumes 10 rows per page. Example: totalItems = 25 gives
                    // ceiling(2.5) = 3 pages.
                    var leavelistcount = Math.Ceiling((decimal)(totalItems) / 10);

                    // With 3 pages, seeing the last row at index 1 moves to 2 and fetches; at 2 it
                    // moves to 3 and fetches. At 3 it moves to 4, which fails the inner check, so
                    // nothing is fetched and later calls stop at the outer check.
                    if (index <= leavelistcount && objLstSbFindMode != null && e.Item != null && e.Item == objLstSbFindMode[objLstSbFindMode.Count - 1])
                    {
                        index = index + 1;
                        if (index <= leavelistcount && App.CheckInternetConnection())
                        {
                            DisableAllControls(false);
                            await GetTravelApplicationList();
                            DisableAllControls(true);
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
        /// The offline path filters the local table by the same inputs as the online query and
        /// shows all matches. It does no paging and no sorting, and it resets objLstSbFindMode each
        /// time.
        /// </summary>
        private void GetDataFromLocalDB()
        {
            try
            {
                List<TableAttributes.TravelExpense> obj = MenuMaster.MenuMaster.repoTravelExpenseRepository.GetData();
                if (obj != null)
                {
                    objLstSbFindMode = new ObservableCollection<SbFindMode>();

                    List<TableAttributes.TravelExpense> lstTravelApp = new List<TableAttributes.TravelExpense>();

                    if (obj.Count > 0)
                    {
                        if (DPickerFrom.Date > DPickerTo.Date)
                        {
                            DisplayAlert(AppResources.LMessage, "To Date should be greater than the From Date", "OK");
                            ClearForm();
                            return;
                        }

                        // Dates go through App.GetDate_ForOffline rather than App.GetDate, so the
                        // strings match how the repository filters stored dates.
                        string strFromDate = App.GetDate_ForOffline(DPickerFrom.Date);
                        string strToDate = App.GetDate_ForOffline(DPickerTo.Date);
                        string strAppNo = string.IsNullOrEmpty(txtAppNo.Text) ? string.Empty : txtAppNo.Text;

                        // The local filter uses the status text ("Already Approved" / "Pending")
                        // instead of the "A" / "P" codes sent to the service.
                        string strIsApprove = IsImgApprovalChecked ? "Already Approved" : IsImgPendingChecked ? "Pending" : "";
                        string strIsExpenseApplied = IsImgAppliedChecked ? "Y" : IsImgNotAppliedChecked ? "N" : "";

                        lstTravelApp = MenuMaster.MenuMaster.repoTravelExpenseRepository.GetFilterData(strFromDate, strToDate, strAppNo, strIsExpenseApplied, strIsApprove);

                        if (lstTravelApp.Count > 0)
                        {
                            NoRecordFound.IsVisible = false;
                            lst.IsVisible = true;

                            for (int i = 0; i < lstTravelApp.Count; i++)
                            {
                                // Copies each stored row field by field into the list's item type.
                                // The stored GrandTotal already carries the suffix added online,
                                // and the icon visibilities are restored as saved.
                                objSbFindMode = new SbFindMode()
                                {
                                    Address = lstTravelApp[i].Address,
                                    ApplicationID = lstTravelApp[i].ApplicationID,
                                    ApprovalStatus = lstTravelApp[i].ApprovalStatus,
                                    BudgetAmount = lstTravelApp[i].BudgetAmount,
                                    City = lstTravelApp[i].City,
                                    CityId = lstTravelApp[i].CityId,
                                    Country = lstTravelApp[i].Country,
                                    CountryID = lstTravelApp[i].CountryID,
                                    CurrencyCode = lstTravelApp[i].CurrencyCode,
                                    EmpGrade = lstTravelApp[i].EmpGrade,
                                    Emp_Nm = lstTravelApp[i].Emp_Nm,
                                    Emp_Cd = lstTravelApp[i].Emp_Cd,
                                    GrandTotal = lstTravelApp[i].GrandTotal,
                                    Last_Update = lstTravelApp[i].Last_Update,
                                    Remarks = lstTravelApp[i].Remarks,
                                    State = lstTravelApp[i].State,
                                    StateId = lstTravelApp[i].StateId,
                                    TravelAppDate = lstTravelApp[i].TravelAppDate,
                                    TravelAppId = lstTravelApp[i].TravelAppId,
                                    TravelExpenseApplicationID = lstTravelApp[i].TravelExpenseApplicationID,
                                    TravelFromDate = lstTravelApp[i].TravelFromDate,
                                    TravelPurpose = lstTravelApp[i].TravelPurpose,
                                    TravelPurposeId = lstTravelApp[i].TravelPurposeId,
                                    TravelToDate = lstTravelApp[i].TravelToDate,
                                    TravelTypeId = lstTravelApp[i].TravelTypeId,
                                    TravelTypeNm = lstTravelApp[i].TravelTypeNm,
                                    EditImgVisibility = lstTravelApp[i].EditImgVisibility,
                                    SummaryImgVisibility = lstTravelApp[i].SummaryImgVisibility
                                };

                                objLstSbFindMode.Add(objSbFindMode);
                            }

                            lst.ItemsSource = objLstSbFindMode;
                        }
                        else {
                            lst.IsVisible = false;
                            NoRecordFound.IsVisible = true;
                        }
                    }
                    else
                    {
                        lst.IsVisible = false;
                        NoRecordFound.IsVisible = true;
                    }
                }
                else
                {
                    lst.IsVisible = false;
                    NoRecordFound.IsVisible = true;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
        /// <summary>
        /// The tapped image's ClassId carries the row's ApplicationID. Opening the expense form
        /// needs a connection, and the form gets the matching item from the loaded collection.
        /// </summary>
        public async void Add_img_Tapped(object sender, EventArgs args)
        {
            try
            {
                var imageSender = sender as Image;
                var objClassId = imageSender.ClassId;
                if (App.CheckInternetConnection())
                {
                    // Skips the push when the expense form is already on top of the stack, which
                    // stops rapid double taps from opening it twice.
                    if (this.Navigation.NavigationStack[this.Navigation.NavigationStack.Count - 1].GetType() != typeof(TravelExpenseForm))
                    {
                        var user = objLstSbFindMode.Where(x => x.ApplicationID == objClassId).FirstOrDefault();
                        if (user != null)
                        {
                            await Navigation.PushAsync(new TravelExpenseForm(user));
                        }
                    }
                }
                else
                {
                    HelperToast.LongMessage(AppResources.LOfflineMessage);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
        /// <summary>
        /// Opens the travel application form for the row whose ApplicationID equals the tapped
        /// image's ClassId, with the same connection check and top-of-stack check.
        /// </summary>
        public async void Update_img_Tapped(object sender, EventArgs args)
        {
            try
            {
                var imageSender = sender as Image;
                var objClassId = imageSender.ClassId;

                if (App.CheckInternetConnection())
                {
                    if (this.Navigation.NavigationStack[this.Navigation.NavigationStack.Count - 1].GetType() != typeof(TravelApplicationForm))
                    {
                        var user = objLstSbFindMode.First(x => x.ApplicationID == objClassId);
                        if (user != null)
                        {
                            await Navigation.PushAsync(new TravelApplicationForm(user));
                        }
                    }
                }
                else
                {
                    HelperToast.LongMessage(AppResources.LOfflineMessage);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Here the image's ClassId is matched against TravelExpenseApplicationID, so only rows
        /// with a filed expense can open the summary.
        /// </summary>
        public async void Summary_img_Tapped(object sender, EventArgs args)
        {
            try
            {
                var imageSender = sender as Image;
                var objClassId = imageSender.ClassId;

                if (App.CheckInternetConnection())
                {
                    if (this.Navigation.NavigationStack[this.Navigation.NavigationStack.Count - 1].GetType() != typeof(TravelExpenseSummary))
                    {
                        var user = objLstSbFindMode.First(x => x.TravelExpenseApplicationID == objClassId);
                        if (user != null)
                        {
                            await Navigation.PushAsync(new TravelExpenseSummary(user.TravelExpenseApplicationID));
                        }
                    }
                }
                else
                {
                    HelperToast.LongMessage(AppResources.LOfflineMessage);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Toggles the pending checkbox. Checking it clears the approval checkbox so that at most
        /// one status filter is set. It only resets paging; results change on the next search.
        /// </summary>
        public void imgForPending_Tapped(object sender, EventArgs args)
        {
            try
            {
                index = 1;
                Image senderImgPen = sender as Image;
                // The checked state is read from the ClassId text "true" or "false". The Source
                // image and the boolean flag are updated together with it.
                if (imgForPending.ClassId == "false")
                {
                    senderImgPen.Source = "check_sel.png";
                    senderImgPen.ClassId = "true";
                    IsImgPendingChecked = true;

                    if (imgForApproval.ClassId == "true")
                    {
                        imgForApproval.Source = "check_nor.png";
                        imgForApproval.ClassId = "false";
                        IsImgApprovalChecked = false;
                    }
                }
                else
                {
                    senderImgPen.Source = "check_nor.png";
                    senderImgPen.ClassId = "false";
                    IsImgPendingChecked = false;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Mirror of the pending handler: checking approval unchecks pending. The list is not
        /// reloaded.
        /// </summary>
        public void imgForApproval_Tapped(object sender, EventArgs args)
        {
            try
            {
                index = 1;
                Image senderImgNotPen = sender as Image;
                if (imgForApproval.ClassId == "false")
                {
                    senderImgNotPen.Source = "check_sel.png";
                    senderImgNotPen.ClassId = "true";
                    IsImgApprovalChecked = true;

                    if (imgForPending.ClassId == "true")
                    {
                        imgForPending.Source = "check_nor.png";
                        imgForPending.ClassId = "false";
                        IsImgPendingChecked = false;
                    }
                }
                else
                {
                    senderImgNotPen.Source = "check_nor.png";
                    senderImgNotPen.ClassId = "false";
                    IsImgApprovalChecked = false;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Toggles the applied checkbox and clears not-applied when applied is checked, so at most
        /// one of the two is set.
        /// </summary>
        public void imgForApplied_Tapped(object sender, EventArgs args)
        {
            try
            {
                index = 1;
                Image senderImgForApplied = sender as Image;
                if (imgForApplied.ClassId == "false")
                {
                    senderImgForApplied.Source = "check_sel.png";
                    senderImgForApplied.ClassId = "true";
                    IsImgAppliedChecked = true;

                    if (imgForNotApplied.ClassId == "true")
                    {
                        imgForNotApplied.Source = "check_nor.png";
                        imgForNotApplied.ClassId = "false";
                        IsImgNotAppliedChecked = false;
                    }
                }
                else
                {
                    senderImgForApplied.Source = "check_nor.png";
                    senderImgForApplied.ClassId = "false";
                    IsImgAppliedChecked = false;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Toggles the not-applied checkbox and clears applied when not-applied is checked, so at
        /// most one of the two is set.
        /// </summary>
        public void imgForNotApplied_Tapped(object sender, EventArgs args)
        {
            try
            {
                index = 1;
                Image senderImgForNotApplied = sender as Image;
                if (imgForNotApplied.ClassId == "false")
                {
                    senderImgForNotApplied.Source = "check_sel.png";
                    senderImgForNotApplied.ClassId = "true";
                    IsImgNotAppliedChecked = true;

                    if (imgForApplied.ClassId == "true")
                    {
                        imgForApplied.Source = "check_nor.png";
                        imgForApplied.ClassId = "false";
                        IsImgAppliedChecked = false;
                    }
                }
                else
                {
                    senderImgForNotApplied.Source = "check_nor.png";
                    senderImgForNotApplied.ClassId = "false";
                    IsImgNotAppliedChecked = false;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Starts a new search from page 1 with the current filters, from the service when
        /// connected and otherwise from the local table.
        /// </summary>
        async void SearchClicked(object sender, EventArgs e)
        {
            try
            {
                if (App.CheckInternetConnection())
                {
                    index = 1;
                    DisableAllControls(false);
                    await GetTravelApplicationList();
                    DisableAllControls(true);
                }
                else
                {
                    GetDataFromLocalDB();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
        /// <summary>
        /// Only toggles the loading indicator. Passing false starts it and true stops it; no inputs
        /// are disabled.
        /// </summary>
        void DisableAllControls(bool flag)
        {
            Indicatior_List.IsRunning = !flag;
        }
        /// <summary>
        /// Resets the app number text, all four checkbox images, their ClassId strings and the
        /// matching flags together, so that they stay in step. The date pickers are left unchanged.
        /// </summary>
        void ClearForm()
        {
            txtAppNo.Text = string.Empty;
            imgForPending.Source = "check_nor.png";
            imgForPending.ClassId = "false";
            imgForApproval.Source = "check_nor.png";
            imgForApproval.ClassId = "false";

            imgForApplied.Source = "check_nor.png";
            imgForApplied.ClassId = "false";
            imgForNotApplied.Source = "check_nor.png";
            imgForNotApplied.ClassId = "false";

            IsImgPendingChecked = false;
            IsImgApprovalChecked = false;
            IsImgAppliedChecked = false;
            IsImgNotAppliedChecked = false;
        }
        #region Remove Navigation Back Stack
        /// <summary>
        /// Replaces the whole main page with a new MenuMaster instead of popping, and returns true
        /// to consume the back press.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            Application.Current.MainPage = new MenuMaster.MenuMaster(false, "");
            return true;
        }
        #endregion
        #region Favorite
        /// <summary>
        /// Reads the favorite status before building the toolbar item so that the first icon
        /// reflects the stored state. After that, each click decides add or remove by the icon
        /// currently shown, not by querying the repository again.
        /// </summary>
        void AddFavoriteImage()
        {
            isExists = string.Empty;
            CheckFavorite();

            ToolbarItem tbi = null;
            tbi = new ToolbarItem("", "favourite_normal.png", () => { }, ToolbarItemOrder.Default, 0);
            this.ToolbarItems.Add(tbi);
            SetFavoriteImage(tbi);
            tbi.Clicked += (sender, e) =>
            {
                if ((string)tbi.Icon == "favourite_normal.png")
                {
                    tbi.Icon = "favourite_hover.png";
                    SetFavorite();
                    HelperToast.ShortMessage(this.Title + " added to favorite.");
                }
                else
                {
                    tbi.Icon = "favourite_normal.png";
                    RemoveFavorite();
                    HelperToast.ShortMessage(this.Title + " removed from favorite.");
                }
            };
        }
        void SetFavoriteImage(ToolbarItem tbi)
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
        public void SetFavorite()
        {
            // The favorite is stored under the page title and the string form of the top page on
            // the navigation stack, keyed to the current employee.
            var lastPage = this.Navigation.NavigationStack.LastOrDefault();
            MenuMaster.MenuMaster.repoFavorite.AddNewMyFavorite(this.Title, lastPage.ToString(), App.MyEmployeeId);
            favoriteStatus = MenuMaster.MenuMaster.repoFavorite.StatusMessage;
        }
        public void RemoveFavorite()
        {
            MenuMaster.MenuMaster.repoFavorite.RemoveMyFavorite(this.Title, App.MyEmployeeId);
            favoriteStatus = MenuMaster.MenuMaster.repoFavorite.StatusMessage;
        }
        /// <summary>
        /// The repository reports the result through StatusMessage rather than a return value, so
        /// isExists must be read right after the call.
        /// </summary>
        public void CheckFavorite()
        {
            MenuMaster.MenuMaster.repoFavorite.CheckMyFavoriteExists(this.Title, App.MyEmployeeId);
            isExists = MenuMaster.MenuMaster.repoFavorite.StatusMessage;
        }
        #endregion
    }
}
