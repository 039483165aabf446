/*
 * Drives the attendance pages on fresh phones: check in and out at a site picked on a page of its
 * own, then read the history, status reports, maps, team dashboard, attendance calendar and table,
 * payslips, time sheets and holidays. A phone's position comes from the Gps setting given at
 * sign-in, and punches go through with AcceptAlerts on so their confirmations need no tap. The
 * tests share one seeded service, so each tells its own rows apart by today's date, a random
 * remark or a random sheet day. Some checks reach past the screen: a file is handed to the camera
 * as the selfie, the host log is captured to catch a post or a link, and files are fetched over
 * HTTP.
 */
using System;
using System.IO;
using System.Linq;
using HRMS.View.MenuMaster;
using MobileHost;
using Xamarin.Forms;
using Xunit;

namespace Mobile.Tests
{
    public class AttendanceTests
    {
        /// <summary>
        /// Latitude then longitude in one string for the Gps setting; LogIn uses it unless a test
        /// gives another.
        /// </summary>
        const string AtHeadOffice = "18.55910,73.78690";

        /// <summary>
        /// Only alerts raised after act starts count: the number shown before it runs is skipped.
        /// </summary>
        static string Alert(Action act)
        {
            int alerts = MobileHostRunner.Alerts.Count;
            act();
            return AppDriver.Wait(() => MobileHostRunner.Alerts.Skip(alerts).FirstOrDefault());
        }

        // A fresh phone at that position, signed in through Update Device (other tests move accounts).
        static void LogIn(string pname, string user, string gps = AtHeadOffice)
        {
            // Gps sets where this phone says it is, and a new Guid data folder leaves nothing
            // stored from another test.
            MobileHostRunner.Start(new HostSettings { BaseUrl = AppDriver.ServiceUrl, Pname = pname, Gps = gps,
                DataDir = Path.Combine(Path.GetTempPath(), "hrms-mobile-tests", Guid.NewGuid().ToString("N")) });
            AppDriver.Wait(() => MobileHostRunner.ShownPage is HRMS.View.Login.Login);
            AppDriver.Type("TxtUsername", user);
            AppDriver.Type("TxtPassword", (string)AppDriver.SeedUser(user)["Password"]);
            AppDriver.Click("BtnUpdateDevicewithlogin");
            AppDriver.Wait(() => Application.Current.MainPage as MenuMaster);
        }

        /// <summary>
        /// Taps the entries in order, usually a menu group and then its page, and waits until
        /// ShownPath ends with the page type's name before returning that page.
        /// </summary>
        static T Open<T>(params string[] menu) where T : Page
        {
            foreach (var entry in menu) MobileHostRunner.Tap(entry);
            return AppDriver.Wait(() => MobileHostRunner.ShownPath.EndsWith(typeof(T).Name) ? MobileHostRunner.ShownPage as T : null);
        }

        /// <summary>
        /// A Button's text if one has that name, else a Label's, and null when neither is found.
        /// </summary>
        static string Text(string name) => MobileHostRunner.Invoke(() => MobileHostRunner.Find<Button>(name)?.Text ?? MobileHostRunner.Find<Label>(name)?.Text);

        /// <summary>
        /// Today in the dd/MM/yyyy form the lists print.
        /// </summary>
        static string Today => DateTime.Now.ToString("dd/MM/yyyy");

        static void PickSite(string site)
        {
            AppDriver.Wait(() => MobileHostRunner.Find<View>("frmSitename").IsEnabled);   // the page has loaded: its site takes a tap
            // The site is chosen on SiteMaster, opened by tapping the label; the wait holds until
            // a row starting with the site name is listed.
            MobileHostRunner.Tap("lblsiteName");
            AppDriver.Wait(() => MobileHostRunner.ShownPage is HRMS.View.Site.SiteMaster && MobileHostRunner.Rows("SitePicker").Any(r => r.StartsWith(site)));
            MobileHostRunner.Tap(site);
            // Done once the picker page has gone and the label shows the chosen site.
            AppDriver.Wait(() => !(MobileHostRunner.ShownPage is HRMS.View.Site.SiteMaster) && Text("lblsiteName") == site);
        }

