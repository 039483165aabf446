using HRMS.AppResource;
using HRMS.Controls;
// using HRMS.Enum;
using HRMS.ServiceClasses;
using static HRMS.ServiceClasses.ServiceClasses;
using Plugin.Media.Abstractions;
using Rg.Plugins.Popup.Services;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Stormlion.ImageCropper;
using FFImageLoading;
using FFImageLoading.Forms;
using FFImageLoading.Transformations;

namespace HRMS.View.Home
{
    public partial class Dashboard : ContentPage
    {
        /// <summary>
        /// Fetches one month for App.MyEmployeeId, colours each record by its Remark, saves it
        /// locally and adds it to ListObjAttendanceTblList. Nothing is returned; callers read the
        /// list after the await.
        /// </summary>
        public async Task CallWebService(int Month, int Year)
        {
            try
            {
                await Task.Delay(500);
                var activityVouhcersTypeDetails = await GetResponseFromWebService.GetResponse<RootObject_AttendanceTable>(ServiceURL.GetAttendanceTableList + "Month=" + Month + "&Year=" + Year + "&EmpCd=" + App.MyEmployeeId);
                if (activityVouhcersTypeDetails != null)
                {
                    if (activityVouhcersTypeDetails.Flag)
                    {
                        // The list is replaced only when Flag is true. On a false Flag the list
                        // from the previous call stays as it was and no alert is shown.
                        ListObjAttendanceTblList = null;
                        ListObjAttendanceTblList = new List<LstAttendanceDtlDA>();
                        for (int i = 0; i < activityVouhcersTypeDetails.lstAttendanceDtl.Count; i++)
                        {
                            LstAttendanceDtlDA objtem = new LstAttendanceDtlDA
                            {
                                AttendanceDt = activityVouhcersTypeDetails.lstAttendanceDtl[i].AttendanceDt,
                                EarlyDeparture = activityVouhcersTypeDetails.lstAttendanceDtl[i].EarlyDeparture,
                                InTime = activityVouhcersTypeDetails.lstAttendanceDtl[i].InTime,
                                LateArrival = activityVouhcersTypeDetails.lstAttendanceDtl[i].LateArrival,
                                OutTime = activityVouhcersTypeDetails.lstAttendanceDtl[i].OutTime,
                                OverTime = activityVouhcersTypeDetails.lstAttendanceDtl[i].OverTime,
                                Reason = activityVouhcersTypeDetails.lstAttendanceDtl[i].Reason,
                                Remark = activityVouhcersTypeDetails.lstAttendanceDtl[i].Remark
                            };

                            // Remarks are matched after lowering and trimming, but the stored
                            // Remark keeps the server's casing and spacing unless a branch below
                            // rewrites it.
                            if (objtem.Remark.ToLower().Trim().Equals(strFullDay.ToLower()) || objtem.Remark.ToLower().Trim().Equals(strFullDay1.ToLower()))
                            {
                                objtem.RemarkColor = Color.FromHex(fullDayLightGreenHex); //P
                            }
                            else if (objtem.Remark.ToLower().Trim().Equals(strAbsent.ToLower()))
                            {
                                // ParseExact throws on any other layout. The outer catch then ends
                                // the loop, so records already handled stay saved and listed, and
                                // the rest of the month is dropped. The invariant culture keeps
                                // the '/' in the pattern a slash.
                                var date = DateTime.ParseExact(activityVouhcersTypeDetails.lstAttendanceDtl[i].AttendanceDt, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                                // Absent days later than currDate are not shown as absences. They
                                // get the neutral text and grey colour instead.
                                if (date > currDate)
                                {
                                    string strText = "No Attendance Found";
                                    objtem.Remark = strText;
                                    objtem.RemarkColor = Color.FromHex("#BBBBBB");
                                }
                                else
                                {
                                    objtem.RemarkColor = Color.FromHex(absentRedHex); //A
                                }
                            }
                            else if (objtem.Remark.ToLower().Trim().Equals(strOnLeave.ToLower()))
                            {
                                objtem.RemarkColor = Color.FromHex(onLeaveOrangeHex); //L
                            }
                            else if (objtem.Remark.ToLower().Trim().Equals(strWeekOff.ToLower()) || objtem.Remark.ToLower().Trim().Equals(strWeekOffMon.ToLower()) || objtem.Remark.ToLower().Trim().Equals(strWeekOffTue.ToLower()) || objtem.Remark.ToLower().Trim().Equals(strWeekOffWed.ToLower()) || objtem.Remark.ToLower().Trim().Equals(strWeekOffThur.ToLower()) || objtem.Remark.ToLower().Trim().Equals(strWeekOffFri.ToLower()) || objtem.Remark.ToLower().Trim().Equals(strWeekOffSat.ToLower()) || objtem.Remark.ToLower().Trim().Equals(strWeekOffSun.ToLower()) || objtem.Remark.ToLower().Trim().Equals(strWeekOffHolidaySun.ToLower()))
                            {
                                objtem.RemarkColor = Color.FromHex(weekOffPinkHex); //WO
                            }
                            else if (objtem.Remark.ToLower().Trim().Contains(strHoliday.ToLower()) || objtem.Remark.ToLower().Trim().Contains(strHolidays.ToLower()))
                            {
                                // The rewritten text, not the server remark, is what gets saved
                                // and shown for holidays.
                                string strText = "Paid Holiday";
                                objtem.Remark = strText;
                                objtem.RemarkColor = Color.FromHex(holidayGreyHex); //H
                            }
                            else if (objtem.Remark.ToLower().Trim().Equals(strOD.ToLower()) || objtem.Remark.ToLower().Trim().Contains("od"))
                            {
                                objtem.RemarkColor = Color.FromHex(onDutyGreenHex); //OD
                            }
                            else if (objtem.Remark.ToLower().Trim().Equals(strFirstHalfAbsent.ToLower()) || objtem.Remark.ToLower().Trim().Equals(strSecondHalfAbsent.ToLower()) || objtem.Remark.ToLower().Trim().Equals(strFirstHalfPresent.ToLower()) || objtem.Remark.ToLower().Trim().Equals(strSecondHalfPresent.ToLower()) || objtem.Remark.ToLower().Trim().Equals(strHalfDayWeekOff.ToLower()) || objtem.Remark.ToLower().Trim().Equals(strHalfDayWeekOffMon.ToLower()) || objtem.Remark.ToLower().Trim().Equals(strHalfDayWeekOffTue.ToLower()) || objtem.Remark.ToLower().Trim().Equals(strHalfDayWeekOffWed.ToLower()) || objtem.Remark.ToLower().Trim().Equals(strHalfDayWeekOffThur.ToLower()) || objtem.Remark.ToLower().Trim().Equals(strHalfDayWeekOffFri.ToLower()) || objtem.Remark.ToLower().Trim().Equals(strHalfDayWeekOffSat.ToLower()) || objtem.Remark.ToLower().Trim().Equals(strHalfDayWeekOffSun.ToLower()))
                            {
                                objtem.RemarkColor = Color.FromHex(halfDayBlueHex); //F/S
                            }
                            else
                            {
                                // Any remark matched by no branch is coloured as absent.
                                objtem.RemarkColor = Color.FromHex(absentRedHex); //A
                            }
                            objtem.Shift = activityVouhcersTypeDetails.lstAttendanceDtl[i].Shift;
                            objtem.WorkingHrs = activityVouhcersTypeDetails.lstAttendanceDtl[i].WorkingHrs;
                            objtem.EmpCd = App.MyEmployeeId;

                            // Month and year come from the request, not from AttendanceDt, so
                            // every record in one call carries the same pair.
                            objtem.month = Convert.ToString(Month);
                            objtem.year = Convert.ToString(Year);

                            // Each record is saved before it is added to the list, so an exception
                            // on a later record leaves earlier ones in both places.
                            MenuMaster.MenuMaster.repoAttendanceDetails.Save(objtem);
                            ListObjAttendanceTblList.Add(objtem);
                        }
                    }
                }
                else
                {
                    // The alert appears only when the response is null.
                    await DisplayAlert(AppResources.LError, AppResources.LServerError, AppResources.LOK);
                }
            }
            catch (Exception e)
            {
                // Exceptions are only written to the console; the page keeps whatever the loop
                // built before the failure.
                Console.WriteLine(e.Message);
            }
        }

        #region start date
        public DateTime StartDate
        {
            get
            {
                return (DateTime)GetValue(StartDateProperty);
            }
            set
            {
                SetValue(StartDateProperty, value);
            }
        }
        #endregion

        #region border color
        /// <summary>
        /// Also sets the calendar background. Only enabled, unselected buttons take the new border;
        /// selected and disabled ones keep their own colours.
        /// </summary>
        protected void ChangeBorderColor(Color newValue, Color oldValue)
        {
            if (newValue == oldValue)
                return;

            MainCalendar.BackgroundColor = newValue;

            buttons.FindAll(b => b.IsEnabled && !b.IsSelected).ForEach(b => b.BorderColor = newValue);
        }
        public Color BorderColor
        {
            get
            {
                return ((Color)GetValue(BorderColorProperty));
            }

            set
            {
                SetValue(BorderColorProperty, value);
            }
        }
        #endregion

        protected void SetButtonSelected(RoundedButton button, bool isInsideMonth)
        {
            // The changes are queued to the main thread, so they take effect after this method
            // returns, not during it.
            Device.BeginInvokeOnMainThread(() =>
            {
                button.IsEnabled = true;
                button.IsSelected = true;
                button.BorderColor = this.SelectedBorderColor;
            });
        }

        #region selected border width

        protected void ChangeSelectedBorderWidth(int newValue, int oldValue)
        {
            if (newValue == oldValue)
                return;

            buttons.FindAll(b => b.IsSelected).ForEach(b => b.BorderWidth = newValue);
        }
        public int SelectedBorderWidth
        {
            get
            {
                return (int)GetValue(SelectedBorderWidthProperty);
            }
            set
            {
                SetValue(SelectedBorderWidthProperty, value);
            }
        }
        #endregion

        #region selected border color

        protected void ChangeSelectedBorderColor(Color newValue, Color oldValue)
        {
            if (newValue == oldValue)
                return;

            buttons.FindAll(b => b.IsSelected).ForEach(b => b.BorderColor = newValue);
        }
        public Color SelectedBorderColor
        {
            get
            {
                return (Color)GetValue(SelectedBorderColorProperty);
            }
            set
            {
                SetValue(SelectedBorderColorProperty, value);
            }
        }
        #endregion

        #region selected font size
        protected void ChangeSelectedFontSize(double newValue, double oldValue)
        {
            // Font sizes are doubles, so changes under 0.01 count as equal and are ignored.
            if (Math.Abs(newValue - oldValue) < 0.01)
                return;

            buttons.FindAll(b => b.IsSelected).ForEach(b => b.FontSize = newValue);
        }
        public double SelectedFontSize
        {
            get
            {
                return ((double)GetValue(SelectedFontSizeProperty));
            }
            set
            {
                SetValue(SelectedFontSizeProperty, value);
            }
        }
        #endregion

        #region selected date

        protected void ChangeSelectedDate(DateTime? date)
        {
            if (date == null)
                return;

            // Only the date part is compared, so a time on the selected value does not matter.
            // When no button holds that date, nothing changes and no event or command fires.
            var button = buttons.Find(b => b.Date.HasValue && b.Date.Value.Date == date.Value.Date);
            if (button == null)
                return;

            buttons.FindAll(b => b.IsSelected).ForEach(b =>
            {
                SetButtonNormal(b, !b.IsOutOfMonth);
            });

            SetButtonSelected(button, !button.IsOutOfMonth);
            DateClicked?.Invoke(this, new DateTimeEventArgs() { DateTime = (DateTime)SelectedDate });
            DateCommand?.Execute(SelectedDate);
        }
        public DateTime? SelectedDate
        {
            get
            {
                return (DateTime?)GetValue(SelectedDateProperty);
            }
            set
            {
                SetValue(SelectedDateProperty, value);
            }
        }

        #endregion

        #region calendar start day

        public DayOfWeek StartDay
        {
            get
            {
                return (DayOfWeek)GetValue(StartDayProperty);
            }
            set
            {
                SetValue(StartDayProperty, value);
            }
        }
        #endregion

        #region date command

        public System.Windows.Input.ICommand DateCommand
        {
            get
            {
                return (System.Windows.Input.ICommand)GetValue(DateCommandProperty);
            }
            set
            {
                SetValue(DateCommandProperty, value);
            }
        }

        #endregion
        protected void LeftArrowClickedEvent(object s, EventArgs a)
        {
            try
            {
                // Works on whole months: StartDate is reset to the first of its month before any
                // comparison or AddMonths.
                StartDate = new DateTime(StartDate.Year, StartDate.Month, 1);
                if (StartDate < App.GetDateFromString(App.Join_Dt))
                    return;
                // Lower bound on the year: January of the year ten years back from today goes no
                // further.
                if (StartDate.Year == DateTime.Now.AddYears(-10).Year)
                {
                    if (StartDate.Month == 1)
                        return;
                }
                StartDate = StartDate.AddMonths(-1);
                // Clamps to the joining month. With a joining date of 15/03/2020, stepping back
                // from April 2020 gives 1 March 2020 and lands here; pressing again is stopped
                // above because 1 March is earlier than the 15th. When the joining date is itself
                // the first of its month, the check above does not stop it, so the step goes to
                // February and is pulled back to March here, raising the event again.
                if ((StartDate.Year == App.GetDateFromString(App.Join_Dt).Year && StartDate.Month == App.GetDateFromString(App.Join_Dt).Month)
                    || (StartDate.Year <= App.GetDateFromString(App.Join_Dt).Year && StartDate.Month <= App.GetDateFromString(App.Join_Dt).Month)
                    || (StartDate.Year == App.GetDateFromString(App.Join_Dt).Year && StartDate.Month <= App.GetDateFromString(App.Join_Dt).Month)
                    || (StartDate.Year <= App.GetDateFromString(App.Join_Dt).Year && StartDate.Month == App.GetDateFromString(App.Join_Dt).Month)
                    || StartDate < App.GetDateFromString(App.Join_Dt))
                {
                    StartDate = new DateTime(App.GetDateFromString(App.Join_Dt).Year, App.GetDateFromString(App.Join_Dt).Month, 1);

                    LeftArrowClicked?.Invoke(s, new DateTimeEventArgs() { DateTime = StartDate });
                    LeftArrowCommand?.Execute(StartDate);

                    // IndexOf gives -1 when the year is not among the picker items; the check
                    // below then falls back to the current month and year.
                    YearPicker.SelectedIndex = YearPicker.Items.IndexOf(StartDate.Year.ToString());
                    MonthPicker.SelectedIndex = App.GetDateFromString(App.Join_Dt).Month - 1;
                }
                else
                {
                    LeftArrowClicked?.Invoke(s, new DateTimeEventArgs() { DateTime = StartDate });
                    LeftArrowCommand?.Execute(StartDate);

                    YearPicker.SelectedIndex = YearPicker.Items.IndexOf(StartDate.Year.ToString());
                    MonthPicker.SelectedIndex = StartDate.Month - 1;
                }
                if (YearPicker.SelectedIndex < 0 || MonthPicker.SelectedIndex < 0)
                {
                    YearPicker.SelectedIndex = YearPicker.Items.IndexOf(DateTime.Now.Year.ToString());
                    MonthPicker.SelectedIndex = Convert.ToInt32(DateTime.Now.Month - 1);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }

        void ActivityRunningStatus(bool isRunning)
        {
            GrdactIndicatorForCalendar.IsVisible = isRunning;
        }
        protected void RightArrowClickedEvent(object s, EventArgs a)
        {
            try
            {
                StartDate = new DateTime(StartDate.Year, StartDate.Month, 1);
                // Never moves forward past the current month. From May of the current year the
                // handler returns at once, and from April it steps to May.
                if (StartDate > DateTime.Now)
                    return;
                if (StartDate.Month == DateTime.Now.Month)
                {
                    if (StartDate.Year == DateTime.Now.Year)
                        return;
                }
                StartDate = StartDate.AddMonths(1);

                RightArrowClicked?.Invoke(s, new DateTimeEventArgs() { DateTime = StartDate });
                RightArrowCommand?.Execute(StartDate);

                YearPicker.SelectedIndex = YearPicker.Items.IndexOf(StartDate.Year.ToString());
                MonthPicker.SelectedIndex = StartDate.Month - 1;
                if (YearPicker.SelectedIndex < 0 || MonthPicker.SelectedIndex < 0)
                {
                    YearPicker.SelectedIndex = YearPicker.Items.IndexOf(DateTime.Now.Year.ToString());
                    MonthPicker.SelectedIndex = Convert.ToInt32(DateTime.Now.Month - 1);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }
        public DateTime CalendarStartDate
        {
            get
            {
                var date = StartDate;
                var started = date.Day == 1;
                // Walks back to the first of the month, then further to the nearest StartDay. With
                // StartDate 1 March 2024 (a Friday) and StartDay Sunday, the grid starts on 25
                // February 2024. When the first already falls on StartDay, that date is returned
                // unchanged.
                while (!started || date.DayOfWeek != StartDay)
                {
                    date = date.AddDays(-1);
                    started = started || date.Day == 1;
                }

                return date;
            }
        }

        protected void ChangeWeekdays()
        {
            if (!WeekdaysShow)
                return;

            // Labels take consecutive day names from the grid's first date, so the first label
            // always shows StartDay.
            var date = CalendarStartDate;
            for (int i = 0; i < labels.Count; i++)
            {
                labels[i].Text = date.ToString(WeekdaysFormat);
                date = date.AddDays(1);
            }
        }

        #region DATES fontsize

        protected void ChangeDatesFontSize(double newValue, double oldValue)
        {
            if (Math.Abs(newValue - oldValue) < 0.01)
                return;

            // Only enabled, unselected buttons take this size; selected ones follow
            // SelectedFontSize and disabled ones DisabledFontSize.
            buttons.FindAll(b => !b.IsSelected && b.IsEnabled).ForEach(b => b.FontSize = newValue);
        }
        public double DatesFontSize
        {
            get
            {
                return ((double)GetValue(DatesFontSizeProperty));
            }
            set
            {
                SetValue(DatesFontSizeProperty, value);
            }
        }
        #endregion

        #region Text color

        protected void ChangeDatesTextColorOutsideMonth(Color newValue, Color oldValue)
        {
            if (newValue == oldValue)
                return;

            // Affects enabled, unselected buttons outside the shown month only.
            buttons.FindAll(b => b.IsEnabled && !b.IsSelected && b.IsOutOfMonth).ForEach(b => b.TextColor = newValue);
        }
        public Color DatesTextColorOutsideMonth
        {
            get
            {
                return (Color)GetValue(DatesTextColorOutsideMonthProperty);
            }
            set
            {
                SetValue(DatesTextColorOutsideMonthProperty, value);
            }
        }
        #endregion

        #region dates back color

        protected void ChangeDatesBackgroundColorOutsideMonth(Color newValue, Color oldValue)
        {
            if (newValue == oldValue)
                return;

            buttons.FindAll(b => b.IsEnabled && !b.IsSelected && b.IsOutOfMonth).ForEach(b => b.BackgroundColor = newValue);
        }
        public Color DatesBackgroundColorOutsideMonth
        {
            get
            {
                return (Color)GetValue(DatesBackgroundColorOutsideMonthProperty);
            }
            set
            {
                SetValue(DatesBackgroundColorOutsideMonthProperty, value);
            }
        }
        #endregion

        #region Weekdays

        protected void ChangeWeekdaysTextColor(Color newValue, Color oldValue)
        {
            if (newValue == oldValue)
                return;

            labels.ForEach(l => l.TextColor = newValue);
        }
        public Color WeekdaysTextColor
        {
            get
            {
                return (Color)GetValue(WeekdaysTextColorProperty);
            }
            set
            {
                SetValue(WeekdaysTextColorProperty, value);
            }
        }

        protected void ChangeWeekdaysBackgroundColor(Color newValue, Color oldValue)
        {
            if (newValue == oldValue)
                return;

            labels.ForEach(l => l.BackgroundColor = newValue);
        }
        public Color WeekdaysBackgroundColor
        {
            get
            {
                return (Color)GetValue(WeekdaysBackgroundColorProperty);
            }
            set
            {
                SetValue(WeekdaysBackgroundColorProperty, value);
            }
        }

        protected void ChangeWeekdaysFontSize(double newValue, double oldValue)
        {
            if (Math.Abs(newValue - oldValue) < 0.01)
                return;

            labels.ForEach(l => l.FontSize = newValue);
        }
        public double WeekdaysFontSize
        {
            get
            {
                return ((double)GetValue(WeekdaysFontSizeProperty));
            }
            set
            {
                SetValue(WeekdaysFontSizeProperty, value);
            }
        }

        public string WeekdaysFormat
        {
            get
            {
                return (string)GetValue(WeekdaysFormatProperty);
            }
            set
            {
                SetValue(WeekdaysFormatProperty, value);
            }
        }

        public bool WeekdaysShow
        {
            get
            {
                return (bool)GetValue(WeekdaysShowProperty);
            }
            set
            {
                SetValue(WeekdaysShowProperty, value);
            }
        }
        #endregion

        #region Disabled border color

        protected void ChangeDisabledBorderColor(Color newValue, Color oldValue)
        {
            if (newValue == oldValue)
                return;

            buttons.FindAll(b => !b.IsEnabled).ForEach(b => b.BorderColor = newValue);
        }
        public Color DisabledBorderColor
        {
            get
            {
                return (Color)GetValue(DisabledBorderColorProperty);
            }
            set
            {
                SetValue(DisabledBorderColorProperty, value);
            }
        }

        //Disabled TextColor

        protected void ChangeDisabledTextColor(Color newValue, Color oldValue)
        {
            if (newValue == oldValue)
                return;

            buttons.FindAll(b => !b.IsEnabled).ForEach(b => b.TextColor = newValue);
        }
        public Color DisabledTextColor
        {
            get
            {
                return (Color)GetValue(DisabledTextColorProperty);
            }
            set
            {
                SetValue(DisabledTextColorProperty, value);
            }
        }


        // Disabled Fontsize
        protected void ChangeDisabledFontSize(double newValue, double oldValue)
        {
            if (Math.Abs(newValue - oldValue) < 0.01)
                return;

            buttons.FindAll(b => !b.IsEnabled).ForEach(b => b.FontSize = newValue);
        }
        public double DisabledFontSize
        {
            get
            {
                return ((double)GetValue(DisabledFontSizeProperty));
            }
            set
            {
                SetValue(DisabledFontSizeProperty, value);
            }
        }
        #endregion

        /// <summary>
        /// Re-enables the button and clears selection; IsOutOfMonth decides whether the
        /// outside-month colours apply to it.
        /// </summary>
        protected void SetButtonNormal(RoundedButton button, bool isInsideMonth)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                button.IsEnabled = true;
                button.IsSelected = false;
                button.IsOutOfMonth = !isInsideMonth;
            });
        }

        /// <summary>
        /// Disabled buttons are marked as not out of month. The outside-month colour handlers only
        /// touch enabled buttons, so these follow the disabled colour, size and border handlers
        /// instead.
        /// </summary>
        protected void SetButtonOutSideMonth(RoundedButton button)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                button.FontSize = DisabledFontSize;
                button.IsEnabled = false;
                button.IsSelected = false;
                button.IsOutOfMonth = false;
            });
        }

        public System.Windows.Input.ICommand RightArrowCommand
        {
            get
            {
                return (System.Windows.Input.ICommand)GetValue(RightArrowCommandProperty);
            }
            set
            {
                SetValue(RightArrowCommandProperty, value);
            }
        }


        public System.Windows.Input.ICommand LeftArrowCommand
        {
            get
            {
                return (System.Windows.Input.ICommand)GetValue(LeftArrowCommandProperty);
            }
            set
            {
                SetValue(LeftArrowCommandProperty, value);
            }
        }
    }
}
