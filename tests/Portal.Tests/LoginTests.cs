/*
 * Drives the portal's sign-in, first-login, password-change and password-reset pages through
 * Browser, using the seeded accounts in Users, and checks where each request lands and what the
 * page says. Each test starts a new Browser, so a test's session is its own, and a second Browser
 * is used where a check needs a fresh sign-in. Two tests change stored passwords: the employee
 * test sets the seeded password back before it ends, while the first-login test leaves the new
 * user on its new password, so it passes once per freshly seeded database.
 */
using System;
using System.Linq;
using Xunit;

namespace Portal.Tests
{
    /// <summary>The seeded users (001_HRMS/db seed).</summary>
    static class Users
    {
        /// <summary>
        /// Names and passwords here must equal the seeded accounts, since every test signs in with
        /// them; tests that change a password depend on these values to set it back or to show the
        /// old one is refused.
        /// </summary>
        public const string Admin = "admin", AdminPassword = "Admin@123";
        public const string Employee = "employee", EmployeePassword = "Employee@123";
        public const string Blocked = "blocked", BlockedPassword = "Blocked@123";
        public const string NewUser = "newuser", NewUserPassword = "Welcome@123";
    }

    /// <summary>Log in (by access policy, with its refusals), first login and change own password.</summary>
    public class LoginTests
    {
        /// <summary>
        /// Each account is sent to the dashboard of its access policy, and the admin page is
        /// checked for the side menu.
        /// </summary>
        [Fact]
        public void Users_land_on_the_dashboard_of_their_access_policy()
        {
            var admin = new Browser().Login(Users.Admin, Users.AdminPassword);
            Assert.Equal("/HR/Dashboard/AdminDashboard.aspx", admin.Path);
            Assert.Contains("sidebar-menu", admin.Html);

            var employee = new Browser().Login(Users.Employee, Users.EmployeePassword);
            Assert.Equal("/HR/Dashboard/EmployeeDashboard.aspx", employee.Path);
        }

        [Fact]
        public void Wrong_password_unknown_user_and_blocked_account_are_refused()
        {
            var browser = new Browser();
            var wrong = browser.Login(Users.Admin, "not-the-password");
            Assert.Equal("/Login1.aspx", wrong.Path);
            Assert.Contains("User or Password is incorrect", wrong.Text);
            // A fresh Guid in the name keeps it from matching any seeded user, and the page gives
            // the same message as for a wrong password.
            Assert.Contains("User or Password is incorrect", browser.Login("nobody-" + Guid.NewGuid().ToString("N"), "x").Text);

            var blocked = browser.Login(Users.Blocked, Users.BlockedPassword);
            Assert.Equal("/Login1.aspx", blocked.Path);
            Assert.Contains("Account has been blocked", blocked.Text);

            // without a session every page sends the visitor to the login page
            Assert.Equal("/Login1.aspx", browser.Get("/HR/Dashboard/AdminDashboard.aspx").Path);
        }

        [Fact]
        public void First_login_shows_the_policy_and_changes_the_password_and_questions()
        {
            var browser = new Browser();
            var first = browser.Login(Users.NewUser, Users.NewUserPassword);
            Assert.Equal("/First_login.aspx", first.Path);
            Assert.Matches("Minimum length: *\\d+", first.Text);
            Assert.Matches("<option value=\"[^\"]+\">", first.Html);

            // The current password is wrong here, so the page refuses the change; no questions are
            // picked in this post.
            var wrong = browser.Post(first, "btnSave", ("txt_CurrentPass", "wrong"), ("txt_new_pass", "Welcome@456"),
                ("txt_confirm_pass", "Welcome@456"), ("txt_f_answer", "Blue"), ("txt_s_answer", "Paris"));
            Assert.Contains("Current password is worng", wrong.Text);

            // The value of the first non-empty security question option, used for both questions
            // in the next post.
            string q1 = System.Text.RegularExpressions.Regex.Match(first.Html, "<option value=\"([^\"]+)\">").Groups[1].Value;
            // Posted from the refused page, so the form state carried on is the one the page just
            // returned.
            var done = browser.Post(wrong, "btnSave", ("txt_CurrentPass", Users.NewUserPassword), ("txt_new_pass", "Welcome@456"),
                ("txt_confirm_pass", "Welcome@456"), ("ddl_f_question", q1), ("txt_f_answer", "Blue"), ("ddl_s_question", q1), ("txt_s_answer", "Paris"));
            Assert.Equal("/HR/Dashboard/Hr_Dashboard.aspx", done.Path);

            // the user is no longer a first-login user and signs in with the new password
            Assert.Equal("/HR/Dashboard/AdminDashboard.aspx", new Browser().Login(Users.NewUser, "Welcome@456").Path);
        }