        // Check in or out (whichever is due) at the site; gives what was done.
        static string Punch(string site)
        {
            PickSite(site);
            // Waits for the button to be enabled, then takes its text, the action that is due
            // (e.g. CheckIn), as what this punch will do.
            var action = AppDriver.Wait(() => MobileHostRunner.Find<Button>("btninout").IsEnabled ? Text("btninout") : null);
            // AcceptAlerts is on only for the tap, so the confirmation is accepted; the finally
            // turns it off even if the tap throws, so later Alert calls see their alerts
            // unanswered.
            MobileHostRunner.AcceptAlerts = true;
            try { MobileHostRunner.Tap("btninout"); }
            finally { MobileHostRunner.AcceptAlerts = false; }
            // A changed button text shows that the punch was recorded and the other action is now
            // due.
            AppDriver.Wait(() => Text("btninout") != action);
            return action;
        }

        [Fact]
        public void ACheckInAtThePickedSiteTopsTheHistoryAndTheStatusReportOfItsDay()
        {
            LogIn("braleren", "emp2");
            Open<HRMS.View.Attendance.CheckInOut>("Attendance Payslip", "Check In Out");
            var done = Punch("Head Office");
            // The history row for this punch holds today's date and the action between bars, and
            // ends with the site.
            AppDriver.Wait(() => MobileHostRunner.Rows("lstApplication").FirstOrDefault(r => r.Contains(Today) && r.Contains("| " + done + " |") && r.EndsWith("Head Office")));

            // Returns to the menu group before opening the status page.
            MobileHostRunner.Tap("Attendance Payslip");
            Open<HRMS.View.Attendance.CheckInOutStatus>("Check In Out Status");
            MobileHostRunner.Tap("ImgSearch");
            AppDriver.Wait(() => MobileHostRunner.Rows("lstApplication").FirstOrDefault(r => r.Contains(Today) && r.Contains("| " + done + " |")));
        }

        [Fact]
        public void ASiteIsPickedOnAPhoneThatWritesDecimalsWithAComma()
        {
            var culture = System.Globalization.CultureInfo.DefaultThreadCurrentCulture;
            // The default thread culture becomes fr-FR, which writes decimals with a comma, and is
            // restored in finally so other tests keep theirs.
            System.Globalization.CultureInfo.DefaultThreadCurrentCulture = new System.Globalization.CultureInfo("fr-FR");
            try
            {
                LogIn("braleren", "emp2");
                Open<HRMS.View.Attendance.CheckInOut>("Attendance Payslip", "Check In Out");
                PickSite("Head Office");
                // Read on the UI thread, the site's coordinates must come back as these numbers
                // and not be misread under the comma culture.
                Assert.Equal((18.559, 73.7868), MobileHostRunner.Invoke(() => (HRMS.App.User_lat, HRMS.App.User_long)));
            }
            finally
            {
                System.Globalization.CultureInfo.DefaultThreadCurrentCulture = culture;
            }
        }

        [Fact]
        public void ACheckInFarFromThePickedSiteIsRefused()
        {
            // Same longitude as AtHeadOffice, but latitude 18.60000 instead of 18.55910.
            LogIn("lorrobex", "emp2", "18.60000,73.78690");
            Open<HRMS.View.Attendance.CheckInOut>("Attendance Payslip", "Check In Out");
            PickSite("Head Office");
            AppDriver.Wait(() => MobileHostRunner.Find<Button>("btninout").IsEnabled);
            // AcceptAlerts stays off here, so the refusal alert is caught rather than accepted.
            Assert.Contains("wrong site", Alert(() => MobileHostRunner.Tap("btninout")));
        }

