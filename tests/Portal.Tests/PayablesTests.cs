/*
 * Drives the payables and tax setup pages as the admin user through the Browser and Page types,
 * checking the HTML and text each post returns. Helpers build records in the order the pages need
 * them. A supplier with a pay site comes before a withholding tax code on that site, and both come
 * before invoices and payments. A bank account and a payment format come before a cheque book. A
 * regime comes before each tax, and a tax before its statuses, rates and jurisdictions. Every name
 * carries the shared Tag plus a per-test prefix, grid rows are reached through the link id next to
 * the tagged cell, and pick lists are read by posting their button and then fetching the lov page
 * in the same browser.
 */
using System;
using System.Text.RegularExpressions;
using Xunit;

namespace Portal.Tests
{
    /// <summary>Payables and EB tax, driven as the admin from the Payables and EBTax menus.</summary>
    public class PayablesTests
    {
        /// <summary>
        /// Six upper-case hex digits from a fresh GUID: the "N" format gives 32 hex digits with no
        /// hyphens, so a GUID starting 3f9a1c yields 3F9A1C. Being static, one value serves every
        /// test of a run, so each test adds its own prefix (Sup, Acc, RG and so on) to keep its
        /// records apart from other tests' records and from rows with other tags.
        /// </summary>
        static readonly string Tag = Guid.NewGuid().ToString("N").Substring(0, 6).ToUpperInvariant();

        /// <summary>
        /// Each test logs in on its own Browser, so no page or session is shared between tests. The
        /// home page returned is where tests look for the menu link of the page they drive.
        /// </summary>
        static Browser Admin(out Page home)
        {
            var browser = new Browser();
            home = browser.Login(Users.Admin, Users.AdminPassword);
            return browser;
        }

        /// <summary>The id of the link (e.g. lnk_edit_2) in the grid row after the cell holding text.</summary>
        static string RowLink(Page page, string text, string link) =>
            Regex.Match(page.Html, ">" + Regex.Escape(text) + "<.*?id=\"[^\"]*_(" + link + "_\\d+)\"", RegexOptions.Singleline).Groups[1].Value;

        /// <summary>The value of the first option (after the empty one) of list id.</summary>
        static string First(Page page, string id) =>
            Regex.Match(page.Html, "id=\"[^\"]*" + id + "\".*?<option[^>]*value=\"([^\"]+)\"", RegexOptions.Singleline).Groups[1].Value;

        /// <summary>A supplier with one pay site entered on the supplier and site pages; returns the supplier page.</summary>
        static Page NewSupplier(Browser browser, string name)
        {
            // Posting btn_addnew on the supplier list opens the blank form that btn_save then
            // stores; the taxpayer id also carries Tag.
            var form = browser.Post(browser.Get("/Payables/SupplierIndex.aspx"), "btn_addnew");
            var saved = browser.Post(form, "btn_save", ("txt_supp", name), ("txt_taxpayer_id", "NTN-" + Tag));
            // The site page fills its lists in order: posting ddl_country refills the state list,
            // and only the page that post returns has states for First to read.
            var site = browser.Post(browser.Post(saved, "btn_dtl"), "ddl_country", ("ddl_country", "1"));
            // First finds the select whose id ends in the given id and returns the first option
            // whose value is not empty, so a blank placeholder option is skipped; the page
            // returned by this post carries the cities of that state.
            site = browser.Post(site, "ddl_state", ("ddl_state", First(site, "ddl_state")));
            // The city is read from the page after the state post, since the earlier page has no
            // cities for the chosen state.
            site = browser.Post(site, "btn_save", ("txt_add1", "Site " + name), ("txt_phn1", "021-555"), ("chk_pay", "on"),
                ("ddl_city", First(site, "ddl_city")));
            // The helper returns a page without the site if the save does not go through, so the
            // test stops here with the save message in view.
            Assert.Contains("successfully saved", site.Text);
            // Cancel leads from the site page back to the supplier page, where the caller looks
            // for the site address just entered.
            return browser.Post(site, "btn_cancel");
        }

        [Fact]
        public void Supplier_with_a_site_and_an_edit()
        {
            var browser = Admin(out var home);
            Assert.Contains("/Payables/SupplierIndex.aspx", home.Html);
            // Saving the blank form posts no fields, so the page must answer with its
            // required-field message instead of storing a row.
            var empty = browser.Post(browser.Post(browser.Get("/Payables/SupplierIndex.aspx"), "btn_addnew"), "btn_save");
            Assert.Contains("Supplier is required", empty.Text);
            var supplier = NewSupplier(browser, "Sup" + Tag);
            Assert.Contains("Site Sup" + Tag, supplier.Text);
            var list = browser.Get("/Payables/SupplierIndex.aspx");
            // RowLink looks for the cell whose whole text is the name, between > and <, then
            // lazily takes the first id after it that ends in lnk_edit_ and digits; for example,
            // ContentPlaceHolder1_gv_lnk_edit_2 gives lnk_edit_2. Posting that id opens the row's
            // edit form.
            var edit = browser.Post(list, RowLink(list, "Sup" + Tag, "lnk_edit"));
            // The edit form must load the stored name back into txt_supp before anything is
            // changed.
            Assert.Equal("Sup" + Tag, edit.Value("txt_supp"));
            // Only the alias is posted; the list is fetched afresh afterwards so the check reads
            // stored data, not the page this post returned.
            browser.Post(edit, "btn_save", ("txt_alias", "Alias" + Tag));
            Assert.Contains("Alias" + Tag, browser.Get("/Payables/SupplierIndex.aspx").Text);
        }

        [Fact]
        public void Payables_bank_with_a_branch()
        {
            var browser = Admin(out var home);
            Assert.Contains("/Payables/Bank Setup/Index.aspx", home.Html);
            // The bank form is reached directly by its address, not through an add-new button;
            // dates are typed day-month-year as the form takes them.
            var form = browser.Get("/Payables/Bank Setup/BankSetup.aspx");
            browser.Post(form, "btnSave", ("txt_BANK_NAME", "Bank" + Tag), ("ddl_COUNTRY", "1"), ("txt_bnk_no", "77"), ("txt_taxpay_id", "123"),
                ("txt_tax_reg_no", "TR" + Tag), ("txt_DATE_START", "01-01-2024"));
            var list = browser.Get("/Payables/Bank Setup/Index.aspx");
            Assert.DoesNotContain("National Bank", list.Text);   // the payroll banks stay in the payroll list
            // This grid names its link lnkEdit, with no underscore before Edit, so RowLink is
            // given that exact prefix and matches ids ending in lnkEdit_ and a number.
            var bank = browser.Post(list, RowLink(list, "Bank" + Tag, "lnkEdit"));
            Assert.Equal("TR" + Tag, bank.Value("txt_tax_reg_no"));
            // The add-branch anchor keeps its href in single quotes, so the tag is HTML-decoded
            // first; the lazy group stops before an optional trailing space, giving an address
            // relative to the Bank Setup folder.
            string add = Regex.Match(System.Net.WebUtility.HtmlDecode(bank.Tag("aNewDtl")), "href='([^']*?) ?'").Groups[1].Value;
            var branch = browser.Get("/Payables/Bank Setup/" + add);
            browser.Post(branch, "btnSave", ("txt_BRANCH_NAME", "Br" + Tag), ("ddl_CITY", "2"), ("txt_DATE_START", "01-01-2024"));
            // bank.Url is the full address of the bank's edit page; its path and query reload that
            // bank, and the branch grid must show the new branch name followed by its city.
            Assert.Matches("Br" + Tag + "\\s+Lahore", browser.Get(new Uri(bank.Url).PathAndQuery).Text);
        }

