/*
 * Exercises the portal's purchasing pages end to end as the admin user. Each test logs in with its
 * own Browser, checks that the home page links to the page under test, then posts forms and reads
 * field values back from the pages returned. Shared helpers create the records a test depends on
 * (a unit of measure, an item built on a new unit, a contract section) and open pick-list pop-ups
 * to check what they offer. The random Tag and Day values keep one run's records apart from
 * earlier ones, and they also let RowLink find the grid row of the record just saved. A typical
 * test saves a header, adds grid lines through lnk_add_n, reopens the record from its index and
 * compares fields, often checking that a name comes back for an id that was posted.
 */
using System;
using System.Text.RegularExpressions;
using Xunit;

namespace Portal.Tests
{
    /// <summary>Purchasing, driven as the admin from the Purchasing menu.</summary>
    public class PurchasingTests
    {
        /// <summary>
        /// The first six hex digits of a fresh GUID in upper case, for example "3FA20C". Being
        /// static, it is computed once and shared by every test in the run. Prefixes such as "U",
        /// "I" or "CL-" are added to it so that each page's record has a distinct name.
        /// </summary>
        static readonly string Tag = Guid.NewGuid().ToString("N").Substring(0, 6).ToUpperInvariant();
        /// <summary>
        /// Next(800) yields 0 to 799, so the year runs from 2100 to 2899, for example "01-01-2431".
        /// The day-month-year form matches the "31-12-2999" end dates posted below. Tests use it
        /// both as an entered date and as the text RowLink looks for in index grids.
        /// </summary>
        static readonly string Day = "01-01-" + (2100 + new Random().Next(800));   // a date no other test enters

        /// <summary>
        /// Logs in as the admin and hands back the landing page through the out parameter. The
        /// returned browser is reused for every later Get and Post, so each request runs in that
        /// login's session.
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

        /// <summary>A unit of measure entered on the unit page; returns its id (what its pick-list gives).</summary>
        static string NewUnit(Browser browser, string name)
        {
            // The code, name and description are all set to the same name, so the index row can
            // later be found by that text.
            browser.Post(browser.Get("/Purcahsing/UOM.aspx"), "btn_save", ("txt_UOMCode", name), ("txt_name", name), ("txt_description", name));
            var list = browser.Get("/Purcahsing/UOM_Index.aspx");
            // Looks for an id cell directly followed by a cell holding the name, and captures the
            // digits. For example, "<td>57</td><td>U3FA20C</td>" gives "57". The name is placed
            // into the pattern as it is. The tag-built names used here are letters and digits
            // only, so nothing in them needs escaping.
            return Regex.Match(list.Html, "<td>(\\d+)</td><td>" + name + "</td>").Groups[1].Value;
        }

        /// <summary>An item entered on the item page with a new unit; returns (item id, unit id).</summary>
        static (string item, string uom) NewItem(Browser browser, string name)
        {
            // Each item gets its own unit, named "U" plus the item name. For example, the item
            // "R3FA20C" gets the unit "UR3FA20C", which the requisition test expects back on its
            // lines.
            string uom = NewUnit(browser, "U" + name);
            // The inner Post opens a blank item form from the index. The outer Post saves it with
            // the name, a description and the unit id in the hidden field.
            var item = browser.Post(browser.Post(browser.Get("/Purcahsing/Item_Index.aspx"), "btn_addnew"), "btn_save",
                ("txt_Item", name), ("txt_Desc", "item " + name), ("hid_UOMID", uom));
            // The item id is read from the ItemID field of the page returned by the save.
            return (item.Value("ItemID"), uom);
        }

        /// <summary>Opens a page's pick-list (button lov) and returns the pop-up's rows as text.</summary>
        static string PickList(Browser browser, Page page, string lov, string ds = "lov")
        {
            // The pick-list button is expected to answer with a script that opens a pop-up, not
            // with the rows themselves. The rows are therefore fetched by a separate request.
            Assert.Contains("window.open", browser.Post(page, lov).Html);
            // The query names are built from ds. The default "lov" requests
            // ds=lov_ds&rinfo=lov_rtn_info, while "lovs" requests lovs_ds and lovs_rtn_info, for
            // pages whose second pick-list uses that source. Only the page text is returned, so
            // callers can only check for names that appear in it.
            return browser.Get("/Lov/lov.aspx?ds=" + ds + "_ds&rinfo=" + ds + "_rtn_info").Text;
        }

