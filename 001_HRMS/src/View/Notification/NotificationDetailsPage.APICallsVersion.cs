/*
 * Builds a notification details page entirely in code and fills it with five categories of
 * notifications (leave, miss punch, LCEG, COFF and OD), fetched through APICalls each time the
 * page appears. Each category has its own ListView, and all five are stacked to fill one
 * AbsoluteLayout that sits over a shared no-record frame. Each list's item template comes from a
 * loader object that is handed this page and its layout objects. OnAppearing runs the five loaders
 * one after another; each checks connectivity, user details and base URL, reads an unread count
 * and then the notification data, binds its list and sets the shared no-record frame's visibility.
 * Tapping a row clears the selection and opens a detail page for that category, and the miss punch
 * and OD handlers also pass the row through Application.Current.Properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using HRMS.AppResource;
using System.Net.Http;
using Newtonsoft.Json;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Services;
using HRMS.AppPopups;
using Plugin.Media.Abstractions;
using Plugin.Media;
using Plugin.Geolocator;
using FFImageLoading;
using FFImageLoading.Forms;
using FFImageLoading.Work;
using SQLite;
using FFImageLoading.Config;
using System.Globalization;
using HRMS.SQLite;
using HRMS.View.Notification;

namespace HRMS.View.Notification
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NotificationDetailsPage : ContentPage
    {
        /// <summary>
        /// Recreated at the start of every loader and used only for its connectivity check.
        /// </summary>
        PopupNavigation popup;

        /// <summary>
        /// Root of the page. Row 0 holds the no-record frame and then the AbsoluteLayout with the
        /// lists, which is added after the frame and so draws above it.
        /// </summary>
        Grid MainGrid;
        /// <summary>
        /// Shared by all five loaders. Each loader that receives a notification response overwrites
        /// its visibility, so after OnAppearing it reflects the last such loader.
        /// </summary>
        Frame stkForNoRecordFound;
        /// <summary>
        /// One list per category. All five get proportional bounds (0,0,1,1), so they overlap and
        /// each fills the whole AbsoluteLayout, with later-added lists drawn over earlier ones.
        /// </summary>
        ListView lstLeaveNotificationDetails;
        ListView lstMissPunchNotificationDetails;
        ListView lstLCEGNotificationDetails;
        ListView lstCOFFNotificationDetails;
        ListView lstODNotificationDetails;
        /// <summary>
        /// Added last to the AbsoluteLayout so it sits above every list; StopLoading stops and
        /// hides it.
        /// </summary>
        ActivityIndicator actIndicator2;

        public NotificationDetailsPage()
		{
			// Calls the method defined below in this class, which builds the whole visual tree in
			// code.
			InitializeComponent();
			
		}

        /// <summary>
        /// The order of the Children.Add calls sets the drawing order: first the frame, then the
        /// layout, and inside the layout the leave, miss punch, LCEG, COFF and OD lists, then the
        /// indicator. Each list has its ItemSelected handler wired and gets a DataTemplate whose
        /// factory is a loader's LoadDataTemplate. Each loader gets root set to this page and
        /// parentValues set to the template, list, layout, MainGrid and page, in that order.
        /// parentValues is set before ItemTemplate is assigned, so it is in place before any cell
        /// is created. Keep that order the same for all five loaders.
        /// </summary>
        void InitializeComponent()
        {
            Title = AppResources.TitleDashboard;
            BackgroundImage = AppResources.BackgroundImage;
            Padding = new OnIdiom<Thickness> { Phone = new Thickness(5), Tablet = new Thickness(40, 20, 40, 20) };

            MainGrid = new Grid();
            MainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            stkForNoRecordFound = new Frame
            {
                Style = (Style)Application.Current.Resources["NoRecordFrameStyle"],
                Content = new Label
                {
                    TextColor = Color.FromHex("#585858"),
                    HorizontalTextAlignment = TextAlignment.Center,
                    FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                    VerticalTextAlignment = TextAlignment.Center,
                    Text = AppResources.NewHomeNoRecord
                }
            };
            Grid.SetRow(stkForNoRecordFound, 0);
            MainGrid.Children.Add(stkForNoRecordFound);

            var notificationLayout = new AbsoluteLayout { BackgroundColor = Color.Transparent };
            Grid.SetRow(notificationLayout, 0);

            lstLeaveNotificationDetails = new ListView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HasUnevenRows = true,
                VerticalOptions = LayoutOptions.FillAndExpand,
                SeparatorVisibility = SeparatorVisibility.Default,
                SeparatorColor = Color.FromHex("#EEEEEE"),
                SelectedItem = "None"
            };
            AbsoluteLayout.SetLayoutFlags(lstLeaveNotificationDetails, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(lstLeaveNotificationDetails, new Rectangle(0, 0, 1, 1));
            lstLeaveNotificationDetails.ItemSelected += lstLeaveNotificationDetails_ItemSelected;
            var leaveLoader = new LeaveNotificationTemplate { root = this };
            var leaveTemplate = new DataTemplate(leaveLoader.LoadDataTemplate);
            leaveLoader.parentValues = new object[] { leaveTemplate, lstLeaveNotificationDetails, notificationLayout, MainGrid, this };
            lstLeaveNotificationDetails.ItemTemplate = leaveTemplate;
            notificationLayout.Children.Add(lstLeaveNotificationDetails);

            lstMissPunchNotificationDetails = new ListView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HasUnevenRows = true,
                VerticalOptions = LayoutOptions.FillAndExpand,
                SeparatorVisibility = SeparatorVisibility.Default,
                SeparatorColor = Color.FromHex("#EEEEEE")
            };
            AbsoluteLayout.SetLayoutFlags(lstMissPunchNotificationDetails, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(lstMissPunchNotificationDetails, new Rectangle(0, 0, 1, 1));
            lstMissPunchNotificationDetails.ItemSelected += lstMissPunchNotificationDetails_ItemSelected;
            var missPunchLoader = new MissPunchNotificationTemplate { root = this };
            var missPunchTemplate = new DataTemplate(missPunchLoader.LoadDataTemplate);
            missPunchLoader.parentValues = new object[] { missPunchTemplate, lstMissPunchNotificationDetails, notificationLayout, MainGrid, this };
            lstMissPunchNotificationDetails.ItemTemplate = missPunchTemplate;
            notificationLayout.Children.Add(lstMissPunchNotificationDetails);

            lstLCEGNotificationDetails = new ListView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HasUnevenRows = true,
                VerticalOptions = LayoutOptions.FillAndExpand,
                SeparatorVisibility = SeparatorVisibility.Default,
                SeparatorColor = Color.FromHex("#EEEEEE")
            };
            AbsoluteLayout.SetLayoutFlags(lstLCEGNotificationDetails, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(lstLCEGNotificationDetails, new Rectangle(0, 0, 1, 1));
            lstLCEGNotificationDetails.ItemSelected += lstLCEGNotificationDetails_ItemSelected;
            var lcegLoader = new LCEGNotificationTemplate { root = this };
            var lcegTemplate = new DataTemplate(lcegLoader.LoadDataTemplate);
            lcegLoader.parentValues = new object[] { lcegTemplate, lstLCEGNotificationDetails, notificationLayout, MainGrid, this };
            lstLCEGNotificationDetails.ItemTemplate = lcegTemplate;
            notificationLayout.Children.Add(lstLCEGNotificationDetails);

            lstCOFFNotificationDetails = new ListView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HasUnevenRows = true,
                VerticalOptions = LayoutOptions.FillAndExpand,
                SeparatorVisibility = SeparatorVisibility.Default,
                SeparatorColor = Color.FromHex("#EEEEEE")
            };
            AbsoluteLayout.SetLayoutFlags(lstCOFFNotificationDetails, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(lstCOFFNotificationDetails, new Rectangle(0, 0, 1, 1));
            lstCOFFNotificationDetails.ItemSelected += lstCOFFNotificationDetails_ItemSelected;
            var coffLoader = new COFFNotificationTemplate { root = this };
            var coffTemplate = new DataTemplate(coffLoader.LoadDataTemplate);
            coffLoader.parentValues = new object[] { coffTemplate, lstCOFFNotificationDetails, notificationLayout, MainGrid, this };
            lstCOFFNotificationDetails.ItemTemplate = coffTemplate;
            notificationLayout.Children.Add(lstCOFFNotificationDetails);

            lstODNotificationDetails = new ListView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HasUnevenRows = true,
                VerticalOptions = LayoutOptions.FillAndExpand,
                SeparatorVisibility = SeparatorVisibility.Default,
                SeparatorColor = Color.FromHex("#EEEEEE")
            };
            AbsoluteLayout.SetLayoutFlags(lstODNotificationDetails, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(lstODNotificationDetails, new Rectangle(0, 0, 1, 1));
            lstODNotificationDetails.ItemSelected += lstODNotificationDetails_ItemSelected;
            var odLoader = new ODNotificationTemplate { root = this };
            var odTemplate = new DataTemplate(odLoader.LoadDataTemplate);
            odLoader.parentValues = new object[] { odTemplate, lstODNotificationDetails, notificationLayout, MainGrid, this };
            lstODNotificationDetails.ItemTemplate = odTemplate;
            notificationLayout.Children.Add(lstODNotificationDetails);

            actIndicator2 = new ActivityIndicator
            {
                Style = (Style)Application.Current.Resources["ActivityIndicator"]
            };
            AbsoluteLayout.SetLayoutFlags(actIndicator2, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(actIndicator2, new Rectangle(0, 0, 1, 1));
            notificationLayout.Children.Add(actIndicator2);

            MainGrid.Children.Add(notificationLayout);
            Content = MainGrid;
        }

		/// <summary>
		/// Being async void, this override is not awaited by its caller, so each loader catches its
		/// own exceptions. The five loads run in sequence rather than in parallel, so a slow
		/// request delays every later category.
		/// </summary>
		protected override async void OnAppearing()
		{
			base.OnAppearing();
            // Order matters for the shared no-record frame: OD runs last, so when it binds data
            // its unread count decides the frame's visibility.
            await GetLeaveNotificationDetails();
            await GetMissPunchNotificationDetails();
            await GetLCEGNotificationDetails();
            await GetCOFFNotificationDetails();
            await GetODNotificationDetails();
        }
        /// <summary>
        /// Takes the page out of its loading state: full opacity and a stopped, hidden indicator.
        /// Each loader calls it on every path that does not throw, so it can run up to five times
        /// per appearance, and the indicator is already hidden once the first loader finishes.
        /// </summary>
        void StopLoading()
        {
            // Only iOS gets the grid re-enabled here; on other platforms IsEnabled is left as it
            // was.
            if (Device.RuntimePlatform == Device.iOS)
            {
                MainGrid.IsEnabled = true;
            }
            
            MainGrid.Opacity = 1;
            actIndicator2.IsRunning = false;
            actIndicator2.IsEnabled = false;
            actIndicator2.IsVisible = false;

        }


        #region data load for leave
        /// <summary>
        /// Loads leave notifications in two requests: first the unread count, then the notification
        /// data. The four loaders below repeat these steps with their own APICalls methods and
        /// list. All five expect the same LeaveNotificationCountClass and LeaveNotificationClass
        /// response types. A failed guard only writes to the console and leaves the list and the
        /// no-record frame as they were.
        /// </summary>
        async Task GetLeaveNotificationDetails()
        {
            try
            {
                // A new instance is created on each call; it is used only for the connectivity
                // check below.
                popup = new PopupNavigation();
                /* Connected to Check the Internet Connectivity*/
                var isInternetConnected = popup.IsInternetConnected();
                if (isInternetConnected.Equals(true))
                {

                    // A null or empty UserDetails string is treated as no user; BaseURL is checked
                    // the same way just below.
                    if ((Settings.UserDetails != null) && (Settings.UserDetails != string.Empty))
                    {
                        if (Settings.BaseURL != null && Settings.BaseURL != string.Empty)
                        {
                            var response = await APICalls.GetUnReadLeaveNotificationCounts(Settings.BaseURL, Settings.Token, Settings.EmployeeCode, false);
                            // The is test fails for null as well as for any other response type.
                            // In either case the response is written to the console and nothing is
                            // bound.
                            if (response != null && response is LeaveNotificationCountClass)
                            {
                                // Declared dynamic so the same variable can later hold the
                                // LeaveNotificationClass response. Members such as
                                // unreadRequestCount and content are resolved at run time, and a
                                // missing member throws into the catch below.
                                dynamic LeaveResult = response as LeaveNotificationCountClass;
                                string LeaveStatusCount = LeaveResult.unreadRequestCount;

                                var resApprvlResponse = await APICalls.LeaveNotification(Settings.BaseURL, Settings.Token, Settings.EmployeeCode);
                                if (resApprvlResponse != null && resApprvlResponse is LeaveNotificationClass)
                                {
                                    LeaveResult = resApprvlResponse as LeaveNotificationClass;
                                    // The list always holds exactly one element, the whole
                                    // response object, so the item template receives the full
                                    // response rather than individual notifications.
                                    List<LeaveNotificationClass> LeaveApprovalList = new List<LeaveNotificationClass>();
                                    LeaveApprovalList.Add(LeaveResult);
                                    // Only the exact string "0" shows the no-record frame; any
                                    // other value, including null or "00", hides it. The frame
                                    // follows the unread count, not the number of entries bound.
                                    if(LeaveStatusCount=="0")
                                    {

                                        stkForNoRecordFound.IsVisible = true;
                                    }
                                    else
                                    {
                                        stkForNoRecordFound.IsVisible = false;

                                    }
                                    lstLeaveNotificationDetails.ItemsSource = LeaveApprovalList;
                                    // The height grows by 200 units per entry in content, so 3
                                    // entries give 600. A null content throws and is caught below.
                                    lstLeaveNotificationDetails.HeightRequest = LeaveResult.content.Count * 200;
                                }

                                else
                                {
                                    Console.WriteLine(resApprvlResponse);

                                }
                            }

                            else
                            {
                                Console.WriteLine(response);

                            }
                        }

                        else
                        {
                            Console.WriteLine("Base URL Not Found.");

                        }
                    }

                    else { Console.WriteLine("User Details Not Found."); }
                }

                else { Console.WriteLine(AppResources.Lblnetwork); }
                // Reached on every path that does not throw. An exception skips it, leaving the
                // loading state for a later loader's StopLoading to clear.
                StopLoading();
                return ;
            }

            catch (Exception ex) { Console.WriteLine("Ticket Detail OnAppearing method Exception" + ex); }
        }
        #endregion

        #region data load for miss punch
        /// <summary>
        /// Same steps as the leave loader, using the miss punch count and notification calls and
        /// binding to lstMissPunchNotificationDetails.
        /// </summary>
        async Task GetMissPunchNotificationDetails()
        {
            try
            {
                popup = new PopupNavigation();
                /* Connected to Check the Internet Connectivity*/
                var isInternetConnected = popup.IsInternetConnected();
                if (isInternetConnected.Equals(true))
                {

                    if ((Settings.UserDetails != null) && (Settings.UserDetails != string.Empty))
                    {
                        if (Settings.BaseURL != null && Settings.BaseURL != string.Empty)
                        {
                            var response = await APICalls.GetUnReadMissPunchNotificationCounts(Settings.BaseURL, Settings.Token, Settings.EmployeeCode, false);
                            if (response != null && response is LeaveNotificationCountClass)
                            {
                                dynamic LeaveResult = response as LeaveNotificationCountClass;
                                // The unread count is read from a LeaveNotificationCountClass here
                                // too, so the miss punch endpoints must return the same shapes as
                                // the leave ones.
                                string LeaveStatusCount = LeaveResult.unreadRequestCount;

                                var resApprvlResponse = await APICalls.MissPunchNotification(Settings.BaseURL, Settings.Token, Settings.EmployeeCode);
                                if (resApprvlResponse != null && resApprvlResponse is LeaveNotificationClass)
                                {
                                    LeaveResult = resApprvlResponse as LeaveNotificationClass;
                                    List<LeaveNotificationClass> LeaveApprovalList = new List<LeaveNotificationClass>();
                                    LeaveApprovalList.Add(LeaveResult);
                                    if (LeaveStatusCount == "0")
                                    {

                                        stkForNoRecordFound.IsVisible = true;
                                    }
                                    else
                                    {
                                        stkForNoRecordFound.IsVisible = false;

                                    }
                                    lstMissPunchNotificationDetails.ItemsSource = LeaveApprovalList;
                                    lstMissPunchNotificationDetails.HeightRequest = LeaveResult.content.Count * 200;
                                }

                                else
                                {
                                    Console.WriteLine(resApprvlResponse);

                                }
                            }

                            else
                            {
                                Console.WriteLine(response);

                            }
                        }

                        else
                        {
                            Console.WriteLine("Base URL Not Found.");

                        }
                    }

                    else { Console.WriteLine("User Details Not Found."); }
                }

                else { Console.WriteLine(AppResources.Lblnetwork); }
                // Runs on every non-throwing path, as in the leave loader.
                StopLoading();
                return;
            }
            catch (Exception ex) { Console.WriteLine("Ticket Detail OnAppearing method Exception" + ex); }
            }
        #endregion

        #region data load for LCEG
        /// <summary>
        /// Same steps as the leave loader, using the LCEG count and notification calls and binding
        /// to lstLCEGNotificationDetails.
        /// </summary>
        async Task GetLCEGNotificationDetails()
        {
            try
            {
                popup = new PopupNavigation();
                /* Connected to Check the Internet Connectivity*/
                var isInternetConnected = popup.IsInternetConnected();
                if (isInternetConnected.Equals(true))
                {

                    if ((Settings.UserDetails != null) && (Settings.UserDetails != string.Empty))
                    {
                        if (Settings.BaseURL != null && Settings.BaseURL != string.Empty)
                        {
                            var response = await APICalls.GetUnReadLCEGNotificationCounts(Settings.BaseURL, Settings.Token, Settings.EmployeeCode, false);
                            if (response != null && response is LeaveNotificationCountClass)
                            {
                                dynamic LeaveResult = response as LeaveNotificationCountClass;
                                string LeaveStatusCount = LeaveResult.unreadRequestCount;

                                var resApprvlResponse = await APICalls.LCEGNotification(Settings.BaseURL, Settings.Token, Settings.EmployeeCode);
                                if (resApprvlResponse != null && resApprvlResponse is LeaveNotificationClass)
                                {
                                    LeaveResult = resApprvlResponse as LeaveNotificationClass;
                                    List<LeaveNotificationClass> LeaveApprovalList = new List<LeaveNotificationClass>();
                                    LeaveApprovalList.Add(LeaveResult);
                                    if (LeaveStatusCount == "0")
                                    {

                                        stkForNoRecordFound.IsVisible = true;
                                    }
                                    else
                                    {
                                        stkForNoRecordFound.IsVisible = false;

                                    }
                                    lstLCEGNotificationDetails.ItemsSource = LeaveApprovalList;
                                    // Height is 200 per content entry, as in the leave loader.
                                    lstLCEGNotificationDetails.HeightRequest = LeaveResult.content.Count * 200;
                                }

                                else
                                {
                                    Console.WriteLine(resApprvlResponse);

                                }
                            }

                            else
                            {
                                Console.WriteLine(response);

                            }
                        }

                        else
                        {
                            Console.WriteLine("Base URL Not Found.");

                        }
                    }

                    else { Console.WriteLine("User Details Not Found."); }
                }

                else { Console.WriteLine(AppResources.Lblnetwork); }
                StopLoading();
                return;
            }
            catch (Exception ex) { Console.WriteLine("Ticket Detail OnAppearing method Exception" + ex); }
            }
        #endregion

        #region data load for COFF
        /// <summary>
        /// Same steps as the leave loader, using the COFF count and notification calls and binding
        /// to lstCOFFNotificationDetails.
        /// </summary>
        async Task GetCOFFNotificationDetails()
        {
            try
            {
                popup = new PopupNavigation();
                /* Connected to Check the Internet Connectivity*/
                var isInternetConnected = popup.IsInternetConnected();
                if (isInternetConnected.Equals(true))
                {

                    if ((Settings.UserDetails != null) && (Settings.UserDetails != string.Empty))
                    {
                        if (Settings.BaseURL != null && Settings.BaseURL != string.Empty)
                        {
                            var response = await APICalls.GetUnReadCOFFNotificationCounts(Settings.BaseURL, Settings.Token, Settings.EmployeeCode, false);
                            if (response != null && response is LeaveNotificationCountClass)
                            {
                                dynamic LeaveResult = response as LeaveNotificationCountClass;
                                string LeaveStatusCount = LeaveResult.unreadRequestCount;

                                var resApprvlResponse = await APICalls.COFFNotification(Settings.BaseURL, Settings.Token, Settings.EmployeeCode);
                                if (resApprvlResponse != null && resApprvlResponse is LeaveNotificationClass)
                                {
                                    LeaveResult = resApprvlResponse as LeaveNotificationClass;
                                    List<LeaveNotificationClass> LeaveApprovalList = new List<LeaveNotificationClass>();
                                    LeaveApprovalList.Add(LeaveResult);
                                    if (LeaveStatusCount == "0")
                                    {

                                        stkForNoRecordFound.IsVisible = true;
                                    }
                                    else
                                    {
                                        stkForNoRecordFound.IsVisible = false;

                                    }
                                    lstCOFFNotificationDetails.ItemsSource = LeaveApprovalList;
                                    lstCOFFNotificationDetails.HeightRequest = LeaveResult.content.Count * 200;
                                }

                                else
                                {
                                    Console.WriteLine(resApprvlResponse);

                                }
                            }

                            else
                            {
                                Console.WriteLine(response);

                            }
                        }

                        else
                        {
                            Console.WriteLine("Base URL Not Found.");

                        }
                    }

                    else { Console.WriteLine("User Details Not Found."); }
                }

                else { Console.WriteLine(AppResources.Lblnetwork); }

                // Runs on every non-throwing path, as in the leave loader.
                StopLoading();
                return;
            }
            catch (Exception ex) { Console.WriteLine("Ticket Detail OnAppearing method Exception" + ex); }
            }
        #endregion


        #region data load for OD
        /// <summary>
        /// Same steps as the leave loader, using the OD calls and binding to
        /// lstODNotificationDetails. Because it runs last in OnAppearing, its unread count sets the
        /// final state of the shared no-record frame whenever it binds data.
        /// </summary>
        async Task GetODNotificationDetails()
        {
            try
            {
                popup = new PopupNavigation();
                /* Connected to Check the Internet Connectivity*/
                var isInternetConnected = popup.IsInternetConnected();
                if (isInternetConnected.Equals(true))
                {

                    if ((Settings.UserDetails != null) && (Settings.UserDetails != string.Empty))
                    {
                        if (Settings.BaseURL != null && Settings.BaseURL != string.Empty)
                        {
                            var response = await APICalls.GetUnReadODNotificationCounts(Settings.BaseURL, Settings.Token, Settings.EmployeeCode, false);
                            if (response != null && response is LeaveNotificationCountClass)
                            {
                                dynamic LeaveResult = response as LeaveNotificationCountClass;
                                string LeaveStatusCount = LeaveResult.unreadRequestCount;

                                var resApprvlResponse = await APICalls.ODNotification(Settings.BaseURL, Settings.Token, Settings.EmployeeCode);
                                if (resApprvlResponse != null && resApprvlResponse is LeaveNotificationClass)
                                {
                                    LeaveResult = resApprvlResponse as LeaveNotificationClass;
                                    List<LeaveNotificationClass> LeaveApprovalList = new List<LeaveNotificationClass>();
                                    LeaveApprovalList.Add(LeaveResult);
                                    // This check runs last, so "0" here shows the frame even when
                                    // earlier categories bound unread items.
                                    if (LeaveStatusCount == "0")
                                    {

                                        stkForNoRecordFound.IsVisible = true;
                                    }
                                    else
                                    {
                                        stkForNoRecordFound.IsVisible = false;

                                    }
                                    lstODNotificationDetails.ItemsSource = LeaveApprovalList;
                                    lstODNotificationDetails.HeightRequest = LeaveResult.content.Count * 200;
                                }

                                else
                                {
                                    Console.WriteLine(resApprvlResponse);

                                }
                            }

                            else
                            {
                                Console.WriteLine(response);

                            }
                        }

                        else
                        {
                            Console.WriteLine("Base URL Not Found.");

                        }
                    }

                    else { Console.WriteLine("User Details Not Found."); }
                }

                else { Console.WriteLine(AppResources.Lblnetwork); }
                StopLoading();
                return;
            }
            catch (Exception ex) { Console.WriteLine("Ticket Detail OnAppearing method Exception" + ex); }
            }
        #endregion



        /// <summary>
        /// Clearing SelectedItem raises ItemSelected again with null, which the null check ignores,
        /// and lets the same row be tapped again. The row is cast to flexiProp_MyLeave before it is
        /// passed on.
        /// </summary>
        private void lstLeaveNotificationDetails_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            {
                if (e.SelectedItem != null)
                {
                    lstLeaveNotificationDetails.SelectedItem = null;
                    // PushAsync is not awaited, so the handler returns before navigation finishes.
                    // The mode string "MyLeave" is passed; LCEG and COFF open the same page with
                    // their own strings.
                    Navigation.PushAsync(new View.Leave.MyLeaveDetailPage((flexiProp_MyLeave)e.SelectedItem, "MyLeave"));

                }
            }
        }

        private void lstMissPunchNotificationDetails_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            {
                if (e.SelectedItem != null)
                {
                    lstMissPunchNotificationDetails.SelectedItem = null;
                    // The row is stored under SelectedMPItem only when an "MP" key already exists
                    // in Properties; otherwise any earlier SelectedMPItem value stays.
                    if (Application.Current.Properties.ContainsKey("MP"))
                    {
                        Application.Current.Properties["SelectedMPItem"] = (flexiMisspunchProp)e.SelectedItem;
                    }
                    // Not awaited, so saving runs while navigation starts.
                    Application.Current.SavePropertiesAsync();
                    // Passes "NOTIFICATION" as the mode; the row itself goes through
                    // Application.Current.Properties rather than the constructor.
                    Navigation.PushAsync(new View.MissPunch_Regularization.MissPunchDetails("NOTIFICATION"));

                }
            }
        }

        private void lstLCEGNotificationDetails_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            {
                if (e.SelectedItem != null)
                {
                    lstLCEGNotificationDetails.SelectedItem = null;
                    Navigation.PushAsync(new View.Leave.MyLeaveDetailPage((flexiProp_MyLeave)e.SelectedItem, "LCEG"));

                }
            }
        }


        /// <summary>
        /// Works out a financial-year label from the row's DateRange, stores the row in Properties
        /// under SelectedODItem and opens the OD application page in "ODNotification" mode. None of
        /// these steps is inside a try, so a DateRange in another format throws out of the handler.
        /// </summary>
        private void lstODNotificationDetails_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            {
                if (e.SelectedItem != null)
                {
                    // Held as dynamic so that assigning SelectedYear below is resolved at run time
                    // on the actual object.
                    dynamic selecteditem = (flexiProp_MyLeave)e.SelectedItem;
                    lstODNotificationDetails.SelectedItem = null;
                    Application.Current.Properties["SelectedODItem"] = (flexiProp_MyLeave)e.SelectedItem;
                    // For a DateRange such as "05 Mar 2023 - 07 Mar 2023", the part before the
                    // first '-' is "05 Mar 2023 ". Splitting that on spaces gives "05", "Mar",
                    // "2023" and "", so index 2 is "2023".
                    string SelectedDate = selecteditem.DateRange.Split('-')[0];
                   // ParseExact with "yyyy" accepts only the four-digit year token; anything else
                   // throws FormatException.
                   var formattedyear = DateTime.ParseExact(SelectedDate.Split(' ')[2], "yyyy", CultureInfo.InvariantCulture);
                    
                    var selectedyear = formattedyear.ToString("yyyy");
                    // "2023" gives a next year of "2024"; the Substring below keeps its last two
                    // digits.
                    var nextyear = (Convert.ToInt32(selectedyear) + 1).ToString();
                    // Gives "2023-24" for the example above. Math.Max keeps the start index at
                    // zero when the next-year string is shorter than two characters.
                    selecteditem.SelectedYear= selectedyear + "-" + nextyear.Substring(Math.Max(0, nextyear.Length - 2));
                    // Written again after SelectedYear is set, under the same key as above, so the
                    // stored value is the one with the year label.
                    Application.Current.Properties["SelectedODItem"] = selecteditem;
                    Navigation.PushAsync(new View.Attendance.OD_application("ODNotification"));

                }
            }
        }


        /// <summary>
        /// Same pattern as the leave handler, opening MyLeaveDetailPage with the mode string
        /// "COFF".
        /// </summary>
        private void lstCOFFNotificationDetails_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            {
                if (e.SelectedItem != null)
                {
                    lstCOFFNotificationDetails.SelectedItem = null;
                    Navigation.PushAsync(new View.Leave.MyLeaveDetailPage((flexiProp_MyLeave)e.SelectedItem, "COFF"));

                }
            }
        }
    }
}