        /// <summary>A bank account of the seeded GL bank's branch, with the cash account picked from the list.</summary>
        static void NewBankAccount(Browser browser, string name)
        {
            // The branch list depends on the bank chosen, so ddl_bnk is posted first with the id
            // read from the option whose text is the seeded bank's name.
            var form = browser.Post(browser.Get("/Payables/Bank Setup/BankAccIndex.aspx"), "btn_addnew");
            form = browser.Post(form, "ddl_bnk", ("ddl_bnk", Regex.Match(form.Html, "value=\"(\\d+)\">Commerce Bank").Groups[1].Value));
            // The result of this pick-list post is discarded: the lov page is fetched by its fixed
            // address right after, and the save below posts the earlier form. The pair only checks
            // that the ledger account offered includes the cash account code typed later.
            browser.Post(form, "btn_lov_lgl_add");
            Assert.Contains("01-000-5100", browser.Get("/Lov/lov.aspx?ds=lov_ds&rinfo=lov_rtn_info").Text);
            // hid_cash_acc carries the account id and txt_acc its code, the pair a pick from the
            // list would fill. The branch is read from the page after the bank post, and the
            // account number is 99 followed by Tag.
            var saved = browser.Post(form, "btn_save", ("txt_acc_name", name), ("txt_acC_no", "99" + Tag), ("ddl_curr", "PKR"), ("ddl_bk_acc_owner", "1"),
                ("ddl_branch", First(form, "ddl_branch")), ("hid_cash_acc", "1"), ("txt_acc", "01-000-5100"), ("txt_strt_date", "01-01-2024"), ("chk_payable", "on"));
            // Callers do not get the page back, so a save that does not go through is caught here.
            Assert.Contains("successfully saved", saved.Text);
        }

        [Fact]
        public void Bank_account_with_its_cash_account()
        {
            var browser = Admin(out var home);
            Assert.Contains("/Payables/Bank Setup/BankAccIndex.aspx", home.Html);
            NewBankAccount(browser, "Acc" + Tag);
            var list = browser.Get("/Payables/Bank Setup/BankAccIndex.aspx");
            // The list columns run name, bank, branch, currency and cash account code, separated
            // by whitespace in the page text.
            Assert.Matches("Acc" + Tag + "\\s+Commerce Bank\\s+City Branch\\s+PKR\\s+01-000-5100", list.Text);
            var edit = browser.Post(list, RowLink(list, "Acc" + Tag, "lnk_edit"));
            Assert.NotEqual("99" + Tag, edit.Value("txt_acc_enc"));   // the number is shown masked
            // Only the name changes; the list is reloaded so the check sees the stored value.
            browser.Post(edit, "btn_save", ("txt_acc_name", "Acc2" + Tag));
            Assert.Contains("Acc2" + Tag, browser.Get("/Payables/Bank Setup/BankAccIndex.aspx").Text);
        }

        /// <summary>A payment format entered on the format page; returns its id.</summary>
        static string NewFormat(Browser browser, string code)
        {
            // Only code and name are posted, and the saved page lists the formats in a grid.
            var saved = browser.Post(browser.Get("/Payables/Format.aspx"), "btn_save", ("txt_code", code), ("txt_name", "Cheque " + code));
            // The id is the cell just before the cell holding exactly the code:
            // <td>17</td><td>F3F9A1C< gives 17. Callers post it as the hidden format id beside the
            // visible format name.
            return Regex.Match(saved.Html, "<td>(\\d+)</td><td>" + code + "<").Groups[1].Value;
        }

        [Fact]
        public void Payment_format_entered_and_renamed()
        {
            var browser = Admin(out var home);
            Assert.Contains("/Payables/Format.aspx", home.Html);
            // The id returned is not needed here; the format is found again through its row link.
            NewFormat(browser, "F" + Tag);
            var page = browser.Get("/Payables/Format.aspx");
            var edit = browser.Post(page, RowLink(page, "F" + Tag, "lnk_edit"));
            var saved = browser.Post(edit, "btn_save", ("txt_name", "Wide " + Tag));
            // The page returned by the save already shows the grid, so the renamed format is
            // checked without reloading.
            Assert.Matches("F" + Tag + "\\s+Wide " + Tag, saved.Text);
        }

        [Fact]
        public void Cheque_book_of_an_account_in_a_format()
        {
            var browser = Admin(out var home);
            Assert.Contains("/Payables/Bank Setup/ChequeIndex.aspx", home.Html);
            // A cheque book needs an account and a format that already exist, made here with this
            // test's own prefixes.
            NewBankAccount(browser, "ChqAcc" + Tag);
            string format = NewFormat(browser, "CF" + Tag);
            var form = browser.Post(browser.Get("/Payables/Bank Setup/ChequeIndex.aspx"), "btn_addnew");
            // The format pick list must offer the format just made, under its name: Cheque
            // followed by its code.
            browser.Post(form, "btn_lov_format");
            Assert.Contains("Cheque CF" + Tag, browser.Get("/Lov/lov.aspx?ds=lov_ds&rinfo=lov_rtn_info").Text);
            // The account option is matched by its text, and the format is posted both as hidden
            // id and as visible name; the book covers document numbers 1001 to 1050.
            browser.Post(form, "btn_save", ("txt_name", "Book" + Tag), ("ddl_acc", Regex.Match(form.Html, "value=\"(\\d+)\">ChqAcc" + Tag).Groups[1].Value),
                ("hid_format", format), ("txt_format", "Cheque CF" + Tag), ("txt_f_doc_no", "1001"), ("txt_l_doc_no", "1050"));
            var list = browser.Get("/Payables/Bank Setup/ChequeIndex.aspx");
            Assert.Matches("Book" + Tag + "\\s+ChqAcc" + Tag + "\\s+Cheque CF" + Tag + "\\s+1001\\s+1050", list.Text);
            var edit = browser.Post(list, RowLink(list, "Book" + Tag, "lnk_edit"));
            // Only the last number is posted. In the check, the lazy .*? allows any columns
            // between the book name and its range, which must now read 1001 and 1100.
            browser.Post(edit, "btn_save", ("txt_l_doc_no", "1100"));
            Assert.Matches("Book" + Tag + ".*?1001\\s+1100", browser.Get("/Payables/Bank Setup/ChequeIndex.aspx").Text);
        }

        [Fact]
        public void Cheque_book_keeps_its_remittance_stub_lines_on_an_edit()
        {
            var browser = Admin(out _);
            NewBankAccount(browser, "RmtAcc" + Tag);
            string format = NewFormat(browser, "RF" + Tag);
            var form = browser.Post(browser.Get("/Payables/Bank Setup/ChequeIndex.aspx"), "btn_addnew");
            // txt_remt 12 is posted only on this first save.
            browser.Post(form, "btn_save", ("txt_name", "Rmt" + Tag), ("ddl_acc", Regex.Match(form.Html, "value=\"(\\d+)\">RmtAcc" + Tag).Groups[1].Value),
                ("hid_format", format), ("txt_format", "Cheque RF" + Tag), ("txt_f_doc_no", "2001"), ("txt_l_doc_no", "2050"), ("txt_remt", "12"));
            var list = browser.Get("/Payables/Bank Setup/ChequeIndex.aspx");
            var edit = browser.Post(list, RowLink(list, "Rmt" + Tag, "lnk_edit"));
            // The edit form must show the stored remittance lines before any edit.
            Assert.Equal("12", edit.Value("txt_remt"));
            // This edit posts no txt_remt, only a new last document number.
            browser.Post(edit, "btn_save", ("txt_l_doc_no", "2100"));
            list = browser.Get("/Payables/Bank Setup/ChequeIndex.aspx");
            // The list is fetched again and the row reopened, so the 12 checked is what the edit
            // left stored.
            Assert.Equal("12", browser.Post(list, RowLink(list, "Rmt" + Tag, "lnk_edit")).Value("txt_remt"));
        }

        [Fact]
        public void Payment_process_profile_in_a_format()
        {
            var browser = Admin(out var home);
            Assert.Contains("/Payables/Payment Process Profile/Index.aspx", home.Html);
            string format = NewFormat(browser, "PF" + Tag);
            var form = browser.Post(browser.Get("/Payables/Payment Process Profile/Index.aspx"), "btn_addnew");
            // On this page the format pick list opens from the button named btn_lov_lgl_add, and
            // the lov page must then list the new format.
            browser.Post(form, "btn_lov_lgl_add");
            Assert.Contains("Cheque PF" + Tag, browser.Get("/Lov/lov.aspx?ds=lov_ds&rinfo=lov_rtn_info").Text);
            // The radio is posted with its own name as value; PRINTED is the stored type that the
            // list shows as Printed.
            browser.Post(form, "btn_save", ("txt_code", "P" + Tag), ("txt_name", "Profile " + Tag), ("ddl_type", "PRINTED"), ("ddl_status", "A"),
                ("rd_snd_to_prt", "rd_snd_to_prt"), ("hid_pay_fmt", format), ("txt_pay_fmt", "Cheque PF" + Tag));
            var list = browser.Get("/Payables/Payment Process Profile/Index.aspx");
            Assert.Matches("P" + Tag + "\\s+Profile " + Tag + "\\s+Printed\\s+Cheque PF" + Tag, list.Text);
            var edit = browser.Post(list, RowLink(list, "P" + Tag, "lnk_edit"));
            // The radio chosen on save shows as checked when the profile is reopened.
            Assert.Contains("checked", edit.Tag("rd_snd_to_prt"));
            // Posting ELECTRONIC changes the type, which the list then shows as Electronic after
            // the profile name.
            browser.Post(edit, "btn_save", ("ddl_type", "ELECTRONIC"));
            Assert.Matches("Profile " + Tag + "\\s+Electronic", browser.Get("/Payables/Payment Process Profile/Index.aspx").Text);
        }