        /// <summary>
        /// Exercises both password pages in turn: the first changes the seeded password, the second
        /// sets it back, so other tests can still sign in with the seeded password.
        /// </summary>
        [Fact]
        public void Users_change_their_own_password_on_both_pages()
        {
            var browser = new Browser();
            browser.Login(Users.Employee, Users.EmployeePassword);
            var form = browser.Get("/Change_Password/change_password.aspx");
            // Both posts start from the same form page, so the refused attempt leaves nothing
            // behind for the next one.
            var refused = browser.Post(form, "btn_save", ("txt_current_pass", "wrong"), ("txt_new_pass", "Employee@456"), ("txt_confirm_pass", "Employee@456"));
            Assert.Contains("Your Password has not been changed", refused.Text);
            var changed = browser.Post(form, "btn_save", ("txt_current_pass", Users.EmployeePassword), ("txt_new_pass", "Employee@456"), ("txt_confirm_pass", "Employee@456"));
            Assert.Contains("Your Password has been changed", changed.Text);
            // After the change the old password is refused and the visitor stays on the login
            // page.
            Assert.Equal("/Login1.aspx", new Browser().Login(Users.Employee, Users.EmployeePassword).Path);

            var page = browser.Get("/change_pass.aspx");
            var bad = browser.Post(page, "btnSave", ("txt_current_pass", "wrong"), ("txt_newpass", "x"), ("txt_cnfrm_pass", "x"));
            Assert.Contains("Current Password is Invalid", bad.Text);
            // Restores the seeded password by using the changed one as current; this page ends on
            // the login page after a change.
            var back = browser.Post(page, "btnSave", ("txt_current_pass", "Employee@456"), ("txt_newpass", Users.EmployeePassword), ("txt_cnfrm_pass", Users.EmployeePassword));
            Assert.Equal("/Login1.aspx", back.Path);
            Assert.Equal("/HR/Dashboard/EmployeeDashboard.aspx", new Browser().Login(Users.Employee, Users.EmployeePassword).Path);
        }

        [Fact]
        public void The_reset_button_sends_its_mail_to_the_mail_server()
        {
            // the mail sink keeps the message in the run folder's maildir
            var box = new System.IO.DirectoryInfo(System.IO.Path.Combine(Environment.GetEnvironmentVariable("HRMS_RUN_DIR") ?? "/tmp/hrms-run", "mail", "new"));
            // File names present before the reset, so the later check looks only at messages
            // written by this request.
            var before = box.GetFiles().Select(f => f.Name).ToList();
            var browser = new Browser();
            var sent = browser.Post(browser.Get("/Login1.aspx"), "btn_reset", ("txt_reset", "employee@hrms.example"));
            Assert.Equal(200, sent.Status);
            Assert.DoesNotContain("could not be sent", sent.Text);
            Assert.Equal("/Login1.aspx", sent.Path);
            // Among the newly written files, one must carry the sender header the portal puts on
            // its reset mail.
            Assert.Contains(box.GetFiles().Where(f => !before.Contains(f.Name)), f => System.IO.File.ReadAllText(f.FullName).Contains("From: \"Quaretec\" <sender@quaretec.example>"));
        }
    }
}
