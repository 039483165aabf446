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
            var user = AppDriver.SeedUser("emp1");
            AppDriver.Start("silver", (string)user["DeviceId"]);
            AppDriver.Wait(() => MobileHostRunner.ShownPage is HRMS.View.Login.Login);

            AppDriver.Type("TxtUsername", (string)user["UserName"]);
            AppDriver.Type("TxtPassword", (string)user["Password"]);
            AppDriver.Click("BtnLogin");

            var menu = AppDriver.Wait(() => Application.Current.MainPage as MenuMaster);
            var header = MobileHostRunner.Invoke(() => menu.FindByName<Label>("lblUserName").Text);
            Assert.Equal(user["EmpCode"] + " - " + user["EmpName"], header);
        }
    }
}