        [Fact]
        public void Distribution_set_totals_its_lines()
        {
            var browser = Admin(out var home);
            Assert.Contains("/Payables/Distribution Set/DistIndex.aspx", home.Html);
            var form = browser.Post(browser.Get("/Payables/Distribution Set/DistIndex.aspx"), "btn_addnew");
            // The set header must be saved before rows can be added to it.
            var set = browser.Post(form, "btn_save", ("ddl_legal_entity", "1"), ("txt_name", "Set" + Tag), ("txt_desc", "Rent and power"));
            browser.Post(set, "btn_lov_0");
            // The account pick list of row 0 must offer the account code typed next.
            Assert.Contains("01-000-5100", browser.Get("/Lov/lov.aspx?ds=lov_ds&rinfo=lov_rtn_info").Text);
            // Each row is saved by its own add link. 60 on row 0 and 40 on row 1 total 100, the
            // figure the list shows after the legal entity.
            set = browser.Post(set, "lnk_add_0", ("txt_per_0", "60"), ("hid_acc_0", "1"), ("txt_acc_0", "01-000-5100"), ("txt_desc_0", "Rent"));
            set = browser.Post(set, "lnk_add_1", ("txt_per_1", "40"), ("hid_acc_1", "2"), ("txt_acc_1", "01-000-5000"), ("txt_desc_1", "Power"));
            // The second row's account must still show after its own post.
            Assert.Equal("01-000-5000", set.Value("txt_acc_1"));
            Assert.Matches("Set" + Tag + "\\s+Rent and power\\s+Main Legal Entity\\s+100", browser.Get("/Payables/Distribution Set/DistIndex.aspx").Text);
        }

        [Fact]
        public void Distribution_set_line_takes_the_account_made_from_the_segments()
        {
            var browser = Admin(out _);
            var form = browser.Post(browser.Get("/Payables/Distribution Set/DistIndex.aspx"), "btn_addnew");
            var set = browser.Post(form, "btn_save", ("ddl_legal_entity", "1"), ("txt_name", "Seg" + Tag), ("txt_desc", "Made account"));
            set = browser.Post(set, "btn_rpt_load", ("row_id", "0"), ("ddl_r_value_0", "01"), ("ddl_r_value_1", "1000"));   // the row's account box was focused
            // The two segment values are joined with a hyphen into the row's account code: 01 and
            // 1000 give 01-1000.
            Assert.Equal("01-1000", set.Value("txt_acc_0"));
            // Adding the row posts no txt_acc_0, yet the account made from the segments must
            // survive the save.
            set = browser.Post(set, "lnk_add_0", ("txt_per_0", "100"), ("txt_desc_0", "Cash"));
            Assert.Equal("01-1000", set.Value("txt_acc_0"));
        }

        /// <summary>A withholding tax code on the supplier's first site with one rate of pct percent; returns the supplier's id.</summary>
        static string NewTaxCode(Browser browser, string code, string supplier, string pct)
        {
            var form = browser.Post(browser.Get("/Payables/TaxCode/TaxcodeIndex.aspx"), "btn_addnew");
            // The vendor id is the option value whose text is the supplier name followed by <, so
            // a longer name that starts with the same text is not matched.
            string vendor = Regex.Match(form.Html, "value=\"(\\d+)\">" + supplier + "<").Groups[1].Value;
            // Posting the vendor refills the site list with that supplier's sites, which First
            // then reads.
            form = browser.Post(form, "ddl_vendor", ("ddl_vendor", vendor));
            // The description carries the rate: a pct of 4 gives Services 4%. The account is
            // posted as hidden id plus code.
            var saved = browser.Post(form, "btn_save", ("ddl_ou", "1"), ("txt_taxcode", code), ("ddl_site", First(form, "ddl_site")),
                ("txt_desc", "Services " + pct + "%"), ("hid_account", "3"), ("txt_account", "01-000-1400"));
            // The rate row is added to the saved code and covers amounts from 0 to 1000000, so the
            // invoices of 1000 and 2000 used here fall in its range.
            browser.Post(saved, "lnk_add_0", ("ddl_type_0", "STANDARD"), ("txt_frm_date_0", "01-01-2020"), ("txt_to_date_0", "31-12-2030"),
                ("txt_amt_rng_frm_0", "0"), ("txt_amt_rng_to_0", "1000000"), ("txt_rate_0", pct));
            // The supplier id, not the tax code, is returned, since invoices and payments are
            // entered against the supplier.
            return vendor;
        }

        [Fact]
        public void Withholding_tax_code_with_a_rate()
        {
            var browser = Admin(out var home);
            Assert.Contains("/Payables/TaxCode/TaxcodeIndex.aspx", home.Html);
            NewSupplier(browser, "Wht" + Tag);
            // A second supplier is saved with no site at all.
            browser.Post(browser.Post(browser.Get("/Payables/SupplierIndex.aspx"), "btn_addnew"), "btn_save", ("txt_supp", "NoSite" + Tag));
            var form = browser.Post(browser.Get("/Payables/TaxCode/TaxcodeIndex.aspx"), "btn_addnew");
            form = browser.Post(form, "ddl_vendor", ("ddl_vendor", Regex.Match(form.Html, "value=\"(\\d+)\">Wht" + Tag + "<").Groups[1].Value));
            // After the supplier with a site is chosen, its site must be in the list; the regex
            // takes the text from the ddl_site id to the end of its select.
            Assert.Contains("Site Wht" + Tag, Regex.Match(form.Html, "ddl_site\".*?</select>", RegexOptions.Singleline).Value);
            // Switching to the supplier with no site posts the list again, so the first supplier's
            // site must be gone from it.
            form = browser.Post(form, "ddl_vendor", ("ddl_vendor", Regex.Match(form.Html, "value=\"(\\d+)\">NoSite" + Tag + "<").Groups[1].Value));
            Assert.DoesNotContain("Site Wht" + Tag, Regex.Match(form.Html, "ddl_site\".*?</select>", RegexOptions.Singleline).Value);   // a supplier with no site offers none
            string vendor = NewTaxCode(browser, "W" + Tag, "Wht" + Tag, "4");
            var list = browser.Get("/Payables/TaxCode/TaxcodeIndex.aspx");
            Assert.Matches("W" + Tag + "\\s+Services 4%\\s+Wht" + Tag + "\\s+Site Wht" + Tag + "\\s+01-000-1400", list.Text);
            var edit = browser.Post(list, RowLink(list, "W" + Tag, "lnk_edit"));
            Assert.Equal("4", edit.Value("txt_rate_0"));
            // Posting the add link of an existing row updates its rate from 4 to 5.
            Assert.Contains("updated", browser.Post(edit, "lnk_add_0", ("txt_rate_0", "5")).Text);
            list = browser.Get("/Payables/TaxCode/TaxcodeIndex.aspx");
            // Reopened from a fresh list, the rate reads 5.
            Assert.Equal("5", browser.Post(list, RowLink(list, "W" + Tag, "lnk_edit")).Value("txt_rate_0"));
            NewInvoice(browser, vendor, "W" + Tag, "1000");   // the supplier's next invoice withholds at the new rate
            // 5% of 1000 is 50, shown with two decimals after the amount; at the old 4% it would
            // read 40.00.
            Assert.Matches("W" + Tag + "\\s+Wht" + Tag + "\\s+01-06-2026\\s+1000\\s+50.00", browser.Get("/Payables/Invoices/InvoiceIndex.aspx").Text);
            // A calendar is made so the tax code has a period type to choose.
            browser.Post(browser.Post(browser.Get("/Payables/Special Calender/Cal_Index.aspx"), "btn_addnew"), "btn_save",
                ("txt_name", "WCal" + Tag), ("txt_desc", "Withholding periods"), ("txt_period_year", "12"));
            list = browser.Get("/Payables/TaxCode/TaxcodeIndex.aspx");
            edit = browser.Post(list, RowLink(list, "W" + Tag, "lnk_edit"));
            // The period option is found on the reopened edit form by the calendar's name.
            string period = Regex.Match(edit.Html, "value=\"(\\d+)\">WCal" + Tag + "<").Groups[1].Value;
            Assert.Contains("updated", browser.Post(edit, "btn_save", ("ddl_calender", period), ("txt_pr_limit", "25000.50")).Text);
            list = browser.Get("/Payables/TaxCode/TaxcodeIndex.aspx");
            edit = browser.Post(list, RowLink(list, "W" + Tag, "lnk_edit"));
            Assert.Matches("selected=\"selected\" value=\"" + period + "\"", Regex.Match(edit.Html, "ddl_calender\".*?</select>", RegexOptions.Singleline).Value);   // the period type chosen is kept
            Assert.Equal("25000.5", edit.Value("txt_pr_limit"));   // a period limit with paisas keeps them
            // A decimal rate and a range end with paisas are posted in the same row update.
            Assert.Contains("updated", browser.Post(edit, "lnk_add_0", ("txt_rate_0", "7.5"), ("txt_amt_rng_to_0", "500000.50")).Text);
            list = browser.Get("/Payables/TaxCode/TaxcodeIndex.aspx");
            edit = browser.Post(list, RowLink(list, "W" + Tag, "lnk_edit"));
            Assert.Equal("7.5", edit.Value("txt_rate_0"));   // a rate with decimals keeps them
            Assert.Equal("500000.5", edit.Value("txt_amt_rng_to_0"));
        }

