/*
 * Defines flags naming which parts of the dashboard calendar changed, and the bindable stores that
 * hold the calendar's settings with their defaults. The flags pass through ChangeCalendar into
 * UpdCalendar. None of the stores registers a change callback, so setting a value does not redraw
 * anything by itself.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace HRMS.View.Home
{
    /// <summary>What changed on the dashboard calendar, so UpdCalendar redraws only that.</summary>
    [Flags]
    public enum CalandarChanges
    {
        /// <summary>
        /// The values are distinct bits, so changes can be OR-ed together and tested one by one.
        /// </summary>
        StartDate = 1,
        StartDay = 2,
        /// <summary>
        /// All is 3, both bits set, asking for a redraw of both the start date and the start day.
        /// </summary>
        All = StartDate | StartDay
    }

    public partial class Dashboard : ContentPage
    {
        // The stores of the calendar properties that Dashboard.CalendarProperties declares.
        public static readonly BindableProperty StartDateProperty = BindableProperty.Create(nameof(StartDate), typeof(DateTime), typeof(Dashboard), DateTime.Now);
        /// <summary>
        /// Every store is created with Dashboard as the owner type, so each value is kept per
        /// Dashboard instance.
        /// </summary>
        public static readonly BindableProperty BorderColorProperty = BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(Dashboard), Color.Silver);
        public static readonly BindableProperty SelectedBorderWidthProperty = BindableProperty.Create(nameof(SelectedBorderWidth), typeof(int), typeof(Dashboard), 3);
        public static readonly BindableProperty SelectedBorderColorProperty = BindableProperty.Create(nameof(SelectedBorderColor), typeof(Color), typeof(Dashboard), Color.Transparent);
        public static readonly BindableProperty SelectedFontSizeProperty = BindableProperty.Create(nameof(SelectedFontSize), typeof(double), typeof(Dashboard), 12d);
        /// <summary>
        /// A nullable DateTime with a null default, so the calendar starts with no selected date.
        /// </summary>
        public static readonly BindableProperty SelectedDateProperty = BindableProperty.Create(nameof(SelectedDate), typeof(DateTime?), typeof(Dashboard), null);
        /// <summary>
        /// Defaults to Monday, unlike Attendance.Calendar, which starts its week on Sunday.
        /// </summary>
        public static readonly BindableProperty StartDayProperty = BindableProperty.Create(nameof(StartDay), typeof(DayOfWeek), typeof(Dashboard), DayOfWeek.Monday);
        /// <summary>
        /// Null until a command is bound.
        /// </summary>
        public static readonly BindableProperty DateCommandProperty = BindableProperty.Create(nameof(DateCommand), typeof(ICommand), typeof(Dashboard), null);
        public static readonly BindableProperty DatesFontSizeProperty = BindableProperty.Create(nameof(DatesFontSize), typeof(double), typeof(Dashboard), 12d);
        /// <summary>
        /// Days outside the shown month default to grey text on a transparent background.
        /// </summary>
        public static readonly BindableProperty DatesTextColorOutsideMonthProperty = BindableProperty.Create(nameof(DatesTextColorOutsideMonth), typeof(Color), typeof(Dashboard), Color.FromHex("#aaaaaa"));
        public static readonly BindableProperty DatesBackgroundColorOutsideMonthProperty = BindableProperty.Create(nameof(DatesBackgroundColorOutsideMonth), typeof(Color), typeof(Dashboard), Color.Transparent);
        public static readonly BindableProperty WeekdaysTextColorProperty = BindableProperty.Create(nameof(WeekdaysTextColor), typeof(Color), typeof(Dashboard), Color.FromHex("#aaaaaa"));
        public static readonly BindableProperty WeekdaysBackgroundColorProperty = BindableProperty.Create(nameof(WeekdaysBackgroundColor), typeof(Color), typeof(Dashboard), Color.Transparent);
        public static readonly BindableProperty WeekdaysFontSizeProperty = BindableProperty.Create(nameof(WeekdaysFontSize), typeof(double), typeof(Dashboard), 12d);
        /// <summary>
        /// "ddd" is the standard .NET format for the abbreviated day name.
        /// </summary>
        public static readonly BindableProperty WeekdaysFormatProperty = BindableProperty.Create(nameof(WeekdaysFormat), typeof(string), typeof(Dashboard), "ddd");
        /// <summary>
        /// Weekday headers are shown by default.
        /// </summary>
        public static readonly BindableProperty WeekdaysShowProperty = BindableProperty.Create(nameof(WeekdaysShow), typeof(bool), typeof(Dashboard), true);
        /// <summary>
        /// The disabled styling defaults to light greys, with a font size matching the normal dates
        /// at 12.
        /// </summary>
        public static readonly BindableProperty DisabledBorderColorProperty = BindableProperty.Create(nameof(DisabledBorderColor), typeof(Color), typeof(Dashboard), Color.FromHex("#cccccc"));
        public static readonly BindableProperty DisabledTextColorProperty = BindableProperty.Create(nameof(DisabledTextColor), typeof(Color), typeof(Dashboard), Color.FromHex("#dddddd"));
        public static readonly BindableProperty DisabledFontSizeProperty = BindableProperty.Create(nameof(DisabledFontSize), typeof(double), typeof(Dashboard), 12d);
        /// <summary>
        /// The arrow commands, like DateCommand, default to null.
        /// </summary>
        public static readonly BindableProperty RightArrowCommandProperty = BindableProperty.Create(nameof(RightArrowCommand), typeof(ICommand), typeof(Dashboard), null);
        public static readonly BindableProperty LeftArrowCommandProperty = BindableProperty.Create(nameof(LeftArrowCommand), typeof(ICommand), typeof(Dashboard), null);

        /// <summary>Redraws the calendar days after a change (the callers in Dashboard.CalendarPickers await it).</summary>
        private Task ChangeCalendar(CalandarChanges changes) => UpdCalendar(changes);
    }
}