        [Fact]
        public void Item_with_its_primary_unit()
        {
            var browser = Admin(out var home);
            Assert.Contains("/Purcahsing/Item_Index.aspx", home.Html);
            // The unit is created first so that the item form's primary-unit pick-list can be
            // checked to offer it.
            string uom = NewUnit(browser, "U" + Tag);
            var form = browser.Post(browser.Get("/Purcahsing/Item_Index.aspx"), "btn_addnew");
            Assert.Contains("U" + Tag, PickList(browser, form, "btn_lov_primary", "lovs"));
            // A save with only the item name should be refused with a validation message.
            var empty = browser.Post(form, "btn_save", ("txt_Item", "I" + Tag));
            Assert.Contains("Buyer is required", empty.Text);   // the page's own words for an empty description
            // The full save posts again from the original blank form, not from the refused page,
            // so no state from the failed attempt is carried over. Each hidden id is paired with
            // its display text, such as hid_UOMID with txt_primary.
            var saved = browser.Post(form, "btn_save", ("txt_Item", "I" + Tag), ("txt_Desc", "Bolt " + Tag), ("hid_UOMID", uom),
                ("txt_primary", "U" + Tag), ("OrgID", "1"), ("txt_Orgname", "Main Business Group"), ("hid_Encumberance", "1"),
                ("txt_Encumberance", "Purchases expense"), ("hid_dimentionsuom", uom), ("txt_dimentionsuom", "U" + Tag), ("txt_Length", "11"),
                ("txt_Maximumload", "500"), ("txt_Contype", "BOX"), ("chk_childlotenb", "on"), ("txt_prefx", "CL"),
                ("txt_Long_Desc", "Zinc bolt " + Tag));
            Assert.Contains("successfully saved", saved.Text);

            var list = browser.Get("/Purcahsing/Item_Index.aspx");
            Assert.Contains("Bolt " + Tag, list.Text);
            // RowLink scans the raw HTML for the text between ">" and "<", then lazily up to the
            // first id ending in the link name and a number. For example, ">U3FA20C<" followed by
            // id="grid_lnk_edit_2" gives "lnk_edit_2". Posting that control opens the row for
            // editing. The match spans lines, so the text must appear before its own row's link.
            var item = browser.Post(list, RowLink(list, "U" + Tag, "lnk_edit"));
            Assert.Equal("I" + Tag, item.Value("txt_Item"));
            Assert.Equal("U" + Tag, item.Value("txt_primary"));   // the unit's name comes back from its id
            Assert.Equal("Main Business Group", item.Value("txt_Orgname"));
            Assert.Equal("Zinc bolt " + Tag, item.Value("txt_Long_Desc"));   // the long description is saved with the item
            // Only the description is supplied here. The rest of the form is posted as the edit
            // page showed it.
            browser.Post(item, "btn_save", ("txt_Desc", "Nut " + Tag));
            list = browser.Get("/Purcahsing/Item_Index.aspx");
            Assert.Contains("Nut " + Tag, list.Text);
            // The item is found again by its unit name rather than its description, because the
            // description has just changed.
            item = browser.Post(list, RowLink(list, "U" + Tag, "lnk_edit"));   // saved with only the description changed: the rest stays
            Assert.Equal(("Purchases expense", "1"), (item.Value("txt_Encumberance"), item.Value("hid_Encumberance")));
            Assert.Equal(("U" + Tag, "11"), (item.Value("txt_dimentionsuom"), item.Value("txt_Length")));
            Assert.Equal(("500", "BOX", "CL"), (item.Value("txt_Maximumload"), item.Value("txt_Contype"), item.Value("txt_prefx")));
            // Tag returns the checkbox element's markup, so "checked" shows that the child-lot box
            // was saved as ticked.
            Assert.Contains("checked", item.Tag("chk_childlotenb"));
        }

        [Fact]
        public void Uom_class_with_units_conversion_and_unit_page()
        {
            var browser = Admin(out var home);
            Assert.Contains("/Purcahsing/UOM_Classes_Index.aspx", home.Html);
            var form = browser.Post(browser.Get("/Purcahsing/UOM_Classes_Index.aspx"), "btn_addnew");
            // The class header must be saved before units can be added to its grid.
            var cls = browser.Post(form, "btn_save", ("txt_UOM", "C" + Tag), ("txt_ClassName", "Class " + Tag), ("txt_desc", "test class"));
            Assert.Contains("successfully saved", cls.Text);
            // Each lnk_add_n posts the values for grid row n. Ticking chk_bu_0 marks the first
            // unit as the base unit.
            cls = browser.Post(cls, "lnk_add_0", ("txt_uom_name_0", "Each" + Tag), ("txt_uom_0", "E" + Tag), ("chk_bu_0", "on"));
            cls = browser.Post(cls, "lnk_add_1", ("txt_uom_name_1", "Pack" + Tag), ("txt_uom_1", "P" + Tag));
            Assert.Equal("Each" + Tag, cls.Value("txt_BaseUnit"));   // the ticked base unit becomes the class's

            // The conversions page opens from the saved class. There, row 1 (the second unit) is
            // given the factor 6.
            var conv = browser.Post(cls, "btn_con");
            conv = browser.Post(conv, "lnk_add_1", ("txt_conver_1", "6"));
            Assert.Equal("6", conv.Value("txt_conver_1"));

            var list = browser.Get("/Purcahsing/UOM_Index.aspx");
            Assert.Contains("Pack" + Tag, list.Text);
            // The unit's id is read from its listing row, which is found by its code, and is then
            // compared with the hidden id on its edit page.
            string id = Regex.Match(list.Html, "<td>(\\d+)</td><td>P" + Tag + "</td>").Groups[1].Value;
            var unit = browser.Post(list, RowLink(list, "P" + Tag, "lnk_edit"));
            Assert.Equal("Pack" + Tag, unit.Value("txt_name"));
            // The class name shown on the unit proves that units added in the class grid are
            // linked to that class.
            Assert.Equal("Class " + Tag, unit.Value("txt_Class"));
            Assert.Equal(id, unit.Value("hid_uom"));
            browser.Post(unit, "btn_save", ("txt_description", "six " + Tag));
            Assert.Contains("six " + Tag, browser.Get("/Purcahsing/UOM_Index.aspx").Text);
        }
    

