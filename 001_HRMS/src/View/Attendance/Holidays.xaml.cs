/*
 * Shows the employee's holiday list, fetching it from a web service when a connection exists and
 * reading a local holidays repository otherwise. Each online fetch reformats every date and saves
 * each entry to that repository, which the offline path reads through GetData. A toolbar favorite
 * icon reflects and toggles whether the page is stored in the shared favorites repository, keyed
 * by page title and employee id. Back navigation replaces the whole main page with the menu.
 */
using HRMS.CommonClass;
using HRMS.ServiceClasses;
using static HRMS.ServiceClasses.ServiceClasses;
using HRMS.TableAttributes;
using HRMS.View.MenuMaster;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace HRMS.View.Attendance
{

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Holidays : ContentPage
    {

        List<LstHolidayDtl> ListobjLstHolidayDtl;
        LstHolidayDtl objLstHolidayDtl;
        List<HolidayList> objLstHolidaysDetail;
        private string _EmpCode = string.Empty;
        /// <summary>
        /// Receives the favorites repository's StatusMessage after CheckFavorite; the value "1"
        /// means the page is already a favorite.
        /// </summary>
        string isExists = "";
        /// <summary>
        /// Status message from the most recent favorite add or remove.
        /// </summary>
        string favoriteStatus = "";

        public Holidays()
        {
            InitializeComponent();
            NavigationPage.SetBackButtonTitle(this, "");
            // Runs before _EmpCode is assigned, so the favorite helpers use App.MyEmployeeId
            // directly; they key on this.Title as set by InitializeComponent.
            AddFavoriteImage();
            _EmpCode = App.MyEmployeeId;
        }
        protected override async void OnAppearing()
        {
            // The holidays repository is recreated on every appearance, pointing at the app's
            // database path.
            MenuMaster.MenuMaster.repoHolidays = new TableRepository.HolidaysRepository(App._dbpath);
            base.OnAppearing();

            if (App.CheckInternetConnection())
            {
                actIndicator2.IsRunning = true;
                await CallWebService();
                actIndicator2.IsRunning = false;
            }
            else
            {
                HelperToast.ShortMessage(AppResource.AppResources.OffLineModeAlert);
                actIndicator2.IsRunning = true;
                GetDataFromLocalDB();
                actIndicator2.IsRunning = false;
            }
            // Clearing the selection right away stops rows staying highlighted and lets the same
            // row be tapped again.
            lstHolidaysList.ItemSelected += (s, e) =>
            {
                ((ListView)s).SelectedItem = null;
            };
        }

        private void GetDataFromLocalDB()
        {
            objLstHolidaysDetail = MenuMaster.MenuMaster.repoHolidays.GetData();
            // A null result and an empty list both show the no-record panel instead of the list.
            if (objLstHolidaysDetail != null)
            {
                if (objLstHolidaysDetail.Count > 0)
                {
                    lstHolidaysList.IsVisible = true;
                    stkForNoRecordFound.IsVisible = false;
                    lstHolidaysList.ItemsSource = objLstHolidaysDetail;
                }
                else
                {
                    lstHolidaysList.IsVisible = false;
                    stkForNoRecordFound.IsVisible = true;
                }
            }
            else
            {
                lstHolidaysList.IsVisible = false;
                stkForNoRecordFound.IsVisible = true;
            }
        }

        async Task CallWebService()
        {
            try
            {
                // The employee code is appended as an EmpCd value straight after the holiday-list
                // base URL.
                RootObject_LstHolidayDtl _objRootObject = await GetResponseFromWebService.GetResponse<RootObject_LstHolidayDtl>(ServiceURL.GetHolidayList + "EmpCd=" + _EmpCode);

                if (_objRootObject != null)
                {
                    // A false Flag means no holidays to show; a null response instead raises a
                    // server-error alert and leaves visibility unchanged.
                    if (_objRootObject.Flag == true)
                    {
                        stkForNoRecordFound.IsVisible = false;
                        lstHolidaysList.IsVisible = true;
                        ListobjLstHolidayDtl = new List<LstHolidayDtl>();
                        for (int i = 0; i < _objRootObject.LstHolidayDtl.Count; i++)
                        {
                            objLstHolidayDtl = new LstHolidayDtl();
                            objLstHolidayDtl.Holiday = _objRootObject.LstHolidayDtl[i].Holiday;
                            // Server dates must be exactly dd/MM/yyyy; any other form throws and
                            // ends the loop in the catch, so ItemsSource is not set, although
                            // entries saved before the bad one stay saved.
                            DateTime pdoj = DateTime.ParseExact(_objRootObject.LstHolidayDtl[i].HolidayDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                            // The new text has day number, full month name, year and weekday name,
                            // using the current culture's names.
                            string _dtDate = pdoj.Date.ToString("dd MMMM yyyy, dddd");
                            objLstHolidayDtl.HolidayDate = _dtDate;
                            ListobjLstHolidayDtl.Add(objLstHolidayDtl);
                            // Each entry is saved as soon as it is built, so the local copy fills
                            // in step with the list.
                            MenuMaster.MenuMaster.repoHolidays.Save(objLstHolidayDtl);
                        }
                        lstHolidaysList.ItemsSource = ListobjLstHolidayDtl;
                    }
                    else
                    {
                        stkForNoRecordFound.IsVisible = true;
                        lstHolidaysList.IsVisible = false;
                    }

                }
                else
                {

                    await DisplayAlert(AppResource.AppResources.LError, AppResource.AppResources.LServerError, AppResource.AppResources.LOK);
                }

            }
            catch (Exception e)
            {
                // Network and parse errors alike are only written to the console; the user sees no
                // message.
                Console.WriteLine(e.Message);
            }
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true stops the default pop; the menu is rebuilt as the new root page
            // instead.
            Application.Current.MainPage = new MenuMaster.MenuMaster(false, "");
            return true;
        }
        private void AddFavoriteImage()
        {
            isExists = string.Empty;
            CheckFavorite();
            ToolbarItem tbi = null;

            // The constructor action is empty; toggling is handled by the Clicked handler added
            // below.
            tbi = new ToolbarItem("", "favourite_normal.png", () =>
            {
            }, ToolbarItemOrder.Default, 0);

            ToolbarItems.Add(tbi);
            SetFavoriteImage(tbi);
            tbi.Clicked += (sender, e) =>
            {
                // The icon file name itself serves as the favorite state, so both names here must
                // match those in SetFavoriteImage.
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

        /// <summary>
        /// Used to set an page as favorite.
        /// </summary>
        public void SetFavorite()
        {
            // The top of the navigation stack is taken as the page being saved, and its ToString
            // text is stored as its identifier.
            Page currentpage = Navigation.NavigationStack.LastOrDefault();
            MenuMaster.MenuMaster.repoFavorite.AddNewMyFavorite(this.Title, currentpage.ToString(), App.MyEmployeeId);
            favoriteStatus = MenuMaster.MenuMaster.repoFavorite.StatusMessage;
        }
        public void RemoveFavorite()
        {
            MenuMaster.MenuMaster.repoFavorite.RemoveMyFavorite(this.Title, App.MyEmployeeId);
            favoriteStatus = MenuMaster.MenuMaster.repoFavorite.StatusMessage;
        }
        public void CheckFavorite()
        {
            // The result comes back through StatusMessage rather than a return value, so it must
            // be read right after this call.
            MenuMaster.MenuMaster.repoFavorite.CheckMyFavoriteExists(this.Title, App.MyEmployeeId);
            isExists = MenuMaster.MenuMaster.repoFavorite.StatusMessage;
        }
    }
}