        [Fact]
        public void Withholding_tax_group_of_codes()
        {
            var browser = Admin(out var home);
            Assert.Contains("/Payables/TaxGroup/TaxGrpIndex.aspx", home.Html);
            NewSupplier(browser, "Grp" + Tag);
            // The tax code needs a supplier with a site; a 3% code is made for it.
            NewTaxCode(browser, "G" + Tag, "Grp" + Tag, "3");
            // The group header is saved before codes can be added to it.
            var group = browser.Post(browser.Post(browser.Get("/Payables/TaxGroup/TaxGrpIndex.aspx"), "btn_addnew"), "btn_save",
                ("txt_name", "Group" + Tag), ("txt_desc", "Service taxes"));
            browser.Post(group, "btn_lov_0");
            // The code pick list must offer the new code.
            Assert.Contains("G" + Tag, browser.Get("/Lov/lov.aspx?ds=lov_ds&rinfo=lov_rtn_info").Text);
            // The row holds operating unit 1, rank 1 and the code typed by hand.
            group = browser.Post(group, "lnk_add_0", ("ddl_ou_0", "1"), ("txt_rank_0", "1"), ("txt_tax_code_0", "G" + Tag));
            // Once saved, the row shows the name of the code's supplier, which is not posted but
            // looked up from the code.
            Assert.Equal("Grp" + Tag, group.Value("txt_name_0"));
            Assert.Matches("Group" + Tag + "\\s+Service taxes\\s+G" + Tag, browser.Get("/Payables/TaxGroup/TaxGrpIndex.aspx").Text);
        }

        [Fact]
        public void Special_calendar_with_a_period()
        {
            var browser = Admin(out var home);
            Assert.Contains("/Payables/Special Calender/Cal_Index.aspx", home.Html);
            // chk_with_h_tax is posted ticked, with 12 periods a year.
            var cal = browser.Post(browser.Post(browser.Get("/Payables/Special Calender/Cal_Index.aspx"), "btn_addnew"), "btn_save",
                ("txt_name", "Cal" + Tag), ("txt_desc", "Withholding periods"), ("txt_period_year", "12"), ("chk_with_h_tax", "on"));
            // One period row is added with its number, bounds and due date, all in day-month-year
            // form.
            cal = browser.Post(cal, "lnk_add_0", ("txt_name_0", "JAN-" + Tag), ("txt_year_0", "2026"), ("txt_pr_no_0", "1"),
                ("txt_strt_date_0", "01-01-2026"), ("txt_end_date_0", "31-01-2026"), ("txt_due_date_0", "15-02-2026"));
            // The due date comes back as typed.
            Assert.Equal("15-02-2026", cal.Value("txt_due_date_0"));
            var list = browser.Get("/Payables/Special Calender/Cal_Index.aspx");
            Assert.Matches("Cal" + Tag + "\\s+Withholding periods\\s+12\\s+1", list.Text);
            // Reopening the calendar shows the withholding box still ticked.
            Assert.Contains("checked", browser.Post(list, RowLink(list, "Cal" + Tag, "lnk_edit")).Tag("chk_with_h_tax"));
        }

        [Fact]
        public void AP_period_opened_then_closed()
        {
            var browser = Admin(out var home);
            Assert.Contains("/Payables/AP_Periods.aspx", home.Html);
            // Posting ledger 1 loads that ledger's periods into the grid.
            var page = browser.Post(browser.Get("/Payables/AP_Periods.aspx"), "ddl_ledger", ("ddl_ledger", "1"));
            // With three saved periods, for example, the page has four txt_name_ ids numbered 0 to
            // 3, so row is 3.
            int row = Regex.Matches(page.Html, "id=\"[^\"]*txt_name_\\d+\"").Count - 1;   // the blank row
            // Every field id of the new period carries the row number, for example txt_name_3 and
            // lnk_add_3.
            page = browser.Post(page, "lnk_add_" + row, ("txt_name_" + row, "P" + Tag), ("ddl_status_" + row, "O"), ("txt_year_" + row, "2026"),
                ("txt_pr_no_" + row, "1"), ("txt_strt_date_" + row, "01-01-2026"), ("txt_end_date_" + row, "31-01-2026"));
            // The posted row keeps its name in place after the save.
            Assert.Equal("P" + Tag, page.Value("txt_name_" + row));
            // Posting the same row's add link again with status C updates the saved period rather
            // than adding one, hence the updated message.
            page = browser.Post(page, "lnk_add_" + row, ("ddl_status_" + row, "C"));
            Assert.Contains("updated", page.Text);
            // The regex takes that row's status select, and C must be the selected option.
            Assert.Matches("selected=\"selected\" value=\"C\"", Regex.Match(page.Html, "ddl_status_" + row + "\".*?</select>", RegexOptions.Singleline).Value);
        }

        /// <summary>An invoice of amount for the supplier's first site, entered on the invoice page; returns the invoice page reopened from the list.</summary>
        static Page NewInvoice(Browser browser, string vendor, string number, string amount, string type = "STANDARD")
        {
            // Choosing the supplier first refills the site list, which First reads on the returned
            // page.
            var form = browser.Post(browser.Post(browser.Get("/Payables/Invoices/InvoiceIndex.aspx"), "btn_addnew"), "ddl_supplier", ("ddl_supplier", vendor));
            // The invoice, accounting and terms dates are the same day, and the pay method is
            // CHECK. The type defaults to STANDARD; the prepayment check passes PREPAYMENT.
            var saved = browser.Post(form, "btn_save", ("ddl_ou", "1"), ("ddl_type", type), ("ddl_sup_site", First(form, "ddl_sup_site")),
                ("txt_date", "01-06-2026"), ("txt_inv_no", number), ("ddl_inv_curr", "PKR"), ("txt_inv_amt", amount), ("txt_gl_date", "01-06-2026"),
                ("ddl_pay_curr", "PKR"), ("txt_term_date", "01-06-2026"), ("ddl_pay_method", "CHECK"));
            Assert.Contains("successfully saved", saved.Text);
            var list = browser.Get("/Payables/Invoices/InvoiceIndex.aspx");
            // The invoice is reopened from the list by its number cell, so callers get its edit
            // form with the saved values.
            return browser.Post(list, RowLink(list, number, "lnk_edit"));
        }

