/*
 * Loads and lays out the dashboard each time the page appears. Online, it fetches the profile,
 * leave data and events, then builds the attendance calendar grid, but only on the first
 * appearance while flag is unset. Offline, it fills the same panels from the single stored local
 * row and the local approval or status tables. The profile variant is chosen by App.pname
 * ("elvaro", "silver" or other), and the leave list by App.Role_Id. A toolbar refresh is allowed
 * only when no loading indicator is active.
 */
using System;
using System.Collections.Generic;
using AiForms.Layouts;
using HRMS.AppResource;
using HRMS.CommonClass;
// using HRMS.CustomComponents;
using HRMS.Interface;
// using HRMS.Model;
using HRMS.View.Notification;
// using HRMS.Services;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
// using static HRMS.CommonClass.HelperMethod;
// using HRMS.Model.Profile;
// using HRMS.View.LeaveApplying;
using HRMS.TableAttributes;
using System.Linq;
using HRMS.View.MenuMaster;
using HRMS.Controls;
using HRMS.View.Attendance;

namespace HRMS.View.Home
{
    // [XamlCompilation (XamlCompilationOptions.Compile)]
	public partial class Dashboard : ContentPage
	{
        protected override async void OnAppearing()
        {
            // The three repositories are rebuilt on every appearance against App._dbpath, before
            // the try block, so a failure here is not caught by the handler at the end of this
            // method.
            MenuMaster.MenuMaster.repoAttendanceDetails = new TableRepository.AttendanceDetailsRepository(App._dbpath);
            MenuMaster.MenuMaster.repoApplicationApproval = new TableRepository.ApplicationApprovalRepository(App._dbpath);
            MenuMaster.MenuMaster.repoApplicationStatusDetail = new TableRepository.ApplicationStatusDetailRepository(App._dbpath);
            
            try
            {
                // Asks about location only on iOS and only on the first home appearance, because
                // IsHomeFirst is cleared before the check; later appearances never ask again, even
                // if location is still off.
                if (Device.RuntimePlatform.Equals("iOS"))
                {
                    if (App.IsHomeFirst)
                    {
                        App.IsHomeFirst = false;
                        if (!App.CheckGPSConnection())
                        {
                            // The answer is kept in App.IsPressYesInLocation, and only a "Turn On"
                            // answer opens the device location settings.
                            bool cnf = await this.DisplayAlert("Location Require", "Please turn on location to track visited places for better product support in future.", "Turn On", "No, Thanks");
                            if (cnf)
                            {
                                App.IsPressYesInLocation = true;
                                DependencyService.Get<IMoveToLocationSetting>().MoveToLocationSetting();
                            }
                            else
                            {
                                App.IsPressYesInLocation = false;
                            }
                        }
                    }
                }
                if (App.CheckInternetConnection())
                {
                    // Once flag is 1, later online appearances skip this whole block: no profile,
                    // leave or event reload and no calendar rebuild. If an exception escapes
                    // before flag is set below, flag stays unset and the next appearance tries the
                    // full load again.
                    if (flag != 1)
                    {
                        // The "silver" variant shows neither the profile spinner nor the events
                        // area, so their indicators are only started for other variants.
                        if (App.pname != "silver")
                        {
                            GrdactIndicatorForUserProfile.IsVisible = true;
                            actIndicatorForUserProfile.IsRunning = true;
                            actIndicatorForEvents.IsRunning = true;
                            ScrlForEvents.IsVisible = false;
                        }
                        actIndicatorForLeaveStatus.IsRunning = true;
                        if (App.pname == "elvaro")
                        {

                            GrdForUserProfile.IsVisible = false;
                            GrdForUserProfileNew.IsVisible = false;
                            // The profile call must finish before the labels below read
                            // objProfile. An empty balance is shown as "0:00".
                            await CallWebServiceForUserProfile();
                            lblPL.Text = string.IsNullOrEmpty(objProfile.PLBalance) ? "0:00" : objProfile.PLBalance;
                            lblSL.Text = string.IsNullOrEmpty(objProfile.SLBalance) ? "0:00" : objProfile.SLBalance;
                            lblCL.Text = string.IsNullOrEmpty(objProfile.CLBalance) ? "0:00" : objProfile.CLBalance;
                            lblCOFF.Text = string.IsNullOrEmpty(objProfile.COFFBalance) ? "0:00" : objProfile.COFFBalance;
                            GrdactIndicatorForUserProfile.IsVisible = false;
                            btnApplyForLeave.IsVisible = true;
                            GrdForUserProfile.IsVisible = true;
                            // LRptto and LHOD fetch the approval list on this path. Every other role
                            // gets its own leave applications.
                            if (App.Role_Id == AppResources.LRptto || App.Role_Id == AppResources.LHOD)
                            {
                                await CallGetServiceForGetApplicationData("LA");

                            }
                            else
                            {
                                await CallWebServiceForLeaveApplication();
                            }
                        }
                        else
                        {
                            GrdForUserProfile.IsVisible = false;
                            GrdForUserProfileNew.IsVisible = false;
                            // This variant shows GrdForUserProfileNew instead of
                            // GrdForUserProfile. For "silver", both grids stay hidden after the
                            // call.
                            await CallWebServiceForUserProfileNew();
                            if (App.pname != "silver")
                            {
                                GrdactIndicatorForUserProfile.IsVisible = false;
                                btnApplyForLeave.IsVisible = true;
                                GrdForUserProfileNew.IsVisible = true;
                            }

                            if (App.Role_Id == AppResources.LRptto || App.Role_Id == AppResources.LHOD)
                                { await CallGetServiceForGetApplicationData("LA"); }
                            else
                                { await CallWebServiceForLeaveApplication();}

                        }
                        // Stopped after either the approval fetch or the own-applications fetch,
                        // whichever ran for the role.
                        actIndicatorForLeaveStatus.IsRunning = false;
                        if (App.pname != "silver")
                        {
                            await CallWebServiceForEvents();
                            actIndicatorForEvents.IsRunning = false;
                            btnViewEvents.IsVisible = true;
                            ScrlForEvents.IsVisible = true;
                        }
                        // Runs after both profile branches, so objProfile must be set by either
                        // call. The join date must match dd/MM/yyyy exactly, as in "05/03/2019";
                        // any other format throws, the handler below catches it, and the calendar
                        // setup is skipped.
                        if (!string.IsNullOrEmpty(objProfile.Join_Dt))
                        {
                            d = DateTime.ParseExact(objProfile.Join_Dt, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                        }
                        // Set before the calendar is built, so the picker handlers below are
                        // attached once per page instance on this path.
                        flag = 1;
                        ActivityRunningStatus(true);
                        MonthNavigation.HeightRequest = Device.RuntimePlatform.Equals("Windows") ? 50 : 32;
                        MonthNavigationLayout = MonthNavigation;
                        labels = new List<Label>();
                        // Set just before the iOS check below, so on this path that check depends
                        // only on the platform.
                        AttendanceCalendar.isIOSLoad = true;
                        buttons = new List<RoundedButton>();

                        if (Device.RuntimePlatform.Equals("Android"))
                        {
                            MonthPicker.Title = "Month";
                            YearPicker.Title = "Year";
                        }

                        // Star columns share the width equally, while the Auto column takes only
                        // its content's width. DayLabels gets six star columns and one Auto
                        // seventh column.
                        ColumnDefinition colClmn = new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) };
                        ColumnDefinition colClmnWeekDay = new ColumnDefinition { Width = new GridLength(1, GridUnitType.Auto) };
                        RowDefinition rowclmn = new RowDefinition { Height = new GridLength(1, GridUnitType.Star) };
                        DayLabels = new Grid()
                        {
                            VerticalOptions = LayoutOptions.CenterAndExpand,
                            RowSpacing = 0,
                            ColumnSpacing = 0,
                            HorizontalOptions = LayoutOptions.FillAndExpand
                        };
                        DayLabels.ColumnDefinitions = new ColumnDefinitionCollection()
                        { colClmn, colClmn, colClmn, colClmn, colClmn, colClmn, colClmnWeekDay };
                        MainGrid = new Grid() { VerticalOptions = LayoutOptions.Start, RowSpacing = 0, ColumnSpacing = 0 };
                        MainCalendar = new Grid() { VerticalOptions = LayoutOptions.Start, RowSpacing = 0, ColumnSpacing = 0 };
                        // The month grid is 7 equal columns by 6 equal rows, 42 cells, with the
                        // rows shared out equally.
                        MainCalendar.ColumnDefinitions = new ColumnDefinitionCollection()
                        {
                            colClmn, colClmn, colClmn, colClmn, colClmn, colClmn, colClmn
                        };
                        MainCalendar.RowDefinitions = new RowDefinitionCollection()
                        {
                            rowclmn, rowclmn, rowclmn, rowclmn, rowclmn, rowclmn
                        };
                        // Each arrow gets 7.5% of the device width, rounded; a width of 360 gives
                        // 27.
                        RightArrow.WidthRequest = Convert.ToInt32(App.DeviceWidth * 0.075);
                        LeftArrow.WidthRequest = Convert.ToInt32(App.DeviceWidth * 0.075);
                        MonthPicker.SelectedIndexChanged += MonthPicker_SelectedIndexChanged;
                        YearPicker.SelectedIndexChanged += YearPicker_SelectedIndexChanged;

                        if (AttendanceCalendar.isIOSLoad && Device.RuntimePlatform.Equals("iOS"))
                        {
                            int currentMonth = AttendanceCalendar.currentDate.Month;
                            int currentYear = AttendanceCalendar.currentDate.Year;
                            // IndexOf returns -1 when the current year is not among the picker
                            // items, which leaves the year picker with no selection. Month is
                            // zero-based here, so March (3) selects index 2.
                            YearPicker.SelectedIndex = YearPicker.Items.IndexOf(currentYear.ToString());
                            MonthPicker.SelectedIndex = currentMonth - 1;
                        }

                        // The calendar is filled before the weekday header and grid are attached.
                        // Because the header stack is added to MainView before MainGrid, it sits
                        // above the days.
                        await FillCalendarWindows();
                        sl.BackgroundColor = Color.FromHex("#CCCCCC");
                        sl.HorizontalOptions = LayoutOptions.FillAndExpand;
                        sl.VerticalOptions = LayoutOptions.StartAndExpand;
                        sl.Padding = new Thickness(0, 3, 0, 3);
                        // Narrow screens, under 400 wide, get a taller header row: 30 instead of
                        // 25.
                        if (App.DeviceWidth < 400)
                        { sl.HeightRequest = 30; }
                        else
                        { sl.HeightRequest = 25; }

                        sl.Margin = new Thickness(0, 1, 0, 1);
                        StackLayout slW = new StackLayout()
                        {
                            BackgroundColor = Color.FromHex("#FFFFFF"),
                            Padding = new Thickness(5, 0, 10, 0),

                        };
                        if (App.DeviceWidth < 400)
                        { slW.HeightRequest = 30; }
                        else
                        { slW.HeightRequest = 25; }

                        slW.Children.Add(DayLabels);
                        sl.Children.Add(slW);
                        MainView.Children.Add(sl);
                        MainGrid.Children.Add(MainCalendar);
                        MainView.Children.Add(MainGrid);

                    }
                }
                else
                {
                    // Offline: each panel is filled from local storage, and every spinner is
                    // stopped because no network call will end it.
                    HelperToast.ShortMessage(AppResources.OffLineModeAlert);
                    if (App.pname == "elvaro")
                    {
                        // GetLeaveDataFromLocalDB fills the App balance fields read on the next
                        // lines, so it must run first. If no single stored row exists, these keep
                        // their earlier values.
                        GetLeaveDataFromLocalDB();
                        lblPL.Text = App.PLBalance;
                        lblSL.Text = App.SLBalance;
                        lblCL.Text = App.CLBalance;
                        lblCOFF.Text = App.COFFBalance;
                        btnApplyForLeave.IsVisible = true;
                        GrdForUserProfile.IsVisible = true;
                    }
                    else if(App.pname != "silver")
                    {
                        GetLeaveDataFromLocalDBNew();
                        btnApplyForLeave.IsVisible = true;
                        GrdForUserProfileNew.IsVisible = true;
                    }
                    // Events are not stored locally, so the events list is hidden. For variants
                    // other than "silver", the no-record panel is shown instead.
                    actIndicatorForEvents.IsRunning = false;
                    actIndicatorForEvents.IsVisible = false;
                    ScrlForEvents.IsVisible = false;
                    if (App.pname != "silver")
                    {
                        stkForNoRecordFound_event.IsVisible = true;
                    }
                    actIndicatorForUserProfile.IsRunning = false;
                    GrdactIndicatorForUserProfile.IsVisible = false;
                    actIndicatorForLeaveStatus.IsRunning = false;
                    // Same role split as the online path, reading approvals or the user's own
                    // statuses from the local tables.
                    if (App.Role_Id == AppResources.LRptto || App.Role_Id == AppResources.LHOD)
                    {
                        GetDataFromLocalDB_Approval("LA");
                    }
                    else
                        GetDataFromLocalDB_Status();
                    


                    // Same calendar construction as the online path, guarded by the same flag.
                    // Unlike that path, isIOSLoad is not set here, so the iOS picker preselection
                    // depends on its current value.
                    if (flag == 0)
                    {
                        flag = 1;
                        ActivityRunningStatus(true);
                        MonthNavigation.HeightRequest = Device.RuntimePlatform.Equals("Windows") ? 50 : 32;
                        MonthNavigationLayout = MonthNavigation;
                        labels = new List<Label>();
                        buttons = new List<RoundedButton>();
                        if (Device.RuntimePlatform.Equals("Android"))
                        {
                            MonthPicker.Title = "Month";
                            YearPicker.Title = "Year";
                        }

                        ColumnDefinition colClmn = new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) };
                        ColumnDefinition colClmnWeekDay = new ColumnDefinition { Width = new GridLength(1, GridUnitType.Auto) };
                        RowDefinition rowclmn = new RowDefinition { Height = new GridLength(1, GridUnitType.Star) };
                        DayLabels = new Grid()
                        {
                            VerticalOptions = LayoutOptions.CenterAndExpand,
                            RowSpacing = 0,
                            ColumnSpacing = 0,
                            HorizontalOptions = LayoutOptions.FillAndExpand
                        };
                        DayLabels.ColumnDefinitions = new ColumnDefinitionCollection()
                        { colClmn, colClmn, colClmn, colClmn, colClmn, colClmn, colClmnWeekDay };
                        MainGrid = new Grid() { VerticalOptions = LayoutOptions.Start, RowSpacing = 0, ColumnSpacing = 0 };
                        MainCalendar = new Grid() { VerticalOptions = LayoutOptions.Start, RowSpacing = 0, ColumnSpacing = 0 };


                        MainCalendar.ColumnDefinitions = new ColumnDefinitionCollection()
                        {
                            colClmn, colClmn, colClmn, colClmn, colClmn, colClmn, colClmn
                        };
                        MainCalendar.RowDefinitions = new RowDefinitionCollection()
                        {
                            rowclmn, rowclmn, rowclmn, rowclmn, rowclmn, rowclmn
                        };
                        RightArrow.WidthRequest = Convert.ToInt32(App.DeviceWidth * 0.075);
                        LeftArrow.WidthRequest = Convert.ToInt32(App.DeviceWidth * 0.075);
                        MonthPicker.SelectedIndexChanged += MonthPicker_SelectedIndexChanged;
                        YearPicker.SelectedIndexChanged += YearPicker_SelectedIndexChanged;

                        if (AttendanceCalendar.isIOSLoad && Device.RuntimePlatform.Equals("iOS"))
                        {
                            int currentMonth = AttendanceCalendar.currentDate.Month;
                            int currentYear = AttendanceCalendar.currentDate.Year;
                            YearPicker.SelectedIndex = YearPicker.Items.IndexOf(currentYear.ToString());
                            MonthPicker.SelectedIndex = currentMonth - 1;
                        }

                        await FillCalendarWindows();
                        sl.BackgroundColor = Color.FromHex("#CCCCCC");
                        sl.HorizontalOptions = LayoutOptions.FillAndExpand;
                        sl.VerticalOptions = LayoutOptions.StartAndExpand;
                        sl.Padding = new Thickness(0, 3, 0, 3);
                        if (App.DeviceWidth < 400)
                        { sl.HeightRequest = 30; }
                        else
                        { sl.HeightRequest = 25; }

                        sl.Margin = new Thickness(0, 1, 0, 1);
                        StackLayout slW = new StackLayout()
                        {
                            BackgroundColor = Color.FromHex("#FFFFFF"),
                            Padding = new Thickness(6, 0, 10, 0),

                        };
                        if (App.DeviceWidth < 400)
                        { slW.HeightRequest = 30; }
                        else
                        { slW.HeightRequest = 25; }

                        slW.Children.Add(DayLabels);
                        sl.Children.Add(slW);
                        MainView.Children.Add(sl);
                        MainGrid.Children.Add(MainCalendar);
                        MainView.Children.Add(MainGrid);

                    }

