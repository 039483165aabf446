/*
 * Loads the signed-in employee's company events from a web service and shows them two to a row in
 * a ListView. The events are sorted by date, and each pair is packed into one SbEventLst whose
 * _Left and _Right fields feed the two cells. Tapping a row or a cell pushes CompanyEventsDetail.
 * The constructor adds a favourite toolbar toggle backed by MenuMaster.repoFavorite, reading its
 * StatusMessage after each call, and sets flag so that OnAppearing loads the data once, and only
 * when online.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using HRMS.CommonClass;
using HRMS.View.MenuMaster;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Collections.ObjectModel;
using HRMS.ServiceClasses;
using static HRMS.ServiceClasses.ServiceClasses;

namespace HRMS.View.CompanyComm
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class CompanyEvents : ContentPage
	{
        //Employee Code
        string _empCode = App.MyEmployeeId;

        //List For Passing to Make Service
        ObservableCollection<SbEventLst> lstEventList;

        /// <summary>
        /// Holds repoFavorite.StatusMessage after CheckFavorite; "1" marks this page as a
        /// favourite.
        /// </summary>
        string isExists = "";
        string favoriteStatus = "";

        /// <summary>
        /// 0 means the events are not loaded yet; OnAppearing sets it to 1 once a load starts.
        /// </summary>
        int flag;

        public CompanyEvents ()
		{
			InitializeComponent ();
            NavigationPage.SetBackButtonTitle(this, "");
            // Called after InitializeComponent, which loads the page's XAML, because the favourite
            // calls use this.Title as their key.
            AddFavoriteImage();

            //set flag=0
            //so that webservice call will take account for calling service in Appearing
            flag = 0;

            // Uses the same 0.4 × device width as LeftGridHeight and rightGridHeight, so rows
            // match their cells; e.g. a width of 400 gives 160.
            lstEvents.RowHeight = Convert.ToInt32(App.DeviceWidth * 0.4);

        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            if (App.CheckInternetConnection())
            {
                // flag is set before the await, so appearing again while the first load is still
                // running starts no second request. When offline, flag stays 0, so a later
                // appearing tries again.
                if (flag == 0)
                {
                    flag = 1;
                    actIndicator2.IsRunning = true;
                    await CallWebServiceForForms();
                    actIndicator2.IsRunning = false;
                }
            }
            else
            {
                //Labelretry Visible
                stkForNoRecordFound.IsVisible = true;
                lstEvents.IsVisible = false;
            }
        }

        /// <summary>
        /// First time call web service
        /// </summary>
        /// <returns></returns>
        public async Task CallWebServiceForForms()
        {
            try
            {
                // The employee code is appended straight to ServiceURL.GetEventList, so that URL
                // must already end where a query parameter can follow.
                string UrlLeaveListItems = ServiceURL.GetEventList + "EmpCd=" + _empCode;

                RootObject_EventList oRootObjectLeaveListResults = await  GetResponseFromWebService.GetResponse<RootObject_EventList>(UrlLeaveListItems);
                if (oRootObjectLeaveListResults != null)
                {
                    if (oRootObjectLeaveListResults.Flag)
                    {
                        if (lstEventList == null)
                        {
                            lstEventList = new ObservableCollection<SbEventLst>();
                        }
                        // Undoes the no-record state left by an earlier offline appearing, before
                        // any rows are added.
                        if (stkForNoRecordFound.IsVisible || !lstEvents.IsVisible)
                        {
                            stkForNoRecordFound.IsVisible = false;
                            lstEvents.IsVisible = true;
                        }

                        var myEventList = new List<SbEventLst>();

                        //LINQ Query
                        myEventList = oRootObjectLeaveListResults.SbEventLst
                         .OrderBy(c => DateTime.ParseExact(c.EventDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture).Day)
                         .ToList()
                         .OrderBy(c => DateTime.ParseExact(c.EventDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture).Month)
                         .ToList()
                               .OrderByDescending(c => DateTime.ParseExact(c.EventDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture).Year).ToList();

                        // Each pass consumes two events, because i is also incremented inside the
                        // body. With three events, row one gets positions 1 and 2 (leftId "1",
                        // rightId "2"), and row two gets position 3 alone and ends the loop.
                        for (int i = 0; i < myEventList.Count; i++)
                        {
                            var item = new SbEventLst();

                            item.EventID_Left = myEventList[i].EventID;

                            DateTime f = DateTime.ParseExact(myEventList[i].EventDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                            // Turns "05/03/2023" into the form "05 March 2023", with the month
                            // name taken from the current culture.
                            string fd = f.Date.ToString("dd MMMM yyyy");
                            item.EventDate_Left = fd;

                            item.EventName_Left = myEventList[i].EventName;
                            // leftId and rightId hold each event's 1-based position in the sorted
                            // list, as a string. The tap handlers compare it with the tapped
                            // Grid's ClassId.
                            item.leftId = (i + 1).ToString();
                            item.LeftGridHeight = App.DeviceWidth * 0.4;
                            if (!string.IsNullOrEmpty(myEventList[i].EventPrimaryImage))
                            {
                                item.EventPrimaryImage_Left = myEventList[i].EventPrimaryImage;
                            }
                            else
                            {
                                // A missing image falls back to the bundled placeholder
                                // "no_img_ava.png" so the cell is never blank.
                                item.EventPrimaryImage_Left = "no_img_ava.png";
                            }
                            i++;
                            if (i < myEventList.Count)
                            {
                                item.EventID_Right = myEventList[i].EventID;

                                DateTime f1 = DateTime.ParseExact(myEventList[i].EventDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                                string fd1 = f1.Date.ToString("dd MMMM yyyy");

                                item.EventDate_Right = fd1;

                                item.EventName_Right = myEventList[i].EventName;
                                item.rightId = (i + 1).ToString();
                                item.rightGridHeight = App.DeviceWidth * 0.4;
                                if (!string.IsNullOrEmpty(myEventList[i].EventPrimaryImage))
                                {
                                    item.EventPrimaryImage_Right = myEventList[i].EventPrimaryImage;
                                }
                                else
                                {
                                    item.EventPrimaryImage_Right = "no_img_ava.png";
                                }
                            }
                            else
                            {
                                // An odd number of events leaves the last row without a right
                                // event. rightId is null, so RightPhotoTapped finds nothing, and
                                // rightGridHeight 0 collapses the empty cell.
                                item.rightId = null;
                                item.EventPrimaryImage_Right = null;
                                item.EventID = null;
                                item.EventDate = null;
                                item.EventName = null;
                                lstEventList.Add(item);
                                item.rightGridHeight = 0;
                                break;
                            }
                            lstEventList.Add(item);
                        }

                        // The ItemsSource is assigned only after every row is built, so a date
                        // parse error part way through leaves the list unassigned on a first load.
                        lstEvents.ItemsSource = lstEventList;
                    }
                    else
                    {
                        //no events.. so hide it
                        //Labelretry Visible
                        stkForNoRecordFound.IsVisible = true;
                        lstEvents.IsVisible = false;
                    }


                }
                else
                {
                    //no events.. so hide it
                    //Labelretry Visible
                    stkForNoRecordFound.IsVisible = true;
                    lstEvents.IsVisible = false;
                }
            }
            catch (Exception ex)
            {
                // Network, parsing and UI errors are only written to the console. The page keeps
                // whatever state it had, and the caller still stops the activity indicator.
                Console.WriteLine(ex.Message);
            }
        }

        private void ListOfEvents_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var currentPage = Navigation.NavigationStack;
            // Skips the push when a CompanyEventsDetail is already on top of the stack, so a
            // repeated tap does not stack a second detail page.
            if (currentPage[currentPage.Count - 1].GetType() != typeof(CompanyEventsDetail))
            {
                var selected = (sender as ListView).SelectedItem as SbEventLst;
                if (selected != null)
                {
                    // Reads EventID and EventPrimaryImage from the selected item. The rows built
                    // by CallWebServiceForForms fill only the _Left and _Right variants of these
                    // fields.
                    Navigation.PushAsync(new CompanyEventsDetail(selected.EventID, selected.EventPrimaryImage));
                }
            }
        }
        /// <summary>
        /// Function to handle tap gesture for Left
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void LeftPhotoTapped(System.Object sender, System.EventArgs e)
        {
            try
            {
                var clickedGrid = (Grid)sender;
                // Matches the tapped Grid's ClassId against leftId, so the Grid's ClassId must
                // carry the 1-based position given during loading.
                var getItem = lstEventList.Where(s => s.leftId == clickedGrid.ClassId).FirstOrDefault();
                if (getItem != null)
                {
                    var currentPage = Navigation.NavigationStack;
                    if (currentPage[currentPage.Count - 1].GetType() != typeof(CompanyEventsDetail))
                    {
                        Navigation.PushAsync(new CompanyEventsDetail(getItem.EventID_Left, getItem.EventPrimaryImage_Left));
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
        /// <summary>
        /// Function to handle tap gesture for right
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void RightPhotoTapped(System.Object sender, System.EventArgs e)
        {
            try
            {
                var clickedGrid = (Grid)sender;
                var getClass = clickedGrid.ClassId;
                // A null ClassId means no right event is attached to the tapped Grid, and the tap
                // is ignored.
                if (getClass != null)
                {

                    var getItem = lstEventList.Where(s => s.rightId == clickedGrid.ClassId).FirstOrDefault();
                    if (getItem != null)
                    {
                        var currentPage = Navigation.NavigationStack;
                        if (currentPage[currentPage.Count - 1].GetType() != typeof(CompanyEventsDetail))
                        {
                            Navigation.PushAsync(new CompanyEventsDetail(getItem.EventID_Right, getItem.EventPrimaryImage_Right));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        //to go back to the previous page instead of going back to the login or password page
        protected override bool OnBackButtonPressed()
        {
            // With pages below this one, returning false lets the normal back navigation pop the
            // page.
            if (Navigation.NavigationStack != null && Navigation.NavigationStack.Count > 1)
            {
                return false;
            }
            else
            {
                // At the root of the stack, back replaces the whole main page with a fresh
                // MenuMaster instead of leaving the app, and returns true to consume the press.
                Application.Current.MainPage = new MenuMaster.MenuMaster(false, "");
                return true;
            }
        }

        #region "For Favoirute"
        /// <summary>
        /// Method to Check Added Favourite
        /// </summary>
        private void AddFavoriteImage()
        {
            // Reset before CheckFavorite so a stale value cannot set the icon.
            isExists = string.Empty;
            CheckFavorite();
            ToolbarItem tbi = null;
            tbi = new ToolbarItem("", "favourite_normal.png", () => { }, ToolbarItemOrder.Default, 1);
            ToolbarItems.Add(tbi);
            SetFavoriteImage(tbi);
            tbi.Clicked += (sender, e) =>
            {
                // The icon file name is the only toggle state: "favourite_normal.png" means not a
                // favourite, so the tap adds it; any other icon removes it. The icon is changed
                // before the repository call, and favoriteStatus is stored but never checked.
                if ((string)tbi.Icon == "favourite_normal.png")
                {
                    tbi.Icon = "favourite_hover.png";
                    SetFavorite();    // Call Webservice to Add.
                    HelperToast.ShortMessage(this.Title + " added to favorite.");
                }
                else
                {
                    tbi.Icon = "favourite_normal.png";
                    RemoveFavorite(); // Call Webservice to Remove.
                    HelperToast.ShortMessage(this.Title + " removed from favorite.");
                }

            };
        }

        /// <summary>
        /// Method to Set Favorite Image
        /// </summary>
        /// <param name="tbi"></param>
        private void SetFavoriteImage(ToolbarItem tbi)
        {
            // Only the exact StatusMessage "1" shows the filled icon; anything else, including an
            // empty string, shows the normal icon.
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
        /// Method To Set Favorite.
        /// </summary>
        public void SetFavorite()
        {
            // The top page of the navigation stack, turned into a string, is stored with the title
            // as the favourite's target. ToString on a page gives its type name unless the page
            // overrides it.
            Page currentPage = (Page)this.Navigation.NavigationStack.LastOrDefault();
            MenuMaster.MenuMaster.repoFavorite.AddNewMyFavorite(this.Title, currentPage.ToString(), App.MyEmployeeId);
            favoriteStatus = MenuMaster.MenuMaster.repoFavorite.StatusMessage;

        }
        /// <summary>
        /// Method to Remove Favorite.
        /// </summary>
        public void RemoveFavorite()
        {
            // Removal is keyed by title and employee id only, so two pages with the same title
            // share one favourite entry.
            MenuMaster.MenuMaster.repoFavorite.RemoveMyFavorite(this.Title, App.MyEmployeeId);
            favoriteStatus = MenuMaster.MenuMaster.repoFavorite.StatusMessage;
        }
        /// <summary>
        /// Method to Check favourite Exist or not.
        /// </summary>
        public void CheckFavorite()
        {
            // The repository reports its answer through StatusMessage, not a return value, so the
            // read must directly follow the call.
            MenuMaster.MenuMaster.repoFavorite.CheckMyFavoriteExists(this.Title, App.MyEmployeeId);
            isExists = MenuMaster.MenuMaster.repoFavorite.StatusMessage;
        }
        #endregion
	}
}
