using System;
using System.Text.RegularExpressions;
using Xunit;

namespace Portal.Tests
{
    /// <summary>Jobs 66 to 76: leave set-up, absences, self-service leave and its approval, balances, reports, workflow set-up.</summary>
    public class LeaveTests
    {
        static readonly string Tag = DateTime.Now.ToString("HHmmssfff");

        /// <summary>Opens the page of the menu whose link starts with url.</summary>
        static Page Menu(Browser browser, Page home, string url)
        {
            var link = Regex.Match(home.Html, "<li><a href='(" + Regex.Escape(url) + "[^']*)'>");
            Assert.True(link.Success, "no menu link to " + url);
            return browser.Get(link.Groups[1].Value);
        }

        /// <summary>The client id of control id in the grid row that shows text.</summary>
        static string InRow(Page page, string text, string id)
        {
            foreach (Match row in Regex.Matches(page.Html, "<tr[^>]*>(.*?)</tr>", RegexOptions.Singleline))
                if (row.Value.Contains(">" + text + "<"))
                    return Regex.Match(row.Value, "id=\"([^\"]*_" + id + "(?:_\\d+)?)\"").Groups[1].Value;
            throw new InvalidOperationException("no row " + text + " on " + page.Url);
        }

        [Fact]
        public void Absence_types_are_added_edited_and_deleted()
        {
            var browser = new Browser();
            var home = browser.Login(Users.Admin, Users.AdminPassword);
            var index = Menu(browser, home, "/Leave/Absence Type/Index.aspx");
            string name = "Study " + Tag;
            var form = browser.Get("/Leave/Absence Type/PER_ABS_ATTENDANCE_TYPES.aspx");
            var saved = browser.Post(form, "btnSave", ("ddl_BUSINESS_GROUP_ID", "1"), ("txt_NAME", name),
                ("ddl_ABSENCE_CATEGORY", "3"), ("txt_EFFECTIVE_START_DATE", "01-01-2026"));
            Assert.Contains("successfully saved", saved.Text);
            index = browser.Get(new Uri(index.Url).PathAndQuery);
            Assert.Contains(">Casual<", index.Html);
            var edit = browser.Post(index, InRow(index, name, "lnk_edit"));
            Assert.Equal(name, edit.Value("txt_NAME"));
            Assert.Equal("01-01-2026", edit.Value("txt_EFFECTIVE_START_DATE"));
            index = browser.Get(new Uri(index.Url).PathAndQuery);
            var gone = browser.Post(index, InRow(index, name, "lnk_delete"));
            Assert.Contains("successfully deleted", gone.Text);
            Assert.DoesNotContain(name, gone.Html);
        }

        [Fact]
        public void Accrual_plan_is_saved_with_its_element_and_listed()
        {
            var browser = new Browser();
            var home = browser.Login(Users.Admin, Users.AdminPassword);
            var index = Menu(browser, home, "/Leave/Accrual Plan/Index.aspx");
            string name = "PTO " + Tag;
            var saved = browser.Post(browser.Get("/Leave/Accrual Plan/PAY_ACCRUAL_PLANS.aspx"), "btnSave", ("ddl_BUSINESS_GROUP_ID", "1"),
                ("txt_ACCRUAL_PLAN_NAME", name), ("txt_DESCRIPTION", "Annual PTO"), ("txt_date", "01-01-2026"), ("ddl_PTO_INPUT_VALUE_ID", "2"));
            Assert.Contains("successfully saved", saved.Text);
            Assert.NotEqual("", saved.Value("hid_elem"));   // the plan's element type
            Assert.Contains("Accural_band_Index.aspx?ap_id=", saved.Tag("btn_accural_bands"));
            index = browser.Get(new Uri(index.Url).PathAndQuery);
            var edit = browser.Post(index, InRow(index, name, "lnk_edit"));
            Assert.Equal("Annual PTO", edit.Value("txt_DESCRIPTION"));
            Assert.Equal(saved.Value("hid_elem"), edit.Value("hid_elem"));
        }

        /// <summary>Saves an accrual plan and returns its page (with the links to its bands and rules).</summary>
        static Page NewPlan(Browser browser, string name) =>
            browser.Post(browser.Get("/Leave/Accrual Plan/PAY_ACCRUAL_PLANS.aspx"), "btnSave", ("ddl_BUSINESS_GROUP_ID", "1"),
                ("txt_ACCRUAL_PLAN_NAME", name), ("txt_DESCRIPTION", "Annual PTO"), ("txt_date", "01-01-2026"), ("ddl_PTO_INPUT_VALUE_ID", "2"));

