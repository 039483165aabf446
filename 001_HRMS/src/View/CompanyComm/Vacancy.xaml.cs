/*
 * Shows a list of job vacancies, loaded from a web service when the device is online and from the
 * local database otherwise. OnAppearing picks the source. CallWebService copies each returned item
 * into a new list, saves it locally and binds the list, while GetDataFromLocalDB binds the stored
 * rows directly. Both paths switch between the list and a no-record panel. A toolbar icon shows
 * and flips whether the page is a favourite, using the shared favourite repository keyed by the
 * page title and employee id.
 */
using HRMS.ServiceClasses;
using static HRMS.ServiceClasses.ServiceClasses;
using HRMS.TableAttributes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace HRMS.View.CompanyComm
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Vacancy : ContentPage
    {
        /// <summary>
        /// Items built from the latest web response, bound as the list's ItemsSource.
        /// </summary>
        List<LstVacancyDtl> lstObjVacancyList;
        /// <summary>
        /// Stays 0 until a web call returns a non-null response, then becomes 1; while it is 0,
        /// every appearance reloads the data, and the offline path never changes it.
        /// </summary>
        int flag;

        public Vacancy()
        {
            InitializeComponent();
            NavigationPage.SetBackButtonTitle(this, "");
            // Runs once per page instance, so only one favourite toolbar item is added.
            AddFavoriteImage();
            stkForNoRecordFound.IsVisible = false;
            flag = 0;
        }

        protected override async void OnAppearing()
        {
            // Recreated on every appearance and stored in a static MenuMaster field, which both
            // load paths and the save step use.
            MenuMaster.MenuMaster.repoVacancyDetail = new TableRepository.VacancyDetailRepository(App._dbpath);
            if (flag == 0)
            {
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
                }
            }
            // Clears the selection right after a tap so rows do not stay highlighted.
            lstVacancyList.ItemSelected += (sender, e) =>
            {
                ((ListView)sender).SelectedItem = null;
            };



        }

        /// <summary>
        /// A null result and an empty result both show the no-record panel; otherwise the stored
        /// rows are bound as they are.
        /// </summary>
        private void GetDataFromLocalDB()
        {
            List<TableAttributes.VacancyDetail> mylst = MenuMaster.MenuMaster.repoVacancyDetail.GetData();
            if (mylst != null)
            {
                if (mylst.Count > 0)
                {
                    lstVacancyList.IsVisible = true;
                    stkForNoRecordFound.IsVisible = false;
                    lstVacancyList.ItemsSource = mylst;
                }
                else
                {
                    lstVacancyList.IsVisible = false;
                    stkForNoRecordFound.IsVisible = true;
                }
            }
            else
            {
                lstVacancyList.IsVisible = false;
                stkForNoRecordFound.IsVisible = true;
            }
        }

        private async Task CallWebService()
        {
            try
            {
                ServiceClasses.ServiceClasses.RootObject_VacancyDetail objCPRU =
                await GetResponseFromWebService.GetResponse<RootObject_VacancyDetail>(ServiceClasses.ServiceURL.GetVacancy);
                if (objCPRU != null)
                {
                    // A false Flag shows the no-record panel instead of the list.
                    if (objCPRU.Flag)
                    {
                        lstObjVacancyList = new List<LstVacancyDtl>();
                        // Makes the list visible again if an earlier load had hidden it.
                        if (lstVacancyList.IsVisible == false || stkForNoRecordFound.IsVisible == true)
                        {
                            lstVacancyList.IsVisible = true;
                            stkForNoRecordFound.IsVisible = false;
                        }
                        for (var i = 0; i < objCPRU.LstVacancyDtl.Count; i++)
                        {
                            LstVacancyDtl newListItem = new LstVacancyDtl
                            {
                                DesgNm = objCPRU.LstVacancyDtl[i].DesgNm,
                                DeptNm = objCPRU.LstVacancyDtl[i].DeptNm,
                                EduNm = objCPRU.LstVacancyDtl[i].EduNm,
                                VcnPosts = objCPRU.LstVacancyDtl[i].VcnPosts,
                                VcnExpReq = objCPRU.LstVacancyDtl[i].VcnExpReq,
                                VcnNo = objCPRU.LstVacancyDtl[i].VcnNo,
                                VcnEdu = objCPRU.LstVacancyDtl[i].VcnEdu,
                            };
                            lstObjVacancyList.Add(newListItem);
                            // Each item is written to the local repository as it is copied, which
                            // is what lets a later offline visit show it.
                            MenuMaster.MenuMaster.repoVacancyDetail.Save(newListItem);

                        }
                        lstVacancyList.ItemsSource = lstObjVacancyList;
                    }
                    else
                    {
                        lstVacancyList.IsVisible = false;
                        stkForNoRecordFound.IsVisible = true;
                    }
                    // Set whether or not Flag was true, so later appearances skip reloading.
                    flag = 1;
                }
                else
                {
                    // A null response shows an alert and leaves flag at 0, so the next appearance
                    // tries again.
                    await DisplayAlert(AppResource.AppResources.LError, AppResource.AppResources.LServerError, "OK");
                }
            }
            catch (Exception e)
            {
                // Exceptions are only written to the console, so the caller still turns the
                // activity indicator off.
                Console.WriteLine(e.Message);
            }
        }

        protected override bool OnBackButtonPressed()
        {
            // Replaces the root page with a new MenuMaster instead of popping; returning true
            // tells Xamarin.Forms the back press was handled.
            App.Current.MainPage = new MenuMaster.MenuMaster(false, "");
            return true;
        }

        /// <summary>
        /// Set from the favourite repository's StatusMessage; "1" means the page is already a
        /// favourite.
        /// </summary>
        private string isExists = "";
        private void AddFavoriteImage()
        {
            this.isExists = string.Empty;
            this.CheckFavorite();

            ToolbarItem tbi = null;
            tbi = new ToolbarItem("", "favourite_normal.png", () => { }, ToolbarItemOrder.Default, 1);
            this.ToolbarItems.Add(tbi);
            SetFavoriteImage(tbi);

            tbi.Clicked += (sender, e) =>
            {
                // The icon's file name serves as the toggle state: the normal image means the page
                // is not a favourite yet.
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

        private void SetFavoriteImage(ToolbarItem tbi)
        {
            if (isExists == "1")
                tbi.Icon = "favourite_hover.png";
            else
                tbi.Icon = "favourite_normal.png";
        }

        private string favoriteStatus = "";
        public void SetFavorite()
        {
            // The string form of the page on top of the navigation stack is saved as the
            // favourite's path.
            Page currentView = Navigation.NavigationStack.LastOrDefault();
            string path = currentView
                .ToString();
            MenuMaster.MenuMaster.repoFavorite.AddNewMyFavorite(this.Title, path, App.MyEmployeeId);
            favoriteStatus = MenuMaster.MenuMaster.repoFavorite.StatusMessage;
        }

        public void RemoveFavorite()
        {
            MenuMaster.MenuMaster.repoFavorite.RemoveMyFavorite(this.Title, App.MyEmployeeId);
            favoriteStatus = MenuMaster.MenuMaster.repoFavorite.StatusMessage;
        }

        public void CheckFavorite()
        {
            // The result comes back through StatusMessage rather than a return value, and
            // SetFavoriteImage compares it with "1".
            MenuMaster.MenuMaster.repoFavorite.CheckMyFavoriteExists(this.Title, App.MyEmployeeId);
            isExists = MenuMaster.MenuMaster.repoFavorite.StatusMessage;
        }
    }
}
