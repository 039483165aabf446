/*
 * End-to-end checks of the portal's SYS set-up and security administration pages, driven through a
 * Browser that signs in and then gets and posts pages. Most tests sign in as the admin and reach a
 * screen by following the matching link in the menu of a page they already have. They then walk a
 * chain of pages, each post starting from a page returned by an earlier call. Names and codes
 * carry Tag, so each test can find its own rows among rows saved by earlier runs. Client ids, menu
 * links, "New" anchors and grid row commands are all found by regular expressions over the
 * returned HTML, so the helpers depend on the markup's exact quoting and attribute order.
 */
using System;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace Portal.Tests
{
    /// <summary>SYS set-up and security administration, opened from the admin's menu.</summary>
    public class SysSecurityTests
    {
        /// <summary>
        /// The first six hex digits of a fresh GUID in "N" form, which has no dashes. It is fixed
        /// once for the class, and each test appends it to what it saves, e.g. "Obj " + Tag, so
        /// lookups by text hit only this run's rows.
        /// </summary>
        static readonly string Tag = Guid.NewGuid().ToString("N").Substring(0, 6);

        /// <summary>
        /// Starts a fresh session, signs in as the admin and follows the admin's menu link for url.
        /// Both the browser and the page are returned, because later posts must reuse the same
        /// session.
        /// </summary>
        static (Browser, Page) Open(string url)
        {
            var browser = new Browser();
            return (browser, Go(browser, browser.Login(Users.Admin, Users.AdminPassword), url));
        }

        /// <summary>
        /// Takes the first menu entry, written exactly as &lt;li&gt;&lt;a href='...'&gt;, whose
        /// href begins with url. It captures the whole href, including anything after url such as a
        /// query string. If the signed-in user's menu has no such entry, the test fails here with
        /// the url named.
        /// </summary>
        static Page Go(Browser browser, Page home, string url)
        {
            // Escaping keeps the dots in the addresses literal. The capture stops at the closing
            // single quote.
            var link = Regex.Match(home.Html, "<li><a href='(" + Regex.Escape(url) + "[^']*)'>");
            Assert.True(link.Success, "no menu link to " + url);
            return browser.Get(link.Groups[1].Value);
        }

        // the client id of the last control whose id holds name (the grids' new row)
        static string Last(Page page, string name) => Regex.Match(page.Html, "id=\"([^\"]*" + name + "[^\"]*)\"", RegexOptions.RightToLeft).Groups[1].Value;

        /// <summary>
        /// Fills the last row of the menu page's item grid, the new-item row, with the item code,
        /// objects value 8 and sequence 1, then presses that row's add link. The menu page passed
        /// in must be the saved menu, so the item lands under it.
        /// </summary>
        static Page AddItem(Browser browser, Page menu, string code) =>
            browser.Post(menu, Last(menu, "lnkAdd"), (Last(menu, "txtDMenuCode"), code), (Last(menu, "ddlObjects"), "8"), (Last(menu, "txtMenuDtlSeq"), "1"));

        // the page a "New" anchor (document.location.href) or a grid's row link for the row holding text leads to
        static Page New(Browser browser, Page index) =>
            browser.Get(new Uri(new Uri(index.Url), Regex.Match(WebUtility.HtmlDecode(index.Tag("aNew")), "href='([^']*)'").Groups[1].Value).PathAndQuery);

        /// <summary>
        /// Finds the first cell whose whole text is text, then lazily, across line breaks, the
        /// first later id containing command. That id is the row's control only while the row's
        /// cells come before its links. If the row lacks such a control, the match runs on into a
        /// later row. An empty string comes back when no cell matches.
        /// </summary>
        static string RowLink(Page page, string text, string command) =>
            Regex.Match(page.Html, "<td>" + Regex.Escape(text) + "</td>.*?id=\"([^\"]*" + command + "[^\"]*)\"", RegexOptions.Singleline).Groups[1].Value;

        [Fact]
        public void Objects_are_added_checked_edited_and_listed()
        {
            var (browser, index) = Open("/SMAM/Objects/Index.aspx");
            var edit = New(browser, index);
            // Saving the untouched edit page must be refused with the URL prompt.
            Assert.Contains("Please fill Object URL", browser.Post(edit, "btnSave").Text);
            // This post starts again from the original edit page, not from the refused response.
            // The object name is an address under /x09/ made unique by Tag.
            var saved = browser.Post(edit, "btnSave", ("txtObjectName", "/x09/" + Tag + ".aspx"), ("txtDesc", "Obj " + Tag));
            Assert.Contains("Object succesfully saved", saved.Text);
            // Posting the saved page again with only a new description edits the same object. The
            // list is then searched by that new description, and the row found must still show the
            // first object name.
            browser.Post(saved, "btnSave", ("txtDesc", "Obj2 " + Tag));
            // The list is reloaded by the index's path and query, because the grid fetched at the
            // start was built before the save.
            var list = browser.Get(new Uri(index.Url).PathAndQuery);
            var again = browser.Post(list, RowLink(list, "Obj2 " + Tag, "lnkEdit"));
            Assert.Equal("/x09/" + Tag + ".aspx", again.Value("txtObjectName"));
        }

        [Fact]
        public void Menus_are_saved_with_their_items_and_opened_again_from_the_list()
        {
            var (browser, index) = Open("/SMAM/Menu/Index.aspx");
            // Saves the menu header with sequence 50. The returned page carries the item grid used
            // by the next steps.
            var menu = browser.Post(New(browser, index), "btnSave", ("txtMenucode", "M" + Tag), ("txtDesc", "Menu " + Tag), ("txtMenuSeq", "50"));
            Assert.Contains("Menu succesfully saved", menu.Text);
            // Pressing add on the new-item row with no item code must be refused with the "code
            // first" message.
            Assert.Contains("code first", browser.Post(menu, Last(menu, "lnkAdd")).Text);
            var item = AddItem(browser, menu, "I" + Tag);
            Assert.Contains("Menu item I" + Tag + " saved", item.Text);
            var list = browser.Get(new Uri(index.Url).PathAndQuery);
            var again = browser.Post(list, RowLink(list, "Menu " + Tag, "lnkEdit"));
            Assert.Equal("Menu " + Tag, again.Value("txtDesc"));
            // The item code is read back from an input's value attribute in the reopened menu's
            // grid.
            Assert.Equal("I" + Tag, Regex.Match(again.Html, "value=\"(I" + Tag + ")\"").Groups[1].Value);
        }

        [Fact]
        public void Access_policies_need_every_field_and_are_edited_from_the_list()
        {
            var (browser, index) = Open("/SMIM/User Access Policy/Index.aspx");
            var edit = New(browser, index);
            // A description alone is refused. A save needs the other four fields as well.
            Assert.Contains("Please fill all fields", browser.Post(edit, "btnSave", ("txtDesc", "Pol " + Tag)).Text);
            // The reply to this save is not checked. Reopening the policy from the list and
            // reading 12 back checks it.
            browser.Post(edit, "btnSave", ("txtDesc", "Pol " + Tag), ("txtMinPass", "6"), ("txtMaxPass", "12"), ("txtExpire", "30"), ("txtWrong", "4"));
            var list = browser.Get(new Uri(index.Url).PathAndQuery);
            var again = browser.Post(list, RowLink(list, "Pol " + Tag, "lnkEdit"));
            Assert.Equal("12", again.Value("txtMaxPass"));
            // Saving the reopened policy again is reported as an update, not a new save.
            Assert.Contains("successfully updated", browser.Post(again, "btnSave", ("txtWrong", "5")).Text);
        }

        [Fact]
        public void User_groups_are_added_and_edited_through_their_edit_page()
        {
            var (browser, index) = Open("/SMIM/User Group/Index.aspx");
            var edit = New(browser, index);
            // An empty group name is refused.
            Assert.Contains("Please fill the group name", browser.Post(edit, "btnSave").Text);
            Assert.Contains("successfully saved", browser.Post(edit, "btnSave", ("txtGroupName", "Grp " + Tag)).Text);
            var list = browser.Get(new Uri(index.Url).PathAndQuery);
            var again = browser.Post(list, RowLink(list, "Grp " + Tag, "lnkEdit"));
            // The rename is checked through the reloaded list's text, not through the edit
            // response.
            browser.Post(again, "btnSave", ("txtGroupName", "Grp2 " + Tag));
            Assert.Contains("Grp2 " + Tag, browser.Get(new Uri(index.Url).PathAndQuery).Text);
        }

        // a policy, a group of its users, a menu granted to it and a user of the policy
        [Fact]
        public void A_new_user_sees_at_Login1_the_menu_granted_to_the_group_of_the_users_policy()
        {
            var browser = new Browser();
            var home = browser.Login(Users.Admin, Users.AdminPassword);
            // Each record is reached from the same admin home page through Go. The policy is saved
            // with 6, 12, 30 and 4 in its four numeric fields.
            var policy = browser.Post(New(browser, Go(browser, home, "/SMIM/User Access Policy/Index.aspx")), "btnSave", ("txtDesc", "UPol " + Tag), ("txtMinPass", "6"), ("txtMaxPass", "12"), ("txtExpire", "30"), ("txtWrong", "4"));
            // The saved policy page holds the new policy's id in a hidden field. That id ties the
            // group (through ddlType) and the user (through ddlPolicy) to the policy.
            string policyId = policy.Value("hidPolicyId");
            string groupId = browser.Post(New(browser, Go(browser, home, "/SMIM/User Group/Index.aspx")), "btnSave", ("txtGroupName", "UGrp " + Tag), ("ddlType", policyId)).Value("hidGroupId");
            var menu = browser.Post(New(browser, Go(browser, home, "/SMAM/Menu/Index.aspx")), "btnSave", ("txtMenucode", "U" + Tag), ("txtDesc", "UMenu " + Tag), ("txtMenuSeq", "60"));
            AddItem(browser, menu, "UN" + Tag);
            // Searching group access for the new group and menu lists the menu's items as
            // checkboxes. chkList_0 is the first of them, and only one item was added to this
            // menu.
            var items = browser.Post(Go(browser, home, "/SMIM/Group Menu Access/GroupAccess.aspx"), "btnSearch", ("ddlGroup", groupId), ("ddlMenu", "U" + Tag));
            Assert.Contains("Menu successfully assigned", browser.Post(items, "btnSave", ("chkList_0", "UN" + Tag)).Text);

            // The user is given the policy but no group directly. Any menu the user gets can only
            // come through the group typed to the policy.
            var user = browser.Post(New(browser, Go(browser, home, "/SMIM/User Profile/Index.aspx")), "btnSave", ("txtUserName", "u" + Tag), ("txtPassword", "Pass@" + Tag),
                ("ddlPolicy", policyId), ("txtFAQ1", "a"), ("txtFAQ2", "b"));
            Assert.Contains("User successfully saved", user.Text);

            // A separate browser holds the new user's own session, apart from the admin's.
            var newcomer = new Browser();
            newcomer.Login("u" + Tag, "Pass@" + Tag);
            var page = newcomer.Get("/See_all_notification.aspx");
            // The notification page is fetched directly, and its path must stay the same. Its menu
            // must show the granted menu's label but not the Security entry.
            Assert.Equal("/See_all_notification.aspx", page.Path);
            Assert.Contains("<span>UMenu " + Tag + "</span>", page.Html);
            Assert.DoesNotContain("<span>Security</span>", page.Html);
        }

        // a menu of no items searched after one with items: its list is empty, not the other menu's items
        [Fact]
        public void Group_access_of_a_menu_without_items_lists_none_after_another_menus_search()
        {
            var browser = new Browser();
            var home = browser.Login(Users.Admin, Users.AdminPassword);
            browser.Post(New(browser, Go(browser, home, "/SMAM/Menu/Index.aspx")), "btnSave", ("txtMenucode", "E" + Tag), ("txtDesc", "EMenu " + Tag), ("txtMenuSeq", "70"));
            // Group 2 searched with the SYS menu must list at least one checkbox. The next search
            // is posted from this result page, so those checkboxes are already on the page being
            // posted.
            var items = browser.Post(Go(browser, home, "/SMIM/Group Menu Access/GroupAccess.aspx"), "btnSearch", ("ddlGroup", "2"), ("ddlMenu", "SYS"));
            Assert.Contains("chkList_0", items.Html);
            // For the new menu, which has no items, the second result must hold no checkbox at
            // all.
            Assert.DoesNotContain("chkList_0", browser.Post(items, "btnSearch", ("ddlGroup", "2"), ("ddlMenu", "E" + Tag)).Html);
        }

        // the security console in a fresh browser: the console's sign-in alone opens the objects' edit page
        [Fact]
        public void The_security_console_signs_users_in_and_opens_the_objects()
        {
            var browser = new Browser();
            // The console's sign-in page is opened in a browser that has not signed in anywhere.
            var console = browser.Get("/Security_Administration/Login/Login.aspx");
            // A wrong password keeps the user at the console with the error.
            Assert.Contains("User or Password is incorrect", browser.Post(console, "btnLogin", ("tbx_User", Users.Admin), ("tbx_password", "wrong")).Text);
            var objects = browser.Post(console, "btnLogin", ("tbx_User", Users.Admin), ("tbx_password", Users.AdminPassword));
            // The right password lands straight on the objects index, with no menu navigation.
            // That page must already list the /HR/Dashboard/AdminDashboard.aspx object.
            Assert.Equal("/SMAM/Objects/Index.aspx", objects.Path);
            Assert.Contains("/HR/Dashboard/AdminDashboard.aspx", objects.Text);
            Assert.Contains("Object succesfully saved", browser.Post(New(browser, objects), "btnSave", ("txtObjectName", "/x10/" + Tag + ".aspx"), ("txtDesc", "CObj " + Tag)).Text);
            var list = browser.Get(new Uri(objects.Url).PathAndQuery);
            // The row found by the new object's description is opened and saved with a changed
            // description, which must be reported as an update.
            Assert.Contains("Object succesfully updated", browser.Post(browser.Post(list, RowLink(list, "CObj " + Tag, "lnkEdit")), "btnSave", ("txtDesc", "CObj2 " + Tag)).Text);
        }

        // the security console: a user who must change the password signs in at the console, changes it, and signs in with it
        [Fact]
        public void A_first_login_user_at_the_security_console_changes_the_password()
        {
            var (browser, index) = Open("/SMIM/User Access Policy/Index.aspx");
            string policyId = browser.Post(New(browser, index), "btnSave", ("txtDesc", "FPol " + Tag), ("txtMinPass", "6"), ("txtMaxPass", "12"), ("txtExpire", "30"), ("txtWrong", "4")).Value("hidPolicyId");
            // Go searches whatever page it is given for menu links. The notification page serves
            // as the home page for the next two screens.
            var home = browser.Get("/See_all_notification.aspx");
            browser.Post(New(browser, Go(browser, home, "/SMIM/User Group/Index.aspx")), "btnSave", ("txtGroupName", "FGrp " + Tag), ("ddlType", policyId));
            // The user is saved under the new policy with status F.
            browser.Post(New(browser, Go(browser, home, "/SMIM/User Profile/Index.aspx")), "btnSave", ("txtUserName", "f" + Tag), ("txtPassword", "Pass@" + Tag),
                ("ddlPolicy", policyId), ("ddlStatus", "F"), ("txtFAQ1", "a"), ("txtFAQ2", "b"));

            var user = new Browser();
            var first = user.Post(user.Get("/Security_Administration/Login/Login.aspx"), "btnLogin", ("tbx_User", "f" + Tag), ("tbx_password", "Pass@" + Tag));
            // At the console, this user is sent to the first-login page instead of the objects.
            Assert.Equal("/First_login.aspx", first.Path);
            // The change needs the current password, the new one twice, and two
            // question-and-answer pairs.
            user.Post(first, "btnSave", ("txt_CurrentPass", "Pass@" + Tag), ("txt_new_pass", "New@" + Tag), ("txt_confirm_pass", "New@" + Tag), ("ddl_f_question", "1"), ("txt_f_answer", "a"), ("ddl_s_question", "2"), ("txt_s_answer", "b"));
            var again = new Browser();
            // A fresh browser signing in with the new password must reach the objects index, not
            // the first-login page.
            var objects = again.Post(again.Get("/Security_Administration/Login/Login.aspx"), "btnLogin", ("tbx_User", "f" + Tag), ("tbx_password", "New@" + Tag));
            Assert.Equal("/SMAM/Objects/Index.aspx", objects.Path);
        }

        // the security console: users of a policy that no group is typed to sign in at the console too
        [Fact]
        public void Users_in_no_group_sign_in_at_the_security_console()
        {
            var (browser, index) = Open("/SMIM/User Access Policy/Index.aspx");
            string policyId = browser.Post(New(browser, index), "btnSave", ("txtDesc", "NPol " + Tag), ("txtMinPass", "6"), ("txtMaxPass", "12"), ("txtExpire", "30"), ("txtWrong", "4")).Value("hidPolicyId");
            // One user-profile index page serves both saves, and each save starts from its own New
            // page.
            var users = Go(browser, browser.Get("/See_all_notification.aspx"), "/SMIM/User Profile/Index.aspx");
            // Both users are under the new policy, which no group points at. n has status F, while
            // m is saved without a status.
            browser.Post(New(browser, users), "btnSave", ("txtUserName", "n" + Tag), ("txtPassword", "Pass@" + Tag), ("ddlPolicy", policyId), ("ddlStatus", "F"), ("txtFAQ1", "a"), ("txtFAQ2", "b"));
            browser.Post(New(browser, users), "btnSave", ("txtUserName", "m" + Tag), ("txtPassword", "Pass@" + Tag), ("ddlPolicy", policyId), ("txtFAQ1", "a"), ("txtFAQ2", "b"));

            var first = new Browser();
            Assert.Equal("/First_login.aspx", first.Post(first.Get("/Security_Administration/Login/Login.aspx"), "btnLogin", ("tbx_User", "n" + Tag), ("tbx_password", "Pass@" + Tag)).Path);
            var user = new Browser();   // signs in from the sign-out address, opened with no session
            // The sign-in page is opened with t=O in its query. With the right password, m must
            // still land on the objects index.
            Assert.Equal("/SMAM/Objects/Index.aspx", user.Post(user.Get("/Security_Administration/Login/Login.aspx?t=O"), "btnLogin", ("tbx_User", "m" + Tag), ("tbx_password", "Pass@" + Tag)).Path);
        }

        [Fact]
        public void Countries_are_saved_and_edited_from_their_grid()
        {
            var (browser, page) = Open("/SYS/Country.aspx");
            // Tag itself is the country code, and the start date is given in dd-MM-yyyy.
            var saved = browser.Post(page, "btnSave", ("txt_ctr_code", Tag), ("txt_title", "T" + Tag), ("txt_name", "Land " + Tag), ("txt_frm_date", "01-01-2024"));
            Assert.Contains("successfully saved", saved.Text);
            // The saved page already shows the grid, so the row is opened from it without a
            // reload.
            var again = browser.Post(saved, RowLink(saved, "Land " + Tag, "lnkEdit"));
            // The start date must come back in the same dd-MM-yyyy text it was saved with.
            Assert.Equal("01-01-2024", again.Value("txt_frm_date"));
            Assert.Contains("Land2 " + Tag, browser.Post(again, "btnSave", ("txt_name", "Land2 " + Tag)).Text);
        }

        [Fact]
        public void States_are_saved_under_a_country_and_edited_from_their_grid()
        {
            var (browser, country) = Open("/SYS/Country.aspx");
            // The country is saved with only a name and a date, and its id is read from the saved
            // page's hidden field.
            string id = browser.Post(country, "btnSave", ("txt_name", "SLand " + Tag), ("txt_frm_date", "01-01-2024")).Value("hid_country");
            // A second admin session opens the state page after the country exists. The test
            // expects its country list to offer the new id.
            var (other, page) = Open("/SYS/State.aspx");
            var saved = other.Post(page, "btnSave", ("ddl_country", id), ("txt_name", "State " + Tag), ("txt_frm_date", "01-02-2024"));
            Assert.Contains("successfully saved", saved.Text);
            var again = other.Post(saved, RowLink(saved, "State " + Tag, "lnkEdit"));
            // The reopened state must have the country preselected. The check needs the selected
            // attribute to come before value in the option's markup.
            Assert.Contains("selected=\"selected\" value=\"" + id + "\"", again.Html);
            Assert.Contains("successfully updated", other.Post(again, "btnSave", ("txt_title", "T")).Text);
        }

        [Fact]
        public void Lookup_types_get_values_that_are_edited_from_the_type()
        {
            var (browser, index) = Open("/SYS/Lookup/Index.aspx");
            var type = browser.Post(New(browser, index), "btnSave", ("ddl_APPLICATION_ID", "1"), ("txt_LOOKUP_TYPE", "lk_" + Tag),
                ("txt_MEANING", "Colours"), ("txt_DESCRIPTION", "Colours " + Tag));
            Assert.Contains("successfully saved", type.Text);
            // The saved type page carries its own New anchor, which leads to a value page for that
            // type.
            var value = New(browser, type);
            // The value R is saved with the meaning Red and a start date in dd-MM-yyyy.
            Assert.Contains("successfully saved", browser.Post(value, "btnSave", ("txt_LOOKUP_CODE", "R"), ("txt_MEANING", "Red"), ("txt_START_DATE_ACTIVE", "01-01-2024")).Text);
            var list = browser.Get(new Uri(index.Url).PathAndQuery);
            // The type list is searched for the code upper-cased: "lk_" + Tag is looked up as LK_
            // followed by the upper-cased Tag.
            var again = browser.Post(list, RowLink(list, "LK_" + Tag.ToUpper(), "lnkEdit"));
            // The reopened type lists its values, and the R row's edit link opens that value.
            var red = browser.Post(again, RowLink(again, "R", "lnkEdit"));
            Assert.Equal("01-01-2024", red.Value("txt_START_DATE_ACTIVE"));
            Assert.Contains("successfully updated", browser.Post(red, "btnSave", ("txt_MEANING", "Dark red")).Text);
        }

        [Fact]
        public void Additional_fields_defined_for_a_table_show_on_its_page_and_keep_their_value()
        {
            var (browser, index) = Open("/SYS/Flex Field Setup/Index.aspx");
            // Defines additional fields for the FND_LOOKUP_VALUES table.
            var table = browser.Post(New(browser, index), "btnSave", ("ddl_tname", "FND_LOOKUP_VALUES"), ("txtdesc", "Extras " + Tag), ("Txtfdate", "01-01-2024"));
            // Column ATTRIBUTE2 gets the prompt "Extra " + Tag, length 20 and sequence 2.
            var field = browser.Post(New(browser, table), "btnSave", ("ddl_cname", "ATTRIBUTE2"), ("txtPrompt", "Extra " + Tag), ("txtLength", "20"), ("txtSequence", "2"), ("Txtfdate", "01-01-2024"));
            Assert.Contains("successfully saved", field.Text);
            var lookups = Go(browser, browser.Get("/See_all_notification.aspx"), "/SYS/Lookup/Index.aspx");
            // A new lookup type is saved so that its New anchor opens a fresh value page, where
            // the extra field must be rendered.
            var value = New(browser, browser.Post(New(browser, lookups), "btnSave", ("ddl_APPLICATION_ID", "1"), ("txt_LOOKUP_TYPE", "fx_" + Tag),
                ("txt_MEANING", "Extras"), ("txt_DESCRIPTION", "Extras")));
            // The extra input is found through its label text, which must sit right before the
            // input. The input's id is then used as a posted field name.
            string extra = Regex.Match(value.Html, "Extra " + Tag + "</label><input[^>]*id=\"([^\"]*)\"").Groups[1].Value;
            var saved = browser.Post(value, "btnSave", ("txt_LOOKUP_CODE", "X" + Tag), ("txt_MEANING", "Other"), (extra, "kept " + Tag));
            // After the save, the input must still carry the posted value.
            Assert.Contains("value=\"kept " + Tag + "\"", saved.Html);
        }

        [Fact]
        public void Data_groups_get_scopes_that_list_under_the_group()
        {
            var (browser, index) = Open("/SYS/Data Group/Index.aspx");
            Assert.Contains("successfully saved", browser.Post(New(browser, index), "btnSave", ("txt_DG_NAME", "DG " + Tag)).Text);
            var list = browser.Get(new Uri(index.Url).PathAndQuery);
            var group = browser.Post(list, RowLink(list, "DG " + Tag, "lnkEdit"));
            // Business group 1 and location 2 are picked by value, with the start date in
            // dd-MM-yyyy.
            var scope = browser.Post(New(browser, group), "btnSave", ("ddl_BUSINESS_GROUP_ID", "1"), ("ddl_LOCATION_ID", "2"), ("txt_EFF_START_DATE", "01-01-2024"));
            Assert.Contains("successfully saved", scope.Text);
            // The group's reloaded page must show a row reading Branch Office, with the start date
            // in the next cell.
            Assert.Contains("Branch Office</td><td>01-01-2024", browser.Get(new Uri(group.Url).PathAndQuery).Html);
        }

        // responsibilities, and giving them to a user from the user's page of the security console
        [Fact]
        public void Responsibilities_are_kept_and_given_to_a_user_from_the_users_page()
        {
            var (browser, index) = Open("/SYS/RESPONSIBILITY/Index.aspx");
            var resp = browser.Post(New(browser, index), "btnSave", ("txt_RESP_NAME", "Resp " + Tag), ("ddl_MENUCODE", "SYS"));
            string id = resp.Value("hid_RESP_ID");
            var list = browser.Get(new Uri(index.Url).PathAndQuery);
            // The reopened responsibility's selected option must be SYS. The regex takes the first
            // selected option on the page, so this check holds only while no earlier drop-down has
            // one.
            Assert.Equal("SYS", Regex.Match(browser.Post(list, RowLink(list, "Resp " + Tag, "lnkEdit")).Html, "selected=\"selected\" value=\"(\\w+)\"").Groups[1].Value);

            var users = Go(browser, browser.Get("/See_all_notification.aspx"), "/SMIM/User Profile/Index.aspx");
            // The existing employee's row in the user list opens that user's page.
            var user = browser.Post(users, RowLink(users, Users.Employee, "lnkEdit"));
            var link = Regex.Match(user.Html, "href=\"(/SYS/RESPONSIBILITY/SYS_USER_RESPONSIBILITY.aspx[^\"]*)\"").Groups[1].Value;
            // The href is taken from markup, so it is HTML-decoded before being fetched. The page
            // it opens must show the employee's user name.
            var given = browser.Get(WebUtility.HtmlDecode(link));
            Assert.Equal(Users.Employee, given.Value("txt_Username"));
            Assert.Contains("successfully saved", browser.Post(given, "btnSave", ("ddl_resp", id), ("txt_DATE_FROM", "01-01-2024")).Text);
        }

        // a user picks from what the data groups of the user's current responsibilities cover
        [Fact]
        public void A_responsibility_scoped_to_one_location_limits_the_users_lists_until_it_ends()
        {
            var (browser, index) = Open("/SYS/Data Group/Index.aspx");
            browser.Post(New(browser, index), "btnSave", ("txt_DG_NAME", "LDG " + Tag));
            var list = browser.Get(new Uri(index.Url).PathAndQuery);
            var group = browser.Post(list, RowLink(list, "LDG " + Tag, "lnkEdit"));
            browser.Post(New(browser, group), "btnSave", ("ddl_BUSINESS_GROUP_ID", "1"), ("ddl_LOCATION_ID", "2"), ("txt_EFF_START_DATE", "01-01-2024"));
            var home = browser.Get("/See_all_notification.aspx");
            // The responsibility is tied to the data group by the code held in the group page's
            // hidden field.
            string resp = browser.Post(New(browser, Go(browser, home, "/SYS/RESPONSIBILITY/Index.aspx")), "btnSave", ("txt_RESP_NAME", "LResp " + Tag), ("ddl_DG_CODE", group.Value("hid_DG_CODE"))).Value("hid_RESP_ID");
            var user = browser.Post(New(browser, Go(browser, home, "/SMIM/User Profile/Index.aspx")), "btnSave", ("txtUserName", "l" + Tag), ("txtPassword", "Pass@" + Tag),
                ("ddlPolicy", "1"), ("txtFAQ1", "a"), ("txtFAQ2", "b"));
            var given = browser.Get(WebUtility.HtmlDecode(Regex.Match(user.Html, "href=\"(/SYS/RESPONSIBILITY/SYS_USER_RESPONSIBILITY.aspx[^\"]*)\"").Groups[1].Value));
            // given is replaced by the saved assignment page, which is posted again later with an
            // end date.
            given = browser.Post(given, "btnSave", ("ddl_resp", resp), ("txt_DATE_FROM", "01-01-2024"));

            // the organisation page's business groups and location pick-list
            Func<(string, string)> lists = () =>
            {
                // Each call signs the scoped user in afresh in a new browser. The second call
                // therefore sees the assignment as it stands after the end date is set.
                var scoped = new Browser();
                scoped.Login("l" + Tag, "Pass@" + Tag);
                // Opens a new organisation entry and presses the location pick-list button. The
                // pick-list contents are then read from the lov page, whose query names the data
                // source and the return info.
                var org = scoped.Post(New(scoped, scoped.Get("/HR/Organization/Index.aspx")), "btn_lov_loc");
                // The first value holds the business-group drop-down's options, taken up to its
                // closing select tag.
                return (Regex.Match(org.Html, "ddl_BUSINESS_GROUP_ID\"[^>]*>(.*?)</select>", RegexOptions.Singleline).Value, scoped.Get("/Lov/lov.aspx?ds=lov_ds&rinfo=lov_rtn_info").Html);
            };
            var (groups, locations) = lists();
            Assert.Contains("Main Business Group", groups);
            // While the assignment is current, the location pick-list must offer BO and not HO.
            Assert.Contains(">BO<", locations);
            Assert.DoesNotContain(">HO<", locations);
            // Ending the assignment on yesterday's date, in dd-MM-yyyy, leaves the user with no
            // current responsibility. Both lists must then lose the scoped entries.
            browser.Post(given, "btnSave", ("txt_DATE_TO", DateTime.Today.AddDays(-1).ToString("dd-MM-yyyy")));
            (groups, locations) = lists();
            Assert.DoesNotContain("Main Business Group", groups);
            Assert.DoesNotContain(">BO<", locations);
        }

        [Fact]
        public void Key_flex_segments_are_saved_with_the_screens_that_show_them()
        {
            var (browser, index) = Open("/SYS/Segment/Index.aspx");
            // The segment form is saved through Button1, with code 9 and column SEGMENT9.
            var seg = browser.Post(New(browser, index), "Button1", ("txt_SEG_CODE", "9"), ("txt_SEG_NAME", "Seg " + Tag), ("txt_SEG_PROMPT", "P"), ("ddl_SEG_COLUMN", "SEGMENT9"));
            // Takes the enable checkbox of the screen grid's row whose client id holds ctl03.
            string screen = Regex.Match(seg.Html, "id=\"([^\"]*grd_screenName_ctl03_chk_enable[^\"]*)\"").Groups[1].Value;
            // The screens are saved by a separate button, and a ticked checkbox is posted as on.
            browser.Post(seg, "btn_save_qual", (screen, "on"));
            var list = browser.Get(new Uri(index.Url).PathAndQuery);
            var again = browser.Post(list, RowLink(list, "Seg " + Tag, "lnkEdit"));
            Assert.Equal("SEGMENT9", Regex.Match(again.Html, "selected=\"selected\" value=\"(SEGMENT\\d+)\"").Groups[1].Value);
            // The same client id is used to read back the checkbox tag, which must be checked.
            Assert.Contains("checked", again.Tag(screen));
        }
    }
}