        // On elvaro's check-in page: checks in and out (or out and in); gives the first done.
        static string InAndOut()
        {
            // The page is ready once its list has rows or the no-record frame shows; the button's
            // text then tells which action is due first.
            var first = AppDriver.Wait(() => MobileHostRunner.Rows("lstApplication").Count > 0 || MobileHostRunner.Find<Frame>("NoRecordFound").IsVisible ? Text("btninout") : null);
            MobileHostRunner.AcceptAlerts = true;
            try
            {
                MobileHostRunner.Tap("btninout");
                // Each tap waits for the button text to flip, so after the second tap the button
                // is back on the first action.
                AppDriver.Wait(() => Text("btninout") != first);
                MobileHostRunner.Tap("btninout");
                AppDriver.Wait(() => Text("btninout") == first);
            }
            finally { MobileHostRunner.AcceptAlerts = false; }
            return first;
        }

        [Fact]
        public void ElvarosCheckInAndOutOfTheDayShowInItsStatusReport()
        {
            LogIn("elvaro", "emp1");
            Open<HRMS.View.Attendance.ElvaroCheckInOut>("Attendance Payslip", "Check In Out Elvaro");
            var first = InAndOut();

            MobileHostRunner.Tap("Attendance Payslip");
            Open<HRMS.View.Attendance.ElvaroCheckInOutStatus>("Check In Out Status Elvaro");
            MobileHostRunner.Tap("ImgSearch");
            // The asserts expect the latest punch first, so the first action done sits in the
            // second of today's two rows.
            var rows = AppDriver.Wait(() => MobileHostRunner.Rows("lstApplication").Where(r => r.Contains(Today)).Take(2).ToList() is var t && t.Count == 2 ? t : null);
            Assert.Contains("| " + first + " |", rows[1]);
            Assert.DoesNotContain("| " + first + " |", rows[0]);
        }

        [Fact]
        public void ASilverPunchTakesTheSelfieAndRemarkToTheStatusReportAndItsPlaceToTheMap()
        {
            // A random 8-character suffix makes the remark, and so this punch's row, unique.
            var remark = "selfie " + Guid.NewGuid().ToString("N").Substring(0, 8);
            var selfie = Path.Combine(Path.GetTempPath(), "hrms-mobile-tests", remark + ".jpg");
            Directory.CreateDirectory(Path.GetDirectoryName(selfie));
            // A few fixed bytes make up the selfie file, and the downloaded image must equal them.
            File.WriteAllBytes(selfie, new byte[] { 0xFF, 0xD8, 0xFF, 0xE0, 4, 2 });
            LogIn("silver", "emp2");
            Open<HRMS.View.CYROFEN.CYROFENCheckInOut>("Attendance", "Check In Out");
            AppDriver.Type("TxtRemark", remark);
            // The camera returns this file while the punch runs; the finally clears it for other
            // tests.
            Plugin.Media.MediaImplementation.CameraFile = selfie;
            try { Punch("Head Office"); }
            finally { Plugin.Media.MediaImplementation.CameraFile = null; }
            var row = AppDriver.Wait(() => MobileHostRunner.Rows("lstApplication").FirstOrDefault(r => r.EndsWith(remark)));
            // Tapping the row's first field opens that punch on the map.
            MobileHostRunner.Tap(row.Split(" | ")[0]);
            // 18.5591 is the latitude of AtHeadOffice, where this phone says it is.
            AppDriver.Wait(() => MobileHostRunner.ShownPage is HRMS.View.CYROFEN.CYROFENCheckInOutMap &&
                MobileHostRunner.Find<HRMS.Controls.BindableMap>("myMap").VisibleRegion.Center.Latitude == 18.5591);

            // Back to the check-in page, then through the Attendance group to the status report.
            MobileHostRunner.Back();
            MobileHostRunner.Tap("Attendance");
            Open<HRMS.View.CYROFEN.CYROFENCheckInOutStatus>("Check In Out Status");
            MobileHostRunner.Tap("ImgSearch");
            var rows = AppDriver.Wait(() => MobileHostRunner.Rows("lstApplication") is var r && r.Any(x => x.EndsWith(remark)) ? r : null);
            // Taps the selfie image of the matching row, found by its index in the list.
            MobileHostRunner.Tap("ImgSelfie", rows.FindIndex(x => x.EndsWith(remark)));
            // The viewer's image source gives the link the selfie is served from.
            var link = AppDriver.Wait(() => (MobileHostRunner.ShownPage as HRMS.View.CYROFEN.CYROFENSelfieViewer)?.FindByName<FFImageLoading.Forms.CachedImage>("Img").Source as UriImageSource);
            using (var http = new System.Net.Http.HttpClient())
                Assert.Equal(File.ReadAllBytes(selfie), http.GetByteArrayAsync(link.Uri).Result);
        }

