/*
 * Runs the dashboard's navigation tiles and its month calendar of attendance. A tile tap matches
 * the tapped layout's ClassId against localized titles and pushes the matching page.
 * FillCalendarWindows builds a 6-by-7 grid of date buttons and loads the month of StartDate. The
 * year and month pickers then move StartDate and keep it between the joining month and the current
 * month. After each move they reload ListObjAttendanceTblList, from the web service when online or
 * from the local repository otherwise, and redraw through ChangeCalendar. Tapping a date button
 * looks up that day's row in ListObjAttendanceTblList and opens AttendanceDetails for it, so taps
 * do nothing until a load has filled that list.
 */
using HRMS.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using HRMS.CommonClass;
// using HRMS.Enum;
// using HRMS.RestClient;
using Xamarin.Forms;
using static HRMS.ServiceClasses.ServiceClasses;
using HRMS.View.MenuMaster;
using HRMS.View.Attendance;
using HRMS.TableAttributes;
using System.Threading.Tasks;
using HRMS.AppResource;
using static HRMS.AppResource.AppResources;

namespace HRMS.View.Home
{
    public partial class Dashboard : ContentPage
    {
        /// <summary>
        /// Compares the sender's ClassId with localized title strings in a fixed order, and the
        /// first equal title decides which page is pushed onto the navigation stack. A null
        /// ClassId, or one that matches no title, does nothing.
        /// </summary>
        public async void favImg_Tapped(object sender, EventArgs args)
        {
            var Name = (((StackLayout)sender) as StackLayout).ClassId;
            if (Name != null)
            {
                if (Name.Equals(AppResources.TitleAttendanceCalendar))
                {
                    await Navigation.PushAsync(new HRMS.View.Attendance.AttendanceCalendar());
                }
                else if (Name.Equals(AppResources.TitleAttendanceTable))
                {
                    await Navigation.PushAsync(new AttendanceList());
                }
                else if (Name.Equals(AppResources.TitleHolidayList))
                {
                    await Navigation.PushAsync(new Holidays());
                }
                else if (Name.Equals(AppResources.TitlePayslip))
                {
                    await Navigation.PushAsync(new HRMS.View.Attendance.Payslip());
                }
                else if (Name.Equals(AppResources.TitleTimeSheetRecord))
                {
                    await Navigation.PushAsync(new HRMS.View.Attendance.TimeSheetReport());
                }
                else if (Name.Equals(AppResources.TitleTimeSheetEntry))
                {
                    await Navigation.PushAsync(new HRMS.View.Attendance.TimeSheetEntry());
                }
                else if (Name.Equals(AppResources.TitleCheckInOut))
                {
                    await Navigation.PushAsync(new CheckInOut());
                }
                else if (Name.Equals(AppResources.TitleCheckInOutStatus))
                {
                    await Navigation.PushAsync(new CheckInOutStatus());
                }
                else if (Name.Equals(AppResources.TitleApplicationForm))
                {
                    await Navigation.PushAsync(new HRMS.View.Leave.ApplicationForm());
                }
                else if (Name.Equals(AppResources.TitleStatus))
                {
                    await Navigation.PushAsync(new HRMS.View.Leave.ApplicationStatus());
                }
                else if (Name.Equals(AppResources.TitleApplicationApproval))
                {
                    await Navigation.PushAsync(new HRMS.View.Leave.ApplicationApproval());
                }
                else if (Name.Equals(AppResources.TitleApplicationFormNew))
                {
                    // TitleApplicationFormNew opens the same ApplicationForm page as
                    // TitleApplicationForm, and TitleApplicationApprovalNew below reuses
                    // ApplicationApproval in the same way.
                    await Navigation.PushAsync(new HRMS.View.Leave.ApplicationForm());
                }
                else if (Name.Equals(AppResources.TitleStatus) || Name.Equals(TitleApplicationStatus) || Name.Equals("Application Status"))
                {
                    // TitleStatus is already taken by an earlier branch, so this push is reached
                    // only through TitleApplicationStatus, which comes from the static import of
                    // AppResources, or through the literal text "Application Status".
                    await Navigation.PushAsync(new HRMS.View.Leave.ApplicationStatus());
                }
                else if (Name.Equals(AppResources.TitleApplicationApprovalNew))
                {
                    await Navigation.PushAsync(new HRMS.View.Leave.ApplicationApproval());
                }
                else if (Name.Equals(AppResources.TitleEventList))
                {
                    await Navigation.PushAsync(new HRMS.View.CompanyComm.CompanyEvents());
                }
                else if (Name.Equals(AppResources.TitleDocument))
                {
                    await Navigation.PushAsync(new HRMS.View.CompanyComm.Documents());
                }
                else if (Name.Equals(AppResources.TitleOpinionPoll))
                {
                    await Navigation.PushAsync(new HRMS.View.CompanyComm.OpinionPoll());
                }
                else if (Name.Equals(AppResources.TitleVacancy))
                {
                    await Navigation.PushAsync(new HRMS.View.CompanyComm.Vacancy());
                }
                else if (Name.Equals(AppResources.TitleNewsLetter))
                {
                    await Navigation.PushAsync(new HRMS.View.CompanyComm.NewsLetter());
                }
                else if (Name.Equals(AppResources.TitleSuggestionBox))
                {
                    await Navigation.PushAsync(new Miscellaneous.Suggestions());
                }
                else if (Name.Equals(AppResources.TitleAwardMemo))
                {
                    await Navigation.PushAsync(new Miscellaneous.AwardMemo());
                }
                else if (Name.Equals(AppResources.TitleNotification))
                {
                    await Navigation.PushAsync(new Notification.NotificationPage());
                }

            }

        }