        [Fact]
        public void Buyer_with_category_and_ship_to_and_the_terms_copy()
        {
            var browser = Admin(out var home);
            Assert.Contains("/Purcahsing/Buyers_Index.aspx", home.Html);
            var form = browser.Post(browser.Get("/Purcahsing/Buyers_Index.aspx"), "btn_addnew");
            // The agent and category pick-lists draw on different sources, "lov" and "lovs".
            Assert.Contains("Olivia Taylor", PickList(browser, form, "btn_lov_Agent"));
            Assert.Contains("Hardware", PickList(browser, form, "btn_lov_Cat", "lovs"));
            Assert.Contains("Buyer is required", browser.Post(form, "btn_save").Text);
            // Ids go in the hidden fields and names in the text boxes: agent 4 is Olivia Taylor
            // and category 1 is Hardware. hidSuppID 2 pairs with the ship-to name Branch Office.
            var saved = browser.Post(form, "btn_save", ("hid_AgentID", "4"), ("txt_AgentName", "Olivia Taylor"), ("hid_CatID", "1"),
                ("txt_CategoryName", "Hardware"), ("hidSuppID", "2"), ("txt_ShipName", "Branch Office"), ("txt_BeginDate", Day));
            Assert.Contains("successfully saved", saved.Text);

            var list = browser.Get("/Purcahsing/Buyers_Index.aspx");
            // The buyer row is found by its begin date, because Day is the only text unique to
            // this buyer.
            var buyer = browser.Post(list, RowLink(list, Day, "lnk_edit"));
            Assert.Equal("Olivia Taylor", buyer.Value("txt_AgentName"));
            Assert.Equal("Branch Office", buyer.Value("txt_ShipName"));
            // An edit that saves an end date should report an update rather than a new save.
            Assert.Contains("successfully updated", browser.Post(buyer, "btn_save", ("txt_EndDate", "31-12-2999")).Text);
            Assert.Contains("31-12-2999", browser.Get("/Purcahsing/Buyers_Index.aspx").Text);

            // The terms page saves from the agent alone.
            var terms = browser.Post(browser.Get("/Purcahsing/Terms.aspx"), "btn_save", ("hid_AgentID", "4"), ("txt_AgentName", "Olivia Taylor"));
            Assert.Contains("successfully saved", terms.Text);
        }
    

        [Fact]
        public void Approval_group_with_control_rules()
        {
            var browser = Admin(out var home);
            Assert.Contains("/Purchase/ApprovalGroupsIndex.aspx", home.Html);
            var form = browser.Post(browser.Get("/Purchase/ApprovalGroupsIndex.aspx"), "btn_addnew");
            Assert.Equal("/Purchase/Approval_Groups.aspx", form.Path);
            // Adding a grid line before the header is saved should be refused, because the line
            // has no group to belong to.
            Assert.Contains("Please Insert Master Record First", browser.Post(form, "lnk_add_0").Text);
            Assert.Contains("Employee is required", browser.Post(form, "btn_save", ("txt_name", "G" + Tag)).Text);
            var group = browser.Post(form, "btn_save", ("txt_name", "G" + Tag), ("txt_description", "limits " + Tag),
                ("hid_operatingunit", "1"), ("txt_operatingunit", "Main Business Group"), ("chkbox_enabled", "on"));
            Assert.Contains("successfully saved", group.Text);
            Assert.Contains("Finance", PickList(browser, group, "btn_lov_object_0"));
            // Both the rule's object and its low value are posted as hidden ids. The display text
            // "x" is ignored on read-back: low value id 1 returns as "01-000-5100".
            group = browser.Post(group, "lnk_add_0", ("hid_object_0", "3"), ("txt_object_0", "Finance"), ("ddl_type_0", "1"),
                ("txt_amountlimit_0", "5000"), ("hid_lowvalue_0", "1"), ("txt_lowvalue_0", "x"));

            var list = browser.Get("/Purchase/ApprovalGroupsIndex.aspx");
            var edit = browser.Post(list, RowLink(list, "limits " + Tag, "lnk_edit"));
            Assert.Equal("Main Business Group", edit.Value("txt_operatingunit"));
            Assert.Contains("checked", edit.Tag("chkbox_enabled"));
            Assert.Equal("Finance", edit.Value("txt_object_0"));   // the rule's organisation and account by name
            Assert.Equal("01-000-5100", edit.Value("txt_lowvalue_0"));
            // This checks that option "1" is selected somewhere on the edit page, which covers the
            // rule type posted in ddl_type_0.
            Assert.Contains("selected=\"selected\" value=\"1\"", edit.Html);
        }
    

