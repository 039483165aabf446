/*
 * Shows the bookings of one chosen resource on one chosen date, from the web service when online
 * and from the local repository when offline. On appearing, the page fills the resource picker,
 * either from the service (which also rebuilds the local copy) or from the local database. Picking
 * a name sets ResourceID, which the search button and the scroll handler both send. Online results
 * come in pages numbered by index and are gathered in tempBookedResources as the user scrolls to
 * the last row, and each row is also saved locally. A toolbar icon toggles whether this page,
 * keyed by its title, is in the employee's favorites.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using HRMS.Controls;
using HRMS.TableRepository;
using HRMS.AppResource;
using HRMS.TableAttributes;
using HRMS.ServiceClasses;
using static HRMS.ServiceClasses.ServiceClasses;
using HRMS.View.MenuMaster;

namespace HRMS.View.Resource
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ResourceStatus : ContentPage
	{
        /// <summary>
        /// Total row count reported by the service for the current search; Loadmorelist derives the
        /// number of pages from it, and zero turns paging off.
        /// </summary>
        public int totalItems;
        /// <summary>
        /// Rows of every page fetched so far for the current search, bound to the list; reset when
        /// page 1 is fetched again.
        /// </summary>
        public ObservableCollection<SbOnSelectResourceName> tempBookedResources;
        List<ResourceName> objLstResourceName;
        List<SbResourceName> objLstSbResourceName;
        ResourceName objResourceName;
        SbResourceName objSbResourceName;
        /// <summary>
        /// Status text from the favorite repository; the value "1" means this page is already a
        /// favorite.
        /// </summary>
        string isExists = "";
        string favoriteStatus = "";
        /// <summary>
        /// Page number sent to the service, starting at 1; the search resets it, and Loadmorelist
        /// raises it.
        /// </summary>
        public int index = 1;
        /// <summary>
        /// Id of the resource picked in the picker; it stays empty until a name is picked, and a
        /// search before then sends an empty id.
        /// </summary>
        public string ResourceID = string.Empty;

        public ResourceStatus ()
		{
			InitializeComponent ();

            // Pages pushed from here show a back button with no text.
            NavigationPage.SetBackButtonTitle(this, "");

            // Runs after InitializeComponent, so the favorite lookup uses the Title set by the
            // XAML.
            AddFavoriteImage();
        }

        protected override async void OnAppearing()
        {
            try
            {
                base.OnAppearing();
                // A fresh repository is stored in MenuMaster's static field on each appearance,
                // and every repository call in this page goes through that field.
                MenuMaster.MenuMaster.repoResourceManagementRepository = new ResourceManagementRepository(App._dbpath);

                LstBookedResources.SeparatorColor = Color.Transparent;
                DatePickerRequestDate.Format = "dd/MM/yyyy";

                if (App.CheckInternetConnection())
				{
					// The resource names are fetched from the service for the edition whose menu
					// leads here (as ResourceBooking does).
					if(App.pname == "elvaro")
					{
                        ActIndicator2.IsRunning = true;
                        // The main grid stays hidden until GetName gets a response whose Flag is
                        // true.
                        Maingrid.IsVisible = false;
						await GetName();
                        ActIndicator2.IsRunning = false;
                    }
				}
				else
				{
					GetResourceFromLocalDB();
				}
                // Clearing the selection at once keeps rows from staying highlighted when tapped.
                LstBookedResources.ItemSelected += (sender, e) =>
                {
                    ((ListView)sender).SelectedItem = null;
                };

                // These handlers are attached in OnAppearing rather than in the constructor, so
                // they are added again each time the page appears.
                PckrResourceName.SelectedIndexChanged += PckrResourceName_SelectedIndexChanged;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            
        }

        private void PckrResourceName_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                Picker picker = sender as Picker;

                if (App.CheckInternetConnection())
                {
                    if (objLstSbResourceName != null && objLstSbResourceName.Count > 0)
                    {
                        // Maps the shown name back to its id; with duplicate names, Find returns
                        // the first match. A SelectedIndex of -1 or a missing match throws here,
                        // and the catch only logs it.
                        SbResourceName ResourceName = objLstSbResourceName.Find(x => x.ResourceNm == picker.Items[picker.SelectedIndex]);
                        ResourceID = ResourceName.ResourceID;
                    }
                }
                else
                {
                    // Offline, objLstResourceName holds the rows read by GetResourceFromLocalDB.
                    if (objLstResourceName != null && objLstResourceName.Count > 0)
                    {
                        ResourceName ResourceName = objLstResourceName.Find(x => x.Name == picker.Items[picker.SelectedIndex]);
                        ResourceID = ResourceName.Id;
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        private async void BtnSearch_Clicked(object sender, EventArgs e)
        {
            // The button stays disabled until the fetch finishes, so repeated taps cannot start
            // overlapping searches.
            BtnSearch.IsEnabled = false;
            if (App.CheckInternetConnection())
            {
                Indicatior.IsRunning = true;
                // A new search always starts at page 1, and GetBookedResources then replaces the
                // list instead of appending to it.
                index = 1;
                await GetBookedResources(ResourceID);
                Indicatior.IsRunning = false;
            }
            else
            {
                GetBookedResourceFromLocalDB(ResourceID);
            }
            BtnSearch.IsEnabled = true;
        }

        private void GetBookedResourceFromLocalDB(string resourceID)
        {
            try
            {
                List<BookedResource> objLstBookedResource = new List<BookedResource>();
                // Offline results are not paged; every local booking for the resource and date is
                // shown at once.
                objLstBookedResource = MenuMaster.MenuMaster.repoResourceManagementRepository.GetDataBookedResource(resourceID, App.GetDate(DatePickerRequestDate.Date));
                if (objLstBookedResource != null && objLstBookedResource.Count > 0)
                {
                    LstBookedResources.IsVisible = true;
                    NoRecordFound.IsVisible = false;
                    LstBookedResources.ItemsSource = objLstBookedResource;
                }
                else
                {
                    LstBookedResources.IsVisible = false;
                    NoRecordFound.IsVisible = true;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        private async Task GetBookedResources(string ResourceID)
		{
            try
            {
                // Builds a query such as ResourceID=12&FromDate=<App.GetDate of the picked
                // date>&Index=2, where Index is the page number.
                var resonse = await GetResponseFromWebService.GetResponse<RootObjectBookedResourceList>(ServiceURL.GetResourceBookedResourceList + "ResourceID=" + ResourceID + "&FromDate=" + App.GetDate(DatePickerRequestDate.Date) + "&Index=" + index);
                if (resonse != null)
                {
                    if (resonse.Flag)
                    {
                        totalItems = Convert.ToInt32(resonse.TotalCount);
                        LstBookedResources.IsVisible = true;
                        NoRecordFound.IsVisible = false;

                        if (resonse.SbOnSelectResourceName != null && resonse.SbOnSelectResourceName.Count > 0)
                        {
                            foreach (var item in resonse.SbOnSelectResourceName)
                            {
                                // Every row in a page gets the same fixed background colour, and
                                // separators become visible once any rows arrive.
                                item.BgColor = Color.FromHex("#ffe8e8");
                            }
                            LstBookedResources.SeparatorColor = Color.Default;
                        }

                        // For page 1, or when nothing has been gathered yet, the response's own
                        // collection becomes the bound list, so later pages are added to that
                        // object.
                        if (tempBookedResources == null || index == 1)
                        {
                            tempBookedResources = new ObservableCollection<SbOnSelectResourceName>();
                            tempBookedResources = resonse.SbOnSelectResourceName;
                            foreach (var item in resonse.SbOnSelectResourceName)
                            {
                                MenuMaster.MenuMaster.repoResourceManagementRepository.Save(item);
                            }
                        }
                        else
                        {
                            // For later pages, each row is saved locally and added to the bound
                            // ObservableCollection, which updates the list in place.
                            foreach (var item in resonse.SbOnSelectResourceName)
                            {
                                MenuMaster.MenuMaster.repoResourceManagementRepository.Save(item);
                                tempBookedResources.Add(item);
                            }
                        }
                        LstBookedResources.ItemsSource = tempBookedResources;
                    }
                    else if (!resonse.Flag)
                    {
                        LstBookedResources.IsVisible = false;
                        // Clearing the gathered rows makes Loadmorelist stop paging until the next
                        // successful search.
                        tempBookedResources = null;
                        NoRecordFound.IsVisible = true;
                    }
                }
                else
                {
                    await DisplayAlert(AppResources.LAlert, AppResources.LNotResponding, "OK");
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                if (ex != null)
                {
                    await DisplayAlert(AppResources.LAlert, AppResources.LNotResponding, "OK");
                }
            }
        }

        private void GetResourceFromLocalDB()
        {
            // Both lists are rebuilt from the local names table; the Sb list mirrors it, so the
            // picker handler can read either one.
            objLstSbResourceName = null;
            objLstSbResourceName = null;
            objLstResourceName = new List<ResourceName>();
            objLstSbResourceName = new List<SbResourceName>();

            objLstResourceName = MenuMaster.MenuMaster.repoResourceManagementRepository.GetAllResourceName();
            PckrResourceName.Items.Clear();
            if (objLstResourceName != null && objLstResourceName.Count > 0)
            {
                foreach (var item in objLstResourceName)
                {
                    objSbResourceName = new SbResourceName()
                    {
                        ResourceID = item.Id,
                        ResourceNm = item.Name
                    };
                    objLstSbResourceName.Add(objSbResourceName);

                    PckrResourceName.Items.Add(item.Name);
                }
            }else
            {
                // With no stored names the picker is disabled and the "no record" view is shown.
                PckrResourceName.IsEnabled = false;
                LstBookedResources.IsVisible = false;
                NoRecordFound.IsVisible = true;
            }
        }

        private async Task GetName()
        {
            try
            {
                // A null response means the service gave no answer, and a false Flag carries a
                // server message that is shown to the user.
                var resonse = await GetResponseFromWebService.GetResponse<RootObjectName>(ServiceURL.GetResourceName);
                if (resonse != null)
                {
                    if (resonse.Flag)
                    {
                        Maingrid.IsVisible = true;
                        if (resonse.SbResourceName != null && resonse.SbResourceName.Count > 0)
                        {
                            // The lists are replaced only when the service returns at least one
                            // name; otherwise the previous picker contents stay.
                            objLstSbResourceName = null;
                            objLstResourceName = null;
                            objLstSbResourceName = new List<SbResourceName>();
                            objLstResourceName = new List<ResourceName>();

                            objLstSbResourceName = resonse.SbResourceName;
                            // The repository table is dropped and recreated before saving, so the
                            // local copy holds only the latest server list for offline use.
                            MenuMaster.MenuMaster.repoResourceManagementRepository.DropTable();
                            MenuMaster.MenuMaster.repoResourceManagementRepository.CreateTable();
                            PckrResourceName.Items.Clear();
                            foreach (var item in objLstSbResourceName)
                            {
                                objResourceName = new ResourceName()
                                {
                                    Id = item.ResourceID,
                                    Name = item.ResourceNm
                                };
                                objLstResourceName.Add(objResourceName);

                                MenuMaster.MenuMaster.repoResourceManagementRepository.Save(item);
                                PckrResourceName.Items.Add(item.ResourceNm);
                            }
                        }
                    }
                    else if (!resonse.Flag)
                    {
                        #region Condition Msg Flag False
                        await DisplayAlert(AppResources.LMessage, resonse.Message, "OK");
                        #endregion
                    }
                }
                else
                {
                    await DisplayAlert(AppResources.LAlert, AppResources.LNotResponding, AppResources.LOK);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                if (ex != null)
                {
                    await DisplayAlert(AppResources.LAlert, AppResources.LNotResponding, AppResources.LOK);
                }
            }
        }

        private async void Loadmorelist(object sender, ItemVisibilityEventArgs e)
        {
            try
            {
                if (totalItems != 0)
                {
                    // Counts pages at ten rows each, rounded up. For example, totalItems 25 gives
                    // 3 pages; from page 3, reaching the last row raises index to 4, which is
                    // above 3, so nothing is fetched.
                    decimal ToIndex = Math.Ceiling(totalItems / 10m);
                    if (index > ToIndex)
                    {
                        return;
                    }
                    if (tempBookedResources == null)
                    {
                        return;
                    }
                    if (e.Item == null)
                    {
                        return;
                    }
                    // Only the appearance of the last gathered row triggers the next page; other
                    // rows coming into view are ignored.
                    if (e.Item != tempBookedResources[tempBookedResources.Count - 1])
                    {
                        return;
                    }
                    // index is raised before the connection check, so offline the alert shows and
                    // the page number still moves on.
                    index += 1;
                    if (index <= ToIndex)
                    {
                        if (App.CheckInternetConnection())
                        {
                            Indicatior.IsVisible = true;
                            Indicatior.IsRunning = true;
                            await GetBookedResources(ResourceID);
                            Indicatior.IsRunning = false;
                        }
                        else
                        {
                            await DisplayAlert(AppResources.LAlert, AppResources.LInternetConnection, AppResources.LOK);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (ex != null)
                {
                    await DisplayAlert(AppResources.LAlert, AppResources.LNotResponding, AppResources.LOK);
                }
            }
        }

        #region Add Favorite Image in Toolbar on Right
        void AddFavoriteImage()
        {
            {
                isExists = string.Empty;
                CheckFavorite();
                ToolbarItem tbi = null;
                // The icon is set here and then corrected by SetFavoriteImage from the stored
                // favorite state.
                tbi = new ToolbarItem("", "favourite_normal.png", () => { }, 0, 0);
                ToolbarItems.Add(tbi);
                SetFavoriteImage(tbi);
                tbi.Clicked += (sender, e) =>
                {
                    // The current icon name tells whether the page is a favorite, so the icon and
                    // the repository change together on each tap.
                    if ((string)tbi.Icon == "favourite_normal.png")
                    {
                        tbi.Icon = "favourite_hover.png";
                        SetFavorite();
                        CommonClass.HelperToast.ShortMessage(this.Title + " added to favorite.");
                    }
                    else
                    {
                        tbi.Icon = "favourite_normal.png";
                        RemoveFavorite();
                        CommonClass.HelperToast.ShortMessage(this.Title + " removed from favorite.");
                    }
                };
            }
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
            // The top page of the navigation stack, turned into a string, is stored as the page
            // name next to the title and the employee id.
            var PageName = Navigation.NavigationStack.LastOrDefault();
            MenuMaster.MenuMaster.repoFavorite.AddNewMyFavorite(this.Title, PageName.ToString(), App.MyEmployeeId);
            favoriteStatus = MenuMaster.MenuMaster.repoFavorite.StatusMessage;
        }

        public void RemoveFavorite()
        {
            MenuMaster.MenuMaster.repoFavorite.RemoveMyFavorite(this.Title, App.MyEmployeeId);
            favoriteStatus = MenuMaster.MenuMaster.repoFavorite.StatusMessage;
        }

        public void CheckFavorite()
        {
            MenuMaster.MenuMaster.repoFavorite.CheckMyFavoriteExists(this.Title, App.MyEmployeeId);
            isExists = MenuMaster.MenuMaster.repoFavorite.StatusMessage;
        }
        #endregion

        protected override bool OnBackButtonPressed()
        {
            // Going back always rebuilds the menu root as the main page, and returning true stops
            // the default pop.
            Xamarin.Forms.Application.Current.MainPage = new MenuMaster.MenuMaster();
            return true;
        }
    }
}
