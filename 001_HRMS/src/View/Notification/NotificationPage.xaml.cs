/*
 * Loads the current employee's notification summaries from a web service and shows them in a list,
 * opening a details page for the tapped entry. It also manages a favorite toolbar icon for this
 * page. The constructor builds the toolbar item and resets the load flag, and OnAppearing runs the
 * service call. Favorite add, remove and check all go through the static repository on MenuMaster,
 * whose StatusMessage is copied into a field after each call.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using HRMS.AppResource;
using HRMS.Controls;
using HRMS.CommonClass;
using HRMS.ServiceClasses;
// using HRMS.DataModels;
using static HRMS.ServiceClasses.ServiceClasses;

namespace HRMS.View.Notification
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NotificationPage : ContentPage
    {
        /// <summary>
        /// 0 until a load has been attempted while online, then 1, so later appearances keep the
        /// existing list instead of fetching again.
        /// </summary>
        int flag;
        /// <summary>
        /// isExists is "1" when the repository reports this page as a favorite; favoriteStatus
        /// keeps the message from the last add or remove.
        /// </summary>
        string isExists = "", favoriteStatus = "";
        ObservableCollection<AppMsgDtl> lsAppMsgDtl;
        AppMsgDtl objAppMsgDtl;

        public NotificationPage()
        {
            InitializeComponent();
            NavigationPage.SetBackButtonTitle(this, "");
            // Title must be set before AddFavoriteImage, because the favorite lookup is keyed by
            // Title.
            Title = AppResources.LNotification;
            AddFavoriteImage();
            flag = 0;
        }
        protected async override void OnAppearing()
        {
            // When offline, flag stays 0, so coming back to the page retries the load.
            if (flag == 0)
            {
                if (App.CheckInternetConnection())
                {
                    actIndicator2.IsRunning = true;
                    await CallWebServiceForNotification();
                    actIndicator2.IsRunning = false;
                    // Set even when the service returned no data, because those paths do not throw
                    // and leave the no-record panel shown.
                    flag = 1;
                }
                else
                {
                    lstNotification.IsVisible = false;
                    stkForNoRecordFound.IsVisible = true;
                }
            }
        }
        async Task CallWebServiceForNotification()
        {
            try
            {
                // The employee code is appended directly to the base URL as a query fragment, so
                // the base must end where "EmpCd=" can follow.
                string URL = ServiceURL.GetNotification + "EmpCd=" + App.MyEmployeeId;
                var objModel = await GetResponseFromWebService.GetResponse<RootObject_NotificationMain>(URL);
                if (objModel != null)
                {
                    if (objModel.Flag == true)
                    {
                        // Undoes an earlier no-record state, for example one left by an offline
                        // first appearance.
                        if (lstNotification.IsVisible == false || stkForNoRecordFound.IsVisible == true)
                        {
                            stkForNoRecordFound.IsVisible = false;
                            lstNotification.IsVisible = true;
                        }
                        lsAppMsgDtl = new ObservableCollection<AppMsgDtl>();
                        for (int i = 0; i < objModel.AppMsgDtl.Count; i++)
                        {
                            // AppType is stored upper-cased and AppTypeTitle keeps the original
                            // text, so "Leave" gives "LEAVE" and "Leave".
                            objAppMsgDtl = new AppMsgDtl() { AppCount = objModel.AppMsgDtl[i].AppCount, AppType = objModel.AppMsgDtl[i].AppType.ToUpper(), AppTypeTitle = objModel.AppMsgDtl[i].AppType, ApprovalMessage = objModel.AppMsgDtl[i].ApprovalMessage };
                            lsAppMsgDtl.Add(objAppMsgDtl);
                        }
                        // A new collection is assigned on each load, replacing any earlier items
                        // instead of adding to them.
                        lstNotification.ItemsSource = lsAppMsgDtl;
                    }
                    else if (objModel.Flag == false)
                    {
                        lstNotification.IsVisible = false;
                        stkForNoRecordFound.IsVisible = true;
                    }
                }
                else
                {
                    lstNotification.IsVisible = false;
                    stkForNoRecordFound.IsVisible = true;
                }
            }
            catch (Exception ex) { Console.WriteLine(ex.Message); }
        }
        protected override bool OnBackButtonPressed()
        {
            // Replaces the whole main page with a new MenuMaster instead of popping, and returning
            // true stops the default back handling.
            Application.Current.MainPage = new HRMS.View.MenuMaster.MenuMaster(false, "");
            return true;
        }
        async void lstNotification_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            try
            {
                actIndicator2.IsRunning = true;
                if (e.SelectedItem == null)
                    return; //ItemSelected is called on deselection, which results in SelectedItem being set to null

                (sender as ListView).SelectedItem = null;

                // The event args still hold the selected item after the ListView selection is
                // cleared, so it can be read after this delay.
                await Task.Delay(200);
                actIndicator2.IsRunning = false;                
                objAppMsgDtl = e.SelectedItem as AppMsgDtl;
                if (objAppMsgDtl != null)
                {
                    var isPageExist = this.Navigation.NavigationStack;
                    // If a details page is already on top of the stack, a second one is not
                    // pushed, which guards against rapid repeated taps.
                    if (isPageExist[isPageExist.Count - 1].GetType() != typeof(NotificationDetailsPage))
                    {
                        await this.Navigation.PushAsync(new NotificationDetailsPage(objAppMsgDtl));
                    }
                }
            }
            catch (Exception ex) { Console.WriteLine(ex.Message); }
        }
        //favorite image of current page
        void AddFavoriteImage()
        {
            isExists = string.Empty;
            CheckFavorite();
            ToolbarItem tbi = null;
            // Starts with the normal icon, and SetFavoriteImage then switches it to match the
            // stored state.
            tbi = new ToolbarItem("", "favourite_normal.png", () => { }, ToolbarItemOrder.Default, 0);
            this.ToolbarItems.Add(tbi);
            SetFavoriteImage(tbi);
            tbi.Clicked += (sender, e) =>
            {
                // The icon file name is the toggle state: the normal icon means not yet a
                // favorite.
                if (tbi.Icon == "favourite_normal.png")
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
            var page = this.Navigation.NavigationStack.LastOrDefault();
            // Stores the title, the string form of the top page and the employee ID.
            HRMS.View.MenuMaster.MenuMaster.repoFavorite.AddNewMyFavorite(this.Title, page.ToString(), App.MyEmployeeId);
            favoriteStatus = HRMS.View.MenuMaster.MenuMaster.repoFavorite.StatusMessage;
        }
        public void RemoveFavorite()
        {
            HRMS.View.MenuMaster.MenuMaster.repoFavorite.RemoveMyFavorite(this.Title, App.MyEmployeeId);
            favoriteStatus = HRMS.View.MenuMaster.MenuMaster.repoFavorite.StatusMessage;
        }
        public void CheckFavorite()
        {
            HRMS.View.MenuMaster.MenuMaster.repoFavorite.CheckMyFavoriteExists(this.Title, App.MyEmployeeId);
            // Read right after the check call, because the repository reports its result only
            // through StatusMessage.
            isExists = HRMS.View.MenuMaster.MenuMaster.repoFavorite.StatusMessage;
        }
    }
}