        [Fact]
        public void Approval_assignment_of_a_position_to_a_group()
        {
            var browser = Admin(out var home);
            Assert.Contains("/Purcahsing/ApprovalAssignment_Index.aspx", home.Html);
            // A fresh group is saved on the approval groups page. Its id, taken from
            // hid_controlgroupid, is what the assignment links to.
            var group = browser.Post(browser.Post(browser.Get("/Purchase/ApprovalGroupsIndex.aspx"), "btn_addnew"), "btn_save",
                ("txt_name", "A" + Tag), ("hid_operatingunit", "1"), ("txt_operatingunit", "Main Business Group"));
            string groupId = group.Value("hid_controlgroupid");
            var form = browser.Post(browser.Get("/Purcahsing/ApprovalAssignment_Index.aspx"), "btn_addnew");
            // The assignment's group pick-list should already offer the group just created.
            Assert.Contains("A" + Tag, PickList(browser, form, "btn_lov_ApprovalGroup"));
            Assert.Contains("Approval is required", browser.Post(form, "btn_save").Text);
            // The position, job and organisation are posted only as ids; the "x" in txt_Position
            // stands in for the name. Position 13 should read back as Accountant, and organisation
            // 3 as Finance.
            var saved = browser.Post(form, "btn_save", ("OrgID", "1"), ("txt_OperatingUnit", "Main Business Group"), ("PositionID_code", "13"),
                ("txt_Position", "x"), ("JOB_ID", "2"), ("OrganizationID", "3"), ("GroupID", groupId), ("txt_defaultefffrom", Day));
            Assert.Contains("successfully saved", saved.Text);

            var list = browser.Get("/Purcahsing/ApprovalAssignment_Index.aspx");
            // The assignment row is found by its group's name.
            var edit = browser.Post(list, RowLink(list, "A" + Tag, "lnk_edit"));
            Assert.Equal("Accountant", edit.Value("txt_Position"));   // names come back from the ids
            Assert.Equal("Finance", edit.Value("txt_Organizatioon"));
            Assert.Equal(Day, edit.Value("txt_defaultefffrom"));
            Assert.Contains("successfully updated", browser.Post(edit, "btn_save", ("txt_defaultssefto", "31-12-2999")).Text);
            list = browser.Get("/Purcahsing/ApprovalAssignment_Index.aspx");
            // The listing is reloaded and the row reopened, so the end date is read from what was
            // saved, not from the page returned by the save.
            Assert.Equal("31-12-2999", browser.Post(list, RowLink(list, "A" + Tag, "lnk_edit")).Value("txt_defaultssefto"));
        }
    

        [Fact]
        public void Position_hierarchy_with_subordinate_positions()
        {
            var browser = Admin(out var home);
            Assert.Contains("/Purcahsing/PositionHiearchy_Index.aspx", home.Html);
            // This index opens its form with btn_add, not btn_addnew.
            var form = browser.Post(browser.Get("/Purcahsing/PositionHiearchy_Index.aspx"), "btn_add");
            Assert.Contains("HR Officer", PickList(browser, form, "btn_lov_pos"));
            // The parent position is id 11, which reads back as HR Manager. Subordinate rows take
            // 12 (HR Officer) and 13 (Accountant).
            var saved = browser.Post(form, "btn_save", ("ddl_bg", "1"), ("txt_hierarchy_name", "H" + Tag), ("txt_num", "1"),
                ("txt_dt_frm", Day), ("hid_pos", "11"), ("txt_pos_name", "HR Manager"));
            Assert.Contains("successfully saved", saved.Text);
            // Each subordinate row is posted with only its hidden position id. The name cell is
            // filled in from that id, as row 1 shows below.
            saved = browser.Post(saved, "lnk_add_0", ("hid_sub_ord_pos_id_0", "12"));
            saved = browser.Post(saved, "lnk_add_1", ("hid_sub_ord_pos_id_1", "13"));
            Assert.Equal("Accountant", saved.Value("txt_name_1"));

            var list = browser.Get("/Purcahsing/PositionHiearchy_Index.aspx");
            var edit = browser.Post(list, RowLink(list, "H" + Tag, "lnk_edit"));
            Assert.Equal(Day, edit.Value("txt_dt_frm"));
            Assert.Equal("HR Manager", edit.Value("txt_pos_name"));   // the parent of the version's positions
            Assert.Equal("HR Officer", edit.Value("txt_name_0"));
            Assert.Contains("successfully updated", browser.Post(edit, "btn_save", ("txt_dt_to", "31-12-2999")).Text);
            Assert.Contains("31-12-2999", browser.Get("/Purcahsing/PositionHiearchy_Index.aspx").Text);
        }
    

