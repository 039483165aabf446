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
        static string Alert(System.Action act)
        {
            int alerts = MobileHostRunner.Alerts.Count;
            act();
            return AppDriver.Wait(() => MobileHostRunner.Alerts.Skip(alerts).FirstOrDefault());
        }

        static MenuMaster LogIn(string pname, string user, string password, string device = "mobilehost-device")
        {
            AppDriver.Start(pname, device);
            AppDriver.Wait(() => MobileHostRunner.ShownPage is HRMS.View.Login.Login);
            AppDriver.Type("TxtUsername", user);
            AppDriver.Type("TxtPassword", password);
            AppDriver.Click("BtnLogin");
            return AppDriver.Wait(() => Application.Current.MainPage as MenuMaster);
        }

        [Fact]
        public void ForgotPasswordMailsThePasswordOnlyToTheUsersOwnDevice()
        {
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
            AppDriver.Type("TxtNewPassword", "a");
            AppDriver.Type("TxtConfirmPassword", "b");
            Assert.Contains("do not match", Alert(() => AppDriver.Click("BtnChangePassword")));
            AppDriver.Type("TxtOldPassword", "not-it");
            AppDriver.Type("TxtConfirmPassword", "a");
            Assert.Contains("Old password is incorrect", Alert(() => AppDriver.Click("BtnChangePassword")));
        }
    }
}