        [Fact]
        public void Invoice_with_lines_distribution_and_withholding()
        {
            var browser = Admin(out var home);
            Assert.Contains("/Payables/Invoices/InvoiceIndex.aspx", home.Html);
            NewSupplier(browser, "Inv" + Tag);
            // The supplier gets a 5% withholding code before the invoice is made.
            string vendor = NewTaxCode(browser, "I" + Tag, "Inv" + Tag, "5");
            var invoice = NewInvoice(browser, vendor, "N" + Tag, "1000");
            Assert.Equal("1000", invoice.Value("txt_inv_amt"));
            var failed = browser.Post(invoice, "btn_save", ("txt_date", "31-02-2026"));   // a date the database refuses
            // The error must show, and no success message may appear beside it.
            Assert.Contains("Data Base Error", failed.Text);
            Assert.DoesNotContain("successfully", failed.Text);
            // Row 0's account pick list is opened and checked for the account posted next.
            browser.Post(invoice, "btn_lov_0");
            Assert.Contains("01-000-5100", browser.Get("/Lov/lov.aspx?ds=lov_ds&rinfo=lov_rtn_info").Text);
            // Row 0 is an item line of 600, two units at 300 each, charged to the cash account
            // code.
            invoice = browser.Post(invoice, "lnk_add_0", ("ddl_type_0", "1"), ("txt_amount_0", "600"), ("hid_acc_0", "1"), ("txt_acc_0", "01-000-5100"),
                ("txt_qty_inv_0", "2"), ("ddl_uom_0", "EA"), ("txt_u_price_0", "300"), ("txt_desc_0", "Bolts"));
            // Row 1 is a freight line of 400 with no account, bringing the lines to 1000.
            invoice = browser.Post(invoice, "lnk_add_1", ("ddl_type_1", "2"), ("txt_amount_1", "400"), ("txt_desc_1", "Freight"));
            var dist = browser.Post(invoice, "lnk_dist_1");   // the freight line has no account: its distributions are entered
            // The distribution row is saved at 1100 and changed below.
            dist = browser.Post(dist, "lnk_add_0", ("ddl_type_0", "STANDARD"), ("txt_amount_0", "1100"), ("txt_gl_date_0", "01-06-2026"),
                ("hid_acc_0", "2"), ("txt_account_0", "01-000-5000"), ("txt_desc_0", "Freight " + Tag));
            Assert.Equal("01-000-5000", dist.Value("txt_account_0"));
            dist = browser.Post(dist, "lnk_add_0", ("txt_amount_0", "1200"));   // a saved distribution's amount changed
            Assert.Equal("1200", dist.Value("txt_amount_0"));
            var validated = browser.Post(browser.Post(dist, "btn_cancel"), "btn_validate");   // 1200 distributed on a 1000 invoice: held
            Assert.Contains("hid_hold_1", validated.Html);
            // The row reads amount 1000, 50.00 withheld (5%), 0 paid, 950.00 left (1000 − 50) and
            // Unpaid; the withholding shows before any payment.
            Assert.Matches("N" + Tag + "\\s+Inv" + Tag + "\\s+01-06-2026\\s+1000\\s+50.00\\s+0\\s+950.00\\s+Unpaid", browser.Get("/Payables/Invoices/InvoiceIndex.aspx").Text);
            // A prepayment of 300 for the same supplier is made with no lines or distributions.
            var pre = NewInvoice(browser, vendor, "PRE" + Tag, "300", "PREPAYMENT");
            Assert.DoesNotContain("hid_hold_1", browser.Post(pre, "btn_validate").Html);   // no distributions: validated, not held
            // btn_app on the validated prepayment returns a page listing it with its amount.
            Assert.Matches("PRE" + Tag + "\\s+01-06-2026\\s+300", browser.Post(pre, "btn_app").Text);
            var paisas = NewInvoice(browser, vendor, "D" + Tag, "1000");
            // A third invoice gets one freight row of 250.75.
            paisas = browser.Post(paisas, "lnk_add_0", ("ddl_type_0", "2"), ("txt_amount_0", "250.75"), ("txt_desc_0", "Freight " + Tag));
            Assert.Equal("250.75", paisas.Value("txt_amount_0"));   // a line amount with paisas keeps them
            // The distribution page is opened from row 0, and one distribution of the same 250.75
            // is saved on it.
            browser.Post(browser.Post(paisas, "lnk_dist_0"), "lnk_add_0", ("ddl_type_0", "STANDARD"), ("txt_amount_0", "250.75"),
                ("txt_gl_date_0", "01-06-2026"), ("hid_acc_0", "2"), ("txt_account_0", "01-000-5000"), ("txt_desc_0", "Freight " + Tag));
            Assert.Equal("250.75", browser.Post(paisas, "lnk_dist_0").Value("txt_amount_0"));   // and so does a distribution amount, as saved
            Assert.Contains("updated", browser.Post(paisas, "lnk_add_0", ("txt_amount_0", "")).Text);   // a line amount cleared is saved
        }

        [Fact]
        public void Payment_pays_an_invoice_net_of_withholding()
        {
            var browser = Admin(out var home);
            Assert.Contains("/Payables/Payment/PaymentIndex.aspx", home.Html);
            NewSupplier(browser, "Pay" + Tag);
            string vendor = NewTaxCode(browser, "P" + Tag, "Pay" + Tag, "5");
            NewBankAccount(browser, "PayAcc" + Tag);
            NewInvoice(browser, vendor, "B" + Tag, "2000");
            // Choosing the partner refills the supplier site list.
            var form = browser.Post(browser.Post(browser.Get("/Payables/Payment/PaymentIndex.aspx"), "btn_addnew"), "ddl_partner", ("ddl_partner", vendor));
            // The bank account option's text starts with the first seven characters of the account
            // name and a hyphen: with Tag 3F9A1C the regex looks for PayAcc3-. The payment is
            // 1900, the 2000 invoice less 5% withheld.
            var saved = browser.Post(form, "btn_save", ("ddl_type", "M"), ("ddl_ou", "1"), ("ddl_supplier_site", First(form, "ddl_supplier_site")),
                ("ddl_bank_acc", Regex.Match(form.Html, "value=\"(\\d+)\">" + ("PayAcc" + Tag).Substring(0, 7) + "-").Groups[1].Value), ("txt_pay_amt", "1900"), ("ddl_pay_curr", "PKR"),
                ("ddl_pay_method", "2"), ("txt_doc_co", "5001"), ("txt_pay_doc", "Book"));
            // btn_inv_payment opens the page where the saved payment is applied to invoices.
            var apply = browser.Post(saved, "btn_inv_payment");
            // Choosing the invoice in row 0 fills that row's amount.
            apply = browser.Post(apply, "ddl_inv_no_0", ("ddl_inv_no_0", Regex.Match(apply.Html, "value=\"(\\d+)\">B" + Tag).Groups[1].Value));
            Assert.Equal("2000", apply.Value("txt_amount_0"));   // the page offers the invoice's amount less its payments
            Assert.Contains("Amount Mismatch", browser.Post(apply, "btn_save").Text);   // 2000 against a payment of 1900
            // 1900 in the row matches the payment amount, and the row status turns Paid.
            apply = browser.Post(apply, "btn_save", ("txt_amount_0", "1900"));
            Assert.Equal("Paid", apply.Value("txt_status_0"));
            // 2000 less 100.00 withheld less 1900 paid leaves 0.00, so the invoice reads Paid.
            Assert.Matches("B" + Tag + "\\s+Pay" + Tag + "\\s+01-06-2026\\s+2000\\s+100.00\\s+1900\\s+0.00\\s+Paid", browser.Get("/Payables/Invoices/InvoiceIndex.aspx").Text);
            // The payment list shows the document number, supplier, one field the pattern skips
            // with \S+, the account name and 1900 twice.
            Assert.Matches("5001\\s+Pay" + Tag + "\\s+\\S+\\s+PayAcc" + Tag + "\\s+1900\\s+1900", browser.Get("/Payables/Payment/PaymentIndex.aspx").Text);
        }