        [Fact]
        public void Purchasing_options_page_opens_and_asks_for_its_master_record()
        {
            var browser = Admin(out var home);
            Assert.Contains("/Purcahsing/PurchasingOption_Index.aspx", home.Html);
            var form = browser.Post(browser.Get("/Purcahsing/PurchasingOption_Index.aspx"), "btn_addnew");
            // The form is a different page from its index, so the path is checked to confirm the
            // navigation.
            Assert.Equal("/Purcahsing/PurchasingOption.aspx", form.Path);
            Assert.Contains("Purchases expense", PickList(browser, form, "btn_lov_ExpenseAPAccrualAccount"));
            // the code's Save is empty, so a line has no master record to hang on
            var saved = browser.Post(form, "btn_save", ("txt_PriceTol", "5"));
            // The line is posted from the page returned by the save.
            Assert.Contains("Please Insert Master Record First", browser.Post(saved, "lnk_add_0", ("txt_partname_0", "PO")).Text);
        }
    

        [Fact]
        public void Receiving_options_of_an_organisation()
        {
            var browser = Admin(out var home);
            Assert.Contains("/Purcahsing/ReceivingOptions_Index.aspx", home.Html);
            var form = browser.Post(browser.Get("/Purcahsing/ReceivingOptions_Index.aspx"), "btn_addnew");
            Assert.Contains("Inventory", PickList(browser, form, "btn_lov_recinventory"));
            // Next(1000, 9999) yields 1000 to 9998. That number of receipt days becomes the text
            // RowLink uses to find this record's row.
            string days = new Random().Next(1000, 9999).ToString();
            // Organisation 3 is chosen from the drop-down. The receiving account is sent as id 3,
            // with no name typed.
            var saved = browser.Post(form, "btn_save", ("ddl_Organizations", "3"), ("txt_Recdays", days), ("txt_RecieptDayLate", "5"),
                ("txt_overec", "10"), ("ddl_Overrecaction", "WARNING"), ("ddl_RecRouting", "2"), ("hid_RecAccount", "3"),
                ("txt_NextrecNumber", "1000"), ("chk_Unordered", "on"));
            Assert.Contains("successfully saved", saved.Text);
            // The save's own response already shows the name for account id 3.
            Assert.Equal("Inventory", saved.Value("txt_recinventory"));   // read back: the account's name from its id

            var list = browser.Get("/Purcahsing/ReceivingOptions_Index.aspx");
            var edit = browser.Post(list, RowLink(list, days, "lnk_edit"));
            Assert.Equal(days, edit.Value("txt_Recdays"));
            Assert.Contains("checked", edit.Tag("chk_Unordered"));
            Assert.Contains("successfully updated", browser.Post(edit, "btn_save", ("txt_RecieptDayLate", "7")).Text);
        }
    

        [Fact]
        public void Purchasing_location_on_an_hr_address()
        {
            var browser = Admin(out var home);
            Assert.Contains("/Purchase/PurchaseLocationIndex.aspx", home.Html);
            var form = browser.Post(browser.Get("/Purchase/PurchaseLocationIndex.aspx"), "btn_addnew");
            // The pattern \b requires BO as a whole word, so a longer name that merely contains
            // those letters does not satisfy the check.
            Assert.Matches("\\bBO\\b", PickList(browser, form, "btn_lov_address"));
            Assert.Contains("Employee is required", browser.Post(form, "btn_save", ("txt_name", "L" + Tag)).Text);
            // Only hidden ids are posted for the country, address, contact, ship-to location,
            // inventory organisation and time zone. The "x" address text is replaced on read-back:
            // address 2 becomes BO and contact 2 becomes Emma Jones.
            var saved = browser.Post(form, "btn_save", ("txt_name", "L" + Tag), ("txt_description", "store " + Tag), ("hid_country", "1"),
                ("hid_address", "2"), ("txt_address", "x"), ("hid_contact", "2"), ("hid_shiptoloc", "1"), ("hid_invertoryorg", "1"),
                ("hid_timezone", "1"), ("chk_shiptosite", "on"), ("flexRadioDefault1", "flexRadioDefault1"));
            Assert.Contains("successfully saved", saved.Text);
            Assert.Equal("BO", saved.Value("txt_address"));   // names read back from the ids picked
            Assert.Equal("Emma Jones", saved.Value("txt_contact"));

            var list = browser.Get("/Purchase/PurchaseLocationIndex.aspx");
            var edit = browser.Post(list, RowLink(list, "store " + Tag, "lnk_edit"));
            // Ship-to location id 1 reads back as Head Office.
            Assert.Equal("Head Office", edit.Value("txt_shiptoloc"));
            Assert.Contains("checked", edit.Tag("flexRadioDefault1"));   // G is read back as Global
            Assert.Contains("successfully updated", browser.Post(edit, "btn_save", ("txt_ediloc", "E" + Tag)).Text);
        }
    