                    // The calendar indicators are cleared here only for the offline path.
                    actIndicatorForCalendar.IsRunning = false;
                    GrdactIndicatorForCalendar.IsVisible = false;
                }
              
                // This runs on every appearance, online or offline, and outside the once-only
                // guard: the panel is added once, and its favourites are read again each time.
                Favstk.Padding = -5;
                if (!Favstk.Children.Contains(itm._layout))
                    Favstk.Children.Add(itm._layout);
                // The panel is created and bound on every appearance. The enum member name is
                // passed as a string key, together with this page.
                itm.CreatePanel();
                itm.BindItemTemplate(Enums.Favorite.FavoriteListItems.ToString(), this);
                // Clearing SelectedItem in the handler removes the selection highlight right after
                // a tap on either leave list.
                lstLeaveApplication.ItemSelected += (sender, e) => ((ListView)sender).SelectedItem = null;
                lstLeaveApplicationForApproval.ItemSelected += (sender, e) => ((ListView)sender).SelectedItem = null;
            }

            catch (Exception ex)
            {
                // Every failure in the load ends up here: it is written to the console, and the
                // remaining steps of this appearance are skipped.
                Console.WriteLine(ex.Message);
            }
        }
        /// <summary>
        /// Only defers to the base class; nothing loaded in OnAppearing is released here.
        /// </summary>
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
        }
        /// <summary>
        /// Refreshes the dashboard by replacing this page with a new instance whose flag is unset,
        /// so its own OnAppearing runs the full load again.
        /// </summary>
        private async void ToolbarItem_Activated(object sender, EventArgs e)
        {
            try
            {
                // The refresh is ignored while any of the four loading indicators is still visible
                // or running, so it cannot start during a load.
                if (!GrdactIndicatorForUserProfile.IsVisible && !actIndicatorForLeaveStatus.IsRunning
                    && !GrdactIndicatorForCalendar.IsVisible && !actIndicatorForEvents.IsRunning)
                {
                    // A fresh Dashboard is inserted below this page, and the stack is then popped
                    // to its root. When this page is the root, the new instance becomes the root
                    // and this one is removed.
                    Navigation.InsertPageBefore(new Dashboard(), this);
                    await Navigation.PopToRootAsync();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        private void toolbarNotif_Activated(object sender, EventArgs e)
        {
            // The push is not awaited, so the handler returns before the notification page is
            // shown.
            Navigation.PushAsync(new NotificationPage());
        }

        /// <summary>
        /// Restores profile fields and the four fixed leave balances from local storage into App's
        /// static fields, for the "elvaro" offline path.
        /// </summary>
        private void GetLeaveDataFromLocalDB()
        {
            try
            {
                var result = App.repoStorage.GetAllData();
                // Only exactly one stored row is accepted. Null, zero or several rows show the
                // no-record panel and leave the App fields unchanged.
                if (result != null && result.Count == 1)
                {
                    App.MyEmployeeId = result[0].EmpCode;
                    App.Designation = result[0].Designation;
                    // An empty join date is stored as null, so the parse below is skipped.
                    App.Join_Dt = string.IsNullOrEmpty(result[0].Join_Dt) ? null : result[0].Join_Dt;
                    App.Role_Id = result[0].RoleID;
                    App.DeviceId = result[0].DeviceId;
                    // Empty balances default to "0.00" before the caller copies them into the
                    // labels.
                    App.CLBalance = string.IsNullOrEmpty(result[0].CLBalance) ? "0.00" : result[0].CLBalance;
                    App.COFFBalance = string.IsNullOrEmpty(result[0].COFFBalance) ? "0.00" : result[0].COFFBalance;
                    App.SLBalance = string.IsNullOrEmpty(result[0].SLBalance) ? "0.00" : result[0].SLBalance;
                    App.PLBalance = string.IsNullOrEmpty(result[0].PLBalance) ? "0.00" : result[0].PLBalance;
                    if (App.Join_Dt != null)
                    {
                        d = DateTime.ParseExact(App.Join_Dt, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    }

                    pickers();
                }
                else
                {
                    stkForNoRecordFound_Profile.IsVisible = true;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Restores profile fields and a variable list of leave types and balances, for variants
        /// other than "elvaro" and "silver".
        /// </summary>
        private void GetLeaveDataFromLocalDBNew()
        {
            try
            {
                var result = App.repoStorage.GetAllData();
                // With zero or several rows nothing is shown, and no no-record panel is set on
                // this path.
                if (result.Count == 1)
                {
                    // LeaveType and LeaveBalance are comma-separated lists, matched up by
                    // position.
                    List<string> nameOfTypesArr = result[0].LeaveType.Split(',').ToList();
                    List<string> valueOfTypesArr = result[0].LeaveBalance.Split(',').ToList();
                    // Zip pairs the entries by index and stops at the shorter list. For "CL,SL,PL"
                    // and "2,3.5", the pairs are (CL,2) and (SL,3.5), and PL is dropped.
                    List<Tuple<string, string>> pick = nameOfTypesArr.Zip(valueOfTypesArr, (s, i) => new Tuple<string, string>(s, i)).ToList();

                    App.MyEmployeeId = result[0].EmpCode;
                    App.Designation = result[0].Designation;
                    App.Join_Dt = string.IsNullOrEmpty(result[0].Join_Dt) ? null : result[0].Join_Dt;
                    App.Role_Id = result[0].RoleID;
                    App.DeviceId = result[0].DeviceId;
                    // The items source is set before Render, so the horizontal list draws the new
                    // pairs.
                    lstHLstView.ItemsSource = pick;
                    lstHLstView.Render();

                    // Same dd/MM/yyyy rule as the online path. A mismatch throws, the catch below
                    // handles it, and pickers() is skipped.
                    if (App.Join_Dt != null)
                    {
                        d = DateTime.ParseExact(App.Join_Dt, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    }

                    pickers();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
    }
}