        [Fact]
        public void Payment_is_applied_to_two_invoices_in_amounts_with_paisas()
        {
            var browser = Admin(out _);
            NewSupplier(browser, "Cnt" + Tag);
            // No tax code is made here, so the supplier id is read from the supplier grid: the
            // cell before the one holding exactly the name.
            string vendor = Regex.Match(browser.Get("/Payables/SupplierIndex.aspx").Html, "<td>(\\d+)</td><td>Cnt" + Tag + "<").Groups[1].Value;
            NewBankAccount(browser, "CntAcc" + Tag);
            NewInvoice(browser, vendor, "C1" + Tag, "1000");
            NewInvoice(browser, vendor, "C2" + Tag, "1000");
            var form = browser.Post(browser.Post(browser.Get("/Payables/Payment/PaymentIndex.aspx"), "btn_addnew"), "ddl_partner", ("ddl_partner", vendor));
            // CntAcc has six characters, so the first seven characters take one character of Tag
            // before the hyphen.
            var saved = browser.Post(form, "btn_save", ("ddl_type", "M"), ("ddl_ou", "1"), ("ddl_supplier_site", First(form, "ddl_supplier_site")),
                ("ddl_bank_acc", Regex.Match(form.Html, "value=\"(\\d+)\">" + ("CntAcc" + Tag).Substring(0, 7) + "-").Groups[1].Value), ("txt_pay_amt", "1500"), ("ddl_pay_curr", "PKR"),
                ("ddl_pay_method", "2"), ("txt_doc_co", "5002"), ("txt_pay_doc", "Book"));
            var apply = browser.Post(saved, "btn_inv_payment");
            // Both invoice ids are read from the options of the apply page before either row is
            // chosen.
            string c1 = Regex.Match(apply.Html, "value=\"(\\d+)\">C1" + Tag).Groups[1].Value, c2 = Regex.Match(apply.Html, "value=\"(\\d+)\">C2" + Tag).Groups[1].Value;
            // Row 1's invoice is chosen on the page returned by row 0's post, so both choices are
            // on the page that is saved.
            apply = browser.Post(browser.Post(apply, "ddl_inv_no_0", ("ddl_inv_no_0", c1)), "ddl_inv_no_1", ("ddl_inv_no_1", c2));
            apply = browser.Post(apply, "btn_save", ("txt_amount_0", "750.00"), ("txt_amount_1", "750.00"));   // 1500 shared as typed, paisas and all
            Assert.Contains("successfully saved", apply.Text);
            // No withholding applies here: 1000 less 0.00 less 750 paid leaves 250.00, shown as
            // Partly paid.
            Assert.Matches("C1" + Tag + "\\s+Cnt" + Tag + "\\s+01-06-2026\\s+1000\\s+0.00\\s+750\\s+250.00\\s+Partly paid", browser.Get("/Payables/Invoices/InvoiceIndex.aspx").Text);
        }

        [Fact]
        public void Department_wise_invoices_report()
        {
            var browser = Admin(out var home);
            Assert.Contains("/Payables/DeptWise_Invoices.aspx", home.Html);
            NewSupplier(browser, "Rpt" + Tag);
            // The supplier id is read from the supplier grid, and a 700 invoice is made with no
            // tax code.
            NewInvoice(browser, Regex.Match(browser.Get("/Payables/SupplierIndex.aspx").Html, "<td>(\\d+)</td><td>Rpt" + Tag + "<").Groups[1].Value, "R" + Tag, "700");
            // The report runs over the range typed in the from and to boxes.
            var report = browser.Post(browser.Get("/Payables/DeptWise_Invoices.aspx"), "btn_run", ("txt_frm", "01-01-2026"), ("txt_dateto", "31-12-2026"));
            // The cells must be adjacent: legal entity, number, date, supplier, 700, 0.00
            // withheld, 0 paid, 700.00 left, Unpaid.
            Assert.Contains("<td>Main Legal Entity</td><td>R" + Tag + "</td><td>01-06-2026</td><td>Rpt" + Tag + "</td><td>700</td><td>0.00</td><td>0</td><td>700.00</td><td>Unpaid</td>", report.Html);
            Assert.DoesNotContain(">R" + Tag + "<", browser.Post(report, "btn_run", ("txt_frm", "01-01-2025"), ("txt_dateto", "31-12-2025")).Html);   // not in 2025's report
        }

        /// <summary>A tax regime for the seeded country in rupees, entered on the regime page.</summary>
        static void NewRegime(Browser browser, string code)
        {
            var form = browser.Post(browser.Get("/EBTax/TaxregimesIndex.aspx"), "btn_addnew");
            Assert.Contains("Employee is required", browser.Post(form, "btn_save", ("txt_regimecode", code), ("txt_Name", "Sales tax " + code)).Text);   // no country picked
            // The country pick list must offer the country posted in the full save.
            browser.Post(form, "btn_lov_Country");
            Assert.Contains("Pakistan", browser.Get("/Lov/lov.aspx?ds=lov_ds&rinfo=lov_rtn_info").Text);
            // Each picked value goes as a hidden id beside its visible name (country, currency,
            // rate type). The last box is posted under its full client id, which the edit checks
            // read back.
            var saved = browser.Post(form, "btn_save", ("txt_regimecode", code), ("txt_Name", "Sales tax " + code), ("hid_countryId", "1"),
                ("txt_Country", "Pakistan"), ("txt_Efrom", "01-07-2025"), ("hid_taxcurId", "PKR"), ("txt_taxCur", "Pakistani Rupee"),
                ("hid_exchraId", "Corporate"), ("txt_exchratype", "Corporate rate"), ("txt_taxpercision", "2"), ("txt_minaccunit", "1"),
                ("ddl_RoundingRole", "NEAREST"), ("ddl_Allowtaxinclu", "1"), ("ddl_Defrecstat", "IMMEDIATE"), ("ContentPlaceHolder1_chkbox_Allrec", "on"));
            Assert.Contains("successfully saved", saved.Text);
        }

        [Fact]
        public void Tax_regime_with_a_usage()
        {
            var browser = Admin(out var home);
            Assert.Contains("/EBTax/TaxregimesIndex.aspx", home.Html);
            NewRegime(browser, "RG" + Tag);
            var list = browser.Get("/EBTax/TaxregimesIndex.aspx");
            Assert.Matches("RG" + Tag + "\\s+Sales tax RG" + Tag + "\\s+Pakistan\\s+01-07-2025\\s+Pakistani Rupee", list.Text);
            var edit = browser.Post(list, RowLink(list, "RG" + Tag, "lnk_edit"));
            // The box ticked at creation shows as checked on the reopened regime.
            Assert.Contains("checked", edit.Tag("ContentPlaceHolder1_chkbox_Allrec"));
            // Lov posts the button and follows the window.open address in the reply, so the rows
            // returned are those of the list this button opens.
            string authorities = Lov(browser, edit, "btn_lov_Colltaxauth");
            Assert.Contains("Sindh Revenue Board", authorities);
            Assert.DoesNotContain("Corporate", authorities);   // authorities, not conversion rate types
            // A usage row is added for party 1, by id and by name.
            edit = browser.Post(edit, "lnk_add_0", ("hid_partcode_0", "1"), ("txt_partname_0", "Main Legal Entity"));
            Assert.Equal("Main Legal Entity", edit.Value("txt_partname_0"));
            // Renaming posts only txt_Name, and the list is reloaded to show the new name.
            browser.Post(edit, "btn_save", ("txt_Name", "VAT " + Tag));
            Assert.Contains("VAT " + Tag, browser.Get("/EBTax/TaxregimesIndex.aspx").Text);
        }

        [Fact]
        public void Tax_regime_keeps_its_tax_inclusive_override_ticked()
        {
            var browser = Admin(out _);
            NewRegime(browser, "OV" + Tag);
            var list = browser.Get("/EBTax/TaxregimesIndex.aspx");
            var edit = browser.Post(list, RowLink(list, "OV" + Tag, "lnk_edit"));
            // The override box is ticked on edit, not at creation.
            Assert.Contains("successfully updated", browser.Post(edit, "btn_save", ("ContentPlaceHolder1_chkbox_Allow_override", "on")).Text);
            list = browser.Get("/EBTax/TaxregimesIndex.aspx");
            // Reopened from a fresh list, the box is still checked.
            Assert.Contains("checked", browser.Post(list, RowLink(list, "OV" + Tag, "lnk_edit")).Tag("ContentPlaceHolder1_chkbox_Allow_override"));
        }

