using System;
using System.Text.RegularExpressions;
using Xunit;

namespace Portal.Tests
{
    /// <summary>Payroll set-up, jobs 42 to 55: element types, input values, links, entries, payrolls, banks, rates.</summary>
    public class PayrollSetupTests
    {
        static readonly string Tag = DateTime.Now.ToString("HHmmssfff");

        /// <summary>Signs in as admin and opens the Payroll menu's page at url (its link carries the user).</summary>
        static (Browser, Page) Open(string url)
        {
            var browser = new Browser();
            var home = browser.Login(Users.Admin, Users.AdminPassword);
            var link = Regex.Match(home.Html, "<a href='(" + Regex.Escape(url) + "[^']*)'>");
            Assert.True(link.Success, "no menu link to " + url);
            return (browser, browser.Get(link.Groups[1].Value));
        }

        /// <summary>The client id of the grid link named link in the row that shows text.</summary>
        static string RowLink(Page page, string text, string link)
        {
            foreach (Match row in Regex.Matches(page.Html, "<tr[^>]*>.*?</tr>", RegexOptions.Singleline))
                if (row.Value.Contains(text))
                    return Regex.Match(row.Value, "id=\"([^\"]*" + link + "[^\"]*)\"").Groups[1].Value;
            throw new InvalidOperationException("no row with " + text);
        }

        /// <summary>The page that the control's onclick script (document.location.href='...') opens, from page's folder.</summary>
        static Page Follow(Browser browser, Page page, string control)
        {
            string url = Regex.Match(Page.Attr(page.Tag(control), "onclick") ?? "", "href='([^']*)'").Groups[1].Value;
            return browser.Get(new Uri(new Uri(page.Url), url).PathAndQuery);
        }

        /// <summary>The value of the option that shows text in the list select.</summary>
        static string Option(Page page, string select, string text) =>
            Regex.Match(Regex.Match(page.Html, "id=\"[^\"]*" + select + "\".*?</select>", RegexOptions.Singleline).Value,
                "<option[^>]*value=\"([^\"]*)\"[^>]*>" + Regex.Escape(text) + "<").Groups[1].Value;

        /// <summary>A new element type of the given name, entered on its page.</summary>
        static void NewElement(Browser browser, string name) =>
            Assert.Contains("successfully saved", browser.Post(browser.Get("/PAYROLL/Element Type/PAY_ELEMENT_TYPES.aspx"), "btnSave",
                ("ddl_BUSINESS_GROUP_ID", "1"), ("txt_ELEMENT_NAME", name), ("txt_DESCRIPTION", name), ("txt_EFFECTIVE_START_DATE", "01-01-2025")).Text);

        [Fact]
        public void Element_types_are_added_edited_and_deleted()
        {
            var (browser, index) = Open("/PAYROLL/Element Type/Index.aspx");
            var form = browser.Get("/PAYROLL/Element Type/PAY_ELEMENT_TYPES.aspx");
            var saved = browser.Post(form, "btnSave", ("ddl_BUSINESS_GROUP_ID", "1"), ("txt_ELEMENT_NAME", "Rent " + Tag),
                ("txt_DESCRIPTION", "Rent allowance"), ("ddl_CLASSIFICATION_ID", "1"), ("txt_EFFECTIVE_START_DATE", "01-01-2025"));
            Assert.Contains("successfully saved", saved.Text);
            var edit = browser.Post(index = browser.Get("/PAYROLL/Element Type/Index.aspx"), RowLink(index, "Rent " + Tag, "lnkEdit"));
            Assert.True(edit.Value("txt_EFFECTIVE_START_DATE") == "01-01-2025", edit.Url + edit.Text.Substring(edit.Text.Length - 1500));
            Assert.Contains("successfully updated", browser.Post(edit, "btnSave", ("txt_ELEMENT_NAME", "House Rent " + Tag)).Text);
            index = browser.Get("/PAYROLL/Element Type/Index.aspx");
            Assert.Contains("House Rent " + Tag, index.Text);
            var deleted = browser.Post(index, RowLink(index, "House Rent " + Tag, "lnkDelete"));
            Assert.DoesNotContain("House Rent " + Tag, deleted.Text);
        }
    
        [Fact]
        public void Input_values_are_added_to_an_element_type_and_edited()
        {
            var (browser, index) = Open("/PAYROLL/Element Type/Index.aspx");
            var element = browser.Post(browser.Get("/PAYROLL/Element Type/PAY_ELEMENT_TYPES.aspx"), "btnSave", ("ddl_BUSINESS_GROUP_ID", "1"),
                ("txt_ELEMENT_NAME", "Overtime " + Tag), ("txt_DESCRIPTION", "Overtime"), ("txt_EFFECTIVE_START_DATE", "01-01-2025"));
            var form = Follow(browser, Follow(browser, element, "btn_input_value"), "aNew");
            var saved = browser.Post(form, "btnSave", ("txt_NAME", "Hours " + Tag), ("ddl_UOM", "H"), ("txt_DISPLAY_SEQUENCE", "1"),
                ("txt_EFFECTIVE_START_DATE", "01-01-2025"));
            Assert.Contains("successfully saved", saved.Text);
            Assert.Contains("successfully updated", browser.Post(saved, "btnSave", ("txt_NAME", "Hours worked " + Tag)).Text);
            var list = Follow(browser, saved, "aCancel");
            Assert.Matches("Hours worked " + Tag + "\\s*</td><td>H</td>", list.Html);
        }
    
        [Fact]
        public void Element_links_are_saved_with_an_eligibility_calculation()
        {
            var (browser, index) = Open("/PAYROLL/Element Link/Index.aspx");
            NewElement(browser, "Bonus " + Tag);
            var form = browser.Get("/PAYROLL/Element Link/PAY_ELEMENT_LINKS.aspx");
            string element = Option(form, "ddl_ELEMENT_TYPE_ID", "Bonus " + Tag);
            var saved = browser.Post(form, "btnSave", ("ddl_BUSINESS_GROUP_ID", "1"), ("ddl_ELEMENT_TYPE_ID", element),
                ("ddl_PAYROLL_ID", "1"), ("ddl_ORGANIZATION_ID", "2"));
            Assert.Contains("successfully saved", saved.Text);
            var calc = browser.Post(saved, "grdObject_ctl02_lnkAdd_0", ("grdObject_ctl02_ddl_CALC_ELEMENT_TYPE_ID_0", "1"),
                ("grdObject_ctl02_txt_CALCULATION_VALUE_0", "15"), ("grdObject_ctl02_txt_EFFECTIVE_START_DATE_0", "01-01-2025"));
            Assert.Equal("15", calc.Value("grdObject_ctl02_txt_CALCULATION_VALUE_0"));
            var list = browser.Get("/PAYROLL/Element Link/Pay_Element_link_Index.aspx");
            Assert.Matches("Bonus " + Tag + "</td><td>Monthly Payroll</td><td>Human Resources</td>", list.Html);
            var edit = browser.Post(list, RowLink(list, "Bonus " + Tag, "lnkEdit"));
            Assert.Equal("15", edit.Value("grdObject_ctl02_txt_CALCULATION_VALUE_0"));
        }
    }
}
