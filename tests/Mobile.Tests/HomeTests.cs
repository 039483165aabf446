/*
 * Drives the HRMS mobile app inside MobileHostRunner, one phone per test, against the service at
 * AppDriver.ServiceUrl. Most tests sign in through LogIn. LogIn starts the app with HostSettings
 * for a fresh data directory, fills the login page and waits for the MenuMaster. The tests then
 * tap controls by name, wait on the shown page or on list rows, and read alerts through Alert.
 * Accounts and passwords live on the shared service, so a test that moves an account or changes a
 * password puts it back. Order matters within a test: each step waits for the page it needs before
 * typing or tapping.
 */
using System;
using System.IO;
using System.Linq;
using HRMS.CommonClass;
using HRMS.View.MenuMaster;
using MobileHost;
using Xamarin.Forms;
using Xunit;

// One app per process (the host is the phone): the test classes take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Mobile.Tests
{
    public class HomeTests
    {
        /// <summary>
        /// Returns the first alert raised after act runs. The count is taken before act, so alerts
        /// left by earlier steps are skipped. With 3 alerts already recorded, Skip(3) looks only
        /// from the fourth on. Wait is handed a lambda that gives null until such an alert exists.
        /// </summary>
        static string Alert(System.Action act)
        {
            int alerts = MobileHostRunner.Alerts.Count;
            act();
            return AppDriver.Wait(() => MobileHostRunner.Alerts.Skip(alerts).FirstOrDefault());
        }

        /// <summary>
        /// Each call gets a new DataDir from NewPhone, so the app starts with an empty local
        /// database and no earlier sign-in carries over. The device id defaults to
        /// mobilehost-device.
        /// </summary>
        static MenuMaster LogIn(string pname, string user, string password, string device = "mobilehost-device") =>
            LogIn(new HostSettings { Pname = pname, DeviceId = device, DataDir = NewPhone() }, user, password);

        /// <summary>
        /// Only builds a path: a new Guid in N format (32 hex digits, no hyphens) under
        /// hrms-mobile-tests in the temp folder. This gives every phone its own directory. Nothing
        /// is created here.
        /// </summary>
        static string NewPhone() => Path.Combine(Path.GetTempPath(), "hrms-mobile-tests", Guid.NewGuid().ToString("N"));

        // A phone (its DataDir keeps its database between starts), signed in through Update Device: other tests move accounts.
        static MenuMaster LogIn(HostSettings phone, string user, string password)
        {
            // BaseUrl is set on the settings before Start takes them, so the phone always talks to
            // the test service whatever the caller passed.
            phone.BaseUrl = AppDriver.ServiceUrl;
            MobileHostRunner.Start(phone);
            // Typing waits for the login page, so the text boxes named below are on screen.
            AppDriver.Wait(() => MobileHostRunner.ShownPage is HRMS.View.Login.Login);
            AppDriver.Type("TxtUsername", user);
            AppDriver.Type("TxtPassword", password);
            // Returns once MainPage is a MenuMaster, meaning the sign-in went through; the as cast
            // gives null before that.
            AppDriver.Click("BtnUpdateDevicewithlogin");
            return AppDriver.Wait(() => Application.Current.MainPage as MenuMaster);
        }

        /// <summary>
        /// True only while the dashboard is the shown page and some row of the named element
        /// contains text. On any other page it is false without reading rows, because &amp;&amp;
        /// stops early.
        /// </summary>
        static bool Shows(string element, string text) =>
            MobileHostRunner.ShownPage is HRMS.View.Home.Dashboard && MobileHostRunner.Rows(element).Any(r => r.Contains(text));

        [Fact]
        public void ForgotPasswordMailsThePasswordOnlyToTheUsersOwnDevice()
        {
            // First run is a phone whose device id differs from the account's: the request is
            // refused with the registered-on-another-device message. The same steps on
            // mobilehost-device then get an alert naming the user's mail address.
            AppDriver.Start("braleren", "someone-elses-phone");
            AppDriver.Wait(() => MobileHostRunner.ShownPage is HRMS.View.Login.Login);
            MobileHostRunner.Tap("LblForgotPassword");
            AppDriver.Wait(() => MobileHostRunner.ShownPage is HRMS.View.ForgetPass.ForgotPassword);
            AppDriver.Type("TxtEmployeeCode", "emp1");
            Assert.Contains("registered on another device", Alert(() => AppDriver.Click("BtnSubmit")));

            AppDriver.Start("braleren", "mobilehost-device");
            AppDriver.Wait(() => MobileHostRunner.ShownPage is HRMS.View.Login.Login);
            MobileHostRunner.Tap("LblForgotPassword");
            AppDriver.Wait(() => MobileHostRunner.ShownPage is HRMS.View.ForgetPass.ForgotPassword);
            AppDriver.Type("TxtEmployeeCode", "emp1");
            Assert.Contains("asha.verma@hrms.example", Alert(() => AppDriver.Click("BtnSubmit")));
        }

        [Fact]
        public void ChangedPasswordIsTheOneTheNextLoginChecks()
        {
            // Starts from the dashboard and changes the password through the Change Password page.
            // It expects an alert containing changed, then waits until the dashboard is back so
            // the next step starts from there.
            void Change(string from, string to)
            {
                MobileHostRunner.Tap("Change Password");
                AppDriver.Wait(() => MobileHostRunner.ShownPage is HRMS.View.ChangePass.ChangePassword);
                AppDriver.Type("TxtOldPassword", from);
                AppDriver.Type("TxtNewPassword", to);
                AppDriver.Type("TxtConfirmPassword", to);
                Assert.Contains("changed", Alert(() => AppDriver.Click("BtnChangePassword")));
                AppDriver.Wait(() => MobileHostRunner.ShownPage is HRMS.View.Home.Dashboard);
            }
            // The second LogIn runs on a fresh phone, so it proves the new password is the one
            // checked. The last Change restores emp1pass, which the other tests sign in with.
            LogIn("lorrobex", "emp1", "emp1pass");
            Change("emp1pass", "home-test-pass");
            LogIn("lorrobex", "emp1", "home-test-pass");
            Change("home-test-pass", "emp1pass");
        }

        [Fact]
        public void ChangePasswordRefusesAMismatchAndAWrongOldPassword()
        {
            LogIn("braleren", "emp1", "emp1pass");
            MobileHostRunner.Tap("Change Password");
            AppDriver.Wait(() => MobileHostRunner.ShownPage is HRMS.View.ChangePass.ChangePassword);
            AppDriver.Type("TxtOldPassword", "emp1pass");
            // New and confirm differ (a against b), so the mismatch message comes first.
            AppDriver.Type("TxtNewPassword", "a");
            AppDriver.Type("TxtConfirmPassword", "b");
            Assert.Contains("do not match", Alert(() => AppDriver.Click("BtnChangePassword")));
            // Only the old and confirm fields are typed again. The new field still holds a, so
            // confirm now matches and the refusal can only come from the wrong old password.
            AppDriver.Type("TxtOldPassword", "not-it");
            AppDriver.Type("TxtConfirmPassword", "a");
            Assert.Contains("Old password is incorrect", Alert(() => AppDriver.Click("BtnChangePassword")));
        }
    
        [Fact]
        public void DashboardShowsTheMonthAndAnApprovedLeaveLowersTheBalanceShown()
        {
            LogIn("braleren", "mgr1", "mgr1pass");
            // Waits until the pending leave row is listed, then takes the rows as shown at that
            // moment. The index of that row tells Tap which Approve button to press.
            var rows = AppDriver.Wait(() => Shows("lstLeaveApplicationForApproval", "Cousin's wedding") ? MobileHostRunner.Rows("lstLeaveApplicationForApproval") : null);
            Assert.Equal("Leave Approve Status", MobileHostRunner.Invoke(() => MobileHostRunner.Find<Label>("lblLeaveStatus").Text));
            Assert.Contains("approved", Alert(() => MobileHostRunner.Tap("Approve", rows.FindIndex(r => r.Contains("Cousin's wedding")))));
            // Waiting for the row to disappear makes sure the approval is done before the employee
            // signs in.
            AppDriver.Wait(() => !Shows("lstLeaveApplicationForApproval", "Cousin's wedding"));

            // The employee, on a fresh phone, should see the leave approved with its dates, PL
            // shown as 9.00, an event and the calendar.
            LogIn("braleren", "emp1", "emp1pass");
            AppDriver.Wait(() => Shows("lstLeaveApplication", "21/12/2026 | 23/12/2026 | Approved"));
            AppDriver.Wait(() => Shows("lstHLstView", "PL 9.00"));
            AppDriver.Wait(() => Shows("StkForEvents", "ANNUAL DAY"));
            AppDriver.Wait(() => Shows("MainView", "Mon"));
        }

        [Fact]
        public void AHeadOfDepartmentIsShownTheApplicationsToApproveOnTheDashboard()
        {
            LogIn("elvaro", "hod1", "hod1pass");
            AppDriver.Wait(() => Shows("lstLeaveApplicationForApproval", "Fever"));   // emp2's pending sick leave (seed)
        }

        [Fact]
        public void DashboardSendsAPhoneBackToLoginOnceTheAccountMovedToAnother()
        {
            // The settings are kept in phone so the same DataDir, and with it the same local
            // database, can be started again later.
            var phone = new HostSettings { Pname = "lorrobex", DeviceId = "mobilehost-device", DataDir = NewPhone() };
            LogIn(phone, "hod1", "hod1pass");
            AppDriver.Wait(() => Shows("StkForEvents", "ANNUAL DAY"));
            // The same user signs in on a different device id, which takes the account away from
            // mobilehost-device.
            LogIn(new HostSettings { Pname = "lorrobex", DeviceId = "hods-new-phone", DataDir = NewPhone() }, "hod1", "hod1pass");

            // Started directly rather than through LogIn, so no credentials are typed. With the
            // kept DataDir the app first opens on the dashboard, and the test then waits for it to
            // fall back to the login page.
            MobileHostRunner.Start(new HostSettings { BaseUrl = AppDriver.ServiceUrl, Pname = "lorrobex", DeviceId = "mobilehost-device", DataDir = phone.DataDir });
            AppDriver.Wait(() => MobileHostRunner.ShownPage is HRMS.View.Home.Dashboard);
            AppDriver.Wait(() => MobileHostRunner.ShownPage is HRMS.View.Login.Login);
            // Signing in again on mobilehost-device returns the account there for the tests that
            // use it.
            LogIn(new HostSettings { Pname = "lorrobex", DeviceId = "mobilehost-device", DataDir = NewPhone() }, "hod1", "hod1pass");
        }

        [Fact]
        public void AnOlderAppIsOfferedTheUpdate()
        {
            // Alert is not used here. The update alert comes during LogIn and need not be the
            // first new one, so the count and the Update Available filter pick it out of whatever
            // else is shown.
            int alerts = MobileHostRunner.Alerts.Count;
            LogIn(new HostSettings { Pname = "braleren", AppVersion = "0.9", DataDir = NewPhone() }, "emp1", "emp1pass");
            AppDriver.Wait(() => MobileHostRunner.Alerts.Skip(alerts).FirstOrDefault(a => a.Contains("Update Available")));
        }
    
        static byte[] Picture(string image) => MobileHostRunner.Invoke(() =>
        {
            // Reads the image's bytes inside Invoke. A source that is not a StreamImageSource,
            // including none at all, yields null, so a caller can poll with Wait. Stream(default)
            // passes no cancellation token, and .Result blocks until the stream is there.
            var source = MobileHostRunner.Find<FFImageLoading.Forms.CachedImage>(image).Source as StreamImageSource;
            if (source == null) return null;
            var bytes = new MemoryStream();
            source.Stream(default).Result.CopyTo(bytes);
            return bytes.ToArray();
        });

        [Fact]
        public void ProfilePhotoPostedIsShownAgainAfterAFreshLogin()
        {
            // The photo path sits beside a new phone directory, so its parent is the shared
            // hrms-mobile-tests folder, created here before the file is written.
            var photo = NewPhone() + ".jpg";
            Directory.CreateDirectory(Path.GetDirectoryName(photo));
            File.WriteAllBytes(photo, new byte[] { 0xFF, 0xD8, 0xFF, 0xE0, 21, 30, 6, 47 });
            LogIn("braleren", "hod1", "hod1pass");
            MobileHostRunner.Tap("Profile");
            AppDriver.Wait(() => MobileHostRunner.ShownPage is HRMS.View.Profile.UserProfile &&
                MobileHostRunner.Rows("ListPersonal").Contains("Designation | Head of Department"));
            // The file is cleared in finally, so no later test picks it even when the assert
            // throws.
            Plugin.Media.MediaImplementation.PhotoLibraryFile = photo;
            try { Assert.Contains("updated successfully", Alert(() => MobileHostRunner.Tap("imgEdit"))); }
            finally { Plugin.Media.MediaImplementation.PhotoLibraryFile = null; }

            // A fresh phone under another Pname still shows the posted bytes, so the photo comes
            // from the service and not from the first phone's files.
            LogIn("silver", "hod1", "hod1pass");
            Assert.Equal(File.ReadAllBytes(photo), Picture("imgUserPlaceholder"));
            MobileHostRunner.Tap("UserProfileStack");
            AppDriver.Wait(() => MobileHostRunner.ShownPage is HRMS.View.Profile.CYROFENProfile);
            // The profile page may fill its image after it is shown, so Picture is polled until it
            // gives bytes.
            Assert.Equal(File.ReadAllBytes(photo), AppDriver.Wait(() => Picture("ImgUserProfile")));
        }
    
        [Fact]
        public void AStarredPageIsListedInFavouritesAndOpensFromThereUntilUnstarred()
        {
            LogIn("lorrobex", "mgr1", "mgr1pass");
            MobileHostRunner.Tap("Company Communication");
            MobileHostRunner.Tap("Company Event");
            AppDriver.Wait(() => MobileHostRunner.ShownPage is HRMS.View.CompanyComm.CompanyEvents);
            // The plain star image adds the page. Later the filled star (favourite_hover.png)
            // removes it, after which the empty list shows NoRecordFound.
            Assert.Contains("added to favorite", Alert(() => MobileHostRunner.Tap("favourite_normal.png")));

            MobileHostRunner.Tap("Favorite");
            AppDriver.Wait(() => MobileHostRunner.ShownPage is HRMS.View.Favorite.MyFavorite && MobileHostRunner.Rows("lstFavorite").Contains("Event List"));
            MobileHostRunner.Tap("Event List");
            AppDriver.Wait(() => MobileHostRunner.ShownPage is HRMS.View.CompanyComm.CompanyEvents);
            MobileHostRunner.Tap("favourite_hover.png");
            MobileHostRunner.Tap("Favorite");
            AppDriver.Wait(() => MobileHostRunner.ShownPage is HRMS.View.Favorite.MyFavorite && MobileHostRunner.Find<Frame>("NoRecordFound").IsVisible);
        }

        [Fact]
        public void StarredResourceAndTravelPagesOpenFromFavourites()
        {
            LogIn("elvaro", "emp1", "emp1pass");
            MobileHostRunner.Tap("Resource Management");
            MobileHostRunner.Tap("Resource Booking Form");
            AppDriver.Wait(() => MobileHostRunner.ShownPage is HRMS.View.Resource.ResourceBooking);
            // Two pages from different menus are starred in turn, each confirmed by its own alert.
            Assert.Contains("Resource Booking Form added to favorite", Alert(() => MobileHostRunner.Tap("favourite_normal.png")));
            MobileHostRunner.Tap("Travel Management");
            MobileHostRunner.Tap("Travel Expense Statement");
            AppDriver.Wait(() => MobileHostRunner.ShownPage is HRMS.View.Travel.ExpensePDF);
            Assert.Contains("added to favorite", Alert(() => MobileHostRunner.Tap("favourite_normal.png")));

            MobileHostRunner.Tap("Favorite");
            // Both titles in one string means they sit in a single row of lstFavorite; the later
            // check for exactly one row confirms the same.
            AppDriver.Wait(() => MobileHostRunner.ShownPage is HRMS.View.Favorite.MyFavorite && MobileHostRunner.Rows("lstFavorite").Contains("Resource Booking Form | Travel Expense Statement"));
            MobileHostRunner.Tap("Travel Expense Statement");
            AppDriver.Wait(() => MobileHostRunner.ShownPage is HRMS.View.Travel.ExpensePDF);
            MobileHostRunner.Tap("Favorite");
            AppDriver.Wait(() => MobileHostRunner.ShownPage is HRMS.View.Favorite.MyFavorite && MobileHostRunner.Rows("lstFavorite").Count == 1);
            MobileHostRunner.Tap("Resource Booking Form");
            AppDriver.Wait(() => MobileHostRunner.ShownPage is HRMS.View.Resource.ResourceBooking);
        }
    
        [Fact]
        public void AFaqOpensAndClosesItsAnswerAndBackGoesHome()
        {
            LogIn("elvaro", "emp1", "emp1pass");
            MobileHostRunner.Tap("FAQ");
            AppDriver.Wait(() => MobileHostRunner.ShownPage is HRMS.View.FAQs.FAQsPage);
            // Reads IsVisible inside Invoke, so each tap on the expand image can be checked to
            // open or shut the answer.
            bool Open(string answer) => MobileHostRunner.Invoke(() => MobileHostRunner.Find<StackLayout>(answer).IsVisible);
            MobileHostRunner.Tap("Expnd_FAQImg19");
            Assert.True(Open("FAQStack19"));
            Assert.Equal("FAQ 19", MobileHostRunner.Invoke(() => MobileHostRunner.Find<Label>("FAQlbl19").Text));
            MobileHostRunner.Tap("Expnd_FAQImg19");
            Assert.False(Open("FAQStack19"));
            // Back returns true here, and the app goes to the dashboard instead of closing.
            Assert.True(MobileHostRunner.Back());
            AppDriver.Wait(() => MobileHostRunner.ShownPage is HRMS.View.Home.Dashboard);
        }

        [Fact]
        public void BackOnTheDashboardAsksAndExitingClosesTheApp()
        {
            var menu = LogIn("braleren", "emp1", "emp1pass");
            AppDriver.Wait(() => Shows("StkForEvents", "ANNUAL DAY"));
            // Without AcceptAlerts the exit question is answered No, as the alert text shows, and
            // MainPage stays the same menu.
            Assert.Contains("exit the app? -> No", Alert(() => Assert.True(MobileHostRunner.Back())));
            Assert.Same(menu, Application.Current.MainPage);

            var lines = new System.Collections.Generic.List<string>();
            var output = HostLog.Output;
            // Log lines are collected under a lock that also guards the reads in the wait below,
            // and are still passed on to the previous handler. Both the handler and AcceptAlerts
            // are restored in finally.
            HostLog.Output = line => { lock (lines) lines.Add(line); output?.Invoke(line); };
            MobileHostRunner.AcceptAlerts = true;
            try
            {
                Assert.Contains("-> Yes", Alert(() => MobileHostRunner.Back()));
                AppDriver.Wait(() => { lock (lines) return lines.Contains("app: closed to the home screen"); });
            }
            finally { MobileHostRunner.AcceptAlerts = false; HostLog.Output = output; }
            Assert.Same(menu, Application.Current.MainPage);   // put in the background, not started again
        }
    
        [Fact]
        public void TheDashboardCalendarColoursEachDayByItsAttendance()
        {
            LogIn("lorrobex", "emp1", "emp1pass");
            AppDriver.Wait(() => Shows("MainView", "Mon"));
            // The month picker is used only once it becomes enabled after the year is picked.
            MobileHostRunner.Pick("YearPicker", "2026");
            AppDriver.Wait(() => MobileHostRunner.Find<Picker>("MonthPicker").IsEnabled);
            MobileHostRunner.Pick("MonthPicker", "November");
            // Finds the calendar button for the given day of November 2026 in the grids nested
            // under MainView and returns its colour as hex. Buttons still grey (#CCCCCC) are
            // passed over, so the lambda gives null until the day is coloured.
            string Day(int day) => AppDriver.Wait(() => MobileHostRunner.Find<StackLayout>("MainView").Children.OfType<Grid>().SelectMany(g => g.Children).OfType<Grid>()
                .SelectMany(g => g.Children).OfType<HRMS.Controls.RoundedButton>().FirstOrDefault(b => b.Date == new DateTime(2026, 11, day) && b.BackgroundColor != Color.FromHex("#CCCCCC"))?.BackgroundColor.ToHex());
            Assert.Equal("#FFFF5F31", Day(5));   // the approved casual leave
            Assert.Equal("#FFA733A0", Day(8));   // a Sunday
            Assert.Equal("#FFFE0000", Day(9));   // no punch
        }

        [Fact]
        public void TheJoiningDateIsReadAlikeOnAPhoneOfAnotherLocale()
        {
            // The culture is swapped for ar-SA and put back in finally, so a failure cannot leave
            // it set for the tests that follow.
            var culture = System.Globalization.CultureInfo.CurrentCulture;
            try
            {
                System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("ar-SA");
                // ar-SA uses the Umm al-Qura calendar by default, so the seeded joining date must
                // parse to 1 April 2022 without depending on the current culture.
                Assert.Equal(new DateTime(2022, 4, 1), HRMS.App.GetDateFromString((string)AppDriver.SeedUser("emp1")["Join_Dt"]));
            }
            finally
            {
                System.Globalization.CultureInfo.CurrentCulture = culture;
            }
        }
    }
}
