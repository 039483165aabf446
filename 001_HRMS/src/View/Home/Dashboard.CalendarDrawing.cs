/*
 * Paints the dashboard's calendar grid of day buttons from the user's attendance records. Starting
 * at CalendarStartDate, UpdCalendar gives each button in order the next day, looks that day up in
 * ListObjAttendanceTblList by the string App.GetDate returns, and styles the button with the
 * record's RemarkColor or a gray fill. It works on page state shared with the rest of the class:
 * buttons, labels, WeekdaysShow, WeekdaysFormat and the attendance list, which must be filled
 * before the call for days to show as marked.
 */
using System;
using System.Threading.Tasks;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
// using HRMS.ViewModel;
// using HRMS.ServiceClasses.ResponseClasses;
using static HRMS.ServiceClasses.ServiceClasses;
// using HRMS.ServiceClasses.RequestClasses;
// using HRMS.Enum;
using Rg.Plugins.Popup.Services;
// using HRMS.View.Common;
using Xamarin.Forms.Maps;
using Plugin.Geolocator;
// using HRMS.View.LocationAttendance;

namespace HRMS.View.Home
{
    /// <summary>
    /// Dashboard class to display user details
    /// </summary>
    // [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Dashboard : ContentPage
    {
        /// <summary>
        /// update calendar
        /// </summary>
        /// <param name="changes">Calandar Changes</param>
        /// <returns>Task</returns>
        private async Task UpdCalendar(CalandarChanges changes)
        {
            // Any exception ends the walk early and is only logged, so buttons already reached
            // keep their new look and the rest keep their old one.
            try
            {
                // A day cursor that moves forward by one day for each button, so the grid always
                // shows consecutive dates.
                DateTime calendarDate = CalendarStartDate;
                LstAttendanceDtlDA objMyAttendanceDA = new LstAttendanceDtlDA();

                // The comparison includes the time of day, so a start date of today at midnight
                // still counts as earlier than now and takes this branch.
                if (CalendarStartDate < DateTime.Now)
                {
                    bool blnPrev = false;
                    bool blnPrevWeek = false;

                    for (int i = 0; i < buttons.Count; i++)
                    {
                        blnPrevWeek |= (blnPrev && calendarDate.Day == 1);
                        blnPrev |= calendarDate.Day == 1;

                        // The date is turned into the same string form as AttendanceDt, so the
                        // lookup below compares strings, not DateTime values.
                        string dt = App.GetDate(calendarDate.Date);

                        if (ListObjAttendanceTblList != null && !string.IsNullOrEmpty(dt))
                        {
                            // List.Find returns the first matching record or null when none
                            // matches; null sends this day to the gray styling below.
                            objMyAttendanceDA = ListObjAttendanceTblList.Find(s => s.AttendanceDt.Equals(dt));
                        }

                        string ltrWeekdaysShow = string.Empty;

                        // Only the first row of seven buttons sets the weekday header labels, and
                        // only when headers are shown and the StartDay flag is set in changes,
                        // since the header only changes when the first day of the week does.
                        if (i < 7 && WeekdaysShow && ((changes & CalandarChanges.StartDay) == CalandarChanges.StartDay))
                        {
                            labels[i].Text = calendarDate.ToString(WeekdaysFormat);
                        }

                        // Only the day number is shown, so a grid crossing a month end reads, for
                        // example, 29, 30, 1, 2.
                        buttons[i].Text = string.Format("{0}", calendarDate.Day);

                        if (objMyAttendanceDA != null)
                        {
                            buttons[i].BackgroundColor = objMyAttendanceDA.RemarkColor;
                            buttons[i].TextColor = Color.FromHex("#FFFFFF");
                            buttons[i].Opacity = 0.8;
                            buttons[i].BorderWidth = 1;
                            buttons[i].BorderColor = Color.Transparent;
                            buttons[i].BorderColor = objMyAttendanceDA.RemarkColor;

                            // Days with an attendance record are drawn in the normal style on top
                            // of their remark color.
                            SetButtonNormal(buttons[i], true);
                        }
                        else
                        {
                            buttons[i].BackgroundColor = Color.FromHex("#CCCCCC");
                            buttons[i].TextColor = Color.FromHex("#FFFFFF");
                            buttons[i].Opacity = 0.8;
                            buttons[i].BorderWidth = 1;
                            buttons[i].BorderColor = Color.Transparent;
                            buttons[i].BorderColor = Color.FromHex("#CCCCCC");

                            // Days without a record get a gray fill and the out-of-month style.
                            SetButtonOutSideMonth(buttons[i]);
                        }

                        // Each button keeps the full date it now shows, not just the day number in
                        // its text.
                        buttons[i].Date = calendarDate;

                        // AddDays rolls over month and year ends, so 31 December is followed by 1
                        // January.
                        calendarDate = calendarDate.AddDays(1);
                    }
                }
                else
                {
                    // Start dates not before now go through the same per-day steps: lookup,
                    // weekday header, day number, colors and stored date.
                    for (int i = 0; i < buttons.Count; i++)
                    {
                        string dt = App.GetDate(calendarDate.Date);

                        if (ListObjAttendanceTblList != null && !string.IsNullOrEmpty(dt))
                        {
                            objMyAttendanceDA = ListObjAttendanceTblList.Find(s => s.AttendanceDt.Equals(dt));
                        }

                        if (i < 7 && WeekdaysShow && ((changes & CalandarChanges.StartDay) == CalandarChanges.StartDay))
                        {
                            labels[i].Text = calendarDate.ToString(WeekdaysFormat);
                        }

                        buttons[i].Text = string.Format("{0}", calendarDate.Day);

                        if (objMyAttendanceDA != null)
                        {
                            buttons[i].BackgroundColor = objMyAttendanceDA.RemarkColor;
                            buttons[i].TextColor = Color.FromHex("#FFFFFF");
                            buttons[i].Opacity = 0.8;
                            buttons[i].BorderWidth = 1;
                            buttons[i].BorderColor = Color.Transparent;
                            buttons[i].BorderColor = objMyAttendanceDA.RemarkColor;

                            SetButtonNormal(buttons[i], true);
                        }
                        else
                        {
                            buttons[i].BackgroundColor = Color.FromHex("#CCCCCC");
                            buttons[i].TextColor = Color.FromHex("#FFFFFF");
                            buttons[i].Opacity = 0.8;
                            buttons[i].BorderWidth = 1;
                            buttons[i].BorderColor = Color.Transparent;
                            buttons[i].BorderColor = Color.FromHex("#CCCCCC");

                            SetButtonOutSideMonth(buttons[i]);
                        }

                        buttons[i].Date = calendarDate;

                        calendarDate = calendarDate.AddDays(1);
                    }
                }
            }
            catch (Exception e)
            {
                // Only the message is written to the console; the stack trace is dropped and the
                // caller is not told of the failure.
                System.Console.WriteLine(e.Message);
            }
        }
    }
}
