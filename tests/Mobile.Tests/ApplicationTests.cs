/*
 * End-to-end tests that drive the mobile app through MobileHostRunner and AppDriver, checking page
 * contents, list rows and alert text against seeded data. Each sign-in starts a fresh host with
 * its own temporary data directory, so a test that needs another user simply logs in again. Form,
 * OnDuty and Approvals build on LogIn and Open, so one test can file an application as emp2 and
 * approve it as a manager on a second phone. MobileHostRunner's Settings are static and shared
 * across tests, so tests that switch InternetOn off set it back in a finally block.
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
    // Applications (leave, OD, C-Off, missed punch, late/early), their status and approval, notifications and the team pages.
    // The applicant is emp2 (E004), who reports to mgr1 (E002) and whose head of department is hod1 (E003).
    public class ApplicationTests
    {
        /// <summary>
        /// Counts the alerts already shown, runs the action, then waits for the first alert added
        /// after it. This stops an earlier message from the same session being read as this
        /// action's result: with 3 alerts present, Skip(3) yields the fourth.
        /// </summary>
        static string Alert(Action act)
        {
            int alerts = MobileHostRunner.Alerts.Count;
            act();
            return AppDriver.Wait(() => MobileHostRunner.Alerts.Skip(alerts).FirstOrDefault());
        }

        // A new phone, signed in through Update Device (other tests move accounts), on the menu.
        static void LogIn(string pname, string user)
        {
            // A new GUID per call gives every login an empty data directory, so nothing stored by
            // an earlier session or test carries over.
            MobileHostRunner.Start(new HostSettings { BaseUrl = AppDriver.ServiceUrl, Pname = pname,
                DataDir = Path.Combine(Path.GetTempPath(), "hrms-mobile-tests", Guid.NewGuid().ToString("N")) });
            // The credential fields exist only once the Login page is shown, so typing must wait
            // for it.
            AppDriver.Wait(() => MobileHostRunner.ShownPage is HRMS.View.Login.Login);
            AppDriver.Type("TxtUsername", user);
            // The password comes from the seeded user record, looked up under "Password".
            AppDriver.Type("TxtPassword", (string)AppDriver.SeedUser(user)["Password"]);
            AppDriver.Click("BtnUpdateDevicewithlogin");
            // Returns only once the menu shell is the main page, so callers can tap menu entries
            // straight away.
            AppDriver.Wait(() => Application.Current.MainPage as MenuMaster);
        }

        /// <summary>
        /// Taps a menu entry and waits until the shown page has type T, returning that instance so
        /// a caller can compare it with a later one.
        /// </summary>
        static T Open<T>(string menuEntry) where T : Page
        {
            MobileHostRunner.Tap(menuEntry);
            return AppDriver.Wait(() => MobileHostRunner.ShownPage as T);
        }

        /// <summary>
        /// Reads a Label of that name if there is one, otherwise an InputView's Text, all inside
        /// MobileHostRunner.Invoke.
        /// </summary>
        static string Text(string name) => MobileHostRunner.Invoke(() => MobileHostRunner.Find<Label>(name)?.Text ?? MobileHostRunner.Find<InputView>(name).Text);

        // The application form on one kind (its type picker's entry).
        static void Form(string pname, string user, string kind)
        {
            LogIn(pname, user);
            // Every form test starts on the combined application form, and the kind is then chosen
            // from its type picker.
            Open<HRMS.View.Leave.ApplicationForm>("Application Form New");
            AppDriver.Wait(() => MobileHostRunner.Find<Picker>("PckrOD_FromDay").Items.Count > 0);   // the form has loaded
            // The kind is picked only after the day picker has items; picking earlier could act on
            // a form that is not loaded yet.
            MobileHostRunner.Pick("PckrStatusType", kind);
        }

        [Fact]
        public void LeaveAppliedIsReckonedInHalfDaysAndRefusedOverAnotherApplication()
        {
            // Casual Leave starts at 4. 18 to 19 January counts as 2 days, and ending on a first
            // half lowers the count to 1.5.
            Form("braleren", "emp2", "Leave Application");
            AppDriver.Wait(() => MobileHostRunner.Find<Picker>("pckrLeave").Items.Contains("Casual Leave"));
            MobileHostRunner.Pick("pckrLeave", "Casual Leave");
            AppDriver.Wait(() => Text("txtboxLeaveAvailable") == "4");
            MobileHostRunner.Pick("DatePickerLa_FromDate", "18/01/2027");
            MobileHostRunner.Pick("DatePickerLa_ToDate", "19/01/2027");
            AppDriver.Wait(() => Text("lblNoOfLeaveAppli") == "2");
            MobileHostRunner.Pick("PckrLa_ToDay", "First Half");
            AppDriver.Wait(() => Text("lblNoOfLeaveAppli") == "1.5");
            // Saving without a reason is refused first; only after a reason is typed does the same
            // click submit.
            Assert.Contains("valid reason", Alert(() => AppDriver.Click("btnLeavesave")));
            AppDriver.Type("txtboxLa_Reason", "Housewarming");
            Assert.Contains("submitted successfully", Alert(() => AppDriver.Click("btnLeavesave")));

            // A sick leave on 19/01, a day inside the casual leave just filed, is refused with the
            // range already applied for.
            MobileHostRunner.Pick("pckrLeave", "Sick Leave");
            AppDriver.Wait(() => Text("txtboxLeaveAvailable") == "2");   // 3 less the 1 day of sick leave pending (seed)
            MobileHostRunner.Pick("DatePickerLa_FromDate", "19/01/2027");
            MobileHostRunner.Pick("DatePickerLa_ToDate", "19/01/2027");
            AppDriver.Type("txtboxLa_Reason", "Fever");
            Assert.Contains("already applied for 18/01/2027 to 19/01/2027", Alert(() => AppDriver.Click("btnLeavesave")));
        }

        [Fact]
        public void OnDutyCountsTheHalfDaysChosenAndRefusesAPlaceWithSymbols()
        {
            Form("silver", "emp2", "OD Application");
            AppDriver.Type("EntryPlaceName", "Pune/Chakan");
            // The to-date is picked before the from-date, the same order OnDuty uses.
            MobileHostRunner.Pick("DatePickerOD_ToDate", "26/01/2027");
            MobileHostRunner.Pick("DatePickerOD_FromDate", "25/01/2027");
            MobileHostRunner.Pick("PckrOD_FromDay", "Second Half");
            // With the from-day set to Second Half, 25 to 26 January reads 1.5. It is checked at
            // once, without a wait.
            Assert.Equal("1.5", Text("lblNumberOfDays"));
            AppDriver.Type("EditorOD_Reasonbox", "Warehouse audit");
            // The slash in "Pune/Chakan" makes the place name fail; the same form then submits
            // once the name is only letters and spaces.
            Assert.Contains("No Special Character in Place Name", Alert(() => AppDriver.Click("btnODsave")));
            AppDriver.Type("EntryPlaceName", "Chakan warehouse");
            Assert.Contains("On duty application", Alert(() => AppDriver.Click("btnODsave")));
        }

        [Fact]
        public void CompensatoryOffIsEarnedOnlyByASundayOrHolidayWorkedAndAppliedOnce()
        {
            Form("lorrobex", "emp2", "C-Off Application");
            // The alert comes from picking the date itself, before any save: nothing was worked on
            // 07/12/2026 that earns a compensatory off.
            Assert.Contains("No compensatory off is earned", Alert(() => MobileHostRunner.Pick("DatePickerCoffFromDate", "07/12/2026")));
            MobileHostRunner.Pick("DatePickerCoffFromDate", "06/12/2026");   // a Sunday worked 09:00 to 18:30 (seed)
            // Working 09:00 to 18:30 gives 09:30 of overtime, shown as one C-Off.
            AppDriver.Wait(() => Text("txtNoOfCOFF") == "1.0" && Text("txtTotalOTHours") == "09:30");
            AppDriver.Type("txtboxCoffReason", "Stock count");
            Assert.Contains("C-Off application", Alert(() => AppDriver.Click("btnCoffsave")));
            // Filing the same Sunday a second time is refused as already applied.
            MobileHostRunner.Pick("DatePickerCoffFromDate", "06/12/2026");
            AppDriver.Wait(() => Text("txtNoOfCOFF") == "1.0");
            AppDriver.Type("txtboxCoffReason", "Stock count");
            Assert.Contains("already applied", Alert(() => AppDriver.Click("btnCoffsave")));
        }

        [Fact]
        public void TheCOffCountAndOverTimeTypedCanBeDeletedAgain()
        {
            Form("lorrobex", "emp2", "C-Off Application");
            // Typing a digit makes the field append a dot, so "2" reads back as "2.".
            AppDriver.Type("txtNoOfCOFF", "2");
            Assert.Equal("2.", Text("txtNoOfCOFF"));
            // Setting the text back to "2" must leave it that way; the dot must not be added
            // again.
            AppDriver.Type("txtNoOfCOFF", "2");   // the dot deleted
            Assert.Equal("2", Text("txtNoOfCOFF"));
            // The overtime field adds a colon after two digits: "0" stays as typed, while "08"
            // becomes "08:".
            AppDriver.Type("txtTotalOTHours", "0");
            AppDriver.Type("txtTotalOTHours", "08");
            Assert.Equal("08:", Text("txtTotalOTHours"));
            AppDriver.Type("txtTotalOTHours", "08");   // the colon deleted
            Assert.Equal("08", Text("txtTotalOTHours"));
        }

        [Fact]
        public void AMissedPunchIsRegularisedForAPastDayOnly()
        {
            Form("braleren", "emp2", "Missing Punch Application");
            // Tomorrow's date, written as dd/MM/yyyy, is always in the future whatever day the
            // test runs, so the application is refused.
            MobileHostRunner.Pick("DatePickerAttendanceDate", DateTime.Today.AddDays(1).ToString("dd/MM/yyyy"));
            MobileHostRunner.Pick("PckrAppType_INOUT", "Out Time");
            MobileHostRunner.Pick("TimePckr", "18:05");
            AppDriver.Type("txtboxMissPunchReason", "Forgot to punch out");
            Assert.Contains("only for a past date", Alert(() => AppDriver.Click("btnMissPunchsave")));
            // Changing only the date on the same form is enough for the save to go through.
            MobileHostRunner.Pick("DatePickerAttendanceDate", "08/12/2026");   // only a check-in that day (seed)
            Assert.Contains("Missed punch application", Alert(() => AppDriver.Click("btnMissPunchsave")));
        }

        [Fact]
        public void LateComingAndEarlyGoingAreListedFromThePunchesAndExplainedOnce()
        {
            Form("braleren", "emp2", "Late Coming / Early Going");
            // The 00:40 late arrival and 00:30 early departure asserted below match a 09:00 to
            // 18:00 day for these punches.
            MobileHostRunner.Pick("DatePickerLateEarlyFromDate", "07/12/2026");   // in 09:40, out 17:30 (seed)
            MobileHostRunner.Pick("DatePckrLateEarlyToDate", "07/12/2026");
            AppDriver.Click("btnGetData");
            // Returns the rows only once the late/early list page is shown; null keeps the wait
            // going.
            var rows = AppDriver.Wait(() => MobileHostRunner.ShownPage is HRMS.View.Leave.LCEGList ? MobileHostRunner.Rows("lst") : null);
            Assert.Contains("Late Arrival : | 00:40 | Early Departure : | Reason :", rows[0]);
            Assert.Contains("Early Departure : | 00:30", rows[1]);
            // Only the first row gets a reason, so submitting is refused. Filling the row at index
            // 1 lets it through.
            MobileHostRunner.Type("LateEarly", "Train delayed");
            Assert.Contains("valid reason", Alert(() => AppDriver.Click("btnSubmit")));
            MobileHostRunner.Type("LateEarly", "Doctor visit", 1);
            Assert.Contains("submitted successfully", Alert(() => AppDriver.Click("btnSubmit")));
            // After a successful submit the app returns to the form, and fetching the same day
            // again finds nothing left to explain.
            AppDriver.Wait(() => MobileHostRunner.ShownPage is HRMS.View.Leave.ApplicationForm);
            Assert.Contains("No late coming or early going", Alert(() => AppDriver.Click("btnGetData")));
        }

        // emp2 applies for a day on duty at that place.
        internal static void OnDuty(string pname, string place, string date)
        {
            // One day on duty, with the to-date picked before the from-date as in the form test
            // above, and a fixed reason that other tests search for.
            Form(pname, "emp2", "OD Application");
            AppDriver.Type("EntryPlaceName", place);
            MobileHostRunner.Pick("DatePickerOD_ToDate", date);
            MobileHostRunner.Pick("DatePickerOD_FromDate", date);
            AppDriver.Type("EditorOD_Reasonbox", "Client visit");
            Assert.Contains("On duty application", Alert(() => AppDriver.Click("btnODsave")));
        }

        /// <summary>
        /// True when any row of the list contains the text; rows are matched as their fields joined
        /// by " | ".
        /// </summary>
        static bool Listed(string list, string text) => MobileHostRunner.Rows(list).Any(r => r.Contains(text));

        [Fact]
        public void TheApplicantsStatusListFiltersByKindAndStatus()
        {
            OnDuty("braleren", "Nashik plant", "01/02/2027");
            Open<HRMS.View.Leave.ApplicationStatus>("Application Status New");
            MobileHostRunner.Pick("PckrStatusType", "OD Application");
            MobileHostRunner.Tap("ImgSearch");
            // The row shows kind, dates, day count, place, reason and status; a fresh OD is
            // Pending.
            AppDriver.Wait(() => Listed("lstApplication", "On Duty | 01/02/2027 | 01/02/2027 | 1 | Nashik plant | Client visit | Pending"));
            MobileHostRunner.Tap("imgForApprove");
            MobileHostRunner.Tap("ImgSearch");
            // With imgForApprove tapped, the pending OD must not be listed; the result area may be
            // hidden or just lack the row.
            AppDriver.Wait(() => !MobileHostRunner.Find<StackLayout>("AbsMain").IsVisible || !Listed("lstApplication", "Nashik plant"));   // not approved
            MobileHostRunner.Pick("PckrStatusType", "Leave Application");
            // The two taps, with a from-date of 01/12/2026, bring back a pending view in which the
            // seeded sick leave appears.
            MobileHostRunner.Tap("imgForApprove");
            MobileHostRunner.Tap("imgForPending");
            MobileHostRunner.Pick("DPickerFrom", "01/12/2026");
            MobileHostRunner.Tap("ImgSearch");
            AppDriver.Wait(() => Listed("lstApplication", "Sick Leave | 02/12/2026 | 02/12/2026 | 1 | Fever | Pending"));   // seed
        }

        // The approver's pending list of one kind, on the approval page from the menu.
        internal static void Approvals(string pname, string user, string kind, string list, string row)
        {
            // The approver signs in on a fresh phone of their own, then picks the kind once the
            // type picker offers it.
            LogIn(pname, user);
            Open<HRMS.View.Leave.ApplicationApproval>("Application Approval New");
            AppDriver.Wait(() => MobileHostRunner.Find<Picker>("PckrApplicationType").Items.Contains(kind));
            MobileHostRunner.Pick("PckrApplicationType", kind);
            AppDriver.Wait(() => Listed(list, row));
        }

        [Fact]
        public void AnOnDutyApprovedByTheReportingManagerShowsApprovedToTheApplicant()
        {
            OnDuty("silver", "Satara depot", "03/02/2027");
            // emp2's data directory is kept so that emp2's phone can be started again later.
            var phone = MobileHostRunner.Settings.DataDir;   // emp2's phone, which keeps the status list seen while pending
            Open<HRMS.View.Leave.ApplicationStatus>("Application Status New");
            MobileHostRunner.Pick("PckrStatusType", "OD Application");
            MobileHostRunner.Tap("ImgSearch");
            AppDriver.Wait(() => Listed("lstApplication", "Satara depot | Client visit | Pending"));
            Approvals("silver", "mgr1", "OD Application", "lstODNotificationDetailsNew", "Satara depot");
            // Approving with no row selected is refused; tapping the row's text selects it.
            Assert.Contains("select atleast one", Alert(() => AppDriver.Click("btnApprove")));
            MobileHostRunner.Tap("Satara depot");
            Assert.Contains("1 application(s) approved", Alert(() => AppDriver.Click("btnApprove")));
            // Once approved, the row leaves mgr1's pending list, or the list hides when empty.
            AppDriver.Wait(() => !MobileHostRunner.Find<ListView>("lstODNotificationDetailsNew").IsVisible || !Listed("lstODNotificationDetailsNew", "Satara depot"));

            // Restarting on emp2's directory goes straight to the menu with no login, and the
            // status list now shows Approved.
            MobileHostRunner.Start(new HostSettings { BaseUrl = AppDriver.ServiceUrl, Pname = "silver", DataDir = phone });
            AppDriver.Wait(() => Application.Current.MainPage as MenuMaster);
            Open<HRMS.View.Leave.ApplicationStatus>("Application Status New");
            MobileHostRunner.Pick("PckrStatusType", "OD Application");
            MobileHostRunner.Tap("ImgSearch");
            AppDriver.Wait(() => Listed("lstApplication", "Satara depot | Client visit | Approved"));
            // Searching with the internet off must still show the approved row from what the phone
            // stored, so the saved copy must have been refreshed after approval.
            MobileHostRunner.Settings.InternetOn = false;   // and so it shows offline
            try
            {
                MobileHostRunner.Tap("ImgSearch");
                AppDriver.Wait(() => MobileHostRunner.Find<ListView>("lstApplication").IsVisible && MobileHostRunner.Rows("lstApplication").Any(r => r.Contains("03/02/2027") && r.EndsWith("| Approved")));
            }
            finally { MobileHostRunner.Settings.InternetOn = true; }
        }

        [Fact]
        public void LeaveApprovedByTheHeadOfDepartmentLowersTheBalanceAndLeaveRejectedDoesNot()
        {
            // Files one Privilege Leave as emp2 on a fresh phone, waiting for a non-zero balance
            // so the form has loaded.
            void Apply(string from, string to)
            {
                Form("lorrobex", "emp2", "Leave Application");
                AppDriver.Wait(() => MobileHostRunner.Find<Picker>("pckrLeave").Items.Contains("Privilege Leave"));
                MobileHostRunner.Pick("pckrLeave", "Privilege Leave");
                AppDriver.Wait(() => Text("txtboxLeaveAvailable") != "0");
                MobileHostRunner.Pick("DatePickerLa_FromDate", from);
                MobileHostRunner.Pick("DatePickerLa_ToDate", to);
                AppDriver.Type("txtboxLa_Reason", "Trip");
                Assert.Contains("submitted successfully", Alert(() => AppDriver.Click("btnLeavesave")));
            }
            Apply("08/02/2027", "09/02/2027");
            Apply("15/02/2027", "15/02/2027");
            // hod1, emp2's head of department, approves the two-day leave from 08/02.
            Approvals("lorrobex", "hod1", "Leave Application", "lstLeaveNotificationDetails", "08/02/2027");
            MobileHostRunner.Tap("08/02/2027");
            Assert.Contains("approved", Alert(() => AppDriver.Click("btnApprove")));
            // The list must refresh to hold only the 15/02 leave before it is selected and
            // rejected.
            AppDriver.Wait(() => Listed("lstLeaveNotificationDetails", "15/02/2027") && !Listed("lstLeaveNotificationDetails", "08/02/2027"));
            MobileHostRunner.Tap("15/02/2027");
            Assert.Contains("rejected", Alert(() => AppDriver.Click("btnReject")));

            Form("lorrobex", "emp2", "Leave Application");
            AppDriver.Wait(() => MobileHostRunner.Find<Picker>("pckrLeave").Items.Contains("Privilege Leave"));
            MobileHostRunner.Pick("pckrLeave", "Privilege Leave");
            // The rejected day of 15/02 is not taken off the balance.
            AppDriver.Wait(() => Text("txtboxLeaveAvailable") == "6");   // 8 less the 2 days approved
        }

        [Fact]
        public void TheManagersTeamIsListedAndAnEmployeeHasNoTeamNorApprovals()
        {
            LogIn("silver", "mgr1");
            Open<HRMS.View.Team.Members>("Team Members");
            // mgr1's team lists E001 and E004 with their details, but not mgr1 (E002) himself.
            AppDriver.Wait(() => Listed("lstMembers", "E001 - Asha Verma | Software Engineer |  (IT)  | Contact No : | 9000000001 | Ext No : | 201"));
            Assert.True(Listed("lstMembers", "E004 - Rahul Nair | Field Executive"));
            Assert.False(Listed("lstMembers", "E002"));

            // emp2 reports to mgr1 and manages no one, so the menu has the status page but neither
            // approvals nor the team.
            LogIn("silver", "emp2");
            var menu = MobileHostRunner.Rows("lstMenu");
            Assert.Contains("Application Status New", menu);
            Assert.DoesNotContain("Application Approval New", menu);
            Assert.DoesNotContain("Team Members", menu);
        }

        [Fact]
        public void TheTeamMembersPageStarredIsShownStarredWhenOpenedAgain()
        {
            LogIn("silver", "mgr1");
            var starred = Open<HRMS.View.Team.Members>("Team Members");
            // Tapping the plain star adds the page to favourites.
            Assert.Contains("Members added to favorite", Alert(() => MobileHostRunner.Tap("favourite_normal.png")));
            Open<HRMS.View.Team.MonthlyAttendance>("Team Monthly Attendance");
            var again = Open<HRMS.View.Team.Members>("Team Members");
            // Leaving and opening the page again gives a new page instance, yet its toolbar icon
            // is still the highlighted star.
            Assert.NotSame(starred, again);
            Assert.Equal("favourite_hover.png", MobileHostRunner.Invoke(() => (again.ToolbarItems.Single().IconImageSource as FileImageSource)?.File));
        }

        [Fact]
        public void TheTeamCalendarColoursAMembersLeaveDaysAndNotAsOnDuty()
        {
            LogIn("silver", "mgr1");
            Open<HRMS.View.Team.TeamCalendar>("Leave OD Calendar");
            AppDriver.Wait(() => MobileHostRunner.Find<Picker>("mp")?.Items.Contains("Rahul Nair") == true);
            MobileHostRunner.Pick("mp", "Rahul Nair");
            MobileHostRunner.Pick("PckrStatusType", "Leave Application");
            // Steps the calendar from the current month back or forward to December 2026. In March
            // 2027, n = 12 + 3 - 12 = 3, so "<" is tapped 3 times; before December 2026, n is
            // negative and ">" is tapped.
            for (int n = (DateTime.Today.Year - 2026) * 12 + DateTime.Today.Month - 12; n != 0; n -= Math.Sign(n))
                MobileHostRunner.Tap(n > 0 ? "<" : ">");
            // Finds the label for that day number in the calendar's single grid and returns its
            // background colour as hex.
            string Day(int day) => MobileHostRunner.Invoke(() =>
                ((StackLayout)MobileHostRunner.Find<HRMS.View.Team.LeaveODCalendar>("cal").Content).Children.OfType<Grid>().Single()
                .Children.OfType<Label>().Single(l => l.Text == day.ToString()).BackgroundColor.ToHex());
            AppDriver.Wait(() => Day(2) == "#FFFF5F31");   // the sick leave of 02/12/2026 (seed)
            // A day with nothing filed keeps the plain grey.
            Assert.Equal("#FFE5E5E5", Day(3));
            MobileHostRunner.Pick("PckrStatusType", "OD Application");
            // Switching the kind to OD puts day 2 back to grey, since that day is leave, not on
            // duty.
            AppDriver.Wait(() => Day(2) == "#FFE5E5E5");
        }

        [Fact]
        public void AMembersMonthIsListedFromThePunchesAndADayOpensItsDetails()
        {
            LogIn("silver", "mgr1");
            Open<HRMS.View.Team.MonthlyAttendance>("Team Monthly Attendance");
            // the first member's month, loaded when the list comes, is in before another member is picked
            AppDriver.Wait(() => MobileHostRunner.Find<Picker>("MemberPicker").Items.Contains("Rahul Nair") && !MobileHostRunner.Find<ActivityIndicator>("actIndicator2").IsRunning);
            MobileHostRunner.Pick("MemberPicker", "Rahul Nair");
            MobileHostRunner.Pick("YearPicker", "2026");
            MobileHostRunner.Pick("MonthPicker", "November");
            AppDriver.Wait(() => Listed("ListAttendanceTable", "30/11/2026"));
            MobileHostRunner.Pick("MonthPicker", "December");   // fetched by the month picker, not the member picker: still the member's
            AppDriver.Wait(() => Listed("ListAttendanceTable", "07/12/2026 | Full Day Present | In Time | Out Time | Working Hours | 09:40 | 17:30 | 07:50"));
            MobileHostRunner.Pick("MemberPicker", "Asha Verma");
            AppDriver.Wait(() => Listed("ListAttendanceTable", "01/12/2026 | Full Day Present"));
            MobileHostRunner.Settings.InternetOn = false;   // offline, each member's month is read back from the phone
            try
            {
                // Offline, Rahul Nair's December comes back from the phone, as stored when it was
                // fetched earlier.
                MobileHostRunner.Pick("MemberPicker", "Rahul Nair");
                AppDriver.Wait(() => Listed("ListAttendanceTable", "07/12/2026 | Full Day Present | In Time | Out Time | Working Hours | 09:40"));
            }
            finally { MobileHostRunner.Settings.InternetOn = true; }
            // Tapping a day opens its details with the same remark and in-time.
            MobileHostRunner.Tap("07/12/2026");
            AppDriver.Wait(() => MobileHostRunner.ShownPage is HRMS.View.Attendance.AttendanceDetails);
            Assert.Equal("Full Day Present", Text("lblRemark"));
            Assert.Equal("09:40", Text("lblInTime"));
        }

        [Fact]
        public void AMissedPunchApprovedShowsInTheTeamsDailyAttendance()
        {
            Form("braleren", "emp2", "Missing Punch Application");
            MobileHostRunner.Pick("DatePickerAttendanceDate", "09/12/2026");   // no punch that day (seed)
            // No in/out choice is made here; the time is checked below as Rahul Nair's in-time.
            MobileHostRunner.Pick("TimePckr", "09:10");
            AppDriver.Type("txtboxMissPunchReason", "Card not read");
            Assert.Contains("Missed punch application", Alert(() => AppDriver.Click("btnMissPunchsave")));
            Approvals("braleren", "mgr1", "Missing Punch Application", "lstMissPunchNotificationDetails", "09/12/2026");
            MobileHostRunner.Tap("09/12/2026");
            Assert.Contains("approved", Alert(() => AppDriver.Click("btnApprove")));

            // mgr1 signs in again on a new phone to look at the team's day.
            LogIn("silver", "mgr1");
            Open<HRMS.View.Team.DailyAttendance>("Team Daily Attendance");
            AppDriver.Wait(() => Listed("lstDA", "E004 - Rahul Nair"));   // today's, loaded first
            MobileHostRunner.Pick("DPicker", "09/12/2026");
            // After approval, 09:10 is the in-time, with no out-time; it reads as a 00:10 late
            // arrival, as 09:40 read as 00:40 above.
            AppDriver.Wait(() => Listed("lstDA", "E004 - Rahul Nair | In Time | Out Time | Working Hours | 09:10 | 00:00 | 00:00 | Late Arrival | Early Departure | 00:10 |"));
            Assert.True(Listed("lstDA", "E001 - Asha Verma"));
        }

        [Fact]
        public void AnApplicationIsNotifiedToItsApproverWithItsDetailsAndToNoOneElse()
        {
            OnDuty("silver", "Lonavala camp", "10/02/2027");
            LogIn("silver", "mgr1");
            Open<HRMS.View.Notification.NotificationPage>("Notification");
            // The OD reaches mgr1, emp2's reporting manager, as an ON DUTY notification; tapping
            // it opens the details.
            AppDriver.Wait(() => Listed("lstNotification", "| ON DUTY | Notification"));
            MobileHostRunner.Tap("ON DUTY");
            AppDriver.Wait(() => MobileHostRunner.ShownPage is HRMS.View.Notification.NotificationDetailsPage && Listed("lstODNotificationDetails", "Rahul Nair | On Duty | 10/02/2027 | 10/02/2027 | 1 | Client visit"));

            // emp1 approves no one, so emp1's notification list is not shown.
            LogIn("silver", "emp1");
            Open<HRMS.View.Notification.NotificationPage>("Notification");
            AppDriver.Wait(() => !MobileHostRunner.Find<ListView>("lstNotification").IsVisible);   // emp1 approves no one
        }
    }
}