        [Fact]
        public void TheManagersTeamDashboardShowsATeamPunchOfItsSiteAndDayAndItsDetail()
        {
            var remark = "team " + Guid.NewGuid().ToString("N").Substring(0, 8);
            // The phone's position for this punch; the offline map further down must centre on its
            // latitude, 18.7606.
            LogIn("silver", "emp2", "18.76060,73.86350");
            Open<HRMS.View.CYROFEN.CYROFENCheckInOut>("Attendance", "Check In Out");
            AppDriver.Type("TxtRemark", remark);
            var done = Punch("Warehouse");

            LogIn("silver", "mgr1");
            Open<HRMS.View.CYROFEN.CYROFENCheckInOutDashboard>("Attendance", "Check In/Out Dashboard");
            // As mgr1, the dashboard row of emp2's punch starts with the employee's name and the
            // action and ends with the remark.
            AppDriver.Wait(() => MobileHostRunner.Rows("lstGetEmpChkData").FirstOrDefault(r => r.StartsWith("Rahul Nair | " + done) && r.EndsWith(remark)));
            MobileHostRunner.Tap("Rahul Nair");
            // The detail list shows the action in parentheses.
            AppDriver.Wait(() => MobileHostRunner.ShownPage is HRMS.View.CYROFEN.CYROFENCheckInOutDetail && MobileHostRunner.Rows("lstEmpChkInOut").Any(r => r.Contains("(" + done + ")") && r.EndsWith(remark)));
            MobileHostRunner.Back();

            // the punch kept offline centres its map once the map shows online
            Open<HRMS.View.CYROFEN.CYROFENCheckInOutDashboard>("Attendance", "Check In/Out Dashboard");
            // The dashboard is loaded online first, so this punch's row is already there when the
            // internet goes off.
            AppDriver.Wait(() => MobileHostRunner.Rows("lstGetEmpChkData").FirstOrDefault(r => r.EndsWith(remark)));
            // The internet is off only for the search and the pin tap, and the finally turns it
            // back on so the map can load.
            MobileHostRunner.Settings.InternetOn = false;
            try
            {
                MobileHostRunner.Tap("btnSearch");
                // The rows before this punch's with the same action are the pins to skip: with
                // rows CheckIn, CheckOut and then this CheckIn, one green pin is skipped and the
                // second one tapped; CheckIn takes pingreen.png and any other action pinred.png.
                var rows = AppDriver.Wait(() => MobileHostRunner.Rows("lstGetEmpChkData") is var r && r.Any(x => x.EndsWith(remark)) ? r : null);
                // the pin of this punch: earlier punches of the day show pins of their own
                MobileHostRunner.Tap(done == "CheckIn" ? "pingreen.png" : "pinred.png", rows.TakeWhile(x => !x.EndsWith(remark)).Count(x => x.Split(" | ")[1] == done));
            }
            finally { MobileHostRunner.Settings.InternetOn = true; }
            AppDriver.Wait(() => MobileHostRunner.ShownPage is HRMS.View.CYROFEN.CYROFENCheckInOutMap &&
                MobileHostRunner.Find<HRMS.Controls.BindableMap>("myMap").VisibleRegion.Center.Latitude == 18.7606);
            MobileHostRunner.Back();
            Open<HRMS.View.CYROFEN.CYROFENCheckInOutDashboard>("Attendance", "Check In/Out Dashboard");
            AppDriver.Wait(() => MobileHostRunner.Find<Picker>("PlacePicker").Items.Contains("Head Office"));
            MobileHostRunner.Pick("PlacePicker", "Head Office");
            MobileHostRunner.Tap("btnSearch");
            // Filtered to Head Office, the Warehouse punch must be gone: either nothing is found
            // or its row is absent.
            AppDriver.Wait(() => MobileHostRunner.Find<View>("NoRecordFound").IsVisible || !MobileHostRunner.Rows("lstGetEmpChkData").Any(r => r.EndsWith(remark)));
        }