        /// <summary>A tax of a new regime, entered on the tax page; returns the saved tax page.</summary>
        static Page NewTax(Browser browser, string code)
        {
            // Each tax gets its own regime named RX plus the tax code, which PickTax relies on to
            // find the regime again.
            NewRegime(browser, "RX" + code);
            var form = browser.Post(browser.Get("/EBTax/TaxesIndex.aspx"), "btn_addnew");
            browser.Post(form, "btn_lov_regimecode");
            // The regime id is the cell before the one holding exactly RX plus the code on the
            // pick list fetched right after its button post.
            string regime = Regex.Match(browser.Get("/Lov/lov.aspx?ds=lov_ds&rinfo=lov_rtn_info").Html, "<td>(\\d+)</td><td>RX" + code + "</td>").Groups[1].Value;
            // The regime is posted three ways: id, code and name. The page returned by the save is
            // the caller's handle on the new tax.
            return browser.Post(form, "btn_save", ("hid_RegCode", regime), ("hid_regimeid", "RX" + code), ("txt_regimecode", "Sales tax RX" + code),
                ("hid_configowner", "1"), ("txt_configowner", "Main Legal Entity"), ("hid_taxcurrency", "PKR"), ("txt_taxcurrency", "Pakistani Rupee"),
                ("ddl_taxsource", "1"), ("txt_tax", code), ("txt_taxname", "Tax " + code), ("ddl_roundingrule", "NEAREST"), ("txt_effectivefrom", "01-07-2025"),
                ("ddl_appliedamount", "DIST_VARIANCE"), ("ddl_allowtaxinc", "1"), ("ddl_defaultrecsattelment", "IMMEDIATE"), ("chkbox_maketaxavi", "on"));
        }

        [Fact]
        public void Tax_with_its_accounts_in_a_ledger()
        {
            var browser = Admin(out var home);
            Assert.Contains("/EBTax/TaxesIndex.aspx", home.Html);
            var tax = NewTax(browser, "TX" + Tag);
            Assert.Equal("TX" + Tag, tax.Value("txt_tax"));   // the page reloads the tax it saved
            // The reporting authority list is kept, since the id used below is read from it.
            string authorities = Lov(browser, tax, "btn_lov_reptaxauth");
            Assert.DoesNotContain("Corporate", authorities);   // authorities, not conversion rate types
            // The collecting authority list must offer the same authority.
            Assert.Contains("Federal Board of Revenue", Lov(browser, tax, "btn_lov_colltaxauth"));
            // The id is the cell before the authority's name in the reporting list, and it is
            // posted for both authorities.
            string fbr = Regex.Match(authorities, "<td>([^<]*)</td><td>Federal Board of Revenue</td>").Groups[1].Value;
            // The save posts only the four authority fields.
            Assert.Contains("successfully updated", browser.Post(tax, "btn_save", ("hid_reptaxauth", fbr), ("txt_reptaxauth", "Federal Board of Revenue"),
                ("hid_colltaxauth", fbr), ("txt_colltaxauth", "Federal Board of Revenue")).Text);
            var taxes = browser.Get("/EBTax/TaxesIndex.aspx");
            var reopened = browser.Post(taxes, RowLink(taxes, "TX" + Tag, "lnk_edit"));
            Assert.Equal("Federal Board of Revenue", reopened.Value("txt_reptaxauth"));   // the authority chosen is shown again
            Assert.Equal(fbr, reopened.Value("hid_colltaxauth"));
            // Creating accounts without a ledger is refused.
            Assert.Contains("Ledger is required", browser.Post(tax, "btn_create").Text);
            // With the ledger posted, the accounts page opens for that ledger.
            var accounts = browser.Post(tax, "btn_create", ("hid_ledger", "1"), ("txt_ledger", "Main ledger"));
            browser.Post(accounts, "btn_lov_liability");
            // The liability pick list must offer the account posted below.
            Assert.Contains("Inventory", browser.Get("/Lov/lov.aspx?ds=lov_ds&rinfo=lov_rtn_info").Text);
            browser.Post(accounts, "btn_save", ("hid_liability", "3"), ("txt_liability", "Inventory"), ("hid_taxexpense", "1"), ("txt_taxexpense", "Purchases expense"));
            // The grid must show Main Ledger with a capital L although Main ledger was typed, so
            // the name comes from stored data; the expense and liability accounts follow it.
            Assert.Matches("Main Ledger\\s+Purchases expense\\s+Inventory", browser.Post(accounts, "btn_cancel").Text);
            Assert.Matches("TX" + Tag + "\\s+Tax TX" + Tag + "\\s+Sales tax RXTX" + Tag + "\\s+01-07-2025", browser.Get("/EBTax/TaxesIndex.aspx").Text);
        }

        /// <summary>Opens a page's pick-list (button lov) as the pop-up the page opens and returns its rows (HTML).</summary>
        static string Lov(Browser browser, Page page, string lov) =>
            browser.Get(Regex.Match(browser.Post(page, lov).Html, "window.open\\('(/Lov/lov.aspx[^']*)'").Groups[1].Value).Html;

        /// <summary>The ids of tax code and of its regime in the page's pick lists: what a page picks for them.</summary>
        static (string id, string regime) PickTax(Browser browser, Page page, string lov, string code, string regimeLov = "btn_lov_regimecode")
        {
            // The tax row is an id cell followed by two cells, each holding the code with or
            // without the Tax prefix: <td>42</td><td>ST3F9A1C</td><td>Tax ST3F9A1C</td> gives 42.
            var m = Regex.Match(Lov(browser, page, lov), "<td>(\\d+)</td><td>(Tax )?" + code + "</td><td>(Tax )?" + code + "</td>");
            // The regime is found on its own pick list by the RX prefix NewTax gave it; the
            // jurisdiction page passes btn_lov_taxregime because its button has another name.
            var r = Regex.Match(Lov(browser, page, regimeLov), "<td>(\\d+)</td><td>RX" + code + "</td>");
            // Either value is empty when its row is not found.
            return (m.Groups[1].Value, r.Groups[1].Value);
        }

        [Fact]
        public void Tax_status_of_a_tax()
        {
            var browser = Admin(out var home);
            Assert.Contains("/EBTax/TaxStatus_Index.aspx", home.Html);
            NewTax(browser, "ST" + Tag);
            var form = browser.Post(browser.Get("/EBTax/TaxStatus_Index.aspx"), "btn_addnew");
            // Both ids come from the page's own pick lists, as a user would pick them.
            var (tax, regime) = PickTax(browser, form, "btn_lov_tax", "ST" + Tag);
            Assert.Contains("Employee is required", browser.Post(form, "btn_save", ("txt_taxstatus", "S" + Tag)).Text);   // no regime picked
            // Regime, content owner and tax each go as hidden id plus shown text.
            var saved = browser.Post(form, "btn_save", ("hid_tax_regimeid", regime), ("hid_tax_regime_code", "RXST" + Tag), ("txt_regimecode", "Sales tax RXST" + Tag),
                ("hid_content_owner_id", "1"), ("txt_ConfigOwner", "Main Legal Entity"), ("hid_tax", tax), ("hid_tax_Title", "ST" + Tag), ("txt_tax", "Tax ST" + Tag),
                ("txt_taxstatus", "S" + Tag), ("txt_Name", "Standard " + Tag), ("txt_Efrom", "01-07-2025"), ("chk_setas", "on"));
            browser.Post(saved, "btn_save", ("txt_Name", "Standard rated " + Tag));   // the second save updates the status just saved
            var list = browser.Get("/EBTax/TaxStatus_Index.aspx");
            // The list shows the renamed status with its regime name, tax name and start.
            Assert.Matches("S" + Tag + "\\s+Standard rated " + Tag + "\\s+Sales tax RXST" + Tag + "\\s+Tax ST" + Tag + "\\s+01-07-2025", list.Text);
            // The box posted ticked on the first save shows as checked when the status is
            // reopened.
            Assert.Contains("checked", browser.Post(list, RowLink(list, "S" + Tag, "lnk_edit")).Tag("chk_setas"));
        }

