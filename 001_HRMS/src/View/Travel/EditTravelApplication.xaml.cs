/*
 * Shows the signed-in employee's travel applications for a date range and optional application
 * number, and opens the edit form for a tapped row. Online, GetTravelApplicationList fetches the
 * list page by page into objLstSbFindMode and copies new rows into the local travel table.
 * Offline, GetDataFromLocalDB rebuilds the list from that table. OnAppearing, pull-to-refresh and
 * Search all restart at page 1, and Loadmorelist asks for the next page when the last row scrolls
 * into view. A toolbar star adds or removes the page from the favorites repository.
 */
using HRMS.AppResource;
using HRMS.CommonClass;
using HRMS.Controls;
using HRMS.CustomControl;
using HRMS.ServiceClasses;
using static HRMS.ServiceClasses.ServiceClasses;
using HRMS.TableAttributes;
using HRMS.TableRepository;
using HRMS.View.MenuMaster;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace HRMS.View.Travel
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EditTravelApplication : ContentPage
    {
        #region ========Global Declaration==========
        /// <summary>
        /// Backing list for lst. It is shared by every page fetch: page 1 replaces it and later
        /// pages append to it.
        /// </summary>
        private ObservableCollection<SbFindMode> objLstSbFindMode;
        private SbFindMode objSbFindMode;
        /// <summary>
        /// Holds the favorites repository's StatusMessage after a lookup; "1" means this page is
        /// already a favorite.
        /// </summary>
        string isExists = "";
        string favoriteStatus = "";
        /// <summary>
        /// Request URL kept across paging. Pages after the first reuse its query and change only
        /// the trailing index value.
        /// </summary>
        string GlobalUrl = string.Empty;
        #endregion

        #region =============Constructor============
        /// <summary>
        /// Record count reported by the server. Loadmorelist uses it to work out how many pages
        /// there are.
        /// </summary>
        private int totalItems;
        /// <summary>
        /// Current page number, starting at 1.
        /// </summary>
        private int index = 1;
        private string url = string.Empty;
        public EditTravelApplication()
        {
            InitializeComponent();
            // Shares one travel repository through MenuMaster, so later code on this page reads
            // and writes through this instance.
            MenuMaster.MenuMaster.repoTravelApplicationRepository = new TravelApplicationRepository(App._dbpath);
            // This reads Title through CheckFavorite, so it must run after InitializeComponent has
            // set up the page.
            AddFavoriteImage();
            index = 1;
            NavigationPage.SetBackButtonTitle(this, "");
            // Clears the selection at once so no row stays highlighted; row actions come from the
            // image tap handler.
            lst.ItemSelected += (sender, e) =>
            {
                ((ListView)sender).SelectedItem = null;
            };
        }
        #endregion

        #region=========Override Method===========
        /// <summary>
        /// Runs each time the page becomes visible, for example after returning from
        /// TravelApplicationForm, so the list reloads from page 1 each time.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            index = 1;
            if (App.CheckInternetConnection())
            {
                // Turns off the new-application button while the request runs and turns it back on
                // after.
                DisableControl(false);
                Indicatior_List.IsRunning = true;
                await GetTravelApplicationList();
                DisableControl(true);

                DPickerFrom.Format = "dd/MM/yyyy";
                DPickerTo.Format = "dd/MM/yyyy";

                Indicatior_List.IsRunning = false;
            }
            else
            {
                HelperToast.ShortMessage(AppResources.OffLineModeAlert);

                GetDataFromLocalDB();
            }
        }
        #endregion

        #region==========Controll Methods==========
        /// <summary>
        /// Validates the date range, builds the request URL for the current page and calls the web
        /// service. On success it merges the returned rows into objLstSbFindMode without
        /// duplicates, stores unseen rows locally, records the total count and rebinds lst sorted
        /// by travel start date, newest first. Exceptions are only written to the console.
        /// </summary>
        private async System.Threading.Tasks.Task GetTravelApplicationList()
        {
            try
            {
                // When the range is reversed, it clears the application number and returns without
                // any request, so the list keeps what it showed before.
                if (DPickerFrom.Date > DPickerTo.Date)
                {
                    await DisplayAlert(AppResources.LMessage, "To Date should be grater than the From Date", "OK");
                    ClearForm();
                    return;
                }

                url = ServiceURL.GetAllTravelDetailsList + "Emp_Cd=" + App.MyEmployeeId + "&FromDate=" + App.GetDate(DPickerFrom.Date) + "&ToDate=" + App.GetDate(DPickerTo.Date) + "&AppNo=" + (!string.IsNullOrEmpty(txtAppNo.Text) ? txtAppNo.Text : string.Empty) + "&IsApproved=&IsExpenseApplied=N" + "&index=" + index;

                // On page 1 the URL is taken from the current filters. Later pages keep the
                // filters captured when page 1 was fetched, even if the pickers have changed
                // since. Example: "...&IsExpenseApplied=N&index=1" becomes
                // "...&IsExpenseApplied=N&index=3" for index 3.
                if (index == 1 || GlobalUrl == string.Empty)
                {
                    GlobalUrl = url;
                }
                else
                {
                    // Cuts the string at the first "index" and appends the new page number,
                    // dropping everything after it.
                    int charLocation = GlobalUrl.IndexOf("index");
                    GlobalUrl = GlobalUrl.Substring(0, charLocation) + "index=" + index;
                }

                RootObjectTravelFindAppList result;
                if (index == 1)
                {
                    result = await GetResponseFromWebService.GetResponse<RootObjectTravelFindAppList>(url);
                }
                else
                {
                    result = await GetResponseFromWebService.GetResponse<RootObjectTravelFindAppList>(GlobalUrl);
                }
                if (result != null)
                {
                    // When Flag is false, the whole list is hidden and the empty message is shown,
                    // whichever page was requested.
                    if (result.Flag)
                    {
                        MenuMaster.MenuMaster.repoTravelApplicationRepository.CreateTable();

                        lst.IsVisible = true;
                        NoRecordFound.IsVisible = false;

                        // Starting again on page 1 drops rows from an earlier search. Later pages
                        // append to the existing rows.
                        if (objLstSbFindMode == null || index == 1)
                        {
                            objLstSbFindMode = new ObservableCollection<SbFindMode>();
                        }
                        foreach (var items in result.SbFindMode)
                        {
                            // A row whose ApplicationID is already listed is skipped, so a page
                            // fetched twice adds nothing.
                            if (!objLstSbFindMode.Any(s => s.ApplicationID == items.ApplicationID))
                            {
                                objLstSbFindMode.Add(items);
                            }

                            // The whole local table is read for each item. Rows already stored
                            // under that ApplicationID are left as they are, not updated.
                            if (!MenuMaster.MenuMaster.repoTravelApplicationRepository.GetData().Exists(s => s.ApplicationID == items.ApplicationID))
                            {
                                MenuMaster.MenuMaster.repoTravelApplicationRepository.Save(items);
                            }
                        }

                        totalItems = Convert.ToInt32(result.TotalCount);

                        // TravelFromDate must be dd/MM/yyyy. Otherwise ParseExact throws, the
                        // catch below runs, and lst keeps its earlier source. The sorted copy
                        // becomes the new shared list, so Loadmorelist compares against its last
                        // row.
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
                    await DisplayAlert(AppResources.LError, AppResources.LServerError, "OK");
                    return;
                }
            }
            catch (Exception exx)
            {
                Console.WriteLine(exx.Message);
            }
        }

        /// <summary>
        /// Pull-to-refresh handler. Pull is disabled while loading so a second pull cannot start an
        /// overlapping load. The application-number filter is cleared, so the refresh shows all
        /// applications in the date range.
        /// </summary>
        private async void LstPulled(object sender, EventArgs e)
        {
            lst.IsPullToRefreshEnabled = false;
            ClearForm();
            index = 1;
            if (App.CheckInternetConnection())
            {
                Indicatior_List.IsRunning = true;
                await GetTravelApplicationList();
                Indicatior_List.IsRunning = false;
            }
            else
            {
                HelperToast.ShortMessage(AppResources.OffLineModeAlert);

                GetDataFromLocalDB();
            }
            // Stops the refresh spinner, which stays on until told otherwise.
            lst.IsRefreshing = false;
            lst.IsPullToRefreshEnabled = true;
        }

        /// <summary>
        /// Fires as each row appears and loads the next page once the last row of objLstSbFindMode
        /// becomes visible. The page count is totalItems divided by 10, rounded up. For example, 23
        /// items gives 3 pages. Index is incremented before the check, so after page 3, reaching
        /// the end again sets index to 4, and no request is made.
        /// </summary>
        private async void Loadmorelist(object sender, ItemVisibilityEventArgs e)
        {
            try
            {
                if (totalItems != 0)
                {
                    decimal purecount;
                    purecount = Math.Ceiling((decimal)totalItems / (decimal)10);
                    if ((decimal)index <= purecount)
                    {
                        if (objLstSbFindMode != null)
                        {
                            if (e.Item != null)
                            {
                                if (e.Item == objLstSbFindMode[objLstSbFindMode.Count - 1])
                                {
                                    index++;
                                    if ((decimal)index <= purecount)
                                    {
                                        if (App.CheckInternetConnection())
                                        {
                                            DisableControl(false);
                                            Indicatior_List.IsRunning = true;
                                            await GetTravelApplicationList();
                                            Indicatior_List.IsRunning = false;
                                            DisableControl(true);
                                        }
                                        else
                                        {
                                            await DisplayAlert(AppResources.LAlert, AppResources.LInternetConnection, "OK");
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exx)
            {
                Console.WriteLine(exx.Message);
            }
        }

        /// <summary>
        /// Offline path: filters the locally stored applications by the pickers and the application
        /// number, then rebuilds objLstSbFindMode from the matching rows. Each TravelApplication is
        /// copied into a new SbFindMode field by field. Rows stay in the order the repository
        /// returns them; the online path sorts them.
        /// </summary>
        private void GetDataFromLocalDB()
        {
            try
            {
                List<TravelApplication> TravelAppList = MenuMaster.MenuMaster.repoTravelApplicationRepository.GetData();

                if (TravelAppList != null)
                {
                    objLstSbFindMode = new ObservableCollection<SbFindMode>();
                    List<TravelApplication> TravelApp = new List<TravelApplication>();

                    // An empty local table shows the no-record message without checking the date
                    // range.
                    if (TravelAppList.Count > 0)
                    {
                        if (DPickerFrom.Date > DPickerTo.Date)
                        {
                            DisplayAlert(AppResources.LMessage, "To Date should be grater than the From Date", "OK");
                            ClearForm();
                            return;
                        }

                        // Dates use GetDate_ForOffline rather than GetDate, so they match the
                        // format GetFilterData expects.
                        string FromDate = App.GetDate_ForOffline(DPickerFrom.Date);
                        string ToDate = App.GetDate_ForOffline(DPickerTo.Date);
                        string appno = !string.IsNullOrEmpty(txtAppNo.Text) ? txtAppNo.Text : string.Empty;

                        TravelApp = MenuMaster.MenuMaster.repoTravelApplicationRepository.GetFilterData(FromDate, ToDate, appno);

                        if (TravelApp.Count > 0)
                        {
                            NoRecordFound.IsVisible = false;
                            lst.IsVisible = true;
                            for (int intCount = 0; intCount < TravelApp.Count; intCount++)
                            {
                                objSbFindMode = new SbFindMode
                                {
                                    Address = TravelApp[intCount].Address,
                                    ApplicationID = TravelApp[intCount].ApplicationID,
                                    ApprovalStatus = TravelApp[intCount].ApprovalStatus,
                                    BudgetAmount = TravelApp[intCount].BudgetAmount,
                                    City = TravelApp[intCount].City,
                                    CityId = TravelApp[intCount].CityId,
                                    Country = TravelApp[intCount].Country,
                                    CountryID = TravelApp[intCount].CountryID,
                                    CurrencyCode = TravelApp[intCount].CurrencyCode,
                                    EmpGrade = TravelApp[intCount].EmpGrade,
                                    Emp_Nm = TravelApp[intCount].Emp_Nm,
                                    Emp_Cd = TravelApp[intCount].Emp_Cd,
                                    GrandTotal = TravelApp[intCount].GrandTotal,
                                    Last_Update = TravelApp[intCount].Last_Update,
                                    Remarks = TravelApp[intCount].Remarks,
                                    State = TravelApp[intCount].State,
                                    StateId = TravelApp[intCount].StateId,
                                    TravelAppDate = TravelApp[intCount].TravelAppDate,
                                    TravelAppId = TravelApp[intCount].TravelAppId,
                                    TravelExpenseApplicationID = TravelApp[intCount].TravelExpenseApplicationID,
                                    TravelFromDate = TravelApp[intCount].TravelFromDate,
                                    TravelPurpose = TravelApp[intCount].TravelPurpose,
                                    TravelPurposeId = TravelApp[intCount].TravelPurposeId,
                                    TravelToDate = TravelApp[intCount].TravelToDate,
                                    TravelTypeId = TravelApp[intCount].TravelTypeId,
                                    TravelTypeNm = TravelApp[intCount].TravelTypeNm
                                };
                                objLstSbFindMode.Add(objSbFindMode);
                            }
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
        #endregion

        #region ==========Button Click Methods==========
        /// <summary>
        /// The check on the top of the navigation stack stops a quick second tap from pushing a
        /// second form on top of the first.
        /// </summary>
        public async void btnNewTravelApp_Clicked(object sender, EventArgs e)
        {
            if (Navigation.NavigationStack[Navigation.NavigationStack.Count - 1].GetType() != typeof(TravelApplicationForm))
            {
                await Navigation.PushAsync(new TravelApplicationForm());
            }
        }

        /// <summary>
        /// Search restarts at page 1 with the current filters, so GetTravelApplicationList replaces
        /// the list instead of appending to it.
        /// </summary>
        private async void SearchClicked(object sender, EventArgs e)
        {
            if (App.CheckInternetConnection())
            {
                index = 1;
                DisableControl(false);
                Indicatior_List.IsRunning = true;
                await GetTravelApplicationList();
                Indicatior_List.IsRunning = false;
                DisableControl(true);
            }
            else
            {
                HelperToast.ShortMessage(AppResources.OffLineModeAlert);

                GetDataFromLocalDB();
            }
        }
        #endregion

        #region==========Tap Picture Click Event==========
        /// <summary>
        /// Opens the edit form for the tapped row. The image's ClassId holds the row's
        /// ApplicationID, which selects the matching item in objLstSbFindMode. Editing needs a
        /// connection; offline, only a message is shown.
        /// </summary>
        public async void Update_img_Tapped(object sender, EventArgs args)
        {
            try
            {
                var newImageMap = sender as Image;
                var objClassId = newImageMap.ClassId;

                if (App.CheckInternetConnection())
                {
                    if (Navigation.NavigationStack[Navigation.NavigationStack.Count - 1].GetType() != typeof(TravelApplicationForm))
                    {
                        // First throws when no row matches. That exception lands in the catch
                        // below, and nothing is opened.
                        var models = objLstSbFindMode.First(x => x.ApplicationID == objClassId);               

                        if (models != null)
                        {
                            await Navigation.PushAsync(new TravelApplicationForm(models));
                        }
                    }
                }
                else
                {
                    HelperToast.LongMessage(AppResources.LOfflineMessage);
                }
            }
            catch (Exception exx)
            {
                Console.WriteLine(exx.Message);
            }
        }
        #endregion

        #region ========Clear Form Methods=========
        private void ClearForm()
        {
            txtAppNo.Text = string.Empty;
        }
        #endregion

        #region ========Disable Controll en dis=======
        /// <summary>
        /// The flag is the enabled state, so false disables the button and true enables it.
        /// </summary>
        private void DisableControl(bool flag)
        {
            btnNewTravelApp.IsEnabled = flag;
        }
        #endregion

        #region===========Favorite Click Methods==========
        /// <summary>
        /// Looks up the favorite state, adds a toolbar item with the matching icon and hooks up the
        /// toggle. The item's own command is empty. The Clicked handler decides from the current
        /// icon whether to add or remove, then swaps the icon.
        /// </summary>
        private void AddFavoriteImage()
        {
            this.isExists = string.Empty;
            this.CheckFavorite();

            ToolbarItem tbi = null;
            // Starts with the normal icon; SetFavoriteImage below switches it when isExists is
            // "1".
            tbi = new ToolbarItem("", "favourite_normal.png", () => { }, 0, 0);
            this.ToolbarItems.Add(tbi);
            this.SetFavoriteImage(tbi);

            tbi.Clicked += (s, e) =>
            {
                if ((string)tbi.Icon == "favourite_normal.png")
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

        /// <summary>
        /// Picks the toolbar icon from isExists; any value other than "1" shows the normal icon.
        /// </summary>
        private void SetFavoriteImage(ToolbarItem tbi)
        {
            if (this.isExists == "1")
            {
                tbi.Icon = "favourite_hover.png";
            }
            else
            {
                tbi.Icon = "favourite_normal.png";
            }
        }

        /// <summary>
        /// Stores this page's Title with the string form of the top navigation page and the
        /// employee id. The repository's StatusMessage is kept in favoriteStatus.
        /// </summary>
        public void SetFavorite()
        {
            var currentPage = this.Navigation.NavigationStack.LastOrDefault();

            MenuMaster.MenuMaster.repoFavorite.AddNewMyFavorite(this.Title, currentPage.ToString(), App.MyEmployeeId);
            this.favoriteStatus = MenuMaster.MenuMaster.repoFavorite.StatusMessage;
        }

        public void RemoveFavorite()
        {
            MenuMaster.MenuMaster.repoFavorite.RemoveMyFavorite(this.Title, App.MyEmployeeId);
            this.favoriteStatus = MenuMaster.MenuMaster.repoFavorite.StatusMessage;
        }

        /// <summary>
        /// Sets isExists from the repository's status message, read directly after the lookup it
        /// belongs to.
        /// </summary>
        public void CheckFavorite()
        {
            MenuMaster.MenuMaster.repoFavorite.CheckMyFavoriteExists(this.Title, App.MyEmployeeId);
            this.isExists = MenuMaster.MenuMaster.repoFavorite.StatusMessage;
        }
        #endregion

        /// <summary>
        /// Replaces the app's main page with a new MenuMaster rather than popping this page.
        /// Returning true marks the back press as handled, so the default back navigation does not
        /// run.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            Xamarin.Forms.Application.Current.MainPage = new MenuMaster.MenuMaster(false, "");
            return true;
        }
    }
}
