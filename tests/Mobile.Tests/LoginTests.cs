/*
 * Checks the mobile login page against the seeded users: a normal sign-in that lands on the menu,
 * refusal of a wrong password, and an account registered on another device that moves only through
 * the update-device button. Each test starts the app with a Pname and device id, waits for the
 * login page, types the credentials and clicks a button. A last test builds a new app object the
 * way a notification start does and checks which page it opens.
 */
using HRMS.View.MenuMaster;
using MobileHost;
using Xamarin.Forms;
using Xunit;

namespace Mobile.Tests
{
    public class LoginTests
    {
        [Fact]
        public void LogInLandsOnTheMenuWithTheUsersName()
        {
            // The seed record is read by column name, and each value is cast to string before
            // typing.
            var user = AppDriver.SeedUser("emp1");
            // The user's own registered device id is used, so plain BtnLogin succeeds without
            // moving the account.
            AppDriver.Start("silver", (string)user["DeviceId"]);
            AppDriver.Wait(() => MobileHostRunner.ShownPage is HRMS.View.Login.Login);

            AppDriver.Type("TxtUsername", (string)user["UserName"]);
            AppDriver.Type("TxtPassword", (string)user["Password"]);
            AppDriver.Click("BtnLogin");

            var menu = AppDriver.Wait(() => Application.Current.MainPage as MenuMaster);
            var header = MobileHostRunner.Invoke(() => menu.FindByName<Label>("lblUserName").Text);
            // The menu header joins the employee code and name with " - ".
            Assert.Equal(user["EmpCode"] + " - " + user["EmpName"], header);
        }

        [Fact]
        public void WrongPasswordIsRefusedAndUpdateDeviceMovesTheAccountToThisPhone()
        {
            var user = AppDriver.SeedUser("mgr1");
            // A device id that is not mgr1's, so the correct password still runs into the
            // other-device check.
            AppDriver.Start("silver", "second-phone");
            AppDriver.Wait(() => MobileHostRunner.ShownPage is HRMS.View.Login.Login);
            AppDriver.Type("TxtUsername", (string)user["UserName"]);

            // Counting first makes Alerts[alerts] the first alert raised by this click.
            int alerts = MobileHostRunner.Alerts.Count;
            AppDriver.Type("TxtPassword", "not-the-password");
            AppDriver.Click("BtnLogin");
            AppDriver.Wait(() => MobileHostRunner.Alerts.Count > alerts);
            Assert.Contains("Invalid user name or password", MobileHostRunner.Alerts[alerts]);

            alerts = MobileHostRunner.Alerts.Count;
            AppDriver.Type("TxtPassword", (string)user["Password"]);
            AppDriver.Click("BtnLogin");
            AppDriver.Wait(() => MobileHostRunner.Alerts.Count > alerts);
            Assert.Contains("another device", MobileHostRunner.Alerts[alerts]);
            // A device conflict leaves the user on the login page, where the update-device button
            // is offered.
            Assert.IsType<HRMS.View.Login.Login>(MobileHostRunner.ShownPage);

            AppDriver.Click("BtnUpdateDevicewithlogin");
            AppDriver.Wait(() => Application.Current.MainPage as MenuMaster);
        }

        [Fact]
        public void AStartFromANotificationWhoseFlagIsNotTrueOpensTheMenu()
        {
            var user = AppDriver.SeedUser("emp1");
            AppDriver.Start("braleren", (string)user["DeviceId"]);
            AppDriver.Wait(() => MobileHostRunner.ShownPage is HRMS.View.Login.Login);
            AppDriver.Type("TxtUsername", (string)user["UserName"]);
            AppDriver.Type("TxtPassword", (string)user["Password"]);
            AppDriver.Click("BtnUpdateDevicewithlogin");
            AppDriver.Wait(() => Application.Current.MainPage as MenuMaster);

            // As 002_HRMSDroid's MainActivity starts the app from a notification: its "From" extra is the message.
            var s = MobileHostRunner.Settings;
            // The last argument is the notification message with a flag that is not "True", and
            // MainPage is read straight after construction.
            var page = MobileHostRunner.Invoke(() => new HRMS.App(s.Width, s.Height, s.DbPath, s.BaseUrl, s.Pname, 0, "", "False~1").MainPage);
            Assert.IsType<MenuMaster>(page);
        }
    }
}