        [Fact]
        public void Tax_rate_of_a_status()
        {
            var browser = Admin(out var home);
            Assert.Contains("/EBTax/Tax_RateIndex.aspx", home.Html);
            NewTax(browser, "RT" + Tag);
            var status = browser.Post(browser.Get("/EBTax/TaxStatus_Index.aspx"), "btn_addnew");
            var (tax, regime) = PickTax(browser, status, "btn_lov_tax", "RT" + Tag);
            // A status Q plus Tag is made for the rate to point to; only ids and the text boxes
            // needed are posted.
            browser.Post(status, "btn_save", ("hid_tax_regimeid", regime), ("hid_tax_regime_code", "RXRT" + Tag), ("hid_content_owner_id", "1"),
                ("hid_tax", tax), ("hid_tax_Title", "RT" + Tag), ("txt_taxstatus", "Q" + Tag), ("txt_Name", "Standard " + Tag), ("txt_Efrom", "01-07-2025"));
            var form = browser.Post(browser.Get("/EBTax/Tax_RateIndex.aspx"), "btn_addnew");
            // The status id is read from the rate page's own status pick list.
            string st = Regex.Match(Lov(browser, form, "btn_lov_taxstauscode"), "<td>(\\d+)</td><td>Q" + Tag + "</td>").Groups[1].Value;
            Assert.Contains("Rate is required", browser.Post(form, "btn_save", ("txt_taxRatecode", "R" + Tag)).Text);   // no regime picked
            // On this page the regime id goes in tax_regime_code and the status id in hid_taxcode,
            // each with its shown text.
            var saved = browser.Post(form, "btn_save", ("tax_regime_code", regime), ("txt_regimecode", "RXRT" + Tag), ("content_owner_id", "1"),
                ("hid_Tax", tax), ("txt_tax", "RT" + Tag), ("hid_taxcode", st), ("txt_taxstauscode", "Q" + Tag), ("txt_taxRatecode", "R" + Tag));
            browser.Post(saved, "btn_save", ("ddl_Ratetype", "QUANTITY"));   // updates the rate just saved
            var list = browser.Get("/EBTax/Tax_RateIndex.aspx");
            // The list shows the status by its name and the rate type as QUANTITY.
            Assert.Matches("R" + Tag + "\\s+Sales tax RXRT" + Tag + "\\s+Tax RT" + Tag + "\\s+Standard " + Tag + "\\s+QUANTITY", list.Text);
            var edit = browser.Post(list, RowLink(list, "R" + Tag, "lnk_edit"));
            // The edit form shows the status by its name, looked up from the id posted.
            Assert.Equal("Standard " + Tag, edit.Value("txt_taxstatusName"));
            // Cancel leads back to the rate list.
            Assert.EndsWith("/EBTax/Tax_RateIndex.aspx", browser.Post(edit, "btn_cancel").Path);
        }

        [Fact]
        public void Tax_recovery_rate_with_its_percentage()
        {
            var browser = Admin(out var home);
            Assert.Contains("/EBTax/Tax_RecoveryRateIndex.aspx", home.Html);
            NewTax(browser, "RR" + Tag);
            var form = browser.Post(browser.Get("/EBTax/Tax_RecoveryRateIndex.aspx"), "btn_addnew");
            var (tax, regime) = PickTax(browser, form, "btn_lov_tax", "RR" + Tag);
            // The recovery rate is a header with the code C plus Tag; its percentages are rows
            // added on edit.
            browser.Post(form, "btn_save", ("hid_tax_regime_code", regime), ("txt_regimecode", "RXRR" + Tag), ("hid_configowner", "1"),
                ("txt_Configowner", "Main Legal Entity"), ("hid_tax", tax), ("txt_tax", "RR" + Tag), ("txt_taxRatecode", "C" + Tag));
            var list = browser.Get("/EBTax/Tax_RecoveryRateIndex.aspx");
            var edit = browser.Post(list, RowLink(list, "C" + Tag, "lnk_edit"));
            // The row is added on the edit form with 40.5 percent.
            edit = browser.Post(edit, "lnk_add_0", ("txt_perrecovery_0", "40.5"), ("txt_efffrom_0", "01-07-2025"));
            Assert.Equal("01-07-2025", edit.Value("txt_efffrom_0"));
            Assert.Equal("40.5", edit.Value("txt_perrecovery_0"));   // a percentage with decimals keeps them
            // The list shows the type PERCENTAGE and the rate; the dot is escaped so it matches
            // only a literal point.
            Assert.Matches("C" + Tag + "\\s+Sales tax RXRR" + Tag + "\\s+Tax RR" + Tag + "\\s+PERCENTAGE\\s+40\\.5", browser.Get("/EBTax/Tax_RecoveryRateIndex.aspx").Text);
        }

        [Fact]
        public void Jurisdiction_with_a_rate_and_accounts()
        {
            var browser = Admin(out var home);
            Assert.Contains("/EBTax/JurdIndex.aspx", home.Html);
            NewTax(browser, "JX" + Tag);
            var form = browser.Post(browser.Get("/EBTax/JurdIndex.aspx"), "btn_addnew");
            var (tax, regime) = PickTax(browser, form, "btn_lov_tax", "JX" + Tag, "btn_lov_taxregime");
            // Saving without a regime is refused with this page's own message.
            Assert.Contains("Tax Regime is required", browser.Post(form, "btn_save", ("txt_taxjurdcode", "J" + Tag)).Text);
            var jurd = browser.Post(form, "btn_save", ("txt_taxjurdcode", "J" + Tag), ("txt_taxjurdname", "Province " + Tag), ("hid_taxregime", regime),
                ("hid_taxregime_code", "RXJX" + Tag), ("txt_taxregime", "Sales tax RXJX" + Tag), ("hid_tax", tax), ("hid_tax_code", "JX" + Tag),
                ("txt_tax", "Tax JX" + Tag), ("txt_precedencelevel", "1"), ("txt_effectivefrom", "01-07-2025"));
            // A status JS plus Tag is made under the same regime and tax so the jurisdiction's
            // rate can point to it.
            var status = browser.Post(browser.Get("/EBTax/TaxStatus_Index.aspx"), "btn_addnew");
            browser.Post(status, "btn_save", ("hid_tax_regimeid", regime), ("hid_tax_regime_code", "RXJX" + Tag), ("hid_content_owner_id", "1"),
                ("hid_tax", tax), ("hid_tax_Title", "JX" + Tag), ("txt_taxstatus", "JS" + Tag), ("txt_Name", "Reduced " + Tag), ("txt_Efrom", "01-07-2025"));
            // btn_create on the saved jurisdiction opens its rates page, which shows the
            // jurisdiction code.
            var rates = browser.Post(jurd, "btn_create");
            Assert.Equal("J" + Tag, rates.Value("txt_jurisdictioncode"));
            // The status id is read from the rates page's own pick list.
            string st = Regex.Match(Lov(browser, rates, "btn_lov_taxstatuscode"), "<td>(\\d+)</td><td>JS" + Tag + "</td>").Groups[1].Value;
            // Rate type 1 is posted before row 0 is added; the row saves 12.5 with the status, the
            // rate code and the owner.
            rates = browser.Post(browser.Post(rates, "ddl_Ratetype", ("ddl_Ratetype", "1")), "lnk_add_0", ("hid_taxstatuscode", st), ("txt_taxstatuscode", "JS" + Tag),
                ("txt_taxratecode", "JR" + Tag), ("hid_configowner", "1"), ("txt_configowner", "Main Legal Entity"), ("txt_pertgerate_0", "12.5"), ("txt_efffrom_0", "01-07-2025"));
            Assert.Equal("12.5", rates.Value("txt_pertgerate_0"));   // a rate with decimals keeps them
            // btn_taxact with the ledger opens the accounts page from the rates page.
            var accounts = browser.Post(rates, "btn_taxact", ("hid_ledger", "1"), ("txt_ledger", "Main ledger"));
            // Saving the liability account and cancelling leads back to a page that lists the
            // ledger with that account.
            Assert.Matches("Main Ledger\\s+Inventory", browser.Post(browser.Post(accounts, "btn_save", ("hid_liability", "3"), ("txt_liability", "Inventory")), "btn_cancel").Text);
            var list = browser.Get("/EBTax/JurdIndex.aspx");
            Assert.Matches("J" + Tag + "\\s+Province " + Tag + "\\s+Sales tax RXJX" + Tag + "\\s+Tax JX" + Tag, list.Text);
            // The reopened jurisdiction lists its rate row: rate code, status name, 12.5 and its
            // start.
            Assert.Matches("JR" + Tag + "\\s+Reduced " + Tag + "\\s+12\\.5\\s+01-07-2025", browser.Post(list, RowLink(list, "J" + Tag, "lnk_edit")).Text);
        }

    }
}
