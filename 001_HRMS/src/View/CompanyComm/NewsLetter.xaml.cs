/*
 * Shows a newsletter list that can be expanded one entry at a time, and adds a toolbar button that
 * marks the page as a favorite. Each time the page appears, it loads entries from the web service
 * when a connection is available and caches each one in the local repository; offline, it reads
 * that repository instead. IsComeFromLocalDB tells both tap handlers which list to change. The
 * favorite state is read from the favorite repository's StatusMessage while the constructor runs,
 * and the button's icon string then serves as the toggle state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FFImageLoading.Transformations;
using HRMS.AppResource;
using HRMS.CommonClass;
using HRMS.ServiceClasses;
using static HRMS.ServiceClasses.ServiceClasses;
using HRMS.TableAttributes;
using Task = System.Threading.Tasks.Task;
using HRMS.TableRepository;

using Xamarin.Forms.Xaml;

using Xamarin.Forms;

namespace HRMS.View.CompanyComm
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewsLetter : ContentPage
    {
        /// <summary>
        /// Entries built from the web response; the ListView is bound to this list when data came
        /// online.
        /// </summary>
        List<SbNewsLtr> lstObjNewsLetterList;
        /// <summary>
        /// Holds the entry most recently built in the download loop; each one is also added to the
        /// list and saved.
        /// </summary>
        SbNewsLtr objLstNewsLetterDtl;
        /// <summary>
        /// Set to true only on the offline path, so the tap handlers work on objLstNewsLetterDetail
        /// instead of lstObjNewsLetterList.
        /// </summary>
        bool IsComeFromLocalDB;
        /// <summary>
        /// Cached entries read from the local repository when there is no connection.
        /// </summary>
        List<NewsLetterDetail> objLstNewsLetterDetail;
        /// <summary>
        /// Both hold the favorite repository's StatusMessage: isExists holds "1" when this page is
        /// already a favorite, favoriteStatus holds the result of the last add or remove.
        /// </summary>
        string isExists = "", favoriteStatus = "";

        public NewsLetter()
        {
            InitializeComponent();
            NavigationPage.SetBackButtonTitle(this, "");
            // The favorite button is built here, so CheckFavorite runs with whatever Title the
            // page has after InitializeComponent.
            AddFavoriteImage();
            stkForNoRecordFound.IsVisible = false;
        }

        protected override async void OnAppearing()
        {
            // Creates the repository again on every appearance, before either load path uses it.
            MenuMaster.MenuMaster.repoNewsLetterDetail = new NewsLetterDetailRepository(App._dbpath);
            // Clearing the selection inside ItemSelected keeps rows from staying highlighted, so
            // expanding is driven only by the image and stack tap handlers.
            ListNewsLetter.ItemSelected += (sender, e) =>
            {

                ((ListView)sender).SelectedItem = null;
            };

            if (App.CheckInternetConnection())
            {
                actIndicator2.IsRunning = true;
                await CallWebService();
                actIndicator2.IsRunning = false;
            }
            else
            {
                actIndicator2.IsRunning = true;
                GetDataFromLocalDB();
                actIndicator2.IsRunning = false;
                // Set after loading, which sends later taps to the cached NewsLetterDetail list.
                IsComeFromLocalDB = true;
            }
        }
        /// <summary>
        /// Shows the no-record panel when the repository returns null or an empty list; otherwise
        /// shows and binds the list.
        /// </summary>
        void GetDataFromLocalDB()
        {
            objLstNewsLetterDetail = MenuMaster.MenuMaster.repoNewsLetterDetail.GetData();
            if (objLstNewsLetterDetail != null)
            {
                if (objLstNewsLetterDetail.Count > 0)
                {
                    ListNewsLetter.IsVisible = true;
                    stkForNoRecordFound.IsVisible = false;
                    ListNewsLetter.ItemsSource = objLstNewsLetterDetail;
                }
                else
                {
                    ListNewsLetter.IsVisible = false;
                    stkForNoRecordFound.IsVisible = true;
                }
            }
            else
            {
                ListNewsLetter.IsVisible = false;
                stkForNoRecordFound.IsVisible = true;
            }
        }

        async Task CallWebService()
        {
            try
            {
                // Any exception thrown by the request or the loop reaches the catch below and is
                // only written to the console, so the page stays as it was.
                RootObject_NewsLetter objRootNewsLetter = await GetResponseFromWebService.GetResponse<RootObject_NewsLetter>(ServiceURL.GetNewsLetter);

                if (objRootNewsLetter != null)
                {
                    // A false Flag means the server answered but had no newsletters, so the
                    // empty-state panel is shown.
                    if (objRootNewsLetter.Flag)
                    {

                        lstObjNewsLetterList = new List<SbNewsLtr>();
                        // TapId is the item's position in the response, for example 0, 1 and 2 for
                        // three entries. The tap handlers compare it with the tapped view's
                        // ClassId as text.
                        for (int i = 0; i < objRootNewsLetter.SbNewsLtr.Count; i++)
                        {
                            objLstNewsLetterDtl = new SbNewsLtr
                            {
                                TapId = i,
                                ObjIsVisible = false,
                                plus_minus_image = "plus_white.png",
                                NewsDate = objRootNewsLetter.SbNewsLtr[i].NewsDate,
                                NewsDetails = objRootNewsLetter.SbNewsLtr[i].NewsDetails,
                                NewsHeadline = objRootNewsLetter.SbNewsLtr[i].NewsHeadline
                            };
                            lstObjNewsLetterList.Add(objLstNewsLetterDtl);
                            // Each downloaded entry is saved as it is built, which fills the cache
                            // that GetDataFromLocalDB reads offline.
                            MenuMaster.MenuMaster.repoNewsLetterDetail.Save(objLstNewsLetterDtl);
                        }
                        ListNewsLetter.ItemsSource = lstObjNewsLetterList;
                    }
                    else
                    {
                        stkForNoRecordFound.IsVisible = true;
                        ListNewsLetter.IsVisible = false;
                    }
                }
                else
                {
                    // A null response is treated as a server error and the user is alerted.
                    await DisplayAlert(AppResources.LError, AppResources.LServerError, "OK");
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Makes the list behave as an accordion: the entry whose TapId matches the image's ClassId
        /// is toggled, and every other entry is collapsed. Example: entry 1 is open and entry 2 is
        /// tapped, so entry 2 opens with the minus icon and entry 1 closes. Tapping entry 2 again
        /// closes it, leaving all closed.
        /// </summary>
        public void img_Tapped(object sender, EventArgs args)
        {
            try
            {
                var objImage = sender as Image;
                string objClassId = objImage.ClassId;

                if (!IsComeFromLocalDB)
                {
                    // If no TapId matches, Find returns null and IndexOf gives -1, so the loop
                    // collapses every entry.
                    SbNewsLtr objCategoryClass = lstObjNewsLetterList.Find(s => s.TapId.ToString() == objClassId);

                    int index = lstObjNewsLetterList.IndexOf(objCategoryClass);

                    for (int i = 0; i < lstObjNewsLetterList.Count; i++)
                    {
                        if (i == index)
                        {
                            if (lstObjNewsLetterList[index].ObjIsVisible)
                            {
                                lstObjNewsLetterList[index].plus_minus_image = "plus_white.png";
                                lstObjNewsLetterList[index].ObjIsVisible = false;
                            }
                            else
                            {
                                lstObjNewsLetterList[index].plus_minus_image = "minus.png";
                                lstObjNewsLetterList[index].ObjIsVisible = true;
                            }
                        }
                        else
                        {
                            lstObjNewsLetterList[i].plus_minus_image = "plus_white.png";
                            lstObjNewsLetterList[i].ObjIsVisible = false;
                        }
                    }
                    // Clearing and then reassigning the same list makes the ListView rebuild its
                    // cells from the changed ObjIsVisible and icon values.
                    ListNewsLetter.ItemsSource = null;
                    ListNewsLetter.ItemsSource = lstObjNewsLetterList;
                }
                else
                {
                    // Same matching on the cached list; these rows carry TapId values as stored in
                    // the repository.
                    NewsLetterDetail objCategoryClass = objLstNewsLetterDetail.Find(s => s.TapId.ToString() == objClassId);

                    int index = objLstNewsLetterDetail.IndexOf(objCategoryClass);

                    for (int i = 0; i < objLstNewsLetterDetail.Count; i++)
                    {
                        if (i == index)
                        {
                            if (objLstNewsLetterDetail[index].ObjIsVisible)
                            {
                                objLstNewsLetterDetail[index].plus_minus_image = "plus_white.png";
                                objLstNewsLetterDetail[index].ObjIsVisible = false;
                            }
                            else
                            {
                                objLstNewsLetterDetail[index].plus_minus_image = "minus.png";
                                objLstNewsLetterDetail[index].ObjIsVisible = true;
                            }
                        }
                        else
                        {
                            objLstNewsLetterDetail[i].plus_minus_image = "plus_white.png";
                            objLstNewsLetterDetail[i].ObjIsVisible = false;
                        }
                    }
                    // Rebinding is needed here too, so the cached rows pick up the new state.
                    ListNewsLetter.ItemsSource = null;
                    ListNewsLetter.ItemsSource = objLstNewsLetterDetail;
                }

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Same accordion toggle as img_Tapped, but started by tapping a StackLayout whose ClassId
        /// holds the entry's TapId. Changes to the toggle rules must be made in both handlers.
        /// </summary>
        public void stck_Tapped(object sender, EventArgs args)
        {
            try
            {
                var objStackLayout = sender as StackLayout;
                string objClassId = objStackLayout.ClassId;

                if (!IsComeFromLocalDB)
                {
                    SbNewsLtr objCategoryClass = lstObjNewsLetterList.Find(s => s.TapId.ToString() == objClassId);

                    int index = lstObjNewsLetterList.IndexOf(objCategoryClass);

                    for (int i = 0; i < lstObjNewsLetterList.Count; i++)
                    {
                        if (i == index)
                        {
                            if (lstObjNewsLetterList[index].ObjIsVisible)
                            {
                                lstObjNewsLetterList[index].plus_minus_image = "plus_white.png";
                                lstObjNewsLetterList[index].ObjIsVisible = false;
                            }
                            else
                            {
                                lstObjNewsLetterList[index].plus_minus_image = "minus.png";
                                lstObjNewsLetterList[index].ObjIsVisible = true;
                            }
                        }
                        else
                        {
                            lstObjNewsLetterList[i].plus_minus_image = "plus_white.png";
                            lstObjNewsLetterList[i].ObjIsVisible = false;
                        }
                    }
                    ListNewsLetter.ItemsSource = null;
                    ListNewsLetter.ItemsSource = lstObjNewsLetterList;
                }
                else
                {
                    NewsLetterDetail objCategoryClass = objLstNewsLetterDetail.Find(s => s.TapId.ToString() == objClassId);

                    int index = objLstNewsLetterDetail.IndexOf(objCategoryClass);

                    for (int i = 0; i < objLstNewsLetterDetail.Count; i++)
                    {
                        if (i == index)
                        {
                            if (objLstNewsLetterDetail[index].ObjIsVisible)
                            {
                                objLstNewsLetterDetail[index].plus_minus_image = "plus_white.png";
                                objLstNewsLetterDetail[index].ObjIsVisible = false;
                            }
                            else
                            {
                                objLstNewsLetterDetail[index].plus_minus_image = "minus.png";
                                objLstNewsLetterDetail[index].ObjIsVisible = true;
                            }
                        }
                        else
                        {
                            objLstNewsLetterDetail[i].plus_minus_image = "plus_white.png";
                            objLstNewsLetterDetail[i].ObjIsVisible = false;
                        }
                    }
                    ListNewsLetter.ItemsSource = null;
                    ListNewsLetter.ItemsSource = objLstNewsLetterDetail;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Handles ItemTapped, as wired from the page markup; it takes no action.
        /// </summary>
        private void ListNewsLetter_ItemTapped(object sender, ItemTappedEventArgs e)
        {
        }

        /// <summary>
        /// Replaces the whole main page with a new MenuMaster instead of popping the stack, and
        /// returns true so the default back navigation does not run as well.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            Application.Current.MainPage = new MenuMaster.MenuMaster(false, "");
            return true;
        }

        /// <summary>
        /// Runs CheckFavorite before the toolbar item is created so that SetFavoriteImage can pick
        /// the right icon from isExists.
        /// </summary>
        private void AddFavoriteImage()
        {
            isExists = string.Empty;
            CheckFavorite();
            ToolbarItem tbi = null;
            // The constructor's action is empty, so all the behavior lives in the Clicked handler
            // added below.
            tbi = new ToolbarItem("", "favourite_normal.png", () =>
            {
            }, ToolbarItemOrder.Default, 1);

            this.ToolbarItems.Add(tbi);

            SetFavoriteImage(tbi); // IS EXIST OR NOT CHECKING AND SET IMAGE

            tbi.Clicked += (object sender, EventArgs e) =>
            {
                // The current icon string is the only favorite state used here: the normal icon
                // means not saved, so a click saves, and any other icon means a click removes.
                if ((string)tbi.Icon == "favourite_normal.png")
                {
                    tbi.Icon = "favourite_hover.png";
                    SetFavorite(); // SAVE TO DATABASE
                    HelperToast.ShortMessage(this.Title + " added to favorite.");
                }
                else
                {
                    tbi.Icon = "favourite_normal.png";
                    RemoveFavorite(); // REMOVE FROM DATABASE
                    HelperToast.ShortMessage(this.Title + " removed from favorite.");
                }
            };
        }

        /// <summary>
        /// Only the exact status "1" counts as an existing favorite; any other StatusMessage shows
        /// the normal icon.
        /// </summary>
        private void SetFavoriteImage(ToolbarItem tbi)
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
            // The top of the navigation stack is taken as the current page, and its ToString text
            // is stored with the title and employee id.
            var activePage = this.Navigation.NavigationStack.LastOrDefault();


            MenuMaster.MenuMaster.repoFavorite.AddNewMyFavorite(this.Title, activePage.ToString(), App.MyEmployeeId);
            favoriteStatus = MenuMaster.MenuMaster.repoFavorite.StatusMessage;
        }

        public void RemoveFavorite()
        {
            // Removes the favorite by page title and employee id; no page reference is needed
            // here.
            MenuMaster.MenuMaster.repoFavorite.RemoveMyFavorite(this.Title, App.MyEmployeeId);
            favoriteStatus = MenuMaster.MenuMaster.repoFavorite.StatusMessage;
        }

        public void CheckFavorite()
        {
            // The repository returns the result through StatusMessage rather than a return value,
            // so it must be read right after this call.
            MenuMaster.MenuMaster.repoFavorite.CheckMyFavoriteExists(this.Title, App.MyEmployeeId);
            isExists = MenuMaster.MenuMaster.repoFavorite.StatusMessage;
        }

    }
}
