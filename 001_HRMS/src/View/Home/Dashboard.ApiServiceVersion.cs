/*
 * Builds the employee home screen: leave balances, leave application and approval lists, one day's
 * attendance on a calendar, and the current year's upcoming events. The constructor starts
 * GetDashboardData only when an access token is cached, then GetMyAttendance and
 * GetUpcomingEvents. These are async void, so the constructor does not wait for them and each one
 * shows and hides its own activity indicator. The calendar's look is exposed as bindable
 * properties whose change callbacks call Change* methods on this page. Attendance state is shared
 * between LstAttendanceDtl, the date-keyed _events dictionary, lstnew and
 * AllDataClass.Instance.AttendanceData: AddDayIcon fills _events, and UpdateCalander, the tap
 * handler and the refresh handler rebuild day icons from the lists.
 */
using AiForms.Layouts;
using HRMS.API;
using HRMS.CustomControl;
using HRMS.Data;
using HRMS.Enum;
using HRMS.Helper;
using HRMS.Interface;
using HRMS.Model;
using HRMS.Model.ModelClass;
using HRMS.PlatformHelper;
using HRMS.Repository;
using HRMS.ServiceClasses.ServiceClasses;
using HRMS.View.Attendance;
using HRMS.View.Events;
using HRMS.View.Leave;
using HRMS.View.Notification;
using HRMS.View.Payroll;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace HRMS.View.Home
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Dashboard : ContentPage
    {
        #region properties
        #region dependencyproperty
        /// <summary>
        /// Day the attendance queries use: GetMyAttendance and the refresh handler send it
        /// formatted yyyy-MM-dd as both the start and the end, so each request covers this single
        /// day. Its month is also compared against DataCache.Month to decide which entries get day
        /// icons.
        /// </summary>
        public DateTime StartDate
        {
            get { return (DateTime)GetValue(StartDateProperty); }
            set { SetValue(StartDateProperty, value); }
        }

        /// <summary>
        /// Calendar cell border colour; a change goes to ChangeBorderColor with both the new and
        /// the old value.
        /// </summary>
        public Color BorderColor
        {
            get { return (Color)GetValue(BorderColorProperty); }
            set { SetValue(BorderColorProperty, value); }
        }

        /// <summary>
        /// Border width of the selected cell; the default depends on the platform (see
        /// SelectedBorderWidthProperty).
        /// </summary>
        public int SelectedBorderWidth
        {
            get { return (int)GetValue(SelectedBorderWidthProperty); }
            set { SetValue(SelectedBorderWidthProperty, value); }
        }

        public Color SelectedBorderColor
        {
            get { return (Color)GetValue(SelectedBorderColorProperty); }
            set { SetValue(SelectedBorderColorProperty, value); }
        }

        public double SelectedFontSize
        {
            get { return (double)GetValue(SelectedFontSizeProperty); }
            set { SetValue(SelectedFontSizeProperty, value); }
        }


        /// <summary>
        /// Nullable, so null means no date is selected; any change, including back to null, goes to
        /// ChangeSelectedDate.
        /// </summary>
        public DateTime? SelectedDate
        {
            get { return (DateTime?)GetValue(SelectedDateProperty); }
            set { SetValue(SelectedDateProperty, value); }
        }

        /// <summary>
        /// First day of the week for the calendar grid; a change rebuilds the calendar through
        /// ChangeCalendar(CalandarChanges.StartDay).
        /// </summary>
        public DayOfWeek StartDay
        {
            get { return (DayOfWeek)GetValue(StartDayProperty); }
            set { SetValue(StartDayProperty, value); }
        }


        /// <summary>
        /// Only stored: its bindable property has no change callback, so setting it does not redraw
        /// anything.
        /// </summary>
        public ICommand DateCommand
        {
            get { return (ICommand)GetValue(DateCommandProperty); }
            set { SetValue(DateCommandProperty, value); }
        }

        public double DatesFontSize
        {
            get { return (double)GetValue(DatesFontSizeProperty); }
            set { SetValue(DatesFontSizeProperty, value); }
        }

        /// <summary>
        /// Colour for dates that fall outside the shown month, with a matching background colour
        /// property below.
        /// </summary>
        public Color DatesTextColorOutsideMonth
        {
            get { return (Color)GetValue(DatesTextColorOutsideMonthProperty); }
            set { SetValue(DatesTextColorOutsideMonthProperty, value); }
        }

        public Color DatesBackgroundColorOutsideMonth
        {
            get { return (Color)GetValue(DatesBackgroundColorOutsideMonthProperty); }
            set { SetValue(DatesBackgroundColorOutsideMonthProperty, value); }
        }

        public Color WeekdaysTextColor
        {
            get { return (Color)GetValue(WeekdaysTextColorProperty); }
            set { SetValue(WeekdaysTextColorProperty, value); }
        }

        public Color WeekdaysBackgroundColor
        {
            get { return (Color)GetValue(WeekdaysBackgroundColorProperty); }
            set { SetValue(WeekdaysBackgroundColorProperty, value); }
        }

        public double WeekdaysFontSize
        {
            get { return (double)GetValue(WeekdaysFontSizeProperty); }
            set { SetValue(WeekdaysFontSizeProperty, value); }
        }

        /// <summary>
        /// A .NET date format string used for the weekday header labels; with the default "ddd"
        /// each header shows the abbreviated day name.
        /// </summary>
        public string WeekdaysFormat
        {
            get { return (string)GetValue(WeekdaysFormatProperty); }
            set { SetValue(WeekdaysFormatProperty, value); }
        }

        /// <summary>
        /// Shows or hides the weekday header row; its callback sets DayLabels.IsVisible directly
        /// instead of calling a Change* method.
        /// </summary>
        public bool WeekdaysShow
        {
            get { return (bool)GetValue(WeekdaysShowProperty); }
            set { SetValue(WeekdaysShowProperty, value); }
        }

        /// <summary>
        /// The three Disabled* properties style cells that cannot be picked, each with its own
        /// change callback.
        /// </summary>
        public Color DisabledBorderColor
        {
            get { return (Color)GetValue(DisabledBorderColorProperty); }
            set { SetValue(DisabledBorderColorProperty, value); }
        }

        public Color DisabledTextColor
        {
            get { return (Color)GetValue(DisabledTextColorProperty); }
            set { SetValue(DisabledTextColorProperty, value); }
        }

        public double DisabledFontSize
        {
            get { return (double)GetValue(DisabledFontSizeProperty); }
            set { SetValue(DisabledFontSizeProperty, value); }
        }

        /// <summary>
        /// The two arrow commands are only stored; their bindable properties declare no change
        /// callback.
        /// </summary>
        public ICommand RightArrowCommand
        {
            get { return (ICommand)GetValue(RightArrowCommandProperty); }
            set { SetValue(RightArrowCommandProperty, value); }
        }

        public ICommand LeftArrowCommand
        {
            get { return (ICommand)GetValue(LeftArrowCommandProperty); }
            set { SetValue(LeftArrowCommandProperty, value); }
        }

        #endregion dependencyproperty
        #endregion properties


        #region dependencypropertybind

        /// <summary>
        /// The default DateTime.Now is evaluated once, when the static field is initialised, so
        /// every page that never sets StartDate shares that first moment as its default. A change
        /// calls ChangeCalendar(CalandarChanges.StartDate) on the page that owns the value.
        /// </summary>
        public static readonly BindableProperty StartDateProperty = BindableProperty.Create(propertyName: nameof(StartDate), returnType: typeof(DateTime), declaringType: typeof(HRMS.View.Attendance.Calendar), defaultValue: DateTime.Now, defaultBindingMode: BindingMode.TwoWay, propertyChanged: (bindable, oldValue, newValue) =>
         (bindable as Dashboard).ChangeCalendar(CalandarChanges.StartDate));

        /// <summary>
        /// Each callback casts the bindable object to Dashboard and passes the new and the old
        /// value, so a Change* method can compare the two before restyling the cells.
        /// </summary>
        public static readonly BindableProperty BorderColorProperty = BindableProperty.Create(propertyName: nameof(BorderColor), returnType: typeof(Color), declaringType: typeof(HRMS.View.Attendance.Calendar), defaultValue: Color.Silver, defaultBindingMode: BindingMode.TwoWay, propertyChanged: (bindable, oldValue, newValue) =>
            (bindable as Dashboard).ChangeBorderColor((Color)newValue, (Color)oldValue));

        /// <summary>
        /// The default is read once from Device.RuntimePlatform: 3 when running on iOS and 5 on
        /// every other platform.
        /// </summary>
        public static readonly BindableProperty SelectedBorderWidthProperty = BindableProperty.Create(propertyName: nameof(SelectedBorderWidth), returnType: typeof(int), declaringType: typeof(HRMS.View.Attendance.Calendar), defaultValue: Device.RuntimePlatform.Equals(nameof(Device.iOS)) ? 3 : 5, defaultBindingMode: BindingMode.TwoWay, propertyChanged: (bindable, oldValue, newValue) =>
            (bindable as Dashboard).ChangeSelectedBorderWidth((int)newValue, (int)oldValue));

        public static readonly BindableProperty SelectedBorderColorProperty = BindableProperty.Create(propertyName: nameof(SelectedBorderColor), returnType: typeof(Color), declaringType: typeof(HRMS.View.Attendance.Calendar), defaultValue: Color.Transparent, defaultBindingMode: BindingMode.TwoWay, propertyChanged: (bindable, oldValue, newValue) =>
            (bindable as Dashboard).ChangeSelectedBorderColor((Color)newValue, (Color)oldValue));

        public static readonly BindableProperty SelectedFontSizeProperty = BindableProperty.Create(propertyName: nameof(SelectedFontSize), returnType: typeof(double), declaringType: typeof(HRMS.View.Attendance.Calendar), defaultValue: (double)12, defaultBindingMode: BindingMode.TwoWay, propertyChanged: (bindable, oldValue, newValue) =>
            (bindable as Dashboard).ChangeSelectedFontSize((double)newValue, (double)oldValue));

        /// <summary>
        /// The default is null, meaning no selected date; the callback passes only the new value.
        /// </summary>
        public static readonly BindableProperty SelectedDateProperty = BindableProperty.Create(propertyName: nameof(SelectedDate), returnType: typeof(DateTime?), declaringType: typeof(HRMS.View.Attendance.Calendar), defaultValue: null, defaultBindingMode: BindingMode.TwoWay, propertyChanged: (bindable, oldValue, newValue) =>
            (bindable as Dashboard).ChangeSelectedDate((DateTime?)newValue));

        /// <summary>
        /// The default is Monday; a change rebuilds the grid through ChangeCalendar with the
        /// StartDay flag.
        /// </summary>
        public static readonly BindableProperty StartDayProperty = BindableProperty.Create(propertyName: nameof(StartDate), returnType: typeof(DayOfWeek), declaringType: typeof(HRMS.View.Attendance.Calendar), defaultValue: DayOfWeek.Monday, defaultBindingMode: BindingMode.TwoWay, propertyChanged: (bindable, oldValue, newValue) =>
            (bindable as Dashboard).ChangeCalendar(CalandarChanges.StartDay));

        /// <summary>
        /// The DateCommand, RightArrowCommand and LeftArrowCommand properties are created without a
        /// propertyChanged delegate, so a new command is stored and nothing else happens.
        /// </summary>
        public static readonly BindableProperty DateCommandProperty = BindableProperty.Create(propertyName: nameof(DateCommand), returnType: typeof(ICommand), declaringType: typeof(HRMS.View.Attendance.Calendar), defaultValue: null, defaultBindingMode: BindingMode.TwoWay);

        public static readonly BindableProperty DatesFontSizeProperty = BindableProperty.Create(propertyName: nameof(DatesFontSize), returnType: typeof(double), declaringType: typeof(HRMS.View.Attendance.Calendar), defaultValue: (double)12, defaultBindingMode: BindingMode.TwoWay, propertyChanged: (bindable, oldValue, newValue) =>
            (bindable as Dashboard).ChangeDatesFontSize((double)newValue, (double)oldValue));

        /// <summary>
        /// Two-way binding is the default for every property here, so a bound source can also
        /// receive changes made on the page.
        /// </summary>
        public static readonly BindableProperty DatesTextColorOutsideMonthProperty = BindableProperty.Create(propertyName: nameof(DatesTextColorOutsideMonth), returnType: typeof(Color), declaringType: typeof(HRMS.View.Attendance.Calendar), defaultValue: Color.FromHex("#aaaaaa"), defaultBindingMode: BindingMode.TwoWay, propertyChanged: (bindable, oldValue, newValue) =>
           (bindable as Dashboard).ChangeDatesTextColorOutsideMonth((Color)newValue, (Color)oldValue));

        public static readonly BindableProperty DatesBackgroundColorOutsideMonthProperty = BindableProperty.Create(propertyName: nameof(DatesBackgroundColorOutsideMonth), returnType: typeof(Color), declaringType: typeof(HRMS.View.Attendance.Calendar), defaultValue: Color.Transparent, defaultBindingMode: BindingMode.TwoWay, propertyChanged: (bindable, oldValue, newValue) =>
           (bindable as Dashboard).ChangeDatesBackgroundColorOutsideMonth((Color)newValue, (Color)oldValue));

        public static readonly BindableProperty WeekdaysTextColorProperty = BindableProperty.Create(propertyName: nameof(WeekdaysTextColor), returnType: typeof(Color), declaringType: typeof(HRMS.View.Attendance.Calendar), defaultValue: Color.FromHex("#aaaaaa"), defaultBindingMode: BindingMode.TwoWay, propertyChanged: (bindable, oldValue, newValue) =>
           (bindable as Dashboard).ChangeWeekdaysTextColor((Color)newValue, (Color)oldValue));

        public static readonly BindableProperty WeekdaysBackgroundColorProperty = BindableProperty.Create(propertyName: nameof(WeekdaysBackgroundColor), returnType: typeof(Color), declaringType: typeof(HRMS.View.Attendance.Calendar), defaultValue: Color.Red, defaultBindingMode: BindingMode.TwoWay, propertyChanged: (bindable, oldValue, newValue) =>
           (bindable as Dashboard).ChangeWeekdaysBackgroundColor((Color)newValue, (Color)oldValue));

        public static readonly BindableProperty WeekdaysFontSizeProperty = BindableProperty.Create(propertyName: nameof(WeekdaysFontSize), returnType: typeof(double), declaringType: typeof(HRMS.View.Attendance.Calendar), defaultValue: (double)12, defaultBindingMode: BindingMode.TwoWay, propertyChanged: (bindable, oldValue, newValue) =>
            (bindable as Dashboard).ChangeWeekdaysFontSize((double)newValue, (double)oldValue));

        /// <summary>
        /// ChangeWeekdays takes no arguments, so it rebuilds the headers from the current
        /// WeekdaysFormat value.
        /// </summary>
        public static readonly BindableProperty WeekdaysFormatProperty = BindableProperty.Create(propertyName: nameof(WeekdaysFormat), returnType: typeof(string), declaringType: typeof(HRMS.View.Attendance.Calendar), defaultValue: "ddd", defaultBindingMode: BindingMode.TwoWay, propertyChanged: (bindable, oldValue, newValue)
            => (bindable as Dashboard).ChangeWeekdays());

        /// <summary>
        /// Toggles the DayLabels element in place rather than rebuilding any of the calendar.
        /// </summary>
        public static readonly BindableProperty WeekdaysShowProperty = BindableProperty.Create(propertyName: nameof(WeekdaysShow), returnType: typeof(bool), declaringType: typeof(HRMS.View.Attendance.Calendar), defaultValue: true, defaultBindingMode: BindingMode.TwoWay, propertyChanged: (bindable, oldValue, newValue) => (bindable as Dashboard).DayLabels.IsVisible = (bool)newValue);

        public static readonly BindableProperty DisabledBorderColorProperty = BindableProperty.Create(propertyName: nameof(DisabledBorderColor), returnType: typeof(Color), declaringType: typeof(HRMS.View.Attendance.Calendar), defaultValue: Color.FromHex("#cccccc"), defaultBindingMode: BindingMode.TwoWay, propertyChanged: (bindable, oldValue, newValue) =>
            (bindable as Dashboard).ChangeDisabledBorderColor((Color)newValue, (Color)oldValue));

        public static readonly BindableProperty DisabledTextColorProperty = BindableProperty.Create(propertyName: nameof(DisabledTextColor), returnType: typeof(Color), declaringType: typeof(HRMS.View.Attendance.Calendar), defaultValue: Color.FromHex("#dddddd"), defaultBindingMode: BindingMode.TwoWay, propertyChanged: (bindable, oldValue, newValue) =>
           (bindable as Dashboard).ChangeDisabledTextColor((Color)newValue, (Color)oldValue));

        public static readonly BindableProperty DisabledFontSizeProperty = BindableProperty.Create(propertyName: nameof(DisabledFontSize), returnType: typeof(double), declaringType: typeof(HRMS.View.Attendance.Calendar), defaultValue: (double)12, defaultBindingMode: BindingMode.TwoWay, propertyChanged: (bindable, oldValue, newValue) =>
            (bindable as Dashboard).ChangeDisabledFontSize((double)newValue, (double)oldValue));

        public static readonly BindableProperty RightArrowCommandProperty = BindableProperty.Create(propertyName: nameof(RightArrowCommand), returnType: typeof(ICommand), declaringType: typeof(HRMS.View.Attendance.Calendar), defaultValue: null, defaultBindingMode: BindingMode.TwoWay);

        public static readonly BindableProperty LeftArrowCommandProperty = BindableProperty.Create(propertyName: nameof(LeftArrowCommand), returnType: typeof(ICommand), declaringType: typeof(HRMS.View.Attendance.Calendar), defaultValue: null, defaultBindingMode: BindingMode.TwoWay);

        #endregion dependencypropertybind

        /// <summary>
        /// Decides what the hardware back button does: while true, the exit prompt is shown;
        /// otherwise the top modal page is popped.
        /// </summary>
        bool _canClose = true;
        public Dashboard()
        {
            InitializeComponent();
            // Dashboard and leave data need the cached token, so that load is skipped when there
            // is none. The attendance and event requests are started either way.
            if (Model.DataCache.AccessToken != null)
            {
                GetDashboardData();
            }
            GetMyAttendance();
            GetUpcomingEvents();
        }
        #region BackButtonHandling
        /// <summary>
        /// This function will use to close the app on back button click
        /// </summary>
        /// <returns></returns>
        protected override bool OnBackButtonPressed()
        {
            // Returning true below tells Xamarin.Forms that the press was handled, so the page is
            // never popped by the default back navigation.
            if (_canClose)
            {
                ExitApp();
            }
            else
            {
                // Pops only when a modal page is open; the pop is not awaited, so this method
                // returns before the pop finishes.
                if (this.Navigation.ModalStack.Count > 0)
                    this.Navigation.PopModalAsync();
            }
            return true;
        }

        /// <summary>
        /// This method will use show alert to close the app  
        /// </summary>
        async void ExitApp()
        {
            // DisplayAlert resolves to true only when the accept button (LYes) is chosen; choosing
            // LNo leaves the app running.
            if (await DisplayAlert(AppResource.AppResources.LApplicationName, AppResource.AppResources.LExitApp, AppResource.AppResources.LYes, AppResource.AppResources.LNo))
            {
                // The platform name is compared with a resource string, and only on a match is the
                // platform ICloseApp service asked to close the app. On any other platform,
                // confirming does nothing.
                if (Device.RuntimePlatform.Equals(HRMS.AppResource.AppResources.LAndroider))
                {
                    DependencyService.Get<ICloseApp>().CloseApp();
                }
            }
        }
        #endregion BackButtonHandling

        /// <summary>
        /// Sends message "Dashboard" with the string "DashboardApply" as sender, records whether
        /// the leave form should apply or defer, and opens AddLeaveType.
        /// </summary>
        void OnApplyLeaveClicked(object sender, System.EventArgs e)
        {
            MessagingCenter.Send("DashboardApply", "Dashboard");
            // The button text was set by bindProfileSection, so the leave type shown on the
            // dashboard decides this value. Any text other than LApply is stored as "Defer".
            DataCache.CacheLeaveType = btnApplyForLeave.Text == HRMS.AppResource.AppResources.LApply ? "Apply" : "Defer";
            // Navigation is started and not awaited.
            Navigation.PushAsync(new AddLeaveType());
        }

        /// <summary>
        /// Only publishes a message; the page that listens for "Dashboard" decides what opens.
        /// </summary>
        void OnViewAllApplicationsClicked(object sender, System.EventArgs e)
        {
            MessagingCenter.Send("DashboardView", "Dashboard");
        }

        /// <summary>
        /// Navigation to the events page is left to whoever listens for the "Dashboard" message
        /// with this sender string.
        /// </summary>
        void OnViewEventsClicked(object sender, System.EventArgs e)
        {
            //code to open events page
            MessagingCenter.Send("View Events", "Dashboard");
        }

        void OnCalendarSelectionChanged(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// The cast needs the event to come from a Picker; any other sender type throws
        /// InvalidCastException.
        /// </summary>
        void OnPicked(object sender, System.EventArgs e)
        {

            Picker picker = (Picker)sender;
            string mystring = (string)picker.SelectedItem;
        }

        #region Calendar Methods

        /// <summary>
        /// Loads the attendance entries for StartDate into LstAttendanceDtl. The employee key is
        /// the tenant id and the employee code joined by "*": for tenant T and code E it is "T*E".
        /// A null EmployeeCode gives just "T*".
        /// </summary>
        protected async void GetMyAttendance()
        {
            GrdactIndicatorForCalendar.IsVisible = actIndicatorForCalendar.IsRunning = true;
            string empCode = $"{DataCache.CacheTenantId}*{HRMS.Model.DataCache.EmployeeCode?.ToString()}";

            try
            {
                var response = await new APIService().GetMyAttendance(empCode, StartDate.ToString("yyyy-MM-dd"), StartDate.ToString("yyyy-MM-dd"));
                // lstnew tracks days marked by taps. It is reset on every successful response,
                // before the result is checked, so marks from an earlier load do not carry over.
                lstnew.Clear();
                // A null response or list throws here and lands in the catch below, which leaves
                // the previous entries in place.
                if (response.lstAttendanceDtl.Count > 0)
                {
                    LstAttendanceDtl.Clear();

                    for (int i = 0; i < response.lstAttendanceDtl.Count; i++)
                    {
                        LstAttendanceDtl.Add(response.lstAttendanceDtl[i]);
                    }

                    // Selects the queried day on the calendar only when entries came back; an
                    // empty result clears the list without changing the selection.
                    CalendarEvents.SelectedDate = StartDate.ToString("yyyy-MM-dd");
                }
                else
                {
                    LstAttendanceDtl.Clear();
                }

            }
            catch (Exception ex)
            {
                GrdactIndicatorForCalendar.IsVisible = actIndicatorForCalendar.IsRunning = false;
            }
            // Runs after both a successful load and a caught exception, so the indicator is always
            // turned off.
            GrdactIndicatorForCalendar.IsVisible = actIndicatorForCalendar.IsRunning = false;
        }

        /// <summary>
        /// Builds one card per event whose year matches DataCache.Year and adds them to
        /// StkForEvents. An empty event list clears the stack and shows the no-record panel
        /// instead.
        /// </summary>
        protected async void GetUpcomingEvents()
        {
            GrdactIndicatorForEvents.IsVisible = actIndicatorForEvents.IsRunning = true;
            try
            {
                string empCode = $"{DataCache.CacheTenantId}*{HRMS.Model.DataCache.EmployeeCode?.ToString()}";

                var eventResponse = await new APIService().GeteventDetails(empCode);
                // A null response or EventDetails list throws here and is handled by the catch,
                // which only hides the indicator.
                if (eventResponse.EventDetails.Count > 0)
                {
                    StkForEvents.Children.Clear();
                    stkForNoRecordFound_event.IsVisible = false;
                    // id is increased for every event, including those skipped for another year,
                    // so each card's ClassId keeps the event's position in the full response.
                    var id = 0;
                    foreach (var events in eventResponse.EventDetails)
                    {
                        // EventDate needs at least ten characters with the year in its first four,
                        // for example "YYYY MM DD". A shorter or non-numeric value throws and ends
                        // the loop, keeping the cards already added.
                        if (HRMS.Model.DataCache.Year == Convert.ToInt32(events.EventDate.Substring(0, 4)))
                        {
                            // Takes characters 5 to 9 and turns spaces into hyphens: "YYYY MM DD"
                            // becomes "MM-DD", the text of the date label.
                            string dayString = events.EventDate.Substring(5, 5).Replace(" ", "-");
                            // Two equal star columns: the date label goes in column 0 and the
                            // event name in column 1.
                            Grid grdInner = new Grid()
                            {
                                ClassId = id.ToString() + Key.KEY_GRDINNER,
                                RowDefinitions =
                                {
                                    new RowDefinition { Height = new GridLength(1, GridUnitType.Star) }
                                },
                                ColumnDefinitions =
                                {
                                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                                },
                                BackgroundColor=Color.White,
                                Padding = new Thickness(10)
                            };

                            Frame frame = new Frame()
                            {
                                ClassId = id.ToString() + "_" + events.EventDate,
                                BackgroundColor = Color.White,
                                HasShadow = false,
                                Padding = new Thickness(1),
                                CornerRadius = 20,
                                BorderColor = Color.FromHex("#ceccca"),
                                
                            };

                         


                            Label lblDate = new Label()
                            {
                                ClassId = id.ToString() + "_" + events.EventDate + Key.KEY_LBLDATE,
                                Text = dayString,
                                TextColor = Color.Red,
                                HorizontalTextAlignment = TextAlignment.Center,
                                VerticalTextAlignment = TextAlignment.Center,
                                FontSize = 20
                            };
                            // The ClassId puts the date first and then the id, the reverse of the
                            // date label's order.
                            Label lblEventName = new Label()
                            {
                                ClassId = events.EventDate + id.ToString() + Key.KEY_LBLEVENTNAME,
                                Text = events.EventName,
                                FontSize = 12,
                                TextColor = Color.Black,
                                VerticalTextAlignment = TextAlignment.Center,
                                FontAttributes = FontAttributes.Bold,
                                LineBreakMode = LineBreakMode.WordWrap,
                                Margin = new Thickness(0, 0, 10, 0)
                            };
                            grdInner.Children.Add(lblDate, 0, 0);
                            grdInner.Children.Add(lblEventName, 1, 0);
                            frame.Content = grdInner;

                            StkForEvents.Children.Add(frame);
                        }
                        id++;
                    }
                }
                else
                {
                    StkForEvents.Children.Clear();
                    stkForNoRecordFound_event.IsVisible = true;
                }

                GrdactIndicatorForEvents.IsVisible = actIndicatorForEvents.IsRunning = false;
            }
            catch (Exception ex)
            {
                GrdactIndicatorForEvents.IsVisible = actIndicatorForEvents.IsRunning = false;
            }
        }

        #endregion

        #region Leave Methods

        /// <summary>
        /// Adds the shared LeaveViewModel options to the horizontal list and wires clicks to
        /// bindProfileSection. Each call appends the options again and adds another click handler.
        /// In this file, GetDashboardData calls it once per run.
        /// </summary>
        protected void GetLeaveOptions()
        {
            lstHLstView.ItemSource.AddRange(LeaveViewModel.Instance.LeaveOptions);
            lstHLstView.ItemClicked += ((sender, e) =>
            {
                // e.ItemIndex indexes the list's own ItemSource, so it points at the option that
                // was clicked, including options added by earlier calls.
                HorizontalListViewItemSource item = (HorizontalListViewItemSource)lstHLstView.ItemSource[e.ItemIndex];
                bindProfileSection(item.Leavetype);
            });
        }

        /// <summary>
        /// This function will be use to bind profile details section.
        /// </summary>
        /// <returns></returns>
        protected void bindProfileSection(String leavetype)
        {
            // ReadLeaveData is async void and is not awaited, so the lists load in the background
            // while the summary below is updated right away.
            ReadLeaveData(leavetype);
            Device.BeginInvokeOnMainThread(() =>
            {
                var readText2 = "";
                // Contains matches by substring and Find returns the first match, so "PL" selects
                // the first option whose Leavetype contains "PL". If nothing matches, Find returns
                // null and reading TakenLeave throws on the main thread.
                var leavedetails = LeaveViewModel.Instance.LeaveOptions.Find(o => o.Leavetype.Contains(leavetype));
                readText2 = leavedetails.TakenLeave.ToString();
                // Any deferred balance above zero turns the button into Defer; zero or less shows
                // Apply.
                if (leavedetails.DeferredLeave > 0)
                {
                    btnApplyForLeave.Text = AppResource.AppResources.LDefer;
                }
                else
                {
                    btnApplyForLeave.Text = AppResource.AppResources.LApply;
                }
                // Stores the localized LApply or LDefer text, matching the button, for the leave
                // screen opened from here.
                DataCache.CacheLeaveType = btnApplyForLeave.Text == AppResource.AppResources.LApply ? AppResource.AppResources.LApply : AppResource.AppResources.LDefer;
                lblLeaveStatusFR_lbl.Text = readText2;

            });
        }

        /// <summary>
        /// Reads the leave applications of the given type and the approval list from the local
        /// database on a background task. UI changes are posted to the main thread, because
        /// controls must not be touched from the task.
        /// </summary>
        async void ReadLeaveData(String leaveType)
        {
            await Task.Run(async () =>
            {
                DBDataAccessLeave objDBDataAccessLeave = new DBDataAccessLeave();

                List<LeaveApplicationStatusData> leaveDetails = await objDBDataAccessLeave.GetLeaveFromLocal(leaveType);
                if (leaveDetails != null)
                {
                    RespGetLeaveSummaryDataModel oRespGetLeaveSummaryDataModel = new RespGetLeaveSummaryDataModel();
                    var totalCount = leaveDetails.Count;
                    // Totalcount keeps the full number of records, and LeaveCount keeps the page
                    // size ShowRecordCount.
                    DataCache.Totalcount = totalCount;
                    DataCache.LeaveCount = Model.DataCache.ShowRecordCount;
                    // Trims to the page size: with ShowRecordCount 5 and 8 records, the first 5
                    // are kept; with 3 records, all 3 are kept. The trimmed list only decides
                    // between the empty and non-empty views.
                    if (totalCount < Model.DataCache.ShowRecordCount)
                        oRespGetLeaveSummaryDataModel.lstLeaveApplicationStatus = leaveDetails;
                    else if (totalCount > Model.DataCache.ShowRecordCount)
                        oRespGetLeaveSummaryDataModel.lstLeaveApplicationStatus = leaveDetails.Take(Model.DataCache.ShowRecordCount).ToList();
                    if (oRespGetLeaveSummaryDataModel.lstLeaveApplicationStatus.Count == 0)
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            lstLeaveApplication.IsVisible = false;
                            GrdThirdGridRow.IsVisible = false;
                            actIndicatorForLeaveStatus.IsRunning = actIndicatorForLeaveStatus.IsVisible = false;
                            stkForNoRecordFound.IsVisible = true;
                        });
                    }
                    else
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            actIndicatorForLeaveStatus.IsRunning = actIndicatorForLeaveStatus.IsVisible = false;
                            lstLeaveApplication.IsVisible = true;
                            GrdThirdGridRow.IsVisible = true;
                            stkForNoRecordFound.IsVisible = false;
                            // The list view is bound to the full leaveDetails, not to the trimmed
                            // summary list.
                            lstLeaveApplication.ItemsSource = leaveDetails;
                        });
                    }
                }
                else
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        actIndicatorForLeaveStatus.IsRunning = actIndicatorForLeaveStatus.IsVisible = false;
                        stkForNoRecordFound.IsVisible = true;
                        lstLeaveApplication.IsVisible = false;
                        GrdThirdGridRow.IsVisible = false;
                    });
                }
                // Runs after the leave-type branch on every path. Because stkForNoRecordFound is
                // shared with the application list, this approval result decides whether the
                // no-record panel ends up visible.
                List<LeaveApplicationStatusData> GetLeaveFromLocalApproval = await objDBDataAccessLeave.GetLeaveFromLocalApproval();
                Device.BeginInvokeOnMainThread(() =>
                {
                    // Only a null result counts as empty here; an empty non-null list still shows
                    // the approval list and hides the no-record panel.
                    if (GetLeaveFromLocalApproval != null)
                    {
                        lstLeaveApplicationForApproval.IsVisible = true;
                        stkForNoRecordFound.IsVisible = false;
                        lstLeaveApplicationForApproval.ItemsSource = GetLeaveFromLocalApproval;
                    }
                    else
                    {
                        stkForNoRecordFound.IsVisible = true;
                        lstLeaveApplicationForApproval.IsVisible = false;
                    }
                });
            });
        }

        /// <summary>
        /// This function will call for Network call and set OdataService.
        /// </summary>
        /// <returns></returns>
        async void GetDashboardData()
        {
           
            // Fetches the current calendar year's leave figures, writes the four balance labels,
            // then fills the leave option list and shows the PL leave type by default.
            GrdactIndicatorForUserProfile.IsVisible = actIndicatorForUserProfile.IsRunning = true;
            actIndicatorForLeaveStatus.IsRunning = actIndicatorForLeaveStatus.IsVisible = true;
            stkForNoRecordFound.IsVisible = false;
            string effectiveYear = System.DateTime.Now.Year.ToString();
            try
            {
                var response = await new APIService().GetDashboardData(effectiveYear);
                Device.BeginInvokeOnMainThread(() =>
                {
                    // Each label reads "available/applied/deferred", and a missing value prints
                    // "0.0". With available PL 10, applied 2 and no deferred value, lblPL shows
                    // "10/2/0.0". The same pattern is used for CL, COFF and SL on the next lines.
                    lblPL.Text = $"{(response.availableLeave?.PL != null ? response.availableLeave.PL.ToString() : "0.0")}/{(response.appliedLeave?.PL != null ? response.appliedLeave.PL.ToString() : "0.0")}/{(response.deferredLeave?.PL != null ? response.deferredLeave.PL.ToString() : "0.0")}";
                    lblCL.Text = $"{(response.availableLeave?.CL != null ? response.availableLeave.CL.ToString() : "0.0")}/{(response.appliedLeave?.CL != null ? response.appliedLeave.CL.ToString() : "0.0")}/{(response.deferredLeave?.CL != null ? response.deferredLeave.CL.ToString() : "0.0")}";
                    lblCOFF.Text = $"{(response.availableLeave?.COFF != null ? response.availableLeave.COFF.ToString() : "0.0")}/{(response.appliedLeave?.COFF != null ? response.appliedLeave.COFF.ToString() : "0.0")}/{(response.deferredLeave?.COFF != null ? response.deferredLeave.COFF.ToString() : "0.0")}";
                    lblSL.Text = $"{(response.availableLeave?.SL != null ? response.availableLeave.SL.ToString() : "0.0")}/{(response.appliedLeave?.SL != null ? response.appliedLeave.SL.ToString() : "0.0")}/{(response.deferredLeave?.SL != null ? response.deferredLeave.SL.ToString() : "0.0")}";
                    stkForNoRecordFound_Profile.IsVisible = false;
                });

                // These run only after the dashboard call succeeds; if it throws, the option list
                // and the default PL view are not built.
                GetLeaveOptions();
                bindProfileSection("PL");
            }
            catch (Exception ex)
            {
            }

            // Reached after both success and failure, so both indicators are switched off either
            // way.
            GrdactIndicatorForUserProfile.IsVisible = actIndicatorForUserProfile.IsRunning = false;
            actIndicatorForLeaveStatus.IsRunning = actIndicatorForLeaveStatus.IsVisible = false;

        }
        #endregion

        /// <summary>
        /// This populates the _events dict
        /// </summary>
        /// <returns></returns>
        async void UpdateEvents()
        {
            // Uses the same "tenant*code" key as the other attendance calls. The result replaces
            // the shared AllDataClass.Instance.AttendanceData.
            string empCode = $"{DataCache.CacheTenantId}*{HRMS.Model.DataCache.EmployeeCode?.ToString()}";
            AllDataClass.Instance.AttendanceData = await new APIService().GetMonthlyAttendanceSummaryDetails(empCode, 0);
            // Stores the object's ToString text under "AttendanceMonthlyData", or null when that
            // text is blank.
            Application.Current.Properties["AttendanceMonthlyData"] = (string.IsNullOrWhiteSpace(Convert.ToString(AllDataClass.Instance.AttendanceData)) ? null : Convert.ToString(AllDataClass.Instance.AttendanceData));
            foreach (var att in AllDataClass.Instance.AttendanceData.lstGetMonthlyAttendanceSummaryDetails)
            {
                // Months are compared as text: StartDate.Month turns 4 into "4", and a blank
                // DataCache.Month counts as "0". So a cached "04" never matches. When StartDate is
                // in another month than DataCache.Month, only entries dated in DataCache.Month get
                // icons; otherwise every entry does.
                if (Convert.ToString(StartDate.Month) != (string.IsNullOrWhiteSpace(Convert.ToString(HRMS.Model.DataCache.Month)) ? "0" : HRMS.Model.DataCache.Month))
                {
                    string s = att.AttendanceDt;
                    DateTime dt = new DateTime();
                    dt = Culture.ToDateTimeWithCurrentCulture(s);
                    if (Convert.ToString(dt.Month) == (string.IsNullOrWhiteSpace(Convert.ToString(HRMS.Model.DataCache.Month)) ? "0" : HRMS.Model.DataCache.Month))
                    {
                        AddDayIcon(att.AttendanceDt, att);
                    }
                }
                else
                {
                    AddDayIcon(att.AttendanceDt, att);
                }
            }
        }

        /// <summary>
        /// Rebuilds the day icons, but only when StartDate's month text equals DataCache.Month
        /// (blank counts as "0"); otherwise nothing happens. It reads
        /// AllDataClass.Instance.AttendanceData, so that object has to be loaded first.
        /// </summary>
        void UpdateCalander()
        {
            List<LstAttendanceDtlDA> tempList = new List<LstAttendanceDtlDA>();
            if (Convert.ToString(StartDate.Month) == (string.IsNullOrWhiteSpace(Convert.ToString(HRMS.Model.DataCache.Month)) ? "0" : HRMS.Model.DataCache.Month))
            {
                if (AllDataClass.Instance.AttendanceData.lstGetMonthlyAttendanceSummaryDetails != null && AllDataClass.Instance.AttendanceData.lstGetMonthlyAttendanceSummaryDetails.Count > 0)
                {
                    // Summary entries with a null date are skipped, and only those whose parsed
                    // month equals DataCache.Month get an icon.
                    foreach (var att in AllDataClass.Instance.AttendanceData.lstGetMonthlyAttendanceSummaryDetails)
                    {
                        if (att.AttendanceDt != null)
                        {
                            string s = att.AttendanceDt;
                            DateTime dt = new DateTime();
                            dt = Culture.ToDateTimeWithCurrentCulture(s);
                            if (Convert.ToString(dt.Month) == (string.IsNullOrWhiteSpace(Convert.ToString(HRMS.Model.DataCache.Month)) ? "0" : HRMS.Model.DataCache.Month))
                            {
                                AddDayIcon(att.AttendanceDt, att);
                            }
                        }
                    }
                    // Adds the day's own entries that no summary date contains. This comes after
                    // the summary loop, so for a date found in both, the summary entry stays in
                    // _events.
                    foreach (var s in LstAttendanceDtl)
                    {
                        var availableval = AllDataClass.Instance.AttendanceData.lstGetMonthlyAttendanceSummaryDetails.Any(ss => ss.AttendanceDt != null && ss.AttendanceDt.Contains(s.AttendanceDt));
                        if (!availableval)
                            tempList.Add(s);
                    }
                    tempList.ForEach(s => AddDayIcon(s.AttendanceDt, s));
                }
                else
                {
                    // With no summary entries, every entry in LstAttendanceDtl gets its icon.
                    if (LstAttendanceDtl != null && LstAttendanceDtl.Count > 0)
                    {
                        LstAttendanceDtl.ForEach(ss => AddDayIcon(ss.AttendanceDt, ss));
                    }
                }
            }

        }

        /// <summary>
        /// Records a single entry in _events for the date it names. The string must parse exactly
        /// with DmYDateTimeFormat under the installed UI culture; anything else is ignored without
        /// an error.
        /// </summary>
        void AddDayIcon(string day, LstAttendanceDtlDA lstAttendanceDtlDA)
        {
            if (!DateTime.TryParseExact($"{day}",
                Model.DataCache.DmYDateTimeFormat,
                System.Globalization.CultureInfo.InstalledUICulture,
                System.Globalization.DateTimeStyles.None,
                out DateTime d))
            {
                return;
            }

            if (!_events.ContainsKey(d))
            {
                _events.Add(d, new List<LstAttendanceDtlDA>());
            }

            // Replaces the date's list with a new one holding only this entry, so the last call
            // for a date wins. A null entry passes null to the List copy constructor, which throws
            // ArgumentNullException.
            _events[d] = new List<LstAttendanceDtlDA>(lstAttendanceDtlDA == null ? null : new List<LstAttendanceDtlDA>() { lstAttendanceDtlDA });
        }
        /// <summary>
        /// AttendanceDt strings of days marked by tapping; GetMyAttendance clears it on each
        /// successful load.
        /// </summary>
        IList<string> lstnew = new List<string>();
        /// <summary>
        /// Toggles the tapped day. An entry already in LstAttendanceDtl is removed and its icon
        /// hidden or redrawn; when no entry matches and the list has entries, the list is cleared
        /// and the calendar is redrawn.
        /// </summary>
        void CalendarEvents_OnDateTapped(object sender, DateTime e)
        {
            var t = sender as Views.CalendarCell;
            // The tapped date is formatted with the same DmYDateTimeFormat that AddDayIcon parses,
            // so string equality against AttendanceDt finds the entry.
            var date = e.ToString(Model.DataCache.DmYDateTimeFormat);
            var result = LstAttendanceDtl?.FirstOrDefault(s => s.AttendanceDt.Equals(date));
            if (result != null)
            {
                if (LstAttendanceDtl.Contains(result))
                {
                    LstAttendanceDtl.Remove(result);
                    if (lstnew.Count > 0)
                        lstnew.Remove(result.AttendanceDt);
                    // Status images are named by the part of AttendanceDt before the first
                    // KEY_SLASH separator, followed by KEY_IMGSTATUS.
                    var imgStatus = CalendarEvents.FindByName<Image>(result.AttendanceDt.Split(HRMS.Model.Key.KEY_SLASH)[0] + HRMS.Model.Key.KEY_IMGSTATUS);
                    // "1" means entries remain, so the icons are rebuilt from the lists; "2" means
                    // the list is now empty, so this cell's events and image are cleared and its
                    // date key is removed from _events.
                    var identifier = LstAttendanceDtl.Count > 0 ? "1" : "2";
                    switch (identifier)
                    {
                        case "1":
                            UpdateCalander();
                            break;
                        case "2":
                            t.Events = null;
                            imgStatus.IsVisible = false;
                            _events.Remove(e);
                            break;
                    }
                }
                else
                {
                    Image img;
                    var q = result;
                    var f = q.AttendanceDt.Split(HRMS.Model.Key.KEY_SLASH)[0];
                    if (CalendarEvents.FindByName<Image>(f + HRMS.Model.Key.KEY_IMGSTATUS) != null)
                    {
                        img = CalendarEvents.FindByName<Image>(f + HRMS.Model.Key.KEY_IMGSTATUS);
                        if (img != null)
                        {
                            img.IsVisible = true;
                            var image = img;
                            // Each of the four status keys has a light and a dark icon, picked by
                            // IsDarkModeActivated. Any other status leaves the source unchanged,
                            // but the image is still made visible.
                            switch (result.AttendanceStatus)
                            {

                                case HRMS.Model.Key.KEY_STATUSP:
                                    image.Source = HRMS.Model.DataCache.IsDarkModeActivated ? HRMS.Model.Key.KEY_CHECKLIGHT : HRMS.Model.Key.KEY_CHECKDARK;
                                    break;
                                case HRMS.Model.Key.KEY_STATUSA:
                                    image.Source = HRMS.Model.DataCache.IsDarkModeActivated ? HRMS.Model.Key.KEY_XLIGHT : HRMS.Model.Key.KEY_XDARK;
                                    break;
                                case HRMS.Model.Key.KEY_STATUSL:
                                    image.Source = HRMS.Model.DataCache.IsDarkModeActivated ? HRMS.Model.Key.KEY_LEAVELIGHT : HRMS.Model.Key.KEY_LEAVEDARK;
                                    break;
                                case HRMS.Model.Key.KEY_STATUSC:
                                    image.Source = HRMS.Model.DataCache.IsDarkModeActivated ? HRMS.Model.Key.KEY_DARKALTDARK : HRMS.Model.Key.KEY_FALTLIGHT;
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                    if (!(LstAttendanceDtl.Contains(result)))
                        LstAttendanceDtl.Add(result);
                    // The date is added even when it is already in lstnew, so the list can hold
                    // duplicates.
                    lstnew.Add(result.AttendanceDt);
                    // Every remembered day gets the icon of the tapped entry's status, not its
                    // own.
                    foreach (var r in lstnew)
                    {
                        var val = r.Split(HRMS.Model.Key.KEY_SLASH)[0];
                        if (CalendarEvents.FindByName<Image>(val + HRMS.Model.Key.KEY_IMGSTATUS) != null)
                        {
                            img = CalendarEvents.FindByName<Image>(val + HRMS.Model.Key.KEY_IMGSTATUS);
                            if (img != null)
                            {
                                img.IsVisible = true;
                                var image = img;
                                switch (result.AttendanceStatus)
                                {

                                    case HRMS.Model.Key.KEY_STATUSP:
                                        image.Source = HRMS.Model.DataCache.IsDarkModeActivated ? HRMS.Model.Key.KEY_CHECKLIGHT : HRMS.Model.Key.KEY_CHECKDARK;
                                        break;
                                    case HRMS.Model.Key.KEY_STATUSA:
                                        image.Source = HRMS.Model.DataCache.IsDarkModeActivated ? HRMS.Model.Key.KEY_XLIGHT : HRMS.Model.Key.KEY_XDARK;
                                        break;
                                    case HRMS.Model.Key.KEY_STATUSL:
                                        image.Source = HRMS.Model.DataCache.IsDarkModeActivated ? HRMS.Model.Key.KEY_LEAVELIGHT : HRMS.Model.Key.KEY_LEAVEDARK;
                                        break;
                                    case HRMS.Model.Key.KEY_STATUSC:
                                        image.Source = HRMS.Model.DataCache.IsDarkModeActivated ? HRMS.Model.Key.KEY_DARKALTDARK : HRMS.Model.Key.KEY_FALTLIGHT;
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                    }
                    UpdateCalander();
                }
            }
            else
            {
                // A tap on a day with no entry clears every selection and then redraws from the
                // summary data alone.
                if (LstAttendanceDtl != null && LstAttendanceDtl.Count > 0)
                {
                    LstAttendanceDtl.Clear();
                    UpdateCalander();
                    lstnew.Remove(date);
                }
            }
        }

        /// <summary>
        /// This clears and recalculates the calendar
        /// </summary>
        /// <returns></returns>

        async void Calander_OnRefreshButtonClick(object sender, EventArgs e)
        {
            // The fetch and icon updates run on a background task; this handler resumes after the
            // task and then turns the indicator off.
            GrdactIndicatorForCalendar.IsVisible = actIndicatorForCalendar.IsRunning = true;

            await Task.Run(async () =>
            {
                string empCode = $"{DataCache.CacheTenantId}*{HRMS.Model.DataCache.EmployeeCode?.ToString()}";
                // Stores a single-day GetMyAttendance response in the shared AttendanceData slot
                // that UpdateEvents fills with monthly data, so UpdateCalander then reads this
                // response.
                AllDataClass.Instance.AttendanceData = await new APIService().GetMyAttendance(empCode, StartDate.ToString("yyyy-MM-dd"), StartDate.ToString("yyyy-MM-dd"));
                foreach (var att in AllDataClass.Instance.AttendanceData.lstAttendanceDtl)
                {
                    // Same month filter as UpdateEvents: when StartDate's month text differs from
                    // DataCache.Month (blank counts as "0"), only entries dated in DataCache.Month
                    // get icons.
                    if (Convert.ToString(StartDate.Month) != (string.IsNullOrWhiteSpace(Convert.ToString(HRMS.Model.DataCache.Month)) ? "0" : HRMS.Model.DataCache.Month))
                    {
                        string s = att.AttendanceDt;
                        DateTime dt = new DateTime();
                        dt = Culture.ToDateTimeWithCurrentCulture(s);
                        if (Convert.ToString(dt.Month) == (string.IsNullOrWhiteSpace(Convert.ToString(HRMS.Model.DataCache.Month)) ? "0" : HRMS.Model.DataCache.Month))
                        {
                            AddDayIcon(att.AttendanceDt, att);
                        }
                    }
                    else
                        AddDayIcon(att.AttendanceDt, att);
                }

                // The day's entries are processed after the fetched ones, so for a date present in
                // both, this entry is the one left in _events.
                foreach (var att in LstAttendanceDtl)
                {
                    if (Convert.ToString(StartDate.Month) != (string.IsNullOrWhiteSpace(Convert.ToString(HRMS.Model.DataCache.Month)) ? "0" : HRMS.Model.DataCache.Month))
                    {
                        string s = att.AttendanceDt;
                        DateTime dt = new DateTime();
                        dt = Culture.ToDateTimeWithCurrentCulture(s);
                        if (Convert.ToString(dt.Month) == (string.IsNullOrWhiteSpace(Convert.ToString(HRMS.Model.DataCache.Month)) ? "0" : HRMS.Model.DataCache.Month))
                        {
                            AddDayIcon(att.AttendanceDt, att);
                        }
                    }
                    else
                        AddDayIcon(att.AttendanceDt, att);
                }
            });

            GrdactIndicatorForCalendar.IsVisible = actIndicatorForCalendar.IsRunning = false;
        }

        /// <summary>
        /// Sends message "Dashboard" with sender "OpenLeaveSummary", then pushes a PayrollPage
        /// built from the cached employee, company and tenant codes with Common.Dashboard. The push
        /// is not awaited.
        /// </summary>
        void ViewSummary_Tapped(object sender, EventArgs e)
        {
            MessagingCenter.Send("OpenLeaveSummary", "Dashboard");
            var page = new PayrollPage(HRMS.Model.DataCache.EmployeeCode, HRMS.Model.DataCache.CompanyCode, HRMS.Model.DataCache.TenantCode, Common.Dashboard);
            Navigation.PushAsync(page);
        }

    }
}
