/*
 * Sets up the HRMS dashboard page: the constructor shows or hides sections according to the
 * App.pname edition, the platform and the user's role, then adds notification, refresh and
 * favorite toolbar items. The refresh and favorite actions only act when none of the page's four
 * loading indicators is active. Refresh rebuilds the whole page as a new Dashboard instance rather
 * than reloading data in place. The fields hold list data, calendar layout grids, attendance
 * status text, hex colour codes, and the selected month and year.
 */
using static HRMS.ServiceClasses.ServiceClasses;
// using HRMSService.ServiceClasses.ServiceClasses;
using Plugin.Geolocator;
using Plugin.Geolocator.Abstractions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using HRMS.Controls;
// using HRMS.Base;
using System.Net.Http;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Services;
using HRMS.View.Notification;
using FFImageLoading.Helpers.Gif;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Xamarin.Forms.Xaml;
using System.Net.Http.Headers;
using Stormlion.ImageCropper;
using Newtonsoft.Json;
using HRMS.TableAttributes;
using System.Timers;
using HRMS.AppResource;
using HRMS.Interface;
using HRMS.CustomControl;
// using HRMS.ContentPages;
// using HRMS.Base.Service;
// using static HRMSService.ServiceClasses.ServiceClasses.Employee;
// using static HRMS.ServiceClasses.ServiceClasses.EmployeeProfileDetails;
using HRMS.View.MenuMaster;