        // What the host writes to its log while act runs, up to the first line that matches.
        static string Logged(Action act, Func<string, bool> match)
        {
            var lines = new System.Collections.Generic.List<string>();
            var output = HostLog.Output;
            // Wraps HostLog.Output so that each line is kept and still passed on to the earlier
            // writer; both the writer and the wait lock lines.
            HostLog.Output = line => { lock (lines) lines.Add(line); output?.Invoke(line); };
            // The finally puts the earlier writer back even when act or the wait throws.
            try
            {
                act();
                // Returns the first matching line once one has been logged.
                return AppDriver.Wait(() => { lock (lines) return lines.FirstOrDefault(match); });
            }
            finally { HostLog.Output = output; }
        }

        [Fact]
        public void ACheckInStartsTheBackgroundPostOfThePhonesPositionToTheService()
        {
            LogIn("braleren", "hod1");
            Open<HRMS.View.Attendance.CheckInOut>("Attendance Payslip", "Check In Out");
            // If the first punch was a check-out, a second punch makes it a check-in; the log must
            // then report the position posted.
            Logged(() => { if (Punch("Head Office") != "CheckIn") Punch("Head Office"); }, l => l == "location posted: 1 position(s) kept.");
        }

        [Fact]
        public void TheAttendanceCalendarColoursTheSeededDecemberDaysByTheirAttendance()
        {
            LogIn("lorrobex", "emp1");
            Open<HRMS.View.Attendance.AttendanceCalendar>("Attendance Payslip", "Attendance Calendar");
            var cal = AppDriver.Wait(() => MobileHostRunner.Find<HRMS.View.Attendance.Calendar>("cal"));
            var shown = DateTime.Now.AddDays(-1);
            // Counts the months from December 2026 to yesterday's month: yesterday in March 2027
            // gives 12 + 3 - 12 = 3 taps of "<", and in October 2026 it gives -2, so two taps of
            // ">".
            for (int months = (shown.Year - 2026) * 12 + shown.Month - 12; months != 0; months -= Math.Sign(months))
                MobileHostRunner.Tap(months > 0 ? "<" : ">");
            // Waits until the calendar's first record is 01/12/2026, which shows December is
            // loaded, then reads the colour of the label with that day number in the grid, the
            // layout's second child.
            string Day(int day) => AppDriver.Wait(() => cal.MonthRecords?.FirstOrDefault()?.AttendanceDt == "01/12/2026" ? ((Grid)((StackLayout)cal.Content).Children[1]).Children.OfType<Label>()
                .Single(l => l.Text == day.ToString()).BackgroundColor.ToHex() : null);
            Assert.Equal("#FF00B050", Day(1));   // checked in and out
            Assert.Equal("#FF4D8597", Day(25));  // Christmas
            Assert.Equal("#FFA733A0", Day(6));   // a Sunday
        }

        [Fact]
        public void TodaysCheckInAndOutMakeTodayPresentInTheAttendanceTableAndItsDetail()
        {
            LogIn("elvaro", "mgr1");
            Open<HRMS.View.Attendance.ElvaroCheckInOut>("Attendance Payslip", "Check In Out Elvaro");
            InAndOut();
            MobileHostRunner.Tap("Attendance Payslip");
            Open<HRMS.View.Attendance.AttendanceList>("Attendance Table");
            // Today's row in the attendance table.
            var row = AppDriver.Wait(() => MobileHostRunner.Rows("ListAttendanceTable").FirstOrDefault(r => r.StartsWith(Today)));
            Assert.StartsWith(Today + " | Full Day Present", row);
            MobileHostRunner.Tap(Today);
            // An lblInTime of length 5 fits an HH:mm time, and the date shows in the dd MMMM yyyy
            // form.
            AppDriver.Wait(() => MobileHostRunner.ShownPage is HRMS.View.Attendance.AttendanceDetails && Text("lblRemark") == "Full Day Present" &&
                Text("lblAttendanceDt") == DateTime.Now.ToString("dd MMMM yyyy") && Text("lblInTime").Length == 5);
        }