        [Fact]
        public void Requisition_with_a_line_and_its_distribution()
        {
            var browser = Admin(out var home);
            Assert.Contains("/Purcahsing/Requisition_Index.aspx", home.Html);
            // The item and its unit are created first, because the requisition line needs their
            // ids and the item pick-list is checked to offer the item.
            var (item, uom) = NewItem(browser, "R" + Tag);
            var form = browser.Post(browser.Get("/Purcahsing/Requisition_Index.aspx"), "btn_add");
            var req = browser.Post(form, "btn_save", ("hid_ORG_ID", "1"), ("txt_Number", "REQ-" + Tag), ("ddl_type", "PURCHASE"),
                ("txt_Desc", "bolts " + Tag), ("ddl_status", "INCOMPLETE"), ("ddl_DestinationType", "EXPENSE"), ("ddl_loc", "1"));
            Assert.Contains("successfully saved", req.Text);
            Assert.Contains("R" + Tag, PickList(browser, req, "btn_lov_Item_0"));
            // The hidden item and unit ids carry the choice; no names are typed. Quantity 4 at
            // price 25 is expected to give an amount of 100.
            req = browser.Post(req, "lnk_add_0", ("txt_line_Number_0", "1"), ("ddl_line_type_0", "1"), ("hid_Item_0", item),
                ("hid_UOM_0", uom), ("txt_qty_0", "4"), ("txt_Price_0", "25"), ("txt_Needby_0", Day), ("ddl_curr_0", "USD"), ("txt_rev_0", "B"));
            Assert.Equal("R" + Tag, req.Value("txt_Item_0"));   // the item and unit picked come back by name
            Assert.Equal("U" + "R" + Tag, req.Value("txt_UOM_0"));
            // The match is limited to the ddl_curr_0 select element, so a selected USD in another
            // drop-down cannot satisfy the check.
            Assert.Contains("selected=\"selected\" value=\"USD\"", Regex.Match(req.Html, "<select[^>]*ddl_curr_0.*?</select>", RegexOptions.Singleline).Value);   // the currency chosen, saved from the line grid
            Assert.Equal("100", req.Value("txt_Amount_0"));   // quantity x price
            req = browser.Post(req, "lnk_add_1", ("txt_line_Number_1", "2"), ("ddl_line_type_1", "1"), ("hid_Item_1", item),
                ("hid_UOM_1", uom), ("txt_qty_1", "2"), ("txt_Price_1", "2.75"), ("txt_Needby_1", Day));   // a second line in the same visit, a price with decimals
            // 2 × 2.75 = 5.5, and the amount is expected with two decimals, "5.50".
            Assert.Equal("5.50", req.Value("txt_Amount_1"));

            var dist = browser.Post(req, "lnk_dist_0");
            Assert.Equal("/Purcahsing/Req_Distribution.aspx", dist.Path);
            // The charge account (id 2) and the accrual account (id 1) are posted as hidden ids.
            // The accrual reads back as Purchases expense, and the charge account's name, Cost of
            // goods sold, appears in the page text.
            dist = browser.Post(dist, "lnk_add_0", ("txt_qty_0", "4"), ("hid_chrg_acc_0", "2"), ("hid_accrual_0", "1"), ("txt_gl_dt_0", Day));
            Assert.Equal("Purchases expense", dist.Value("txt_accrual_0"));
            Assert.Equal("2", dist.Value("hid_chrg_acc_0"));   // the charge account is saved with the row
            Assert.Contains("Cost of goods sold", dist.Text);

            var list = browser.Get("/Purcahsing/Requisition_Index.aspx");
            // The requisition is found by its number, and the description check then confirms
            // which record opened.
            var edit = browser.Post(list, RowLink(list, "REQ-" + Tag, "lnk_edit"));
            Assert.Equal("bolts " + Tag, edit.Value("txt_Desc"));   // the requisition opened, not the first one
            Assert.Equal(Day, edit.Value("txt_Needby_0"));
            // Both lines' amounts survive reopening: 4 × 25 and 2 × 2.75.
            Assert.Equal(("100", "5.50"), (edit.Value("txt_Amount_0"), edit.Value("txt_Amount_1")));
            Assert.Equal("B", edit.Value("txt_rev_0"));   // the item revision entered
        }
    