namespace HRMS.View.Home
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Dashboard : ContentPage
    {

        #region Attribute

        ObservableCollection<SbEventLst> lstEventList;
        List<LeaveApplication> lstObjLeaveApplication;
        List<LeaveApproval> lstCommanApproval;
        List<AttendanceDetailList> ObjLstAttendanceDtl;
        LeaveApplication objLeaveApplication;
        DateTime d;
        public new StackLayout MonthNavigationLayout { get; protected set; }
        IGetAppVersion AppVersion = DependencyService.Get<IGetAppVersion>();
        ToolbarItem toolbarItem;
        ToolbarItem toolbarItem1;
        ToolbarItem toolbarItem2;
        DateTime CurrentDate = DateTime.Now;


        ServiceClasses.ServiceClasses.Profile objProfile;

        List<LeaveLst> objLstLeaveLst;
        List<LeaveLst> tempobj;

        /// <summary>
        /// One favorite panel is created per page instance, and the "My Favorite" toolbar item
        /// shows or hides it.
        /// </summary>
        public FavoritePanel itm = new FavoritePanel();

        int flag;
        /// <summary>
        /// Both counts start at 10 and are not changed by the constructor.
        /// </summary>
        int listRecordsCount = 10;
        int listEventCount = 10;

        /// <summary>
        /// Maps full English month names to 1-based month numbers, e.g. "March" gives 3, so a
        /// displayed month name can be turned into a numeric month.
        /// </summary>
        Dictionary<String, int> Months = new Dictionary<string, int>
        {
            {"January",1 },
            {"February",2 },
            {"March",3 },
            {"April",4 },
            {"May",5 },
            {"June",6 },
            {"July",7 },
            {"August",8 },
            {"September",9 },
            {"October",10 },
            {"November",11 },
            {"December",12 }
        };
        /// <summary>
        /// Starts empty, and the constructor adds no entries.
        /// </summary>
        Dictionary<String, int> Years = new Dictionary<string, int>();
        StackLayout sl = new StackLayout();
        public Grid DayLabels;
        public Grid MainCalendar;
        public Grid MainGrid;
        List<Label> labels;
        List<RoundedButton> buttons;
        bool _canClose = true;


        List<LstAttendanceDtlDA> ListObjAttendanceTblList;

        /// <summary>
        /// Attendance status texts are plain string fields, so a match against them depends on
        /// exact spelling, spacing and punctuation, such as the trailing period in "Paid Holiday.".
        /// </summary>
        string strFullDay = "Full Day Present";
        string strFullDay1 = "Full Day";
        string strOnLeave = "Full Day Leave";
        string strOD = "OD Full Day Present";
        string strAbsent = "Absent";
        string strFirstHalfPresent = "First Half Present";
        string strSecondHalfPresent = "Second Half Present";
        string strFirstHalfAbsent = "First Half Absent";
        string strSecondHalfAbsent = "Second Half Absent";

        string strHalfDayWeekOff = "Half Day Weekly Off";
        string strHalfDayWeekOffSun = "Half Day Weekly Off : Sunday";
        string strHalfDayWeekOffMon = "Half Day Weekly Off : Monday";
        string strHalfDayWeekOffTue = "Half Day Weekly Off : Tuesday";
        string strHalfDayWeekOffWed = "Half Day Weekly Off : Wednesday";
        string strHalfDayWeekOffThur = "Half Day Weekly Off : Thursday";
        string strHalfDayWeekOffFri = "Half Day Weekly Off : Friday";
        string strHalfDayWeekOffSat = "Half Day Weekly Off : Saturday";
        string strHoliday = "Paid Holiday.";
        string strHolidays = "Holiday";
        string strWeekOff = "Weekly Off";
        string strWeekOffSun = "Weekly Off : Sunday";
        string strWeekOffMon = "Weekly Off : Monday";
        string strWeekOffTue = "Weekly Off : Tuesday";
        string strWeekOffWed = "Weekly Off : Wednesday";
        string strWeekOffThur = "Weekly Off : Thursday";
        string strWeekOffFri = "Weekly Off : Friday";
        string strWeekOffSat = "Weekly Off : Saturday";
        string strWeekOffHolidaySun = "Weekly Off : Sunday Paid Holiday.";

        /// <summary>
        /// Compile-time colour codes in #RRGGBB form, e.g. "#FE0000" is full red with no green or
        /// blue.
        /// </summary>
        const string fullDayLightGreenHex = "#00B050";
        const string halfDayBlueHex = "#0032CA";
        const string absentRedHex = "#FE0000";
        const string holidayGreyHex = "#4D8597";
        const string weekOffPinkHex = "#A733A0";
        const string onLeaveOrangeHex = "#FF5F31";
        const string onDutyGreenHex = "#556B2F";

        /// <summary>
        /// Formats the current time as dd/MM/yyyy and parses it back with the same format, which
        /// drops the time of day. For example, 14:30 on a given day becomes 00:00 on that day. A
        /// null format provider means the current culture's date separator is used on both sides,
        /// so the round trip stays consistent.
        /// </summary>
        DateTime currDate = DateTime.ParseExact(DateTime.Now.ToString("dd/MM/yyyy"), "dd/MM/yyyy", null);

        /// <summary>
        /// The selected month and year start at the current ones.
        /// </summary>
        int selectedmonth = DateTime.Now.Month;
        int selectedyear = DateTime.Now.Year;

        #endregion

        #region Methods

        /// <summary>
        /// Builds the page once. Every step sits in one try block, so an exception logs its message
        /// and leaves the page only partly configured.
        /// </summary>
        public Dashboard()
        {
            try
            {
                InitializeComponent();
                NavigationPage.SetBackButtonTitle(this, "");

                #region fr_lbl

                // The "silver" edition shows only the apply-for-leave button, spread across both
                // columns from column 0 and aligned left. The profile, events, leave-status label
                // and their indicators are hidden.
                if (App.pname == "silver")
                {
                    btnApplyForLeave.IsVisible = true;
                    Grid.SetColumnSpan(btnApplyForLeave, 2);
                    Grid.SetColumn(btnApplyForLeave, 0);
                    btnApplyForLeave.HorizontalOptions = LayoutOptions.Start;
                    lblLeaveStatusFR_lbl.IsVisible = false;
                    GrdForUserProfileNew.IsVisible = false;
                    grdUpcomingEventHeader.IsVisible = false;
                    GrdForEvents.IsVisible = false;
                    stkForNoRecordFound_event.IsVisible = false;
                    FirstBorder.IsVisible = false;
                    GrdactIndicatorForUserProfile.IsVisible = false;
                }
                else
                {
                    // All other editions show the leave status label, the first border, the events
                    // header and the profile loading indicator.
                    lblLeaveStatusFR_lbl.IsVisible = true;
                    FirstBorder.IsVisible = true;
                    grdUpcomingEventHeader.IsVisible = true;
                    GrdactIndicatorForUserProfile.IsVisible = true;
                }
                #endregion fr_lbl

                // On iOS the favorite stack stays in the layout but starts disabled. Elsewhere it
                // starts hidden. The favorite toolbar item later flips IsEnabled or IsVisible to
                // match.
                if (Device.RuntimePlatform.Equals("iOS"))
                {
                    Favstk.IsEnabled = false;
                }
                else
                {
                    Favstk.IsVisible = false;
                }

                // The events area gets a quarter of the device height, e.g. a device height of 800
                // gives 200.
                ScrlForEvents.HeightRequest = (App.DeviceHeight * 0.25);
                GrdForEvents.HeightRequest = (App.DeviceHeight * 0.25);
                // The page is its own binding context, so XAML bindings resolve against the page's
                // public members such as MonthNavigationLayout.
                this.BindingContext = this;
                // Users whose role is reporting-to or HOD get the approval-status caption, and
                // everyone else gets the plain status caption.
                if (App.Role_Id == AppResources.LRptto || App.Role_Id == AppResources.LHOD)
                {
                    lblLeaveStatus.Text = AppResources.LLeaveApproveStatus;
                }
                else
                {
                    lblLeaveStatus.Text = AppResources.LStatus;
                }
                // For the "elvaro" edition there are no notification or refresh toolbar items,
                // and dashboard notifications are not requested.
                if (App.pname != "elvaro")
                {
                    // Toolbar order 0. The push to NotificationPage is not awaited.
                    toolbarItem1 = new ToolbarItem(AppResources.LNotification, AppResources.ImgNotificationBarIcon, () =>
                    {
                        Navigation.PushAsync(new NotificationPage());
                    }, ToolbarItemOrder.Primary, 0);

                    // Sets App.RefreshCalPage before the guard is checked, so the flag is set even
                    // when the refresh itself is skipped. The rebuild only runs when no loading
                    // indicator is active and an internet connection is present, and otherwise the
                    // tap does nothing.
                    toolbarItem2 = new ToolbarItem(AppResources.LRefersh, AppResources.ImgRefresh, async () =>
                    {
                        try
                        {
                            App.RefreshCalPage = true;
                            if (GrdactIndicatorForUserProfile.IsVisible == false && actIndicatorForLeaveStatus.IsRunning == false && GrdactIndicatorForCalendar.IsVisible == false
                                            && actIndicatorForEvents.IsRunning == false)
                            {

                                if (App.CheckInternetConnection())
                                {
                                    #region android
                                    // On Android a fresh Dashboard is inserted ahead of this page
                                    // and the stack is popped to root, discarding this instance.
                                    // On iOS the application's MainPage is replaced by a new
                                    // MenuMaster whose Detail wraps a fresh Dashboard. Other
                                    // platforms get no refresh.
                                    if (Device.RuntimePlatform.Equals("Android"))
                                    {
                                        Navigation.InsertPageBefore(new Dashboard(), this);
                                        await Navigation.PopToRootAsync();
                                    }
                                    #endregion android
                                    else if (Device.RuntimePlatform.Equals("iOS"))
                                    {
                                        #region iOS

                                        Application.Current.MainPage = new MenuMaster.MenuMaster(false, "")
                                        {
                                            Detail = new NavigationPage(new Dashboard())
                                        };

                                        #endregion iOS
                                    }
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            // A failure during refresh is only written to the console, and the
                            // page stays as it was.
                            System.Console.WriteLine(e.Message);
                        }
                    }, ToolbarItemOrder.Primary, 1);

                    this.ToolbarItems.Add(toolbarItem1);
                    this.ToolbarItems.Add(toolbarItem2);
                }
                // Resets flag to 0 for this page instance.
                flag = 0;
                // Toolbar order 2. It uses the same four-indicator guard as refresh, so taps
                // during loading are ignored.
                toolbarItem = new ToolbarItem("My Favorite", "myfavorite_icon", async () =>
                {
                    if (!GrdactIndicatorForUserProfile.IsVisible && !actIndicatorForLeaveStatus.IsRunning && !GrdactIndicatorForCalendar.IsVisible && !actIndicatorForEvents.IsRunning)
                    {
                        itm.AnimatePanel();
                        if (Device.RuntimePlatform.Equals("iOS"))
                        {
                            // Enabling and then disabling when the panel is not showing leaves
                            // IsEnabled equal to PanelShowing after AnimatePanel has run.
                            Favstk.IsEnabled = true;

                            if (!itm.PanelShowing)
                            {
                                Favstk.IsEnabled = false;
                            }
                        }
                        else
                        {
                            // On non-iOS platforms the page scrolls to the top first, then the
                            // stack's visibility follows PanelShowing.
                            await Scrl.ScrollToAsync(0, 0, true);

                            if (!itm.PanelShowing)
                            {
                                Favstk.IsVisible = false;
                            }
                            else
                            {
                                Favstk.IsVisible = true;
                            }
                        }
                    }
                }, ToolbarItemOrder.Primary, 2);
                this.ToolbarItems.Add(toolbarItem);

                if (App.pname != "elvaro")
                    CallWebServiceForGetDashboardNotification();
            }
            catch (Exception m)
            {
                System.Console.WriteLine(m.Message);
            }
        }

        #endregion

    }
}