        [Fact]
        public void APayslipOfAnEndedMonthIsMailedAndDownloadsThatMonthsPay()
        {
            LogIn("lorrobex", "emp1");
            Open<HRMS.View.Attendance.Payslip>("Attendance Payslip", "Download Payslip");
            // Searching with the month and year as they start gives the message that this month's
            // payslip is not generated yet.
            MobileHostRunner.Tap("imgSearch_Android");
            AppDriver.Wait(() => Text("lblSuccessMsg") == "Payslip of the current month is not generated yet");
            // Last month has ended, so its payslip exists.
            var month = DateTime.Now.AddMonths(-1);
            var pdf = Payslip(month);
            // The PDF is decoded as ASCII, so its header and the text strings in parentheses can
            // be matched.
            Assert.StartsWith("%PDF", pdf);
            Assert.Contains("(Payslip for " + month.ToString("MMMM yyyy") + ")", pdf);
            Assert.Contains("(Employee: E001 - Asha Verma)", pdf);
            Assert.Contains("(Gross salary: 60000.00)", pdf);
        }

        // The payslip of a month, picked on the open payslip page, mailed, then downloaded: the PDF's text.
        static string Payslip(DateTime month)
        {
            // Month by its full name, then the year; the search mails the payslip.
            MobileHostRunner.Pick("MonthPicker1", month.ToString("MMMM"));
            MobileHostRunner.Pick("YearPicker1", month.Year.ToString());
            MobileHostRunner.Tap("imgSearch_Android");
            AppDriver.Wait(() => Text("lblSuccessMsg") == "The payslip has been mailed to you");
            // The download opens a link that the host logs as "open uri: ..."; Substring(10) cuts
            // off those 10 characters.
            var link = Logged(() => MobileHostRunner.Tap("btnDownload"), l => l.StartsWith("open uri: ")).Substring(10);
            using (var http = new System.Net.Http.HttpClient())
                return System.Text.Encoding.ASCII.GetString(http.GetByteArrayAsync(link).Result);
        }

        [Fact]
        public void AnOnDutyDayApprovedIsOnDutyInTheMonthAndPaidInThePayslip()
        {
            var month = DateTime.Now.AddMonths(-1);
            var day = new DateTime(month.Year, month.Month, 12);   // no holiday, no other test's application
            // A Sunday the 12th moves to Monday the 13th.
            if (day.DayOfWeek == DayOfWeek.Sunday) day = day.AddDays(1);
            ApplicationTests.OnDuty("silver", "Ranjangaon site", day.ToString("dd/MM/yyyy"));
            // mgr1 approves it straight away.
            ApplicationTests.Approvals("silver", "mgr1", "OD Application", "lstODNotificationDetailsNew", "Ranjangaon site");
            MobileHostRunner.Tap("Ranjangaon site");
            Assert.Contains("approved", Alert(() => AppDriver.Click("btnApprove")));

            LogIn("lorrobex", "emp2");
            Open<HRMS.View.Attendance.AttendanceCalendar>("Attendance Payslip", "Attendance Calendar");
            var cal = AppDriver.Wait(() => MobileHostRunner.Find<HRMS.View.Attendance.Calendar>("cal"));
            // One tap back to last month.
            MobileHostRunner.Tap("<");
            // day.AddDays(1 - day.Day) is the first of that month, e.g. the 12th less 11 days; the
            // wait ends when that month is loaded and the day's label has the colour shown.
            AppDriver.Wait(() => cal.MonthRecords?.FirstOrDefault()?.AttendanceDt == day.AddDays(1 - day.Day).ToString("dd/MM/yyyy") && ((Grid)((StackLayout)cal.Content).Children[1])
                .Children.OfType<Label>().Single(l => l.Text == day.Day.ToString()).BackgroundColor.ToHex() == "#FF556B2F");   // the legend's On Duty
            Open<HRMS.View.Attendance.Payslip>("Attendance Payslip", "Download Payslip");
            Assert.Contains("(On duty: 1)", Payslip(month));
        }