        [Fact]
        public void Purchase_order_with_a_line_its_shipments_and_the_shell_pages()
        {
            var browser = Admin(out var home);
            Assert.Contains("/Purcahsing/PurchaseOrder_Index.aspx", home.Html);
            var (item, uom) = NewItem(browser, "P" + Tag);
            var form = browser.Post(browser.Get("/Purcahsing/PurchaseOrder_Index.aspx"), "btn_addnew");
            // As on the approval group page, a line added before the order header is saved should
            // be refused.
            Assert.Contains("Please Insert Master Record First", browser.Post(form, "lnk_add_0").Text);
            Assert.Contains("Harbour Supplies", PickList(browser, form, "btn_lov_Suppier"));
            // The supplier, site, ship-to and bill-to are posted only as ids. Supplier 1 reads
            // back as Harbour Supplies Ltd, and bill-to 2 as Branch Office.
            var po = browser.Post(form, "btn_save", ("OrgID", "1"), ("txt_Porecno", "PO-" + Tag), ("ddl_Type", "PO"), ("hid_Supplier", "1"),
                ("hid_Site", "1"), ("hid_ShipLocation", "1"), ("hid_billto", "2"), ("ddl_Currency", "USD"), ("txt_Desc", "order " + Tag));
            Assert.Contains("successfully saved", po.Text);
            // 3 × 7 = 21 is expected in the line's amount, and the item's name comes back from its
            // id.
            po = browser.Post(po, "lnk_add_0", ("ddl_line_type_0", "1"), ("hid_Item_0", item), ("hid_UOM_0", uom), ("txt_qty_0", "3"), ("txt_Price_0", "7"));
            Assert.Equal("21", po.Value("txt_Amount_0"));   // quantity x price
            Assert.Equal("P" + Tag, po.Value("txt_Item_0"));
            po = browser.Post(po, "lnk_add_1", ("ddl_line_type_1", "1"), ("hid_Item_1", item), ("hid_UOM_1", uom), ("txt_qty_1", "2"), ("txt_Price_1", "5"));
            Assert.Equal("10", po.Value("txt_Amount_1"));   // a second line in the same visit

            var list = browser.Get("/Purcahsing/PurchaseOrder_Index.aspx");
            var edit = browser.Post(list, RowLink(list, "order " + Tag, "lnk_edit"));
            Assert.Equal("Harbour Supplies Ltd", edit.Value("txt_Suppier"));
            Assert.Equal("Branch Office", edit.Value("txt_billto"));
            Assert.Equal(("21", "10"), (edit.Value("txt_Amount_0"), edit.Value("txt_Amount_1")));
            // The shipments page opens from the reopened order and should list the order's number.
            var shipments = browser.Post(edit, "btn_Shipment");
            Assert.Contains("PO-" + Tag, shipments.Text);   // the order's line waits for its shipment
            // The distributions and currency pages are only checked to open at the expected path.
            Assert.Equal("/Purcahsing/Distributions.aspx", browser.Post(shipments, "btn_Distributions").Path);
            Assert.Equal("/Purcahsing/Currency.aspx", browser.Post(edit, "btn_Currency").Path);
        }
    

        /// <summary>A contract section entered on the sections page; returns its id.</summary>
        static string NewSection(Browser browser, string name)
        {
            // The section is saved directly on the sections page, with Day as its start date.
            var page = browser.Post(browser.Get("/Purcahsing/Sections.aspx"), "btn_save", ("txt_code", name), ("txt_name", name), ("txt_dt_frm", Day));
            // The new section's id is read from the hidden field of the page returned by the save,
            // and is later posted as the clause's section.
            return page.Value("hid_sec");
        }

        [Fact]
        public void Clause_in_a_section_of_an_operating_unit()
        {
            var browser = Admin(out var home);
            Assert.Contains("/Purcahsing/Clauses_Index.aspx", home.Html);
            // The section must exist first, so that the clause form can offer it in its section
            // drop-down.
            string section = NewSection(browser, "S" + Tag);
            var form = browser.Post(browser.Get("/Purcahsing/Clauses_Index.aspx"), "btn_addnew");
            Assert.Contains("S" + Tag, form.Text);   // the sections entered are offered
            var saved = browser.Post(form, "btn_save", ("ddl_OperatingUnit", "1"), ("ddl_Rlevel", "B"), ("ddl_sec", section), ("ddl_type", "STANDARD"),
                ("txt_ClauseTitle", "Payment " + Tag), ("txt_num", "CL-" + Tag), ("txt_text", "Pay within 30 days"), ("txt_ver", "1"), ("chk_Provision", "on"));
            Assert.Contains("successfully saved", saved.Text);

            var list = browser.Get("/Purcahsing/Clauses_Index.aspx");
            Assert.Contains("S" + Tag, list.Text);   // the section by name
            // The clause row is found by its number, which is made unique by Tag.
            var edit = browser.Post(list, RowLink(list, "CL-" + Tag, "lnk_edit"));
            Assert.Equal("Payment " + Tag, edit.Value("txt_ClauseTitle"));
            Assert.Contains("checked", edit.Tag("chk_Provision"));
            Assert.Contains("successfully updated", browser.Post(edit, "btn_save", ("txt_ver", "2")).Text);
        }

