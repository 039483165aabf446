/*
 * Loading runs in a fixed order: attaching the view to a parent calls Reload, which draws the grid
 * without colours, awaits LoadMonth for the month in `month`, and redraws with the records it got.
 * Draw rebuilds every child of `days` on each call, so each redraw starts from an empty grid. The
 * StartDate and WeekdaysShow setters only call Draw(null). They do not load anything, so the days
 * stay grey until Reload runs again.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using HRMS.ServiceClasses;
using Xamarin.Forms;
using static HRMS.ServiceClasses.ServiceClasses;

namespace HRMS.View.Attendance
{
    /// <summary>
    /// Month view of the user's attendance: one cell per day, coloured by the day's remark with the
    /// legend colours of AttendanceCalendar; the arrows move a month and load it from the service.
    /// </summary>
    public class Calendar : ContentView
    {
        readonly Grid days = new Grid { ColumnSpacing = 2, RowSpacing = 2 };
        readonly Label title = new Label { HorizontalOptions = LayoutOptions.CenterAndExpand, VerticalTextAlignment = TextAlignment.Center, FontAttributes = FontAttributes.Bold };
        /// <summary>
        /// Always the first day of a month, because the StartDate setter and AddMonths on day 1
        /// both keep it that way. Draw walks forward from it until the month number changes.
        /// </summary>
        DateTime month = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
        bool weekdaysShow;

        public DateTime MinDate { get; set; }
        public DayOfWeek StartDay { get; set; } = DayOfWeek.Sunday;
        /// <summary>
        /// Truncates to the first of the month, so 17 March becomes 1 March. It then redraws with
        /// no records.
        /// </summary>
        public DateTime StartDate { get => month; set { month = new DateTime(value.Year, value.Month, 1); Draw(null); } }
        public bool WeekdaysShow { get => weekdaysShow; set { weekdaysShow = value; Draw(null); } }
        /// <summary>The records of the month shown, as the service returned them.</summary>
        public List<LstAttendanceDtlDA> MonthRecords { get; private set; }

        public Calendar()
        {
            for (int i = 0; i < 7; i++) days.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            var prev = new Button { Text = "<", WidthRequest = 44 };
            var next = new Button { Text = ">", WidthRequest = 44 };
            // Changes the month before reloading, so Reload and LoadMonth always read the new
            // value.
            prev.Clicked += async (s, e) => { month = month.AddMonths(-1); await Reload(); };
            next.Clicked += async (s, e) => { month = month.AddMonths(1); await Reload(); };
            Content = new StackLayout { Children = { new StackLayout { Orientation = StackOrientation.Horizontal, Children = { prev, title, next } }, days } };
        }

        protected override async void OnParentSet()
        {
            base.OnParentSet();
            // OnParentSet also fires when the view is removed, and Parent is then null, so a load
            // happens only on attach.
            if (Parent != null) await Reload();
        }

        /// <summary>Loads the month shown and colours its days.</summary>
        public async Task Reload()
        {
            // Drawing empty first clears the previous month's colours while the request is
            // pending.
            Draw(null);
            MonthRecords = await LoadMonth(month);
            Draw(MonthRecords);
        }

        protected virtual async Task<List<LstAttendanceDtlDA>> LoadMonth(DateTime first)
        {
            var result = await GetResponseFromWebService.GetResponse<RootObject_AttendanceTable>(ServiceURL.GetAttendanceTableList + "Month=" + first.Month + "&Year=" + first.Year + "&EmpCd=" + App.MyEmployeeId);
            // A null reply or a false Flag gives null. Draw takes that as no records and leaves
            // every day grey.
            return result != null && result.Flag ? result.lstAttendanceDtl : null;
        }

        protected virtual Color ColorOf(LstAttendanceDtlDA day) => RemarkColor(day.Remark);

        /// <summary>
        /// The checks run in order and the first match wins: "half day leave" contains "half", so
        /// it is blue, not the leave colour. Null or blank text is grey, and any text that matches
        /// nothing is green.
        /// </summary>
        public static Color RemarkColor(string remark)
        {
            string r = (remark ?? "").ToLower().Trim();
            if (r.Length == 0) return Color.FromHex("#E5E5E5");
            if (r.Contains("holiday")) return Color.FromHex("#4D8597");
            if (r.Contains("week off") || r.Contains("weekly off") || r.Contains("weekoff") || r == "wo") return Color.FromHex("#A733A0");
            if (r.Contains("half")) return Color.FromHex("#0032CA");
            if (r.Contains("leave")) return Color.FromHex("#FF5F31");
            if (r == "od" || r.Contains("on duty") || r.Contains("onduty")) return Color.FromHex("#556B2F");
            if (r.Contains("absent")) return Color.FromHex("#FE0000");
            return Color.FromHex("#00B050");
        }

        void Draw(List<LstAttendanceDtlDA> records)
        {
            title.Text = month.ToString("MMMM yyyy");
            days.Children.Clear();
            int row = 0;
            if (WeekdaysShow)
            {
                for (int i = 0; i < 7; i++)
                    days.Children.Add(new Label { Text = ((DayOfWeek)(((int)StartDay + i) % 7)).ToString().Substring(0, 3), HorizontalTextAlignment = TextAlignment.Center }, i, 0);
                row = 1;
            }
            // Column of day 1, counted from StartDay. If the month starts on Wednesday (3) and
            // StartDay is Monday (1), this gives (3-1+7)%7 = 2. The +7 keeps the result
            // non-negative: a Sunday (0) with a Monday start gives 6.
            int col = ((int)month.DayOfWeek - (int)StartDay + 7) % 7;
            for (var d = month; d.Month == month.Month; d = d.AddDays(1))
            {
                // Takes the first record whose AttendanceDt equals App.GetDate(d). A day with no
                // match stays grey with black text.
                var rec = records?.Find(r => r.AttendanceDt == App.GetDate(d));
                var cell = new Label
                {
                    Text = d.Day.ToString(),
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center,
                    HeightRequest = 36,
                    TextColor = rec != null ? Color.White : Color.Black,
                    BackgroundColor = rec != null ? ColorOf(rec) : Color.FromHex("#E5E5E5"),
                    Opacity = d < MinDate.Date && rec == null ? 0.5 : 1
                };
                days.Children.Add(cell, col, row);
                // After the seventh column the next day wraps to column 0 of a new row.
                if (++col == 7) { col = 0; row++; }
            }
        }
    }
}