        // A day of its own for a test's time sheet (an entry may not overlap another of its day).
        static DateTime SheetDay => DateTime.Today.AddDays(-new Random().Next(1, 3000));

        // Fills the time-sheet entry form and saves it; gives the alert or toast that answers.
        static string Sheet(DateTime day, string type, string activity, string from, string to, string work, bool pickActivity = true)
        {
            // The type picker fills after the date is picked and the sub-activity picker after the
            // type, so each is waited on before picking.
            MobileHostRunner.Pick("DatePickerDate", day.ToString("dd/MM/yyyy"));
            AppDriver.Wait(() => MobileHostRunner.Find<Picker>("PckrActivityType").Items.Contains(type));
            MobileHostRunner.Pick("PckrActivityType", type);
            AppDriver.Wait(() => MobileHostRunner.Find<Picker>("PckrSelfActivity").Items.Contains(activity));
            // With pickActivity false the list is still awaited, but nothing is picked.
            if (pickActivity) MobileHostRunner.Pick("PckrSelfActivity", activity);
            MobileHostRunner.Pick("Pckrflags", "Productive");
            MobileHostRunner.Pick("TimePckrFromTime", from);
            MobileHostRunner.Pick("TimePckrToTime", to);
            AppDriver.Type("txtboxReason", work);
            // Returns save's answer, e.g. saved, overlaps or the blank-reason refusal.
            return Alert(() => MobileHostRunner.Tap("btnTimeSheetEntrysave"));
        }

        [Fact]
        public void ATimeSheetEntrySavedShowsInTheReportOfItsDay()
        {
            var day = SheetDay;
            LogIn("braleren", "emp2");
            Open<HRMS.View.Attendance.TimeSheetEntry>("Attendance Payslip", "Time Sheet Entry");
            // A blank description is refused, and the same entry then saves.
            Assert.Contains("Reason should not be blank", Sheet(day, "Development", "Coding", "09:00", "11:30", ""));
            Assert.Contains("saved", Sheet(day, "Development", "Coding", "09:00", "11:30", "Wrote the sheet"));
            MobileHostRunner.Tap("Attendance Payslip");
            Open<HRMS.View.Attendance.TimeSheetReport>("Time Sheet Record");
            MobileHostRunner.Pick("DatePickerDate", day.ToString("dd/MM/yyyy"));
            // 09:00 to 11:30 is 02:30 worked.
            AppDriver.Wait(() => MobileHostRunner.Rows("lstTimeSheetRecordList").Contains("From : | To : | Working Hours : | 09:00 | 11:30 | 02:30 | Description | Wrote the sheet"));
        }

        [Fact]
        public void AnEntryOverlappingAnotherOfItsDayIsRefused()
        {
            var day = SheetDay;
            LogIn("lorrobex", "emp2");
            Open<HRMS.View.Attendance.TimeSheetEntry>("Attendance Payslip", "Time Sheet Entry");
            Assert.Contains("saved", Sheet(day, "Meeting", "Client Call", "14:00", "15:00", "Call"));
            // 14:30-16:00 overlaps 14:00-15:00, while 15:00-16:00 only touches its end and saves.
            Assert.Contains("overlaps", Sheet(day, "Training", "Classroom", "14:30", "16:00", "Class"));
            Assert.Contains("saved", Sheet(day, "Training", "Classroom", "15:00", "16:00", "Class"));
        }