        /// <summary>
        /// Each event carries the first day of the newly chosen month. In this file only
        /// RightArrowClicked is invoked, from both picker handlers, together with
        /// RightArrowCommand.
        /// </summary>
        public event EventHandler<DateTimeEventArgs> RightArrowClicked;
        public event EventHandler<DateTimeEventArgs> LeftArrowClicked;
        public event EventHandler<DateTimeEventArgs> DateClicked;

        /// <summary>
        /// Reacts to a new year. It rebuilds StartDate as day 1 of the chosen year, keeping the
        /// previous month, clamps it, then reloads and redraws that month. All of this runs only
        /// while GrdactIndicatorForCalendar is hidden. If that grid is showing, the change is
        /// dropped without a reload, even though the picker keeps its new index.
        /// </summary>
        private async void YearPicker_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (GrdactIndicatorForCalendar.IsVisible == false)
                {
                    // Calling ActivityRunningStatus(true), setting opacity to zero and calling
                    // DisableYearMonthSelection(false) come first, so these states cover the whole
                    // reload. The same three steps are undone at the end and in the catch.
                    ActivityRunningStatus(true);
                    MainCalendar.Opacity = 0;
                    DisableYearMonthSelection(false);

                    // The selected item's text is parsed as the year. A SelectedIndex of -1
                    // indexes outside Items and throws, which lands in the catch.
                    selectedyear = Convert.ToInt32(YearPicker.Items[YearPicker.SelectedIndex]);
                    // The day is fixed at 1, so every year and month pair gives a valid date. The
                    // month carries over from the previous StartDate.
                    StartDate = new DateTime(selectedyear, StartDate.Month, 1);

                    if ((Device.RuntimePlatform).Equals("Android"))
                    {
                        // On Android, every date button's text turns grey while the month reloads.
                        buttons.ForEach(a => a.TextColor = Color.Gray);
                    }

                    // selecting a date greater than current
                    if (StartDate > DateTime.Now)
                    {
                        // A future month is pulled back to the first of the current month. The
                        // month handler is detached while MonthPicker.SelectedIndex is synced, so
                        // that sync does not start a second reload. The index is the month minus
                        // 1, so month 3 gives index 2.
                        StartDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
                        MonthPicker.SelectedIndexChanged -= MonthPicker_SelectedIndexChanged;
                        MonthPicker.SelectedIndex = DateTime.Now.Month - 1;
                        MonthPicker.SelectedIndexChanged += MonthPicker_SelectedIndexChanged;
                    }

                    // selecting a date before joining date
                    if (StartDate < App.GetDateFromString(App.Join_Dt))
                    {
                        // This check runs after the future clamp. A month before the date parsed
                        // from App.Join_Dt moves to the first of the joining month, and the month
                        // picker is synced with its handler detached. When both clamps apply, this
                        // one has the last word.
                        StartDate = new DateTime(App.GetDateFromString(App.Join_Dt).Year, App.GetDateFromString(App.Join_Dt).Month, 1);
                        MonthPicker.SelectedIndexChanged -= MonthPicker_SelectedIndexChanged;
                        MonthPicker.SelectedIndex = App.GetDateFromString(App.Join_Dt).Month - 1;
                        MonthPicker.SelectedIndexChanged += MonthPicker_SelectedIndexChanged;
                    }

                    // Subscribers and RightArrowCommand both receive the clamped StartDate, which
                    // is the first day of the month being shown.
                    RightArrowClicked?.Invoke(sender, new DateTimeEventArgs { DateTime = StartDate });
                    RightArrowCommand?.Execute(StartDate);

                    // The list is emptied before loading, so date taps made while data is still
                    // arriving find no row and do not navigate.
                    ListObjAttendanceTblList = new List<LstAttendanceDtlDA>();
                    // Online, the month comes from CallWebService. Offline, GetDataFromLocalDB
                    // rebuilds the list from stored rows. Either way the month and year come from
                    // the clamped StartDate, not from the pickers' raw selection.
                    if (App.CheckInternetConnection())
                    {
                        await CallWebService(StartDate.Month, StartDate.Year);
                    }
                    else
                    {
                        GetDataFromLocalDB(StartDate.Month, StartDate.Year);
                    }
                    // ChangeCalendar is called with CalandarChanges.StartDate only. The fixed 2
                    // second wait keeps the pickers locked and the grid hidden a little longer
                    // before they are given back.
                    await ChangeCalendar(CalandarChanges.StartDate);
                    await Task.Delay(2000);
                    DisableYearMonthSelection(true);
                    MainCalendar.Opacity = 1;
                    ActivityRunningStatus(false);
                }
            }
            catch (Exception e2)
            {
                // An exception hides the indicator and gives back the pickers and the calendar, so
                // the busy flag is cleared and later picker changes are still accepted.
                Console.WriteLine(e2.Message);
                DisableYearMonthSelection(true);
                MainCalendar.Opacity = 1;
                ActivityRunningStatus(false);
            }
        }

        /// <summary>
        /// Follows the same flow as the year handler, but for a new month. StartDate becomes day 1
        /// of the chosen month in the current StartDate year. Here the joining-date clamp runs
        /// before the future clamp, so when both apply the future clamp decides.
        /// </summary>
        private async void MonthPicker_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (GrdactIndicatorForCalendar.IsVisible == false)
                {

                    ActivityRunningStatus(true);
                    MainCalendar.Opacity = 0;
                    DisableYearMonthSelection(false);
                    // SelectedIndex is zero-based, hence the + 1. Index 0 gives month 1 and index
                    // 11 gives month 12.
                    selectedmonth = MonthPicker.SelectedIndex + 1;
                    StartDate = new DateTime(StartDate.Year, selectedmonth, 1);
                    if ((Device.RuntimePlatform).Equals("Android"))
                    {
                        buttons.ForEach(a => a.TextColor = Color.Gray);
                    }

                    // selecting a date before joining date
                    if (StartDate < App.GetDateFromString(App.Join_Dt))
                    {
                        StartDate = new DateTime(App.GetDateFromString(App.Join_Dt).Year, App.GetDateFromString(App.Join_Dt).Month, 1);
                        MonthPicker.SelectedIndexChanged -= MonthPicker_SelectedIndexChanged;
                        MonthPicker.SelectedIndex = App.GetDateFromString(App.Join_Dt).Month - 1;
                        MonthPicker.SelectedIndexChanged += MonthPicker_SelectedIndexChanged;
                    }

                    // selecting a date greater than current
                    if (StartDate > DateTime.Now)
                    {
                        // Unlike the other syncs, the handler stays attached here. Setting
                        // SelectedIndex to a different value raises this handler again while the
                        // current call is still running. That nested call only gets past the
                        // visibility check if GrdactIndicatorForCalendar is hidden.
                        StartDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
                        MonthPicker.SelectedIndex = DateTime.Now.Month - 1;
                    }

                    RightArrowClicked?.Invoke(sender, new DateTimeEventArgs { DateTime = StartDate });
                    RightArrowCommand?.Execute(StartDate);

                    // Emptied before the load, as in the year handler, so taps made during the
                    // load do nothing.
                    ListObjAttendanceTblList = new List<LstAttendanceDtlDA>();
                    if (App.CheckInternetConnection())
                    {
                        await CallWebService(StartDate.Month, StartDate.Year);
                    }
                    else
                    {
                        GetDataFromLocalDB(StartDate.Month, StartDate.Year);
                    }
                    // The redraw and the 2 second hold match the year handler, and the busy state
                    // ends only after both.
                    await ChangeCalendar(CalandarChanges.StartDate);
                    await Task.Delay(2000);
                    DisableYearMonthSelection(true);
                    MainCalendar.Opacity = 1;
                    ActivityRunningStatus(false);
                }
            }
            catch (Exception e2)
            {
                // As with the year handler, a failure here clears the busy indicator so further
                // month changes still work.
                Console.WriteLine(e2.Message);
                DisableYearMonthSelection(true);
                MainCalendar.Opacity = 1;
                ActivityRunningStatus(false);
            }
        }

        /// <summary>
        /// Offline load for one month. It reads the employee's stored rows for the month and year,
        /// which are passed to the repository as strings. Each row becomes an LstAttendanceDtlDA
        /// whose RemarkColor is chosen from its Remark text. A null or empty result leaves
        /// ListObjAttendanceTblList as an empty list, so date taps then open nothing.
        /// </summary>
        private void GetDataFromLocalDB(int Month, int Year)
        {
            ObjLstAttendanceDtl = new List<AttendanceDetailList>();
            ListObjAttendanceTblList = new List<LstAttendanceDtlDA>();

            ObjLstAttendanceDtl = MenuMaster.MenuMaster.repoAttendanceDetails.GetData(Convert.ToString(Month), Convert.ToString(Year), App.MyEmployeeId);
            if (ObjLstAttendanceDtl != null && ObjLstAttendanceDtl.Count > 0)
            {
                for (int i = 0; i < ObjLstAttendanceDtl.Count; i++)
                {
                    // Only the display fields are copied here. RemarkColor is set below from the
                    // remark.
                    var objLstAtt = new LstAttendanceDtlDA
                    {
                        AttendanceDt = ObjLstAttendanceDtl[i].AttendanceDt,
                        Remark = ObjLstAttendanceDtl[i].Remark,
                        InTime = ObjLstAttendanceDtl[i].InTime,
                        OutTime = ObjLstAttendanceDtl[i].OutTime,
                        WorkingHrs = ObjLstAttendanceDtl[i].WorkingHrs,
                        Shift = ObjLstAttendanceDtl[i].Shift,
                        Reason = ObjLstAttendanceDtl[i].Reason,
                        EarlyDeparture = ObjLstAttendanceDtl[i].EarlyDeparture,
                        LateArrival = ObjLstAttendanceDtl[i].LateArrival,
                    };

                    // Remarks are tested in a fixed order and the first match sets the colour.
                    // Most tests trim and lower-case both sides, so differences of case or
                    // surrounding spaces still match. A null Remark throws NullReferenceException
                    // at this point, which ends the loop and reaches the caller's catch.
                    if (ObjLstAttendanceDtl[i].Remark.ToLower().Trim().Equals(strFullDay.ToLower()) || ObjLstAttendanceDtl[i].Remark.ToLower().Trim().Equals(strFullDay1.ToLower()))
                    {
                        objLstAtt.RemarkColor = Color.FromHex(fullDayLightGreenHex);
                    }
                    else if (ObjLstAttendanceDtl[i].Remark.ToLower().Trim().Equals(strAbsent.ToLower()) || ObjLstAttendanceDtl[i].Remark.Trim().Equals("No Attendance Found"))
                    {
                        // An absent day after currDate gets the neutral grey used for unknown
                        // remarks instead of red. AttendanceDt must be in dd/MM/yyyy form, and any
                        // other text throws FormatException.
                        if (DateTime.ParseExact(ObjLstAttendanceDtl[i].AttendanceDt, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture) > currDate)
                        {
                            objLstAtt.RemarkColor = Color.FromHex("#BBBBBB");
                        }
                        else
                            objLstAtt.RemarkColor = Color.FromHex(absentRedHex);
                    }
                    else if (ObjLstAttendanceDtl[i].Remark.ToLower().Trim().Equals(strOnLeave.ToLower()) || ObjLstAttendanceDtl[i].Remark.ToLower().Trim().Contains("on leave"))
                    {
                        // Besides the exact strOnLeave match, any remark containing "on leave"
                        // counts as leave.
                        objLstAtt.RemarkColor = Color.FromHex(onLeaveOrangeHex);
                    }
                    else if (ObjLstAttendanceDtl[i].Remark.ToLower().Trim().Equals(strWeekOff.ToLower()) || ObjLstAttendanceDtl[i].Remark.ToLower().Trim().Equals(strWeekOffMon.ToLower()) || ObjLstAttendanceDtl[i].Remark.ToLower().Trim().Equals(strWeekOffTue.ToLower()) || ObjLstAttendanceDtl[i].Remark.ToLower().Trim().Equals(strWeekOffWed.ToLower()) || ObjLstAttendanceDtl[i].Remark.ToLower().Trim().Equals(strWeekOffThur.ToLower()) || ObjLstAttendanceDtl[i].Remark.ToLower().Trim().Equals(strWeekOffFri.ToLower()) || ObjLstAttendanceDtl[i].Remark.ToLower().Trim().Equals(strWeekOffSat.ToLower()) || ObjLstAttendanceDtl[i].Remark.ToLower().Trim().Equals(strWeekOffSun.ToLower()) || ObjLstAttendanceDtl[i].Remark.ToLower().Trim().Equals(strWeekOffHolidaySun.ToLower()))
                    {
                        // Covers the plain week-off string, the per-weekday variants and
                        // strWeekOffHolidaySun.
                        objLstAtt.RemarkColor = Color.FromHex(weekOffPinkHex);
                    }
                    else if (ObjLstAttendanceDtl[i].Remark.Trim().Equals("Paid Holiday"))
                    {
                        // This test is case-sensitive and only trims, unlike the lower-cased tests
                        // around it. "No Attendance Found" above is matched the same way.
                        objLstAtt.RemarkColor = Color.FromHex(holidayGreyHex);
                    }
                    else if (ObjLstAttendanceDtl[i].Remark.ToLower().Trim().Equals(strOD.ToLower()) || ObjLstAttendanceDtl[i].Remark.ToLower().Trim().Contains("od"))
                    {
                        // The Contains("od") test catches any remark not matched above whose
                        // lower-cased text holds those two letters anywhere. That includes remarks
                        // that would otherwise have reached the half-day test below.
                        objLstAtt.RemarkColor = Color.FromHex(onDutyGreenHex);
                    }
                    else if (ObjLstAttendanceDtl[i].Remark.ToLower().Trim().Equals(strFirstHalfAbsent.ToLower()) ||
                        ObjLstAttendanceDtl[i].Remark.ToLower().Trim().Equals(strSecondHalfAbsent.ToLower()) ||
                        ObjLstAttendanceDtl[i].Remark.ToLower().Trim().Equals(strFirstHalfPresent.ToLower()) ||
                        ObjLstAttendanceDtl[i].Remark.ToLower().Trim().Equals(strSecondHalfPresent.ToLower()) ||
                          ObjLstAttendanceDtl[i].Remark.ToLower().Trim().Equals(strHalfDayWeekOff.ToLower()) ||
                        ObjLstAttendanceDtl[i].Remark.ToLower().Trim().Equals(strHalfDayWeekOffMon.ToLower()) ||
                        ObjLstAttendanceDtl[i].Remark.ToLower().Trim().Equals(strHalfDayWeekOffTue.ToLower()) ||
                        ObjLstAttendanceDtl[i].Remark.ToLower().Trim().Equals(strHalfDayWeekOffWed.ToLower()) ||
                        ObjLstAttendanceDtl[i].Remark.ToLower().Trim().Equals(strHalfDayWeekOffThur.ToLower()) ||
                        ObjLstAttendanceDtl[i].Remark.ToLower().Trim().Equals(strHalfDayWeekOffFri.ToLower()) ||
                        ObjLstAttendanceDtl[i].Remark.ToLower().Trim().Equals(strHalfDayWeekOffSat.ToLower()) ||
                        ObjLstAttendanceDtl[i].Remark.ToLower().Trim().Equals(strHalfDayWeekOffSun.ToLower()))
                    {
                        // The half-day present, half-day absent and half-day week-off variants all
                        // share one colour.
                        objLstAtt.RemarkColor = Color.FromHex(halfDayBlueHex);
                    }
                    else
                    {
                        // Any remark not matched above gets the grey #BBBBBB, the same grey a
                        // future absent day gets.
                        objLstAtt.RemarkColor = Color.FromHex("#BBBBBB");
                    }

                    // Rows keep the repository's order. A later date lookup uses the first row
                    // whose AttendanceDt equals the tapped date.
                    ListObjAttendanceTblList.Add(objLstAtt);
                }
            }

        }

        /// <summary>
        /// Builds the calendar grid: 6 rows by 7 columns of RoundedButton date cells in
        /// MainCalendar, plus 7 weekday labels in DayLabels. It then loads the month of StartDate
        /// and calls ChangeCalendar(CalandarChanges.All). Buttons are appended to the buttons list
        /// in row order, so the k-th button added sits at row k / 7, column k % 7.
        /// </summary>
        protected async Task FillCalendarWindows()
        {
            try
            {
                // The grid stays hidden during the build and is shown only after the redraw.
                MainCalendar.Opacity = 0;
                for (int i = 0; i < 6; i++)
                {
                    for (int j = 0; j < 7; j++)
                    {
                        //This is done when the calendar is created for the first time
                        if (i == 0)
                        {
                            // Below width 400, labels use a margin of 3 and font 13. Otherwise
                            // they use font 12 with wider side margins. A width of exactly 400
                            // therefore gets the wide label style but the medium button style.
                            if (App.DeviceWidth < 400)
                            {
                                labels.Add(new Label
                                {
                                    Margin = 3,
                                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                                    VerticalOptions = LayoutOptions.StartAndExpand,
                                    TextColor = Color.Black,
                                    FontSize = 13,
                                    FontAttributes = FontAttributes.Bold
                                });
                            }
                            else
                            {
                                labels.Add(new Label
                                {
                                    Margin = new Thickness(7, 0, 10, 0),
                                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                                    VerticalOptions = LayoutOptions.StartAndExpand,
                                    TextColor = Color.Black,
                                    FontSize = 12,
                                    FontAttributes = FontAttributes.Bold
                                });
                            }
                            // Grid.Children.Add takes the column first, then the row: j is the
                            // weekday column and i is the week row.
                            DayLabels.Children.Add(labels.Last(), j, i);
                        }

                        // iOS
                        if ((Device.RuntimePlatform).Equals("iOS"))
                        {
                            // On iOS the width bands are ignored and each cell is a square of 12%
                            // of DeviceWidth. For example, width 375 gives Convert.ToInt32(45.0) =
                            // 45 for both sides. The font is DatesFontSize and the layout fills
                            // the cell.
                            buttons.Add(new RoundedButton
                            {
                                BorderColor = BorderColor,
                                FontSize = DatesFontSize,
                                HorizontalOptions = LayoutOptions.FillAndExpand,
                                VerticalOptions = LayoutOptions.FillAndExpand,
                                Margin = 3,
                                CornerRadius = 5,
                                BorderWidth = 1,
                                FontAttributes = FontAttributes.Bold,
                                WidthRequest = Convert.ToInt32(App.DeviceWidth * .12),
                                HeightRequest = Convert.ToInt32(App.DeviceWidth * .12),


                            });
                        }

                        // small screen ~ 320
                        else if (App.DeviceWidth <= 360)
                        {
                            // Widths up to 360. For width 360, the button width is 360 * .125 = 45
                            // and the height is 360 * .105 = 37.8, which Convert.ToInt32 rounds to
                            // 38.
                            buttons.Add(new RoundedButton
                            {
                                FontSize = 13,
                                TextColor = Color.Black,
                                CornerRadius = 5,
                                BorderColor = BorderColor,
                                Margin = 3,
                                BorderWidth = 1,
                                FontAttributes = FontAttributes.Bold,
                                HorizontalOptions = LayoutOptions.CenterAndExpand,
                                VerticalOptions = LayoutOptions.CenterAndExpand,
                                WidthRequest = Convert.ToInt32(App.DeviceWidth * .125),
                                HeightRequest = Convert.ToInt32(App.DeviceWidth * .105),


                            });
                        }

                        // medium ~ 360
                        else if (App.DeviceWidth <= 400 && App.DeviceWidth > 360)
                        {
                            // Widths above 360 up to 400. For width 400, the button is 46 wide and
                            // 38 high with font 14.
                            buttons.Add(new RoundedButton
                            {
                                FontSize = 14,
                                TextColor = Color.Black,
                                CornerRadius = 5,
                                BorderColor = BorderColor,
                                Margin = 3,
                                BorderWidth = 1,
                                FontAttributes = FontAttributes.Bold,
                                HorizontalOptions = LayoutOptions.CenterAndExpand,
                                VerticalOptions = LayoutOptions.CenterAndExpand,
                                WidthRequest = Convert.ToInt32(App.DeviceWidth * .115),
                                HeightRequest = Convert.ToInt32(App.DeviceWidth * .095),


                            });
                        }

                        // big ~ 400+
                        else
                        {
                            // Widths above 400 use the same 12.5% by 10.5% proportions as the
                            // small band, with font 15. For width 412, a width of 51.5 rounds to
                            // 52 and a height of 43.26 rounds to 43.
                            buttons.Add(new RoundedButton
                            {
                                FontSize = 15,
                                TextColor = Color.Black,
                                CornerRadius = 5,
                                BorderColor = BorderColor,
                                Margin = 3,
                                BorderWidth = 1,
                                FontAttributes = FontAttributes.Bold,
                                HorizontalOptions = LayoutOptions.CenterAndExpand,
                                VerticalOptions = LayoutOptions.CenterAndExpand,
                                WidthRequest = Convert.ToInt32(App.DeviceWidth * .125),
                                HeightRequest = Convert.ToInt32(App.DeviceWidth * .105),


                            });

                        }
                        // Every cell's Clicked goes to DateClickedEvent, which works from that
                        // cell's Date.
                        buttons.LastOrDefault().Clicked += DateClickedEvent;
                        MainCalendar.Children.Add(buttons.Last(), j, i);
                    }
                }
                // The data load and the full redraw follow the grid build and use the month of
                // StartDate.
                if (App.CheckInternetConnection())
                {
                    await CallWebService(StartDate.Month, StartDate.Year);
                }
                else
                {
                    GetDataFromLocalDB(StartDate.Month, StartDate.Year);
                }
                await ChangeCalendar(CalandarChanges.All);
                // Callegends becomes visible only once ChangeCalendar has returned. A 100 ms wait
                // comes before the grid is shown.
                Callegends.IsVisible = true;
                await Task.Delay(100);
                MainCalendar.Opacity = 1;
                // The build ends the calendar's busy state, as the picker handlers do after theirs.
                ActivityRunningStatus(false);
            }
            catch (Exception e)
            {
                // An exception is only logged. The steps after the failing one are skipped,
                // including restoring opacity and ending the busy state.
                Console.WriteLine(e.Message);
            }
        }

        /// <summary>
        /// Opens AttendanceDetails for a pressed date cell. The cell's Date is stored in
        /// SelectedDate and in AttendanceCalendar.currentDate, formatted with App.GetDate, and
        /// compared with each row's AttendanceDt. An empty list, or no row for that date, means no
        /// navigation.
        /// </summary>
        private async void Dashboard_Pressed(object sender, EventArgs e)
        {
            try
            {
                SelectedDate = (sender as RoundedButton).Date;
                AttendanceCalendar.currentDate = (DateTime)SelectedDate;
                var objLstAttendanceTbl = new LstAttendanceDtlDA();

                var selectedDate = App.GetDate((DateTime)SelectedDate);
                if (ListObjAttendanceTblList != null && ListObjAttendanceTblList.Count > 0)
                {
                    objLstAttendanceTbl = ListObjAttendanceTblList.Where(sa => sa.AttendanceDt.Equals(selectedDate)).FirstOrDefault();
                    var PageInStack = Navigation.NavigationStack;
                    // The top of the navigation stack is checked so that repeated taps do not push
                    // a second AttendanceDetails page over the first one.
                    if (PageInStack[PageInStack.Count - 1].GetType() != typeof(AttendanceDetails) && objLstAttendanceTbl != null)
                    {
                        await Navigation.PushAsync(new AttendanceDetails(objLstAttendanceTbl));
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are shown as a short toast. One example is a sender that is not a
                // RoundedButton, which makes the `as` cast null.
                HelperToast.ShortMessage(ex.Message);
            }
        }

        /// <summary>
        /// FillCalendarWindows attaches this handler to every date cell. It takes the same steps as
        /// Dashboard_Pressed.
        /// </summary>
        protected async void DateClickedEvent(Object s, EventArgs a)
        {
            try
            {
                SelectedDate = (s as RoundedButton).Date;
                AttendanceCalendar.currentDate = (DateTime)SelectedDate;
                var objLstAttendanceTbl = new LstAttendanceDtlDA();

                var selectedDate = App.GetDate((DateTime)SelectedDate);
                if (ListObjAttendanceTblList != null && ListObjAttendanceTblList.Count > 0)
                {
                    // FirstOrDefault returns null when no row's AttendanceDt equals the formatted
                    // date, and then nothing is pushed.
                    objLstAttendanceTbl = ListObjAttendanceTblList.Where(sa => sa.AttendanceDt.Equals(selectedDate)).FirstOrDefault();
                    var PageInStack = Navigation.NavigationStack;
                    if (PageInStack[PageInStack.Count - 1].GetType() != typeof(AttendanceDetails) && objLstAttendanceTbl != null)
                    {
                        await Navigation.PushAsync(new AttendanceDetails(objLstAttendanceTbl));
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors from the lookup or the push are reported as a short toast instead of
                // being rethrown.
                HelperToast.ShortMessage(ex.Message);
            }
        }
    }
}