        /// <summary>Follows the page-relative link that control id opens on click.</summary>
        static Page Follow(Browser browser, Page page, string id)
        {
            string href = System.Net.WebUtility.HtmlDecode(Regex.Match(System.Net.WebUtility.HtmlDecode(page.Tag(id)), "href='([^']*)'").Groups[1].Value);
            return browser.Get(new Uri(new Uri(page.Url), href).PathAndQuery);
        }

        [Fact]
        public void Accrual_bands_are_listed_by_years_of_service_and_edited()
        {
            var browser = new Browser();
            browser.Login(Users.Admin, Users.AdminPassword);
            var plan = NewPlan(browser, "Bands " + Tag);
            var bands = Follow(browser, plan, "btn_accural_bands");
            browser.Post(Follow(browser, bands, "aNew"), "btnSave", ("txt_LOWER_LIMIT", "5"), ("txt_UPPER_LIMIT", "99"), ("txt_ANNUAL_RATE", "25"));
            var saved = browser.Post(Follow(browser, bands, "aNew"), "btnSave", ("txt_LOWER_LIMIT", "0"), ("txt_UPPER_LIMIT", "5"), ("txt_ANNUAL_RATE", "20"));
            Assert.Contains("successfully saved", saved.Text);
            bands = browser.Get(new Uri(bands.Url).PathAndQuery);
            Assert.Matches("<td>0</td><td>5</td><td>20</td>.*<td>5</td><td>99</td><td>25</td>", Regex.Replace(bands.Html, "\\s+", ""));
            var edit = browser.Post(bands, InRow(bands, "99", "lnk_edit"));
            Assert.Equal("25", edit.Value("txt_ANNUAL_RATE"));
            Assert.Contains("successfully updated", browser.Post(edit, "btnSave", ("txt_ANNUAL_RATE", "26")).Text);
        }

        [Fact]
        public void Net_calculation_rule_subtracts_an_element_from_the_plan()
        {
            var browser = new Browser();
            browser.Login(Users.Admin, Users.AdminPassword);
            string name = "Rules " + Tag;
            var plan = NewPlan(browser, name);
            var rules = Follow(browser, plan, "btn_calc_rule");
            var saved = browser.Post(Follow(browser, rules, "aNew"), "btnSave", ("ddl_ABSENCE_ATTENDANCE_TYPE_ID", plan.Value("hid_elem")),
                ("ddl_ADD_OR_SUBTRACT", "Subtract"), ("ddl_INPUT_VALUE_ID", "1"));
            Assert.Contains("successfully saved", saved.Text);
            rules = browser.Get(new Uri(rules.Url).PathAndQuery);
            var edit = browser.Post(rules, InRow(rules, name, "lnk_edit"));
            Assert.Matches("<option selected=\"selected\" value=\"Subtract\">", edit.Html);
        }

        [Fact]
        public void Hr_records_an_absence_that_counts_its_days()
        {
            var browser = new Browser();
            var home = browser.Login(Users.Admin, Users.AdminPassword);
            var index = Menu(browser, home, "/Leave/Absence Detail/Index.aspx");
            string note = "Absence " + Tag;
            var form = browser.Get("/Leave/Absence Detail/PER_ABSENCE_ATTENDANCES.aspx");
            Assert.Contains("Olivia Taylor", browser.Get("/Lov/lov.aspx?ds=lov_ds&rinfo=lov_rtn_info").Text);   // the employee pick-list
            var saved = browser.Post(form, "btnSave", ("txt_PERSON_ID", "4"), ("hid_assign", "4"), ("hid_ABSENCE_ATTENDANCE_TYPE_ID", "2"),
                ("txt_EFFECTIVE_START_DATE", "02-03-2026"), ("txt_EFFECTIVE_END_DATE", "04-03-2026"), ("txt_COMMENTS", note));
            Assert.Contains("successfully saved", saved.Text);
            Assert.Equal("3", saved.Value("txt_ABSENCE_DAYS"));
            index = browser.Get(new Uri(index.Url).PathAndQuery);
            string row = InRow(index, "02-03-2026", "lnk_edit");
            var edit = browser.Post(index, row);
            Assert.Equal(note, Regex.Match(edit.Html, "<textarea[^>]*txt_COMMENTS\"[^>]*>\\s*([^<]*)<").Groups[1].Value);
            Assert.Equal("Sick Leave", edit.Value("txt_ABSENCE_ATTENDANCE_TYPE_ID"));
            Assert.Contains(">Approved<", index.Html);
        }
    }
}