        [Fact]
        public void ATimeSheetEntryEditedFromTheReportChangesThere()
        {
            var day = SheetDay;
            LogIn("braleren", "hod1");
            Open<HRMS.View.Attendance.TimeSheetEntry>("Attendance Payslip", "Time Sheet Entry");
            Assert.Contains("saved", Sheet(day, "Meeting", "Team Meeting", "10:00", "10:30", "Stand-up"));
            MobileHostRunner.Tap("Attendance Payslip");
            Open<HRMS.View.Attendance.TimeSheetReport>("Time Sheet Record");
            MobileHostRunner.Pick("DatePickerDate", day.ToString("dd/MM/yyyy"));
            AppDriver.Wait(() => MobileHostRunner.Rows("lstTimeSheetRecordList").Any(r => r.EndsWith("Stand-up")));
            // Edit opens the entry form filled with the saved entry: 10:00 to 10:30 is 00:30.
            MobileHostRunner.Tap("imgEdit");
            AppDriver.Wait(() => MobileHostRunner.ShownPage is HRMS.View.Attendance.TimeSheetEntry && Text("lblTotalWorkingHours") == "00:30");
            MobileHostRunner.Pick("TimePckrToTime", "11:15");
            AppDriver.Type("txtboxReason", "Stand-up and planning");
            // An edit answers with updated instead of saved.
            Assert.Contains("updated", Alert(() => MobileHostRunner.Tap("btnTimeSheetEntrysave")));
            AppDriver.Wait(() => MobileHostRunner.ShownPage is HRMS.View.Attendance.TimeSheetReport &&
                MobileHostRunner.Rows("lstTimeSheetRecordList").SequenceEqual(new[] { "From : | To : | Working Hours : | 10:00 | 11:15 | 01:15 | Description | Stand-up and planning" }));
        }

        [Fact]
        public void ANewEntryLeftWithoutASubActivityDoesNotTakeTheOneOfTheEntrySavedBefore()
        {
            var day = SheetDay;
            LogIn("braleren", "emp1");
            Open<HRMS.View.Attendance.TimeSheetEntry>("Attendance Payslip", "Time Sheet Entry");
            Assert.Contains("saved", Sheet(day, "Development", "Coding", "09:00", "10:00", "Coded"));
            // The second entry's sub-activity picker lists Team Meeting, but it is left unpicked.
            Assert.Contains("saved", Sheet(day, "Meeting", "Team Meeting", "10:00", "11:00", "Met", pickActivity: false));
            using (var http = new System.Net.Http.HttpClient())
            {
                // Asks the service directly for E001's time sheet of that day.
                var sheet = Newtonsoft.Json.Linq.JObject.Parse(http.GetStringAsync(AppDriver.ServiceUrl + "/GetDailyTimeSheet?EmpCd=E001&DailyDate=" + day.ToString("dd/MM/yyyy")).Result);
                var met = sheet["lstTimeSheetDtl"].Single(r => (string)r["WorkDetail"] == "Met");
                Assert.Equal("MTG", (string)met["ActivityTypeCd"]);
                // The unpicked entry has type MTG and its sub-activity is not the earlier entry's.
                Assert.Equal("", (string)met["SelfActivityCd"]);
            }
        }

        [Fact]
        public void TheHolidayListShowsTheComingHolidaysSoonestFirst()
        {
            LogIn("silver", "emp1");
            Open<HRMS.View.Attendance.Holidays>("Attendance", "Holiday List");
            // Waits until a known coming holiday is listed.
            var rows = AppDriver.Wait(() => MobileHostRunner.Rows("lstHolidaysList") is var r && r.Contains("Republic Day | 26 January 2027, Tuesday") ? r : null);
            var dates = rows.Select(r => DateTime.ParseExact(r.Split(" | ")[1], "dd MMMM yyyy, dddd", null)).ToList();
            // The dates are ascending, and none is from a year before this one.
            Assert.Equal(dates.OrderBy(d => d), dates);
            Assert.All(dates, d => Assert.True(d.Year >= DateTime.Today.Year));
        }
    }
}