        [Fact]
        public void Contract_section_entered_and_edited_in_its_grid()
        {
            var browser = Admin(out var home);
            Assert.Contains("/Purcahsing/Sections.aspx", home.Html);
            // The sections page is both the entry form and the listing, so the saved row is found
            // on the page the save returns.
            var page = browser.Post(browser.Get("/Purcahsing/Sections.aspx"), "btn_save", ("txt_code", "T" + Tag), ("txt_name", "Terms " + Tag), ("txt_dt_frm", Day));
            Assert.Contains("successfully saved", page.Text);
            var edit = browser.Post(page, RowLink(page, "T" + Tag, "lnk_edit"));
            Assert.Equal("Terms " + Tag, edit.Value("txt_name"));
            page = browser.Post(edit, "btn_save", ("txt_dt_to", "31-12-2999"));
            Assert.Contains("successfully updated", page.Text);
            // The row's cells are checked in order: code, name, one cell of any content, the start
            // date Day, and the new end date.
            Assert.Matches("T" + Tag + "</td><td>Terms " + Tag + "</td><td>[^<]*</td><td>" + Day + "</td><td>31-12-2999<", page.Html);
        }
    

        [Fact]
        public void Contract_variable_with_its_value_set()
        {
            var browser = Admin(out var home);
            Assert.Contains("/Purcahsing/Variable_Index.aspx", home.Html);
            var form = browser.Post(browser.Get("/Purcahsing/Variable_Index.aspx"), "btn_addnew");
            // A save with only the code is refused with the page's own validation text.
            Assert.Contains("Contract Templetes is required", browser.Post(form, "btn_save", ("txt_VariableCode", "V" + Tag)).Text);
            var saved = browser.Post(form, "btn_save", ("txt_VariableCode", "V" + Tag), ("txt_Name", "Days " + Tag),
                ("ddl_value_set", Regex.Match(form.Html, "<option value=\"(\\d+)\">PO_PAYMENT_DAYS<").Groups[1].Value),
                ("ddl_Source", "M"), ("ddl_Rlevel", "B"), ("chk_Externalparty", "on"));
            Assert.Contains("successfully saved", saved.Text);

            var list = browser.Get("/Purcahsing/Variable_Index.aspx");
            // The listing shows the value set by name, two cells after the variable's name.
            Assert.Matches("V" + Tag + "</td><td>Days " + Tag + "</td><td>[^<]*</td><td>PO_PAYMENT_DAYS<", list.Html);
            var edit = browser.Post(list, RowLink(list, "V" + Tag, "lnk_edit"));
            Assert.Contains("checked", edit.Tag("chk_Externalparty"));
            Assert.Contains("successfully updated", browser.Post(edit, "btn_save", ("txt_desc", "changed")).Text);
        }
    

        [Fact]
        public void Contract_template_with_its_document_types()
        {
            var browser = Admin(out var home);
            Assert.Contains("/Purcahsing/ContractTemplates_Index.aspx", home.Html);
            var form = browser.Post(browser.Get("/Purcahsing/ContractTemplates_Index.aspx"), "btn_addnew");
            Assert.Contains("Contract Templetes is required", browser.Post(form, "btn_save").Text);
            var saved = browser.Post(form, "btn_save", ("ddl_OperatingUnit", "1"), ("txt_Name", "Terms " + Tag), ("txt_Status", "DRAFT"),
                ("txt_StartDate", Day), ("ddl_Rlevel", "B"));
            // The template's id is kept so it can be compared after lines are added.
            string id = saved.Value("hid_Templete");
            // Document type lines are added to the saved template. Only the first is ticked as the
            // default.
            saved = browser.Post(saved, "lnk_add_0", ("ddl_doc_type_0", "PO"), ("chk_def_0", "on"));
            saved = browser.Post(saved, "lnk_add_1", ("ddl_doc_type_1", "REQ"));
            Assert.Equal(id, saved.Value("hid_Templete"));   // the lines stay on their template

            var list = browser.Get("/Purcahsing/ContractTemplates_Index.aspx");
            var edit = browser.Post(list, RowLink(list, "Terms " + Tag, "lnk_edit"));
            Assert.Equal(Day, edit.Value("txt_StartDate"));
            // Selected PO must come before selected REQ. The (.|\n)* part lets the match run
            // across lines of markup.
            Assert.Matches("selected=\"selected\" value=\"PO\"(.|\\n)*selected=\"selected\" value=\"REQ\"", edit.Html);
            Assert.Contains("checked", edit.Tag("chk_def_0"));
        }
    

        [Fact]
        public void Purchasing_periods_page_opens_from_the_menu()
        {
            var browser = Admin(out var home);
            Assert.Contains("/Purcahsing/ControlPurchasing_Period.aspx", home.Html);
            // The page is only checked to load and show its heading text.
            var page = browser.Get("/Purcahsing/ControlPurchasing_Period.aspx");
            Assert.Contains("Control purchasing periods", page.Text);
        }
    }
}
