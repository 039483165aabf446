/*
 * Code-behind for a purchase order entry page: it loads one PO header and its lines, lets the user
 * pick values through a shared popup lookup, and saves the header and the lines through stored
 * procedures. On first load, an id from the query string is passed through Global.Decrypt and
 * stored in hid_po_header_id. Nearly every other method keys on that hidden field: empty means a
 * new order, non-empty means an existing one. The five line grids are all bound to the same line
 * result set, so row N in every grid describes the same line, and each row command handler gathers
 * one line's fields from all five grids at that index. The header is saved by DML and a line by
 * DML_Detailline; each sends a fixed-position parameter array whose last entry is an output value.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace HRMS.Purcahsing
{
    public partial class PurchaseOrder : System.Web.UI.Page
    {
        /// <summary>
        /// Reassigned by each data-access method before use, so what it holds after a method
        /// returns is just whatever the last caller created.
        /// </summary>
        Database obj_db;
        /// <summary>
        /// Parameter array shared by the stored-procedure calls. Each caller that uses it allocates
        /// a fresh array sized to its procedure, so the array length and any output index passed to
        /// ExecuteSP_GetReturnStringVal must change together.
        /// </summary>
        System.Data.SqlClient.SqlParameter[] spParam;
        /// <summary>
        /// DataSet left by whichever method loaded data last. A grid keeps its own reference
        /// through DataSource, so when GridView1_RowDataBound calls BindLineType in the middle of
        /// DataBind and replaces this field, the rows being bound are unaffected.
        /// </summary>
        DataSet ds;
        /// <summary>
        /// Builds the page only on the first request; on postbacks the controls come back from view
        /// state and the event handlers do the work. Order matters here. The header is read first,
        /// so hid_po_header_id is set before GetAllDetail asks for that order's lines. GetAll also
        /// assigns SelectedValue on three dropdowns before they are bound; an ASP.NET list control
        /// holds a value assigned while it has no items and applies it when DataBind runs.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // With no id in the query string the page opens as a new order: hid_po_header_id
                // stays empty, the first save becomes an insert, and the grids show only their
                // blank entry row.
                if (Request.QueryString["id"] != null)
                {
                    // The query string value goes through Global.Decrypt, and the result is what
                    // GetAll sends to the header procedure.
                    hid_po_header_id.Value = Global.Decrypt(Request.QueryString["id"].ToString());
                    GetAll();
                }

                // These binds run after GetAll on purpose, so the type, currency and status values
                // it set are applied when the lists receive their items.
                BindCurrency();
                BindType();
                BindStatus();
                // Each grid is loaded separately with the same line rows plus one blank row; as
                // rows bind, GridView1_RowDataBound and GridView2_RowDataBound fill the per-row
                // dropdowns.
                GetAllDetail(GridView1);
                GetAllDetail(GridView2);
                GetAllDetail(GridView3);
                GetAllDetail(GridView4);
                GetAllDetail(GridView5);
            }
        }
        /// <summary>
        /// Fills the document type dropdown from SP_BIND_LOOKUP_DTL, which takes a lookup type name
        /// and returns rows with id and desc columns. BindLineType, BindStatus and BindPriceType
        /// repeat this call shape, each with a different lookup type and target list.
        /// </summary>
        private void BindType()
        {
            obj_db = new Database();
            ds = new DataSet();
            spParam = new System.Data.SqlClient.SqlParameter[1];
            spParam[0] = obj_db.dbParameter("@LOOKUP_TYPE", "DOCUMENT_TYPE", "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL", spParam);
            // With no rows nothing is bound and no placeholder is added, so the list stays empty.
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_Type.DataValueField = "id";
                ddl_Type.DataTextField = "desc";
                ddl_Type.DataSource = ds;
                ddl_Type.DataBind();
                // The placeholder is inserted after DataBind because binding replaces the item
                // list; its empty value is what a save sends when the user picked nothing.
                ListItem itm = new ListItem("--- Select ---", "");
                ddl_Type.Items.Insert(0, itm);
            }
        }
        /// <summary>
        /// Per-row version of the lookup bind, called from GridView1_RowDataBound with that row's
        /// ddl_line_type. It runs one procedure call for every data row bound, the blank entry row
        /// included.
        /// </summary>
        private void BindLineType(DropDownList ddl_line_type)
        {
            obj_db = new Database();
            ds = new DataSet();
            spParam = new System.Data.SqlClient.SqlParameter[1];
            spParam[0] = obj_db.dbParameter("@LOOKUP_TYPE", "PO_LINE_TYPE", "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL", spParam);
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_line_type.DataValueField = "id";
                ddl_line_type.DataTextField = "desc";
                ddl_line_type.DataSource = ds;
                ddl_line_type.DataBind();
                ListItem itm = new ListItem("--- Select ---", "");
                ddl_line_type.Items.Insert(0, itm);
            }
        }
        private void BindStatus()
        {
            obj_db = new Database();
            ds = new DataSet();
            spParam = new System.Data.SqlClient.SqlParameter[1];
            spParam[0] = obj_db.dbParameter("@LOOKUP_TYPE", "PO_STATUS", "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL", spParam);
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_Status.DataValueField = "id";
                ddl_Status.DataTextField = "desc";
                ddl_Status.DataSource = ds;
                ddl_Status.DataBind();
                ListItem itm = new ListItem("--- Select ---", "");
                ddl_Status.Items.Insert(0, itm);
            }
        }
        /// <summary>
        /// Per-row bind for the price type dropdown in GridView2, called from
        /// GridView2_RowDataBound; the selected value reaches DML_Detailline as
        /// Price_Type_Lookup_Code.
        /// </summary>
        private void BindPriceType(DropDownList ddl_pr_type)
        {
            obj_db = new Database();
            ds = new DataSet();
            spParam = new System.Data.SqlClient.SqlParameter[1];
            spParam[0] = obj_db.dbParameter("@LOOKUP_TYPE", "PRICE_TYPE", "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_BIND_LOOKUP_DTL", spParam);
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_pr_type.DataValueField = "id";
                ddl_pr_type.DataTextField = "desc";
                ddl_pr_type.DataSource = ds;
                ddl_pr_type.DataBind();
                ListItem itm = new ListItem("--- Select ---", "");
                ddl_pr_type.Items.Insert(0, itm);
            }
        }
        private void BindCurrency()
        {
            obj_db = new Database();
            ds = new DataSet();
            spParam = new System.Data.SqlClient.SqlParameter[1];
            ds = obj_db.Local_GetDataSet("select CURRENCY_CODE,NAME from FND_CURRENCIES");
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_Currency.DataValueField = "CURRENCY_CODE";
                ddl_Currency.DataTextField = "NAME";
                ddl_Currency.DataSource = ds;
                ddl_Currency.DataBind();
                ListItem itm = new ListItem("--- Select ---", "");
                ddl_Currency.Items.Insert(0, itm);
            }
        }
        protected void btn_lov_OperatingUnit_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            string sql = "select BUSINESS_GROUP_ID id,BUSINESS_GROUP_NAME as [desc] from HR_BUSINESS_GROUP";
            ds = new System.Data.DataSet();
            ds = obj_db.Local_GetDataSet(sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                // Maps the client id of each control to fill to a number: 1 for the hidden id
                // field and 2 for the visible text box, matching the order of the two columns the
                // query selects. ClientID is used because the popup runs in the browser, where
                // only rendered ids exist.
                Dictionary<string, int> dic = new Dictionary<string, int>();
                dic.Add(OrgID.ClientID, 1);
                dic.Add(txt_OperatingUnit.ClientID, 2);
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = dic;
            }
            else
            {
                // With no rows only the DataSet is replaced; Session["lov_rtn_info"] keeps
                // whatever map an earlier lookup in the same session stored.
                Session["lov_ds"] = ds;
            }
            String fpage = "/Lov/lov.aspx";
            // The query string carries only the names of session keys, not data. The popup reads
            // the DataSet and the map from session, so both are stored before this script reaches
            // the browser.
            String s = "window.open('" + fpage + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            // Response.Write inside an event handler puts this script ahead of the page markup in
            // the response, so the popup opens as the returned page loads.
            Response.Write("<script language=javascript>" + s + "</script>");
        }
        protected void btn_lov_Suppier_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            string sql = "Select VENDOR_ID,VENDOR_NAME   from  AP_SUPPLIERS";
            ds = new System.Data.DataSet();
            ds = obj_db.Local_GetDataSet(sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> dic = new Dictionary<string, int>();
                dic.Add(hid_Supplier.ClientID, 1);
                dic.Add(txt_Suppier.ClientID, 2);
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = dic;
            }
            else
            {
                Session["lov_ds"] = ds;
            }
            String fpage = "/Lov/lov.aspx";
            String s = "window.open('" + fpage + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + s + "</script>");
        }
        protected void btn_lov_Site_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            string sql = "Select VENDOR_SITE_ID,ADDRESS_LINE1 from  AP_SUPPLIER_SITES_ALL";
            ds = new System.Data.DataSet();
            ds = obj_db.Local_GetDataSet(sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> dic = new Dictionary<string, int>();
                dic.Add(hid_Site.ClientID, 1);
                dic.Add(txt_Site.ClientID, 2);
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = dic;
            }
            else
            {
                Session["lov_ds"] = ds;
            }
            String fpage = "/Lov/lov.aspx";
            String s = "window.open('" + fpage + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + s + "</script>");
        }
        protected void btn_lov_Contact_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            string sql = "Select VENDOR_SITE_ID,ADDRESS_LINE1 from  AP_SUPPLIER_SITES_ALL";
            ds = new System.Data.DataSet();
            ds = obj_db.Local_GetDataSet(sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> dic = new Dictionary<string, int>();
                dic.Add(hid_Contact.ClientID, 1);
                dic.Add(txt_Contact.ClientID, 2);
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = dic;
            }
            else
            {
                Session["lov_ds"] = ds;
            }
            String fpage = "/Lov/lov.aspx";
            String s = "window.open('" + fpage + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + s + "</script>");
        }
        protected void btn_lov_shipto_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            string sql = "Select LOCATION_ID,DESCRIPTION from  HR_LOCATIONS";
            ds = new System.Data.DataSet();
            ds = obj_db.Local_GetDataSet(sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> dic = new Dictionary<string, int>();

                dic.Add(hid_ShipLocation.ClientID, 1);
                dic.Add(txt_shipto.ClientID, 2);

                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = dic;
            }
            else
            {
                Session["lov_ds"] = ds;
            }
            String fpage = "/Lov/lov.aspx";
            String s = "window.open('" + fpage + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + s + "</script>");
        }
        protected void btn_lov_billto_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            string sql = "Select LOCATION_ID,DESCRIPTION from  HR_LOCATIONS";
            ds = new System.Data.DataSet();
            ds = obj_db.Local_GetDataSet(sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> dic = new Dictionary<string, int>();

                dic.Add(hid_billto.ClientID, 1);
                dic.Add(txt_billto.ClientID, 2);

                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = dic;
            }
            else
            {
                Session["lov_ds"] = ds;
            }
            String fpage = "/Lov/lov.aspx";
            String s = "window.open('" + fpage + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + s + "</script>");
        }
        protected void btn_lov_Buyer_Click(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Item lookup for one row of GridView1; the id and description go into that row's hid_Item
        /// and txt_Item. GridView1_RowCommand needs a non-empty hid_Item before it inserts or
        /// updates a line.
        /// </summary>
        protected void btn_lov_Item_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            string sql = "Select inventory_item_id,description from VALVIVEL_MTL_SYSTEM_ITEMS_B";
            ds = new System.Data.DataSet();
            ds = obj_db.Local_GetDataSet(sql);
            // The button sits in a cell inside a GridViewRow, so two Parent steps reach the row,
            // and its RowIndex picks the matching row of GridView1. Moving the button into another
            // container in the template changes this path and breaks the cast.
            int rowindex = ((GridViewRow)((Control)sender).Parent.Parent).RowIndex;
            HiddenField hid_Item = (HiddenField)GridView1.Rows[rowindex].Cells[0].FindControl("hid_Item");
            TextBox txt_Item = (TextBox)GridView1.Rows[rowindex].Cells[0].FindControl("txt_Item");

            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> dic = new Dictionary<string, int>();
                dic.Add(hid_Item.ClientID, 1);
                dic.Add(txt_Item.ClientID, 2);
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = dic;
            }
            else
            {
                Session["lov_ds"] = ds;
            }
            String fpage = "/Lov/lov.aspx";
            String s = "window.open('" + fpage + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + s + "</script>");
            // After the postback the page reloads on its default tab; this startup script
            // reselects the lines tab so the user stays on the row being edited.
            Page.ClientScript.RegisterStartupScript(GetType(), "Tab_Show", "$('#Line_click').tab('show');", true);
            // The shared fields are cleared once the popup data is in session; the DataSet itself
            // stays reachable through Session["lov_ds"].
            ds = null;
            obj_db = null;
        }
        /// <summary>
        /// Category lookup for a GridView1 row; the id lands in hid_Cat and is sent as category_id
        /// when the line is saved.
        /// </summary>
        protected void btn_lov_Category_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            string sql = "Select category_id,description from VALVIVEL_MTL_CATEGORIES_B";
            ds = new System.Data.DataSet();
            ds = obj_db.Local_GetDataSet(sql);

            int rowindex = ((GridViewRow)((Control)sender).Parent.Parent).RowIndex;
            HiddenField hid_Cat = (HiddenField)GridView1.Rows[rowindex].Cells[0].FindControl("hid_Cat");
            TextBox txt_Category = (TextBox)GridView1.Rows[rowindex].Cells[0].FindControl("txt_Category");

            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> dic = new Dictionary<string, int>();
                dic.Add(hid_Cat.ClientID, 1);
                dic.Add(txt_Category.ClientID, 2);
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = dic;
            }
            else
            {
                Session["lov_ds"] = ds;
            }
            String fpage = "/Lov/lov.aspx";
            String s = "window.open('" + fpage + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + s + "</script>");
            Page.ClientScript.RegisterStartupScript(GetType(), "Tab_Show", "$('#Line_click').tab('show');", true);
            ds = null;
            obj_db = null;
        }
        /// <summary>
        /// Unit-of-measure lookup for a GridView1 row; hid_UOM is passed to DML_Detailline as
        /// unit_meas_lookup_code.
        /// </summary>
        protected void btn_lov_UOMLine_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            string sql = "Select uom_id,description  From VALVIVEL_MTL_UNITS_OF_MEASURE_TL";
            ds = new System.Data.DataSet();
            ds = obj_db.Local_GetDataSet(sql);
            int rowindex = ((GridViewRow)((Control)sender).Parent.Parent).RowIndex;
            HiddenField hid_UOM = (HiddenField)GridView1.Rows[rowindex].Cells[0].FindControl("hid_UOM");
            TextBox txt_UOM = (TextBox)GridView1.Rows[rowindex].Cells[0].FindControl("txt_UOM");

            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> dic = new Dictionary<string, int>();
                dic.Add(hid_UOM.ClientID, 1);
                dic.Add(txt_UOM.ClientID, 2);
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = dic;
            }
            else
            {
                Session["lov_ds"] = ds;
            }
            String fpage = "/Lov/lov.aspx";
            String s = "window.open('" + fpage + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + s + "</script>");
            Page.ClientScript.RegisterStartupScript(GetType(), "Tab_Show", "$('#Line_click').tab('show');", true);
            ds = null;
            obj_db = null;
        }
        protected void btn_lov_Contract_Click(object sender, EventArgs e)
        {
        }
        protected void btn_lov_ContractNum_Click(object sender, EventArgs e)
        {
        }
        protected void btn_lov_Hazard_Click(object sender, EventArgs e)
        {

        }
        protected void btn_lov_Transnature_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            string sql = "Select L.LOOKUP_CODE,L.MEANING From FND_LOOKUP_VALUES L Where L.LOOKUP_TYPE Like '%TRANS_REASON%'";
            ds = new System.Data.DataSet();
            ds = obj_db.Local_GetDataSet(sql);
            // The index comes from the row holding the button and is used against GridView4, so
            // the button has to sit in that grid's template.
            int rowindex = ((GridViewRow)((Control)sender).Parent.Parent).RowIndex;
            HiddenField hid_Transnature = (HiddenField)GridView4.Rows[rowindex].Cells[0].FindControl("hid_Transnature");
            TextBox txt_Transnature = (TextBox)GridView4.Rows[rowindex].Cells[0].FindControl("txt_Transnature");
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> dic = new Dictionary<string, int>();
                dic.Add(hid_Transnature.ClientID, 1);
                dic.Add(txt_Transnature.ClientID, 2);
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = dic;
            }
            else
            {
                Session["lov_ds"] = ds;
            }
            String fpage = "/Lov/lov.aspx";
            String s = "window.open('" + fpage + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + s + "</script>");
            // Reopens the More tab instead of the lines tab, since this lookup belongs to
            // GridView4.
            Page.ClientScript.RegisterStartupScript(GetType(), "Tab_Show", "$('#More_click').tab('show');", true);
            ds = null;
            obj_db = null;
        }
        protected void btn_lov_Unnumber_Click(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Leaves for the index page without saving anything entered here.
        /// </summary>
        protected void btn_cancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("PurchaseOrder_Index.aspx");
        }
        /// <summary>
        /// Saves the header. An empty hid_po_header_id means the order does not exist yet, so DML
        /// runs an insert ("I"); otherwise it runs an update ("U"). DML overwrites hid_po_header_id
        /// with the value the procedure returns. After a first successful save, later clicks on the
        /// same page become updates, and the grid row commands no longer report a missing master
        /// record.
        /// </summary>
        protected void btn_save_Click(object sender, EventArgs e)
        {
            if (hid_po_header_id.Value == "")
            {
                // The success message is set after DML returns, without looking at the returned
                // value; if the call throws, the lines below do not run and the message panels
                // keep their previous state.
                this.DML("I");
                diverrmessage.Visible = false;
                divmessage.Visible = true;
                lbl_msg.Text = Global.save_msg;
            }
            else if (hid_po_header_id.Value != "")
            {
                this.DML("U");
                diverrmessage.Visible = false;
                divmessage.Visible = true;
                lbl_msg.Text = Global.update_msg;
            }
        }
        /// <summary>
        /// Redirects to ApprovalAssignment_Index.aspx, the same target used by btn_Terms_Click and
        /// btn_Approve_Click.
        /// </summary>
        protected void btn_Catlog_Click(object sender, EventArgs e)
        {
            Response.Redirect("ApprovalAssignment_Index.aspx");
        }
        protected void btn_Currency_Click(object sender, EventArgs e)
        {
            Response.Redirect("Currency.aspx");
        }
        protected void btn_Terms_Click(object sender, EventArgs e)
        {
            Response.Redirect("ApprovalAssignment_Index.aspx");
        }
        /// <summary>
        /// Only an order that already has a header id moves on to Shipment.aspx; for a new order
        /// the click does nothing. The URL carries no id.
        /// </summary>
        protected void btn_Shipment_Click(object sender, EventArgs e)
        {
            if (hid_po_header_id.Value != "")
            {
                Response.Redirect("Shipment.aspx");
            }
        }
        protected void btn_Approve_Click(object sender, EventArgs e)
        {
            Response.Redirect("ApprovalAssignment_Index.aspx");
        }

        #region ALLOT_METHOD
        /// <summary>
        /// Loads the lines of the current order and binds them to the given grid. Page_Load and the
        /// row command handlers call this once per grid, so a full refresh runs the procedure five
        /// times and each grid gets its own copy of the rows. For a new order the header id sent is
        /// the empty hidden value.
        /// </summary>
        private void GetAllDetail(GridView grd)
        {

            obj_db = new Database();
            ds = new DataSet();

            spParam = new System.Data.SqlClient.SqlParameter[2];
            // The line id argument is the text "%" rather than one specific line id, so no single
            // line is picked out by this call.
            spParam[0] = obj_db.dbParameter("@po_line_id", "%", "String", "In");
            spParam[1] = obj_db.dbParameter("@po_header_id", hid_po_header_id.Value, "Int32", "In");

            ds = obj_db.Local_GetDataSetSP("Sp_Getall_VALVIVEL_PO_LINES_ALL", spParam);
            // The loop body runs once and appends one empty row, so each grid shows an entry row
            // for a new line even when the order has none. With two saved lines the grid shows
            // three rows, indexes 0 to 2, the blank one at index 2.
            for (int i = 0; i < 1; i++)
            {
                ds.Tables[0].Rows.Add(ds.Tables[0].NewRow());
            }
            // Because every grid is bound to the same rows in the same order, row index N refers
            // to the same line in all five grids; the row command handlers depend on this when
            // they read one line across GridView1 to GridView5.
            grd.DataSource = ds;
            grd.DataBind();
        }
        /// <summary>
        /// Same query and blank-row append as GetAllDetail, bound directly to GridView2.
        /// </summary>
        private void GetAllDetailPriceref()
        {
            obj_db = new Database();
            ds = new DataSet();

            spParam = new System.Data.SqlClient.SqlParameter[2];
            spParam[0] = obj_db.dbParameter("@po_line_id", "%", "String", "In");
            spParam[1] = obj_db.dbParameter("@po_header_id", hid_po_header_id.Value, "Int32", "In");

            ds = obj_db.Local_GetDataSetSP("Sp_Getall_VALVIVEL_PO_LINES_ALL", spParam);
            for (int i = 0; i < 1; i++)
            {
                ds.Tables[0].Rows.Add(ds.Tables[0].NewRow());
            }
            GridView2.DataSource = ds;
            GridView2.DataBind();
        }
        /// <summary>
        /// Same query and blank-row append as GetAllDetail, bound directly to GridView3.
        /// </summary>
        private void GetAllDetailRefDoc()
        {
            obj_db = new Database();
            ds = new DataSet();

            spParam = new System.Data.SqlClient.SqlParameter[2];
            spParam[0] = obj_db.dbParameter("@po_line_id", "%", "String", "In");
            spParam[1] = obj_db.dbParameter("@po_header_id", hid_po_header_id.Value, "Int32", "In");

            ds = obj_db.Local_GetDataSetSP("Sp_Getall_VALVIVEL_PO_LINES_ALL", spParam);
            for (int i = 0; i < 1; i++)
            {
                ds.Tables[0].Rows.Add(ds.Tables[0].NewRow());
            }
            GridView3.DataSource = ds;
            GridView3.DataBind();
        }
        /// <summary>
        /// Same query and blank-row append as GetAllDetail, bound directly to GridView4.
        /// </summary>
        private void GetAllDetailMore()
        {
            obj_db = new Database();
            ds = new DataSet();

            spParam = new System.Data.SqlClient.SqlParameter[2];
            spParam[0] = obj_db.dbParameter("@po_line_id", "%", "String", "In");
            spParam[1] = obj_db.dbParameter("@po_header_id", hid_po_header_id.Value, "Int32", "In");

            ds = obj_db.Local_GetDataSetSP("Sp_Getall_VALVIVEL_PO_LINES_ALL", spParam);
            for (int i = 0; i < 1; i++)
            {
                ds.Tables[0].Rows.Add(ds.Tables[0].NewRow());
            }
            GridView4.DataSource = ds;
            GridView4.DataBind();
        }
        /// <summary>
        /// Same query and blank-row append as GetAllDetail, bound directly to GridView5.
        /// </summary>
        private void GetAllDetailLabor()
        {
            obj_db = new Database();
            ds = new DataSet();

            spParam = new System.Data.SqlClient.SqlParameter[2];
            spParam[0] = obj_db.dbParameter("@po_line_id", "%", "String", "In");
            spParam[1] = obj_db.dbParameter("@po_header_id", hid_po_header_id.Value, "Int32", "In");

            ds = obj_db.Local_GetDataSetSP("Sp_Getall_VALVIVEL_PO_LINES_ALL", spParam);
            for (int i = 0; i < 1; i++)
            {
                ds.Tables[0].Rows.Add(ds.Tables[0].NewRow());
            }
            GridView5.DataSource = ds;
            GridView5.DataBind();
        }
        /// <summary>
        /// Handles the "gadd" command on a lines row by saving one PO line built from that row's
        /// fields in all five grids. A line needs a saved header, so without hid_po_header_id
        /// nothing is written and an error is shown. With a header, an empty hid_line_id plus a
        /// chosen item inserts, and a present line id plus an item updates; without an item the
        /// user gets a required-fields message. Afterwards all five grids are rebound, so the saved
        /// line appears with a new blank row after it.
        /// </summary>
        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // The command source is cast to LinkButton, so a command raised by another control
            // type throws here. The row's RowIndex is the line index shared by all five grids.
            int index = (((GridViewRow)((LinkButton)e.CommandSource).NamingContainer).RowIndex);
            if (e.CommandName == "gadd")
            {
                if (hid_po_header_id.Value != "")
                {

                    string hid_po_line_id = ((HiddenField)GridView1.Rows[index].FindControl("hid_line_id")).Value;
                    string hid_Item = ((HiddenField)GridView1.Rows[index].FindControl("hid_Item")).Value;
                    string hid_UOM = ((HiddenField)GridView1.Rows[index].FindControl("hid_UOM")).Value;
                    string hid_Cat = ((HiddenField)GridView1.Rows[index].FindControl("hid_Cat")).Value;
                    DropDownList ddl_line_type = (DropDownList)GridView1.Rows[index].FindControl("ddl_line_type");
                    string txt_zero = ((TextBox)GridView1.Rows[index].FindControl("txt_rev")).Text;
                    string txt_Job = ((TextBox)GridView1.Rows[index].FindControl("txt_Job")).Text;
                    string txt_qty = ((TextBox)GridView1.Rows[index].FindControl("txt_qty")).Text;
                    string txt_Price = ((TextBox)GridView1.Rows[index].FindControl("txt_Price")).Text;
                    string txt_Promised = ((TextBox)GridView1.Rows[index].FindControl("txt_Promised")).Text;
                    string txt_Needby = ((TextBox)GridView1.Rows[index].FindControl("txt_Needby")).Text;
                    string txt_Supplieritem = ((TextBox)GridView1.Rows[index].FindControl("txt_Supplieritem")).Text;
                    string txt_Amount = ((TextBox)GridView1.Rows[index].FindControl("txt_Amount")).Text;
                    string txt_chargAccount = ((TextBox)GridView1.Rows[index].FindControl("txt_chargAccount")).Text;
                    CheckBox chkrsvrd = GridView1.Rows[index].FindControl("chk_rsvrd") as CheckBox;
                    // The same index is used on GridView2, GridView3 and GridView4. Each grid's
                    // row at this position holds the price reference, document reference and extra
                    // fields of the same line.
                    string hid_priceref_id = ((HiddenField)GridView2.Rows[index].FindControl("hid_priceref_id")).Value;
                    DropDownList ddl_pr_type = (DropDownList)GridView2.Rows[index].FindControl("ddl_pr_type");
                    string txt_lstprice = ((TextBox)GridView2.Rows[index].FindControl("txt_listprice")).Text;
                    string txt_Market = ((TextBox)GridView2.Rows[index].FindControl("txt_Market")).Text;
                    string hid_priceDoc_id = ((HiddenField)GridView3.Rows[index].FindControl("hid_priceDoc_id")).Value;
                    string hid_Contract_Num = ((HiddenField)GridView3.Rows[index].FindControl("hid_Contract_Num")).Value;
                    string hid_oke_contract_header = ((HiddenField)GridView3.Rows[index].FindControl("hid_oke_contract_header")).Value;
                    string txt_Rev = ((TextBox)GridView3.Rows[index].FindControl("txt_Rev")).Text;
                    string txt_Notetosupplier = ((TextBox)GridView4.Rows[index].FindControl("txt_Notetosupplier")).Text;
                    string hid_Transnature = ((HiddenField)GridView4.Rows[index].FindControl("hid_Transnature")).Value;
                    string txt_Unnumber = ((TextBox)GridView4.Rows[index].FindControl("txt_Unnumber")).Text;
                    string hid_Hazard = ((HiddenField)GridView4.Rows[index].FindControl("hid_Hazard")).Value;
                    if (hid_po_line_id == "" && hid_Item != "")
                    {
                        // Positional call into DML_Detailline. txt_zero, read from GridView1's
                        // txt_rev box, is item_revision; GridView3's txt_Rev is the contract
                        // version id; the labor fields are sent empty. Every caller on this page
                        // passes line_num as "0".
                        DML_Detailline("I", "0", hid_Item, hid_po_line_id, "", hid_UOM, txt_qty, txt_Price, txt_Amount, txt_Supplieritem, "", "", ddl_line_type.SelectedValue, txt_zero, txt_Job, hid_Cat, txt_lstprice, txt_Market, ddl_pr_type.SelectedValue, "", "", hid_Contract_Num, hid_oke_contract_header, txt_Rev, txt_Notetosupplier, txt_Unnumber, hid_Hazard, "", hid_Transnature, "", "", "");
                        divmessage.Visible = true;
                        lbl_msg.Text = Global.save_msg;
                    }
                    else if (hid_po_line_id != "" && hid_Item != "")
                    {
                        DML_Detailline("U", "0", hid_Item, hid_po_line_id, "", hid_UOM, txt_qty, txt_Price, txt_Amount, txt_Supplieritem, "", "", ddl_line_type.SelectedValue, txt_zero, txt_Job, hid_Cat, txt_lstprice, txt_Market, ddl_pr_type.SelectedValue, "", "", hid_Contract_Num, hid_oke_contract_header, txt_Rev, txt_Notetosupplier, txt_Unnumber, hid_Hazard, "", hid_Transnature, "", "", "");
                        divmessage.Visible = true;
                        lbl_msg.Text = Global.update_msg;
                    }
                    else { divmessage.Visible = true; lbl_msg.Text = "Fields are Required...!"; }
                    // Rebinding replaces every row control, including text the user just typed,
                    // with what the procedure now returns plus a fresh blank row.
                    GetAllDetail(GridView1);
                    GetAllDetail(GridView2);
                    GetAllDetail(GridView3);
                    GetAllDetail(GridView4);
                    GetAllDetail(GridView5);
                    diverrmessage.Visible = false;

                }
                else
                {
                    diverrmessage.Visible = true;
                    lbl_err_msg.Text = "Please Insert Master Record First...!";
                }
            }
        }
        /// <summary>
        /// Saves the price reference fields of a line. It collects the whole line from every grid
        /// at the same index and, when it writes, uses "U", since the line has to exist already.
        /// The only check before the write is a non-empty hid_priceref_id from GridView2. Commands
        /// other than "gadd" fall to the final else and show the master-record message. Only
        /// GridView1 to GridView3 are rebound afterwards.
        /// </summary>
        protected void GridView2_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            int index = (((GridViewRow)((LinkButton)e.CommandSource).NamingContainer).RowIndex);
            if (e.CommandName == "gadd")
            {
                if (hid_po_header_id.Value != "")
                {

                    string hid_priceref_id = ((HiddenField)GridView2.Rows[index].FindControl("hid_priceref_id")).Value;
                    DropDownList ddl_pr_type = (DropDownList)GridView2.Rows[index].FindControl("ddl_pr_type");
                    string txt_lstprice = ((TextBox)GridView2.Rows[index].FindControl("txt_listprice")).Text;
                    string txt_Market = ((TextBox)GridView2.Rows[index].FindControl("txt_Market")).Text;
                    //Refrence
                    string hid_po_line_id = ((HiddenField)GridView1.Rows[index].FindControl("hid_line_id")).Value;
                    string hid_Item = ((HiddenField)GridView1.Rows[index].FindControl("hid_Item")).Value;
                    string hid_UOM = ((HiddenField)GridView1.Rows[index].FindControl("hid_UOM")).Value;
                    string hid_Cat = ((HiddenField)GridView1.Rows[index].FindControl("hid_Cat")).Value;
                    DropDownList ddl_line_type = (DropDownList)GridView1.Rows[index].FindControl("ddl_line_type");
                    string txt_zero = ((TextBox)GridView1.Rows[index].FindControl("txt_rev")).Text;
                    string txt_Job = ((TextBox)GridView1.Rows[index].FindControl("txt_Job")).Text;
                    string txt_qty = ((TextBox)GridView1.Rows[index].FindControl("txt_qty")).Text;
                    string txt_Price = ((TextBox)GridView1.Rows[index].FindControl("txt_Price")).Text;
                    string txt_Promised = ((TextBox)GridView1.Rows[index].FindControl("txt_Promised")).Text;
                    string txt_Needby = ((TextBox)GridView1.Rows[index].FindControl("txt_Needby")).Text;
                    string txt_Supplieritem = ((TextBox)GridView1.Rows[index].FindControl("txt_Supplieritem")).Text;
                    string txt_Amount = ((TextBox)GridView1.Rows[index].FindControl("txt_Amount")).Text;
                    string txt_chargAccount = ((TextBox)GridView1.Rows[index].FindControl("txt_chargAccount")).Text;
                    //DocRefrence
                    string hid_priceDoc_id = ((HiddenField)GridView3.Rows[index].FindControl("hid_priceDoc_id")).Value;
                    string hid_Contract_Num = ((HiddenField)GridView3.Rows[index].FindControl("hid_Contract_Num")).Value;
                    string hid_oke_contract_header = ((HiddenField)GridView3.Rows[index].FindControl("hid_oke_contract_header")).Value;
                    string txt_Rev = ((TextBox)GridView3.Rows[index].FindControl("txt_Rev")).Text;
                    //More
                    string txt_Notetosupplier = ((TextBox)GridView4.Rows[index].FindControl("txt_Notetosupplier")).Text;
                    string hid_Transnature = ((HiddenField)GridView4.Rows[index].FindControl("hid_Transnature")).Value;
                    string txt_Unnumber = ((TextBox)GridView4.Rows[index].FindControl("txt_Unnumber")).Text;
                    string hid_Hazard = ((HiddenField)GridView4.Rows[index].FindControl("hid_Hazard")).Value;
                    // A row whose hid_priceref_id is empty gets the required-fields message and
                    // nothing is written; the line fields from GridView1 are not checked here.
                    if (hid_priceref_id != "")
                    {
                        DML_Detailline("U", "0", hid_Item, hid_po_line_id, "", hid_UOM, txt_qty, txt_Price, txt_Amount, txt_Supplieritem, "", "", ddl_line_type.SelectedValue, txt_zero, txt_Job, hid_Cat, txt_lstprice, txt_Market, ddl_pr_type.SelectedValue, "", "", hid_Contract_Num, hid_oke_contract_header, txt_Rev, txt_Notetosupplier, txt_Unnumber, hid_Hazard, "", hid_Transnature, "", "", "");
                        divmessage.Visible = true;
                        lbl_msg.Text = Global.update_msg;
                    }
                    else { divmessage.Visible = true; lbl_msg.Text = "Fields are Required...!"; }
                    GetAllDetail(GridView1);
                    GetAllDetail(GridView2);
                    GetAllDetail(GridView3);
                    diverrmessage.Visible = false;

                }
                else
                {
                    diverrmessage.Visible = true;
                    lbl_err_msg.Text = "Please Insert Master Record First...!";
                }
            }
            else { diverrmessage.Visible = true; lbl_err_msg.Text = "Please Insert Master Record First...!"; }

        }
        /// <summary>
        /// Saves the document reference of a line with an update that also carries the labor fields
        /// from GridView5, which GridView1_RowCommand sends empty. It needs both hid_priceDoc_id
        /// and txt_Rev to be filled, then rebinds all five grids.
        /// </summary>
        protected void GridView3_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            int index = (((GridViewRow)((LinkButton)e.CommandSource).NamingContainer).RowIndex);
            if (e.CommandName == "gadd")
            {
                if (hid_po_header_id.Value != "")
                {

                    //Price Reference
                    string hid_priceref_id = ((HiddenField)GridView2.Rows[index].FindControl("hid_priceref_id")).Value;
                    DropDownList ddl_pr_type = (DropDownList)GridView2.Rows[index].FindControl("ddl_pr_type");
                    string txt_lstprice = ((TextBox)GridView2.Rows[index].FindControl("txt_listprice")).Text;
                    string txt_Market = ((TextBox)GridView2.Rows[index].FindControl("txt_Market")).Text;
                    //Refrence
                    string hid_po_line_id = ((HiddenField)GridView1.Rows[index].FindControl("hid_line_id")).Value;
                    string hid_Item = ((HiddenField)GridView1.Rows[index].FindControl("hid_Item")).Value;
                    string hid_UOM = ((HiddenField)GridView1.Rows[index].FindControl("hid_UOM")).Value;
                    string hid_Cat = ((HiddenField)GridView1.Rows[index].FindControl("hid_Cat")).Value;
                    DropDownList ddl_line_type = (DropDownList)GridView1.Rows[index].FindControl("ddl_line_type");
                    string txt_zero = ((TextBox)GridView1.Rows[index].FindControl("txt_rev")).Text;
                    string txt_Job = ((TextBox)GridView1.Rows[index].FindControl("txt_Job")).Text;
                    string txt_qty = ((TextBox)GridView1.Rows[index].FindControl("txt_qty")).Text;
                    string txt_Price = ((TextBox)GridView1.Rows[index].FindControl("txt_Price")).Text;
                    string txt_Promised = ((TextBox)GridView1.Rows[index].FindControl("txt_Promised")).Text;
                    string txt_Needby = ((TextBox)GridView1.Rows[index].FindControl("txt_Needby")).Text;
                    string txt_Supplieritem = ((TextBox)GridView1.Rows[index].FindControl("txt_Supplieritem")).Text;
                    string txt_Amount = ((TextBox)GridView1.Rows[index].FindControl("txt_Amount")).Text;
                    string txt_chargAccount = ((TextBox)GridView1.Rows[index].FindControl("txt_chargAccount")).Text;
                    //Document Reference
                    string hid_priceDoc_id = ((HiddenField)GridView3.Rows[index].FindControl("hid_priceDoc_id")).Value;
                    string hid_Contract_Num = ((HiddenField)GridView3.Rows[index].FindControl("hid_Contract_Num")).Value;
                    string hid_oke_contract_header = ((HiddenField)GridView3.Rows[index].FindControl("hid_oke_contract_header")).Value;
                    string txt_Rev = ((TextBox)GridView3.Rows[index].FindControl("txt_Rev")).Text;
                    //More
                    string txt_Notetosupplier = ((TextBox)GridView4.Rows[index].FindControl("txt_Notetosupplier")).Text;
                    string hid_Transnature = ((HiddenField)GridView4.Rows[index].FindControl("hid_Transnature")).Value;
                    string txt_Unnumber = ((TextBox)GridView4.Rows[index].FindControl("txt_Unnumber")).Text;

                    string hid_Hazard = ((HiddenField)GridView4.Rows[index].FindControl("hid_Hazard")).Value;
                    //Labor Details
                    string hidlab_po_line_id = ((HiddenField)GridView5.Rows[index].FindControl("hidlab_po_line_id")).Value;
                    string txt_FirstName = ((TextBox)GridView5.Rows[index].FindControl("txt_FirstName")).Text;
                    string txt_LastName = ((TextBox)GridView5.Rows[index].FindControl("txt_LastName")).Text;
                    string txt_StartDate = ((TextBox)GridView5.Rows[index].FindControl("txt_StartDate")).Text;
                    // Example: hid_priceDoc_id "7" with an empty revision box shows the
                    // required-fields message and writes nothing, yet the grids are still rebound
                    // and the typed values are replaced.
                    if (hid_priceDoc_id != "" && txt_Rev != "")
                    {
                        DML_Detailline("U", "0", hid_Item, hid_po_line_id, "", hid_UOM, txt_qty, txt_Price, txt_Amount, txt_Supplieritem, "", "", ddl_line_type.SelectedValue, txt_zero, txt_Job, hid_Cat, txt_lstprice, txt_Market, ddl_pr_type.SelectedValue, "", "", hid_Contract_Num, hid_oke_contract_header, txt_Rev, txt_Notetosupplier, txt_Unnumber, hid_Hazard, "", hid_Transnature, txt_FirstName, txt_LastName, txt_StartDate);
                        divmessage.Visible = true;
                        lbl_msg.Text = Global.update_msg;
                    }
                    else { divmessage.Visible = true; lbl_msg.Text = "Fields are Required...!"; }
                    GetAllDetail(GridView1);
                    GetAllDetail(GridView2);
                    GetAllDetail(GridView3);
                    GetAllDetail(GridView4);
                    GetAllDetail(GridView5);
                    diverrmessage.Visible = false;

                }
                else
                {
                    diverrmessage.Visible = true;
                    lbl_err_msg.Text = "Please Insert Master Record First...!";
                }
            }
            else { diverrmessage.Visible = true; lbl_err_msg.Text = "Please Insert Master Record First...!"; }

        }
        /// <summary>
        /// Saves the More fields of a line (note to supplier, transaction reason, UN number, hazard
        /// class) as an update of the whole line, labor fields included. The write runs only when
        /// both txt_Notetosupplier and txt_UNDesc contain text.
        /// </summary>
        protected void GridView4_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            int index = (((GridViewRow)((LinkButton)e.CommandSource).NamingContainer).RowIndex);
            if (e.CommandName == "gadd")
            {
                if (hid_po_header_id.Value != "")
                {
                    //Price Reference
                    string hid_priceref_id = ((HiddenField)GridView2.Rows[index].FindControl("hid_priceref_id")).Value;
                    DropDownList ddl_pr_type = (DropDownList)GridView2.Rows[index].FindControl("ddl_pr_type");
                    string txt_lstprice = ((TextBox)GridView2.Rows[index].FindControl("txt_listprice")).Text;
                    string txt_Market = ((TextBox)GridView2.Rows[index].FindControl("txt_Market")).Text;
                    //Refrence
                    string hid_po_line_id = ((HiddenField)GridView1.Rows[index].FindControl("hid_line_id")).Value;
                    string hid_Item = ((HiddenField)GridView1.Rows[index].FindControl("hid_Item")).Value;
                    string hid_UOM = ((HiddenField)GridView1.Rows[index].FindControl("hid_UOM")).Value;
                    string hid_Cat = ((HiddenField)GridView1.Rows[index].FindControl("hid_Cat")).Value;
                    DropDownList ddl_line_type = (DropDownList)GridView1.Rows[index].FindControl("ddl_line_type");
                    string txt_zero = ((TextBox)GridView1.Rows[index].FindControl("txt_rev")).Text;
                    string txt_Job = ((TextBox)GridView1.Rows[index].FindControl("txt_Job")).Text;
                    string txt_qty = ((TextBox)GridView1.Rows[index].FindControl("txt_qty")).Text;
                    string txt_Price = ((TextBox)GridView1.Rows[index].FindControl("txt_Price")).Text;
                    string txt_Promised = ((TextBox)GridView1.Rows[index].FindControl("txt_Promised")).Text;
                    string txt_Needby = ((TextBox)GridView1.Rows[index].FindControl("txt_Needby")).Text;
                    string txt_Supplieritem = ((TextBox)GridView1.Rows[index].FindControl("txt_Supplieritem")).Text;
                    string txt_Amount = ((TextBox)GridView1.Rows[index].FindControl("txt_Amount")).Text;
                    string txt_chargAccount = ((TextBox)GridView1.Rows[index].FindControl("txt_chargAccount")).Text;
                    //Document Reference
                    string hid_priceDoc_id = ((HiddenField)GridView3.Rows[index].FindControl("hid_priceDoc_id")).Value;
                    string hid_Contract_Num = ((HiddenField)GridView3.Rows[index].FindControl("hid_Contract_Num")).Value;
                    string hid_oke_contract_header = ((HiddenField)GridView3.Rows[index].FindControl("hid_oke_contract_header")).Value;
                    string txt_Rev = ((TextBox)GridView3.Rows[index].FindControl("txt_Rev")).Text;
                    //More
                    string txt_Notetosupplier = ((TextBox)GridView4.Rows[index].FindControl("txt_Notetosupplier")).Text;
                    string hid_Transnature = ((HiddenField)GridView4.Rows[index].FindControl("hid_Transnature")).Value;
                    string hidlab_po_line_id = ((HiddenField)GridView4.Rows[index].FindControl("hid_po_line_id")).Value;
                    string txt_Unnumber = ((TextBox)GridView4.Rows[index].FindControl("txt_Unnumber")).Text;
                    string txt_Descr = ((TextBox)GridView4.Rows[index].FindControl("txt_UNDesc")).Text;

                    string hid_Hazard = ((HiddenField)GridView4.Rows[index].FindControl("hid_Hazard")).Value;
                    //Labor Details
                    string hidlab_line_id = ((HiddenField)GridView5.Rows[index].FindControl("hidlab_po_line_id")).Value;
                    string txt_FirstName = ((TextBox)GridView5.Rows[index].FindControl("txt_FirstName")).Text;
                    string txt_LastName = ((TextBox)GridView5.Rows[index].FindControl("txt_LastName")).Text;
                    string txt_StartDate = ((TextBox)GridView5.Rows[index].FindControl("txt_StartDate")).Text;
                    // txt_Descr takes part only in this check; DML_Detailline has no argument for
                    // it.
                    if (txt_Notetosupplier != "" && txt_Descr != "")
                    {
                        DML_Detailline("U", "0", hid_Item, hid_po_line_id, "", hid_UOM, txt_qty, txt_Price, txt_Amount, txt_Supplieritem, "", "", ddl_line_type.SelectedValue, txt_zero, txt_Job, hid_Cat, txt_lstprice, txt_Market, ddl_pr_type.SelectedValue, "", "", hid_Contract_Num, hid_oke_contract_header, txt_Rev, txt_Notetosupplier, txt_Unnumber, hid_Hazard, "", hid_Transnature, txt_FirstName, txt_LastName, txt_StartDate);
                        divmessage.Visible = true;
                        lbl_msg.Text = Global.update_msg;
                    }
                    else { divmessage.Visible = true; lbl_msg.Text = "Fields are Required...!"; }
                    GetAllDetail(GridView1);
                    GetAllDetail(GridView2);
                    GetAllDetail(GridView3);
                    GetAllDetail(GridView4);
                    GetAllDetail(GridView5);
                    diverrmessage.Visible = false;
                }
                else
                {
                    diverrmessage.Visible = true;
                    lbl_err_msg.Text = "Please Insert Master Record First...!";
                }
            }
            else { diverrmessage.Visible = true; lbl_err_msg.Text = "Please Insert Master Record First...!"; }
        }
        /// <summary>
        /// Saves the labor details of a line (contractor first and last name and start date), sent
        /// with every other field of the line as an update. It needs the labor row's
        /// hidlab_po_line_id and a first name.
        /// </summary>
        protected void GridView5_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            int index = (((GridViewRow)((LinkButton)e.CommandSource).NamingContainer).RowIndex);
            if (e.CommandName == "gadd")
            {
                if (hid_po_header_id.Value != "")
                {
                    //Price Reference
                    string hid_priceref_id = ((HiddenField)GridView2.Rows[index].FindControl("hid_priceref_id")).Value;
                    DropDownList ddl_pr_type = (DropDownList)GridView2.Rows[index].FindControl("ddl_pr_type");
                    string txt_lstprice = ((TextBox)GridView2.Rows[index].FindControl("txt_listprice")).Text;
                    string txt_Market = ((TextBox)GridView2.Rows[index].FindControl("txt_Market")).Text;
                    //Refrence
                    string hid_po_line_id = ((HiddenField)GridView1.Rows[index].FindControl("hid_line_id")).Value;
                    string hid_Item = ((HiddenField)GridView1.Rows[index].FindControl("hid_Item")).Value;
                    string hid_UOM = ((HiddenField)GridView1.Rows[index].FindControl("hid_UOM")).Value;
                    string hid_Cat = ((HiddenField)GridView1.Rows[index].FindControl("hid_Cat")).Value;
                    DropDownList ddl_line_type = (DropDownList)GridView1.Rows[index].FindControl("ddl_line_type");
                    string txt_zero = ((TextBox)GridView1.Rows[index].FindControl("txt_rev")).Text;
                    string txt_Job = ((TextBox)GridView1.Rows[index].FindControl("txt_Job")).Text;
                    string txt_qty = ((TextBox)GridView1.Rows[index].FindControl("txt_qty")).Text;
                    string txt_Price = ((TextBox)GridView1.Rows[index].FindControl("txt_Price")).Text;
                    string txt_Promised = ((TextBox)GridView1.Rows[index].FindControl("txt_Promised")).Text;
                    string txt_Needby = ((TextBox)GridView1.Rows[index].FindControl("txt_Needby")).Text;
                    string txt_Supplieritem = ((TextBox)GridView1.Rows[index].FindControl("txt_Supplieritem")).Text;
                    string txt_Amount = ((TextBox)GridView1.Rows[index].FindControl("txt_Amount")).Text;
                    string txt_chargAccount = ((TextBox)GridView1.Rows[index].FindControl("txt_chargAccount")).Text;
                    //Document Reference
                    string hid_priceDoc_id = ((HiddenField)GridView3.Rows[index].FindControl("hid_priceDoc_id")).Value;
                    string hid_Contract_Num = ((HiddenField)GridView3.Rows[index].FindControl("hid_Contract_Num")).Value;
                    string hid_oke_contract_header = ((HiddenField)GridView3.Rows[index].FindControl("hid_oke_contract_header")).Value;
                    string txt_Rev = ((TextBox)GridView3.Rows[index].FindControl("txt_Rev")).Text;
                    //More
                    string txt_Notetosupplier = ((TextBox)GridView4.Rows[index].FindControl("txt_Notetosupplier")).Text;
                    string hid_Transnature = ((HiddenField)GridView4.Rows[index].FindControl("hid_Transnature")).Value;
                    string hidlab_po_line_id = ((HiddenField)GridView4.Rows[index].FindControl("hid_po_line_id")).Value;
                    string txt_Unnumber = ((TextBox)GridView4.Rows[index].FindControl("txt_Unnumber")).Text;
                    string txt_Descr = ((TextBox)GridView4.Rows[index].FindControl("txt_UNDesc")).Text;

                    string hid_Hazard = ((HiddenField)GridView4.Rows[index].FindControl("hid_Hazard")).Value;
                    //Labor Details
                    string hid_line_id = ((HiddenField)GridView5.Rows[index].FindControl("hidlab_po_line_id")).Value;
                    string txt_FirstName = ((TextBox)GridView5.Rows[index].FindControl("txt_FirstName")).Text;
                    string txt_LastName = ((TextBox)GridView5.Rows[index].FindControl("txt_LastName")).Text;
                    string txt_StartDate = ((TextBox)GridView5.Rows[index].FindControl("txt_StartDate")).Text;
                    // Example: a labor row with a line id but an empty first name shows the
                    // required-fields message; filling the name lets the full-line update run.
                    if (hid_line_id != "" && txt_FirstName != "")
                    {
                        DML_Detailline("U", "0", hid_Item, hid_po_line_id, "", hid_UOM, txt_qty, txt_Price, txt_Amount, txt_Supplieritem, "", "", ddl_line_type.SelectedValue, txt_zero, txt_Job, hid_Cat, txt_lstprice, txt_Market, ddl_pr_type.SelectedValue, "", "", hid_Contract_Num, hid_oke_contract_header, txt_Rev, txt_Notetosupplier, txt_Unnumber, hid_Hazard, "", hid_Transnature, txt_FirstName, txt_LastName, txt_StartDate);
                        divmessage.Visible = true;
                        lbl_msg.Text = Global.update_msg;
                    }
                    else { divmessage.Visible = true; lbl_msg.Text = "Fields are Required...!"; }
                    GetAllDetail(GridView1);
                    GetAllDetail(GridView2);
                    GetAllDetail(GridView3);
                    GetAllDetail(GridView4);
                    GetAllDetail(GridView5);
                    diverrmessage.Visible = false;

                }
                else
                {
                    diverrmessage.Visible = true;
                    lbl_err_msg.Text = "Please Insert Master Record First...!";
                }
            }
            else { diverrmessage.Visible = true; lbl_err_msg.Text = "Please Insert Master Record First...!"; }

        }
        #endregion
        #region DML
        private void DML(string dml_type)
        {
            obj_db = new Database();
            // 166 = 164 column parameters + @DML_TYPE + @POUT. Adding a parameter means growing
            // this size and shifting the output index passed at the end; otherwise the array is
            // left with a null slot or a write lands out of range.
            spParam = new System.Data.SqlClient.SqlParameter[166];

            // For an insert this is still the empty hidden value; the id only comes back through
            // the output parameter.
            spParam[0] = obj_db.dbParameter("@po_header_id", hid_po_header_id.Value, "Int32", "In");
            spParam[1] = obj_db.dbParameter("@agent_id", hid_Agent.Value, "Int32", "In");
            spParam[2] = obj_db.dbParameter("@type_lookup_code", ddl_Type.SelectedValue, "String", "In");
            // Session["u_id"] fills last_updated_by, last_update_login and created_by; if the
            // session lacks it, ToString throws before the procedure is called.
            spParam[3] = obj_db.dbParameter("@last_updated_by", Session["u_id"].ToString(), "Int32", "In");
            spParam[4] = obj_db.dbParameter("@segment1", txt_Porecno.Text, "String", "In");
            // Columns the page does not edit get Convert.DBNull.ToString() with their declared
            // type, so every procedure parameter is supplied even when the page has no value for
            // it.
            spParam[5] = obj_db.dbParameter("@summary_flag", Convert.DBNull.ToString(), "String", "In");
            spParam[6] = obj_db.dbParameter("@enabled_flag", Convert.DBNull.ToString(), "String", "In");
            spParam[7] = obj_db.dbParameter("@segment2", Convert.DBNull.ToString(), "String", "In");
            spParam[8] = obj_db.dbParameter("@segment3", Convert.DBNull.ToString(), "String", "In");
            spParam[9] = obj_db.dbParameter("@segment4", Convert.DBNull.ToString(), "String", "In");
            spParam[10] = obj_db.dbParameter("@segment5", Convert.DBNull.ToString(), "String", "In");
            spParam[11] = obj_db.dbParameter("@start_date_active", Convert.DBNull.ToString(), "DateTime", "In");
            spParam[12] = obj_db.dbParameter("@end_date_active", Convert.DBNull.ToString(), "DateTime", "In");
            spParam[13] = obj_db.dbParameter("@last_update_login", Session["u_id"].ToString(), "Int32", "In");
            spParam[14] = obj_db.dbParameter("@created_by", Session["u_id"].ToString(), "Int32", "In");
            spParam[15] = obj_db.dbParameter("@vendor_id", hid_Supplier.Value, "Int32", "In");
            spParam[16] = obj_db.dbParameter("@vendor_site_id", hid_Site.Value, "Int32", "In");
            spParam[17] = obj_db.dbParameter("@vendor_contact_id", hid_Contact.Value, "Int32", "In");
            spParam[18] = obj_db.dbParameter("@ship_to_location_id", hid_ShipLocation.Value, "Int32", "In");
            spParam[19] = obj_db.dbParameter("@bill_to_location_id", hid_billto.Value, "Int32", "In");
            spParam[20] = obj_db.dbParameter("@terms_id", Convert.DBNull.ToString(), "Int32", "In");
            spParam[21] = obj_db.dbParameter("@ship_via_lookup_code", Convert.DBNull.ToString(), "String", "In");
            spParam[22] = obj_db.dbParameter("@fob_lookup_code", Convert.DBNull.ToString(), "String", "In");
            spParam[23] = obj_db.dbParameter("@freight_terms_lookup_code", Convert.DBNull.ToString(), "String", "In");
            spParam[24] = obj_db.dbParameter("@status_lookup_code", Convert.DBNull.ToString(), "String", "In");
            spParam[25] = obj_db.dbParameter("@currency_code", ddl_Currency.SelectedValue, "String", "In");
            spParam[26] = obj_db.dbParameter("@rate_type", Convert.DBNull.ToString(), "String", "In");
            spParam[27] = obj_db.dbParameter("@rate_date", Convert.DBNull.ToString(), "DateTime", "In");
            spParam[28] = obj_db.dbParameter("@rate", Convert.DBNull.ToString(), "Int32", "In");
            spParam[29] = obj_db.dbParameter("@from_header_id", Convert.DBNull.ToString(), "Int32", "In");
            spParam[30] = obj_db.dbParameter("@from_type_lookup_code", Convert.DBNull.ToString(), "String", "In");
            spParam[31] = obj_db.dbParameter("@start_date", Convert.DBNull.ToString(), "DateTime", "In");
            spParam[32] = obj_db.dbParameter("@end_date", Convert.DBNull.ToString(), "DateTime", "In");
            spParam[33] = obj_db.dbParameter("@blanket_total_amount", Convert.DBNull.ToString(), "Int32", "In");
            spParam[34] = obj_db.dbParameter("@authorization_status", ddl_Status.SelectedValue, "String", "In");
            spParam[35] = obj_db.dbParameter("@revision_num", Convert.DBNull.ToString(), "Int32", "In");
            spParam[36] = obj_db.dbParameter("@revised_date", Convert.DBNull.ToString(), "DateTime", "In");
            spParam[37] = obj_db.dbParameter("@approved_flag", Convert.DBNull.ToString(), "String", "In");
            spParam[38] = obj_db.dbParameter("@approved_date", Convert.DBNull.ToString(), "DateTime", "In");
            spParam[39] = obj_db.dbParameter("@amount_limit", Convert.DBNull.ToString(), "Int32", "In");
            spParam[40] = obj_db.dbParameter("@min_release_amount", Convert.DBNull.ToString(), "Int32", "In");
            spParam[41] = obj_db.dbParameter("@note_to_authorizer", Convert.DBNull.ToString(), "String", "In");
            spParam[42] = obj_db.dbParameter("@note_to_vendor", Convert.DBNull.ToString(), "String", "In");
            spParam[43] = obj_db.dbParameter("@note_to_receiver", Convert.DBNull.ToString(), "String", "In");
            spParam[44] = obj_db.dbParameter("@print_count", Convert.DBNull.ToString(), "Int32", "In");
            spParam[45] = obj_db.dbParameter("@printed_date", Convert.DBNull.ToString(), "DateTime", "In");
            spParam[46] = obj_db.dbParameter("@vendor_order_num", Convert.DBNull.ToString(), "String", "In");
            spParam[47] = obj_db.dbParameter("@confirming_order_flag", Convert.DBNull.ToString(), "String", "In");
            spParam[48] = obj_db.dbParameter("@comments", txt_Desc.Text, "String", "In");
            spParam[49] = obj_db.dbParameter("@reply_date", Convert.DBNull.ToString(), "DateTime", "In");
            spParam[50] = obj_db.dbParameter("@reply_method_lookup_code", Convert.DBNull.ToString(), "String", "In");
            spParam[51] = obj_db.dbParameter("@rfq_close_date", Convert.DBNull.ToString(), "DateTime", "In");
            spParam[52] = obj_db.dbParameter("@quote_type_lookup_code", Convert.DBNull.ToString(), "String", "In");
            spParam[53] = obj_db.dbParameter("@quotation_class_code", Convert.DBNull.ToString(), "String", "In");
            spParam[54] = obj_db.dbParameter("@quote_warning_delay_unit", Convert.DBNull.ToString(), "String", "In");
            spParam[55] = obj_db.dbParameter("@quote_warning_delay", Convert.DBNull.ToString(), "Int32", "In");
            spParam[56] = obj_db.dbParameter("@quote_vendor_quote_number", Convert.DBNull.ToString(), "String", "In");
            spParam[57] = obj_db.dbParameter("@acceptance_required_flag", Convert.DBNull.ToString(), "String", "In");
            spParam[58] = obj_db.dbParameter("@acceptance_due_date", Convert.DBNull.ToString(), "DateTime", "In");
            spParam[59] = obj_db.dbParameter("@closed_date", Convert.DBNull.ToString(), "DateTime", "In");
            spParam[60] = obj_db.dbParameter("@user_hold_flag", Convert.DBNull.ToString(), "String", "In");
            spParam[61] = obj_db.dbParameter("@approval_required_flag", Convert.DBNull.ToString(), "String", "In");
            spParam[62] = obj_db.dbParameter("@cancel_flag", Convert.DBNull.ToString(), "String", "In");
            spParam[63] = obj_db.dbParameter("@firm_status_lookup_code", Convert.DBNull.ToString(), "String", "In");
            spParam[64] = obj_db.dbParameter("@firm_date", Convert.DBNull.ToString(), "DateTime", "In");
            spParam[65] = obj_db.dbParameter("@frozen_flag", Convert.DBNull.ToString(), "String", "In");
            spParam[66] = obj_db.dbParameter("@attribute_category", Convert.DBNull.ToString(), "String", "In");
            spParam[67] = obj_db.dbParameter("@attribute1", Convert.DBNull.ToString(), "String", "In");
            spParam[68] = obj_db.dbParameter("@attribute2", Convert.DBNull.ToString(), "String", "In");
            spParam[69] = obj_db.dbParameter("@attribute3", Convert.DBNull.ToString(), "String", "In");
            spParam[70] = obj_db.dbParameter("@attribute4", Convert.DBNull.ToString(), "String", "In");
            spParam[71] = obj_db.dbParameter("@attribute5", Convert.DBNull.ToString(), "String", "In");
            spParam[72] = obj_db.dbParameter("@attribute6", Convert.DBNull.ToString(), "String", "In");
            spParam[73] = obj_db.dbParameter("@attribute7", Convert.DBNull.ToString(), "String", "In");
            spParam[74] = obj_db.dbParameter("@attribute8", Convert.DBNull.ToString(), "String", "In");
            spParam[75] = obj_db.dbParameter("@attribute9", Convert.DBNull.ToString(), "String", "In");
            spParam[76] = obj_db.dbParameter("@attribute10", Convert.DBNull.ToString(), "String", "In");
            spParam[77] = obj_db.dbParameter("@attribute11", Convert.DBNull.ToString(), "String", "In");
            spParam[78] = obj_db.dbParameter("@attribute12", Convert.DBNull.ToString(), "String", "In");
            spParam[79] = obj_db.dbParameter("@attribute13", Convert.DBNull.ToString(), "String", "In");
            spParam[80] = obj_db.dbParameter("@attribute14", Convert.DBNull.ToString(), "String", "In");
            spParam[81] = obj_db.dbParameter("@attribute15", Convert.DBNull.ToString(), "String", "In");
            spParam[82] = obj_db.dbParameter("@closed_code", Convert.DBNull.ToString(), "String", "In");
            spParam[83] = obj_db.dbParameter("@ussgl_transaction_code", Convert.DBNull.ToString(), "String", "In");
            spParam[84] = obj_db.dbParameter("@government_context", Convert.DBNull.ToString(), "String", "In");
            spParam[85] = obj_db.dbParameter("@request_id", Convert.DBNull.ToString(), "Int32", "In");
            spParam[86] = obj_db.dbParameter("@program_application_id", Convert.DBNull.ToString(), "Int32", "In");
            spParam[87] = obj_db.dbParameter("@program_id", Convert.DBNull.ToString(), "Int32", "In");
            spParam[88] = obj_db.dbParameter("@program_update_date", Convert.DBNull.ToString(), "DateTime", "In");
            // OrgID is filled by btn_lov_OperatingUnit_Click or by GetAll, so the business group
            // id chosen in that lookup is what is stored as org_id.
            spParam[89] = obj_db.dbParameter("@org_id", OrgID.Value, "Int32", "In");
            spParam[90] = obj_db.dbParameter("@supply_agreement_flag", Convert.DBNull.ToString(), "String", "In");
            spParam[91] = obj_db.dbParameter("@edi_processed_flag", Convert.DBNull.ToString(), "String", "In");
            spParam[92] = obj_db.dbParameter("@edi_processed_status", Convert.DBNull.ToString(), "String", "In");
            spParam[93] = obj_db.dbParameter("@global_attribute_category", Convert.DBNull.ToString(), "String", "In");
            spParam[94] = obj_db.dbParameter("@global_attribute1", Convert.DBNull.ToString(), "String", "In");
            spParam[95] = obj_db.dbParameter("@global_attribute2", Convert.DBNull.ToString(), "String", "In");
            spParam[96] = obj_db.dbParameter("@global_attribute3", Convert.DBNull.ToString(), "String", "In");
            spParam[97] = obj_db.dbParameter("@global_attribute4", Convert.DBNull.ToString(), "String", "In");
            spParam[98] = obj_db.dbParameter("@global_attribute5", Convert.DBNull.ToString(), "String", "In");
            spParam[99] = obj_db.dbParameter("@global_attribute6", Convert.DBNull.ToString(), "String", "In");
            spParam[100] = obj_db.dbParameter("@global_attribute7", Convert.DBNull.ToString(), "String", "In");
            spParam[101] = obj_db.dbParameter("@global_attribute8", Convert.DBNull.ToString(), "String", "In");
            spParam[102] = obj_db.dbParameter("@global_attribute9", Convert.DBNull.ToString(), "String", "In");
            spParam[103] = obj_db.dbParameter("@global_attribute10", Convert.DBNull.ToString(), "String", "In");
            spParam[104] = obj_db.dbParameter("@global_attribute11", Convert.DBNull.ToString(), "String", "In");
            spParam[105] = obj_db.dbParameter("@global_attribute12", Convert.DBNull.ToString(), "String", "In");
            spParam[106] = obj_db.dbParameter("@global_attribute13", Convert.DBNull.ToString(), "String", "In");
            spParam[107] = obj_db.dbParameter("@global_attribute14", Convert.DBNull.ToString(), "String", "In");
            spParam[108] = obj_db.dbParameter("@global_attribute15", Convert.DBNull.ToString(), "String", "In");
            spParam[109] = obj_db.dbParameter("@global_attribute16", Convert.DBNull.ToString(), "String", "In");
            spParam[110] = obj_db.dbParameter("@global_attribute17", Convert.DBNull.ToString(), "String", "In");
            spParam[111] = obj_db.dbParameter("@global_attribute18", Convert.DBNull.ToString(), "String", "In");
            spParam[112] = obj_db.dbParameter("@global_attribute19", Convert.DBNull.ToString(), "String", "In");
            spParam[113] = obj_db.dbParameter("@global_attribute20", Convert.DBNull.ToString(), "String", "In");
            spParam[114] = obj_db.dbParameter("@interface_source_code", Convert.DBNull.ToString(), "String", "In");
            spParam[115] = obj_db.dbParameter("@reference_num", Convert.DBNull.ToString(), "String", "In");
            spParam[116] = obj_db.dbParameter("@wf_item_type", Convert.DBNull.ToString(), "String", "In");
            spParam[117] = obj_db.dbParameter("@wf_item_key", Convert.DBNull.ToString(), "String", "In");
            spParam[118] = obj_db.dbParameter("@mrc_rate_type", Convert.DBNull.ToString(), "String", "In");
            spParam[119] = obj_db.dbParameter("@mrc_rate_date", Convert.DBNull.ToString(), "String", "In");
            spParam[120] = obj_db.dbParameter("@mrc_rate", Convert.DBNull.ToString(), "String", "In");
            // txt_PCard is the only text box in this array sent as Int32; GetAll puts pcard_id
            // back into it on load.
            spParam[121] = obj_db.dbParameter("@pcard_id", txt_PCard.Text, "Int32", "In");
            spParam[122] = obj_db.dbParameter("@price_update_tolerance", Convert.DBNull.ToString(), "Int32", "In");
            spParam[123] = obj_db.dbParameter("@pay_on_code", Convert.DBNull.ToString(), "String", "In");
            spParam[124] = obj_db.dbParameter("@xml_flag", Convert.DBNull.ToString(), "String", "In");
            spParam[125] = obj_db.dbParameter("@xml_send_date", Convert.DBNull.ToString(), "DateTime", "In");
            spParam[126] = obj_db.dbParameter("@xml_change_send_date", Convert.DBNull.ToString(), "DateTime", "In");
            spParam[127] = obj_db.dbParameter("@global_agreement_flag", Convert.DBNull.ToString(), "String", "In");
            spParam[128] = obj_db.dbParameter("@consigned_consumption_flag", Convert.DBNull.ToString(), "String", "In");
            spParam[129] = obj_db.dbParameter("@cbc_accounting_date", Convert.DBNull.ToString(), "DateTime", "In");
            spParam[130] = obj_db.dbParameter("@consume_req_demand_flag", Convert.DBNull.ToString(), "String", "In");
            spParam[131] = obj_db.dbParameter("@change_requested_by", Convert.DBNull.ToString(), "String", "In");
            spParam[132] = obj_db.dbParameter("@shipping_control", Convert.DBNull.ToString(), "String", "In");
            spParam[133] = obj_db.dbParameter("@conterms_exist_flag", Convert.DBNull.ToString(), "String", "In");
            spParam[134] = obj_db.dbParameter("@conterms_articles_upd_date", Convert.DBNull.ToString(), "DateTime", "In");
            spParam[135] = obj_db.dbParameter("@conterms_deliv_upd_date", Convert.DBNull.ToString(), "DateTime", "In");
            spParam[136] = obj_db.dbParameter("@encumbrance_required", Convert.DBNull.ToString(), "String", "In");
            spParam[137] = obj_db.dbParameter("@pending_signature_flag", Convert.DBNull.ToString(), "String", "In");
            spParam[138] = obj_db.dbParameter("@change_summary", Convert.DBNull.ToString(), "String", "In");
            spParam[139] = obj_db.dbParameter("@encumbrance_required_flag", Convert.DBNull.ToString(), "String", "In");
            spParam[140] = obj_db.dbParameter("@document_creation_method", Convert.DBNull.ToString(), "String", "In");
            spParam[141] = obj_db.dbParameter("@submit_date", Convert.DBNull.ToString(), "DateTime", "In");
            spParam[142] = obj_db.dbParameter("@supplier_notif_method", Convert.DBNull.ToString(), "String", "In");
            spParam[143] = obj_db.dbParameter("@fax", Convert.DBNull.ToString(), "String", "In");
            spParam[144] = obj_db.dbParameter("@email_address", Convert.DBNull.ToString(), "String", "In");
            spParam[145] = obj_db.dbParameter("@retro_price_comm_updates_flag", Convert.DBNull.ToString(), "String", "In");
            spParam[146] = obj_db.dbParameter("@retro_price_apply_updates_flag", Convert.DBNull.ToString(), "String", "In");
            spParam[147] = obj_db.dbParameter("@update_sourcing_rules_flag", Convert.DBNull.ToString(), "String", "In");
            spParam[148] = obj_db.dbParameter("@auto_sourcing_flag", Convert.DBNull.ToString(), "String", "In");
            spParam[149] = obj_db.dbParameter("@created_language", Convert.DBNull.ToString(), "String", "In");
            spParam[150] = obj_db.dbParameter("@cpa_reference", Convert.DBNull.ToString(), "Int32", "In");
            spParam[151] = obj_db.dbParameter("@lock_owner_role", Convert.DBNull.ToString(), "String", "In");
            spParam[152] = obj_db.dbParameter("@lock_owner_user_id", Convert.DBNull.ToString(), "Int32", "In");
            spParam[153] = obj_db.dbParameter("@supplier_auth_enabled_flag", Convert.DBNull.ToString(), "String", "In");
            spParam[154] = obj_db.dbParameter("@cat_admin_auth_enabled_flag", Convert.DBNull.ToString(), "String", "In");
            spParam[155] = obj_db.dbParameter("@style_id", Convert.DBNull.ToString(), "Int32", "In");
            spParam[156] = obj_db.dbParameter("@tax_attribute_update_code", Convert.DBNull.ToString(), "String", "In");
            spParam[157] = obj_db.dbParameter("@last_updated_program", Convert.DBNull.ToString(), "String", "In");
            spParam[158] = obj_db.dbParameter("@enable_all_sites", Convert.DBNull.ToString(), "String", "In");
            spParam[159] = obj_db.dbParameter("@pay_when_paid", Convert.DBNull.ToString(), "String", "In");
            spParam[160] = obj_db.dbParameter("@comm_rev_num", Convert.DBNull.ToString(), "Int32", "In");
            spParam[161] = obj_db.dbParameter("@clm_document_number", Convert.DBNull.ToString(), "String", "In");
            spParam[162] = obj_db.dbParameter("@otm_status_code", Convert.DBNull.ToString(), "String", "In");
            spParam[163] = obj_db.dbParameter("@otm_recovery_flag", Convert.DBNull.ToString(), "String", "In");
            // Tells the procedure whether this call inserts or updates.
            spParam[164] = obj_db.dbParameter("@DML_TYPE", dml_type, "String", "In");
            // Output parameter at index 165; the same number is passed as the last argument below,
            // so the two must change together.
            spParam[165] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
            // The returned string becomes the header id kept for the rest of the page's life.
            // GetAllDetail, the line saves and the Shipment button all key on it.
            hid_po_header_id.Value = obj_db.ExecuteSP_GetReturnStringVal("Sp_DML_VALVIVEL_PO_HEADERS_ALL", spParam, 165);
        }
        /// <summary>
        /// Reads one header by id and copies its columns into the header controls. That means the
        /// id hidden fields and the display text beside them (OrganizationName, VendorName,
        /// SiteName, Contact, Shipto, Billto), which the procedure returns with the ids. Page_Load
        /// is its only caller, and it runs before the dropdowns are bound.
        /// </summary>
        private void GetAll()
        {

            obj_db = new Database();
            ds = new DataSet();

            spParam = new System.Data.SqlClient.SqlParameter[1];
            // Sent as String here, while DML and GetAllDetail send the same hidden value as Int32.
            spParam[0] = obj_db.dbParameter("@po_header_id", hid_po_header_id.Value, "String", "In");
            ds = obj_db.Local_GetDataSetSP("Sp_Getall_VALVIVEL_PO_HEADERS_ALL", spParam);
            if (ds.Tables[0].Rows.Count > 0)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // Reassigns the id from the returned row, so the value held afterward is what
                    // the database returns rather than the decrypted query string text.
                    hid_po_header_id.Value = ds.Tables[0].Rows[0]["po_header_id"].ToString();
                    OrgID.Value = ds.Tables[0].Rows[0]["ORG_ID"].ToString();
                    txt_OperatingUnit.Text = ds.Tables[0].Rows[0]["OrganizationName"].ToString();
                    // ToString on the creation_date value formats it with the server's current
                    // culture, so this box shows whatever date format that culture uses.
                    txt_createdate.Text = ds.Tables[0].Rows[0]["creation_date"].ToString();
                    txt_Porecno.Text = ds.Tables[0].Rows[0]["SEGMENT1"].ToString();
                    // These SelectedValue assignments, with currency and status below, run before
                    // BindType, BindCurrency and BindStatus, so they take effect when those lists
                    // are bound, not here.
                    ddl_Type.SelectedValue = ds.Tables[0].Rows[0]["type_lookup_code"].ToString();
                    hid_Supplier.Value = ds.Tables[0].Rows[0]["vendor_id"].ToString();
                    txt_Suppier.Text = ds.Tables[0].Rows[0]["VendorName"].ToString();
                    hid_Site.Value = ds.Tables[0].Rows[0]["vendor_site_id"].ToString();
                    txt_Site.Text = ds.Tables[0].Rows[0]["SiteName"].ToString();
                    hid_Contact.Value = ds.Tables[0].Rows[0]["vendor_contact_id"].ToString();
                    txt_Contact.Text = ds.Tables[0].Rows[0]["Contact"].ToString();
                    hid_ShipLocation.Value = ds.Tables[0].Rows[0]["ship_to_location_id"].ToString();
                    txt_shipto.Text = ds.Tables[0].Rows[0]["Shipto"].ToString();
                    hid_billto.Value = ds.Tables[0].Rows[0]["bill_to_location_id"].ToString();
                    txt_billto.Text = ds.Tables[0].Rows[0]["Billto"].ToString();
                    ddl_Currency.SelectedValue = ds.Tables[0].Rows[0]["currency_code"].ToString();
                    ddl_Status.SelectedValue = ds.Tables[0].Rows[0]["authorization_status"].ToString();
                    txt_PCard.Text = ds.Tables[0].Rows[0]["pcard_id"].ToString();
                    txt_Desc.Text = ds.Tables[0].Rows[0]["Comments"].ToString();
                }
            }
        }
        /// <summary>
        /// Writes one PO line through the line DML procedure. Its 32 string arguments are
        /// positional, so every caller must keep the order of this signature, and an empty string
        /// means no value. The header id comes from hid_po_header_id and the audit fields from
        /// session. Every column the page does not edit is sent as a placeholder.
        /// </summary>
        private void DML_Detailline(string dml_type, string line_num, string ItemID, string LineID,
            string item_description, string unit_meas_lookup_code, string quantity, string unit_price, string Amount,
            string VENDOR_PRODUCT_NUM, string SECONDARY_UNIT_OF_MEASURE, string SECONDARY_QUANTITY, string line_type_id,
            string item_revision, string job_id, string category_id, string LIST_PRICE_PER_UNIT, string Market_Price,
            string Price_Type_Lookup_Code, string Allow_Price_Override_Flag, string Not_To_Exceed_Price,
            string Contract_Num, string oke_contract_header_id, string Oke_Contract_Version_Id, string Note_To_Vendor,
            string UN_NUMBER_ID, string HAZARD_CLASS_ID, string Capital_Expense_Flag, string Transaction_Reason_Code,
            string contractor_first_name, string contractor_last_name, string start_date)
        {

            obj_db = new Database();
            // 162 = 160 column parameters + @DML_TYPE + @POUT, with the output at index 161.
            spParam = new System.Data.SqlClient.SqlParameter[162];

            spParam[0] = obj_db.dbParameter("@po_line_id", LineID, "Int32", "In");
            // last_updated_by and created_by use Session["u_id"], while last_update_login below
            // uses Session["s_id"], so a line save needs both session values or ToString throws.
            spParam[1] = obj_db.dbParameter("@last_updated_by", Session["u_id"].ToString(), "Int32", "In");
            spParam[2] = obj_db.dbParameter("@po_header_id", hid_po_header_id.Value, "Int32", "In");
            spParam[3] = obj_db.dbParameter("@line_type_id", line_type_id, "Int32", "In");
            spParam[4] = obj_db.dbParameter("@line_num", line_num, "Int32", "In");
            spParam[5] = obj_db.dbParameter("@last_update_login", Session["s_id"].ToString(), "Int32", "In");
            spParam[6] = obj_db.dbParameter("@created_by", Session["u_id"].ToString(), "Int32", "In");
            spParam[7] = obj_db.dbParameter("@item_id", ItemID, "Int32", "In");
            spParam[8] = obj_db.dbParameter("@item_revision", item_revision, "String", "In");

            spParam[9] = obj_db.dbParameter("@category_id", category_id, "Int32", "In");
            spParam[10] = obj_db.dbParameter("@item_description", item_description, "String", "In");
            spParam[11] = obj_db.dbParameter("@unit_meas_lookup_code", unit_meas_lookup_code, "String", "In");
            spParam[12] = obj_db.dbParameter("@quantity_committed", Convert.DBNull.ToString(), "Int32", "In");
            spParam[13] = obj_db.dbParameter("@committed_amount", Convert.DBNull.ToString(), "Int32", "In");
            spParam[14] = obj_db.dbParameter("@allow_price_override_flag", Allow_Price_Override_Flag, "String", "In");
            // Numeric inputs that may be left blank are tested for "" and given the DBNull
            // placeholder instead of the typed text. unit_price and quantity just below are passed
            // exactly as typed.
            spParam[15] = obj_db.dbParameter("@not_to_exceed_price", Not_To_Exceed_Price == "" ? Convert.DBNull.ToString() : Not_To_Exceed_Price, "Double", "In");
            spParam[16] = obj_db.dbParameter("@list_price_per_unit", LIST_PRICE_PER_UNIT == "" ? Convert.DBNull.ToString() : LIST_PRICE_PER_UNIT, "Double", "In");
            spParam[17] = obj_db.dbParameter("@unit_price", unit_price, "Double", "In");
            spParam[18] = obj_db.dbParameter("@quantity", quantity, "Int32", "In");
            spParam[19] = obj_db.dbParameter("@un_number_id", UN_NUMBER_ID == "" ? Convert.DBNull.ToString() : UN_NUMBER_ID, "Int32", "In");
            spParam[20] = obj_db.dbParameter("@hazard_class_id", HAZARD_CLASS_ID == "" ? Convert.DBNull.ToString() : HAZARD_CLASS_ID, "Int32", "In");
            spParam[21] = obj_db.dbParameter("@note_to_vendor", Note_To_Vendor, "String", "In");
            spParam[22] = obj_db.dbParameter("@from_header_id", Convert.DBNull.ToString(), "Int32", "In");
            spParam[23] = obj_db.dbParameter("@from_line_id", Convert.DBNull.ToString(), "Int32", "In");
            spParam[24] = obj_db.dbParameter("@min_order_quantity", Convert.DBNull.ToString(), "Int32", "In");
            spParam[25] = obj_db.dbParameter("@max_order_quantity", Convert.DBNull.ToString(), "Int32", "In");
            spParam[26] = obj_db.dbParameter("@qty_rcv_tolerance", Convert.DBNull.ToString(), "Int32", "In");
            spParam[27] = obj_db.dbParameter("@over_tolerance_error_flag", Convert.DBNull.ToString(), "String", "In");
            spParam[28] = obj_db.dbParameter("@market_price", Market_Price == "" ? Convert.DBNull.ToString() : Market_Price, "Double", "In");
            // Flag and text columns the page does not edit are sent as the literal "", and numeric
            // and date ones as Convert.DBNull.ToString().
            spParam[29] = obj_db.dbParameter("@unordered_flag", "", "String", "In");
            spParam[30] = obj_db.dbParameter("@closed_flag", "", "String", "In");
            spParam[31] = obj_db.dbParameter("@user_hold_flag", "", "String", "In");
            spParam[32] = obj_db.dbParameter("@cancel_flag", "", "String", "In");
            spParam[33] = obj_db.dbParameter("@cancelled_by", Convert.DBNull.ToString(), "Int32", "In");
            spParam[34] = obj_db.dbParameter("@cancel_date", Convert.DBNull.ToString(), "DateTime", "In");
            spParam[35] = obj_db.dbParameter("@cancel_reason", "", "String", "In");
            spParam[36] = obj_db.dbParameter("@firm_status_lookup_code", "", "String", "In");
            spParam[37] = obj_db.dbParameter("@firm_date", Convert.DBNull.ToString(), "DateTime", "In");
            spParam[38] = obj_db.dbParameter("@vendor_product_num", VENDOR_PRODUCT_NUM, "String", "In");
            spParam[39] = obj_db.dbParameter("@contract_num", Contract_Num, "String", "In");
            spParam[40] = obj_db.dbParameter("@taxable_flag", "", "String", "In");
            spParam[41] = obj_db.dbParameter("@tax_name", "", "String", "In");
            spParam[42] = obj_db.dbParameter("@type_1099", "", "String", "In");
            spParam[43] = obj_db.dbParameter("@capital_expense_flag", Capital_Expense_Flag, "String", "In");
            spParam[44] = obj_db.dbParameter("@negotiated_by_preparer_flag", "", "String", "In");
            spParam[45] = obj_db.dbParameter("@attribute_category", "", "String", "In");
            spParam[46] = obj_db.dbParameter("@attribute1", "", "String", "In");
            spParam[47] = obj_db.dbParameter("@attribute2", "", "String", "In");
            spParam[48] = obj_db.dbParameter("@attribute3", "", "String", "In");
            spParam[49] = obj_db.dbParameter("@attribute4", "", "String", "In");
            spParam[50] = obj_db.dbParameter("@attribute5", "", "String", "In");
            spParam[51] = obj_db.dbParameter("@attribute6", "", "String", "In");
            spParam[52] = obj_db.dbParameter("@attribute7", "", "String", "In");
            spParam[53] = obj_db.dbParameter("@attribute8", "", "String", "In");
            spParam[54] = obj_db.dbParameter("@attribute9", "", "String", "In");
            spParam[55] = obj_db.dbParameter("@attribute10", "", "String", "In");
            spParam[56] = obj_db.dbParameter("@reference_num", "", "String", "In");
            spParam[57] = obj_db.dbParameter("@attribute11", "", "String", "In");
            spParam[58] = obj_db.dbParameter("@attribute12", "", "String", "In");
            spParam[59] = obj_db.dbParameter("@attribute13", "", "String", "In");
            spParam[60] = obj_db.dbParameter("@attribute14", "", "String", "In");
            spParam[61] = obj_db.dbParameter("@attribute15", "", "String", "In");
            spParam[62] = obj_db.dbParameter("@min_release_amount", Convert.DBNull.ToString(), "Int32", "In");
            spParam[63] = obj_db.dbParameter("@price_type_lookup_code", Price_Type_Lookup_Code, "String", "In");
            spParam[64] = obj_db.dbParameter("@closed_code", "", "String", "In");
            spParam[65] = obj_db.dbParameter("@price_break_lookup_code", "", "String", "In");
            spParam[66] = obj_db.dbParameter("@ussgl_transaction_code", "", "String", "In");
            spParam[67] = obj_db.dbParameter("@government_context", "", "String", "In");
            spParam[68] = obj_db.dbParameter("@request_id", Convert.DBNull.ToString(), "Int32", "In");
            spParam[69] = obj_db.dbParameter("@program_application_id", Convert.DBNull.ToString(), "Int32", "In");
            spParam[70] = obj_db.dbParameter("@program_id", Convert.DBNull.ToString(), "Int32", "In");
            spParam[71] = obj_db.dbParameter("@program_update_date", Convert.DBNull.ToString(), "DateTime", "In");
            spParam[72] = obj_db.dbParameter("@closed_date", Convert.DBNull.ToString(), "DateTime", "In");
            spParam[73] = obj_db.dbParameter("@closed_reason", "", "String", "In");
            spParam[74] = obj_db.dbParameter("@closed_by", Convert.DBNull.ToString(), "Int32", "In");
            spParam[75] = obj_db.dbParameter("@transaction_reason_code", Transaction_Reason_Code, "String", "In");
            // The line's org_id is sent as a placeholder; only the header save passes OrgID.
            spParam[76] = obj_db.dbParameter("@org_id", Convert.DBNull.ToString(), "Int32", "In");
            spParam[77] = obj_db.dbParameter("@qc_grade", "", "String", "In");
            spParam[78] = obj_db.dbParameter("@base_uom", "", "String", "In");
            spParam[79] = obj_db.dbParameter("@base_qty", Convert.DBNull.ToString(), "Int32", "In");
            spParam[80] = obj_db.dbParameter("@secondary_uom", "", "String", "In");
            spParam[81] = obj_db.dbParameter("@secondary_qty", Convert.DBNull.ToString(), "Int32", "In");
            spParam[82] = obj_db.dbParameter("@global_attribute_category", "", "String", "In");
            spParam[83] = obj_db.dbParameter("@global_attribute1", "", "String", "In");
            spParam[84] = obj_db.dbParameter("@global_attribute2", "", "String", "In");
            spParam[85] = obj_db.dbParameter("@global_attribute3", "", "String", "In");
            spParam[86] = obj_db.dbParameter("@global_attribute4", "", "String", "In");
            spParam[87] = obj_db.dbParameter("@global_attribute5", "", "String", "In");
            spParam[88] = obj_db.dbParameter("@global_attribute6", "", "String", "In");
            spParam[89] = obj_db.dbParameter("@global_attribute7", "", "String", "In");
            spParam[90] = obj_db.dbParameter("@global_attribute8", "", "String", "In");
            spParam[91] = obj_db.dbParameter("@global_attribute9", "", "String", "In");
            spParam[92] = obj_db.dbParameter("@global_attribute10", "", "String", "In");
            spParam[93] = obj_db.dbParameter("@global_attribute11", "", "String", "In");
            spParam[94] = obj_db.dbParameter("@global_attribute12", "", "String", "In");
            spParam[95] = obj_db.dbParameter("@global_attribute13", "", "String", "In");
            spParam[96] = obj_db.dbParameter("@global_attribute14", "", "String", "In");
            spParam[97] = obj_db.dbParameter("@global_attribute15", "", "String", "In");
            spParam[98] = obj_db.dbParameter("@global_attribute16", "", "String", "In");
            spParam[99] = obj_db.dbParameter("@global_attribute17", "", "String", "In");
            spParam[100] = obj_db.dbParameter("@global_attribute18", "", "String", "In");
            spParam[101] = obj_db.dbParameter("@global_attribute19", "", "String", "In");
            spParam[102] = obj_db.dbParameter("@global_attribute20", "", "String", "In");
            spParam[103] = obj_db.dbParameter("@line_reference_num", "", "String", "In");
            spParam[104] = obj_db.dbParameter("@project_id", Convert.DBNull.ToString(), "Int32", "In");
            spParam[105] = obj_db.dbParameter("@task_id", Convert.DBNull.ToString(), "Int32", "In");
            spParam[106] = obj_db.dbParameter("@expiration_date", Convert.DBNull.ToString(), "DateTime", "In");
            spParam[107] = obj_db.dbParameter("@tax_code_id", Convert.DBNull.ToString(), "Int32", "In");
            spParam[108] = obj_db.dbParameter("@oke_contract_header_id", oke_contract_header_id == "" ? Convert.DBNull.ToString() : oke_contract_header_id, "Int32", "In");
            spParam[109] = obj_db.dbParameter("@oke_contract_version_id", Oke_Contract_Version_Id == "" ? Convert.DBNull.ToString() : Oke_Contract_Version_Id, "Int32", "In");
            spParam[110] = obj_db.dbParameter("@secondary_quantity", SECONDARY_QUANTITY == "" ? Convert.DBNull.ToString() : SECONDARY_QUANTITY, "Int32", "In");
            spParam[111] = obj_db.dbParameter("@secondary_unit_of_measure", SECONDARY_UNIT_OF_MEASURE, "String", "In");
            spParam[112] = obj_db.dbParameter("@preferred_grade", "", "String", "In");
            spParam[113] = obj_db.dbParameter("@auction_header_id", Convert.DBNull.ToString(), "Int32", "In");
            spParam[114] = obj_db.dbParameter("@auction_display_number", "", "String", "In");
            spParam[115] = obj_db.dbParameter("@auction_line_number", Convert.DBNull.ToString(), "Int32", "In");
            spParam[116] = obj_db.dbParameter("@bid_number", Convert.DBNull.ToString(), "Int32", "In");
            spParam[117] = obj_db.dbParameter("@bid_line_number", Convert.DBNull.ToString(), "Int32", "In");
            spParam[118] = obj_db.dbParameter("@retroactive_date", Convert.DBNull.ToString(), "DateTime", "In");
            spParam[119] = obj_db.dbParameter("@supplier_ref_number", "", "String", "In");
            spParam[120] = obj_db.dbParameter("@contract_id", Convert.DBNull.ToString(), "Int32", "In");
            // start_date is the raw text of GridView5's txt_StartDate for the handlers that read
            // it, and "" from GridView1_RowCommand and GridView2_RowCommand.
            spParam[121] = obj_db.dbParameter("@start_date", start_date, "DateTime", "In");
            spParam[122] = obj_db.dbParameter("@amount", Amount == "" ? Convert.DBNull.ToString() : Amount, "Double", "In");
            spParam[123] = obj_db.dbParameter("@job_id", job_id == "" ? Convert.DBNull.ToString() : job_id, "Int32", "In");
            spParam[124] = obj_db.dbParameter("@contractor_first_name", contractor_first_name, "String", "In");
            spParam[125] = obj_db.dbParameter("@contractor_last_name", contractor_last_name, "String", "In");
            spParam[126] = obj_db.dbParameter("@from_line_location_id", Convert.DBNull.ToString(), "Int32", "In");
            spParam[127] = obj_db.dbParameter("@order_type_lookup_code", "", "String", "In");
            spParam[128] = obj_db.dbParameter("@purchase_basis", "", "String", "In");
            spParam[129] = obj_db.dbParameter("@matching_basis", "", "String", "In");
            spParam[130] = obj_db.dbParameter("@svc_amount_notif_sent", "", "String", "In");
            spParam[131] = obj_db.dbParameter("@svc_completion_notif_sent", "", "String", "In");
            spParam[132] = obj_db.dbParameter("@base_unit_price", Convert.DBNull.ToString(), "Int32", "In");
            spParam[133] = obj_db.dbParameter("@manual_price_change_flag", "", "String", "In");
            spParam[134] = obj_db.dbParameter("@retainage_rate", Convert.DBNull.ToString(), "Int32", "In");
            spParam[135] = obj_db.dbParameter("@max_retainage_amount", Convert.DBNull.ToString(), "Int32", "In");
            spParam[136] = obj_db.dbParameter("@progress_payment_rate", Convert.DBNull.ToString(), "Int32", "In");
            spParam[137] = obj_db.dbParameter("@recoupment_rate", Convert.DBNull.ToString(), "Int32", "In");
            spParam[138] = obj_db.dbParameter("@catalog_name", "", "String", "In");
            spParam[139] = obj_db.dbParameter("@supplier_part_auxid", "", "String", "In");
            spParam[140] = obj_db.dbParameter("@ip_category_id", Convert.DBNull.ToString(), "Int32", "In");
            spParam[141] = obj_db.dbParameter("@tax_attribute_update_code", "", "String", "In");
            spParam[142] = obj_db.dbParameter("@last_updated_program", "", "String", "In");
            spParam[143] = obj_db.dbParameter("@group_line_id", Convert.DBNull.ToString(), "Int32", "In");
            spParam[144] = obj_db.dbParameter("@line_num_display", "", "String", "In");
            spParam[145] = obj_db.dbParameter("@clm_info_flag", "", "String", "In");
            spParam[146] = obj_db.dbParameter("@clm_option_indicator", "", "String", "In");
            spParam[147] = obj_db.dbParameter("@clm_base_line_num", Convert.DBNull.ToString(), "Int32", "In");
            spParam[148] = obj_db.dbParameter("@clm_option_num", Convert.DBNull.ToString(), "Int32", "In");
            spParam[149] = obj_db.dbParameter("@clm_option_from_date", Convert.DBNull.ToString(), "DateTime", "In");
            spParam[150] = obj_db.dbParameter("@clm_option_to_date", Convert.DBNull.ToString(), "DateTime", "In");
            spParam[151] = obj_db.dbParameter("@clm_funded_flag", "", "String", "In");
            spParam[152] = obj_db.dbParameter("@contract_type", "", "String", "In");
            spParam[153] = obj_db.dbParameter("@cost_constraint", "", "String", "In");
            spParam[154] = obj_db.dbParameter("@clm_idc_type", "", "String", "In");
            spParam[155] = obj_db.dbParameter("@uda_template_id", Convert.DBNull.ToString(), "Int32", "In");
            spParam[156] = obj_db.dbParameter("@user_document_status", "", "String", "In");
            spParam[157] = obj_db.dbParameter("@draft_id", Convert.DBNull.ToString(), "Int32", "In");
            spParam[158] = obj_db.dbParameter("@clm_exercised_flag", "", "String", "In");
            spParam[159] = obj_db.dbParameter("@clm_exercised_date", Convert.DBNull.ToString(), "DateTime", "In");
            // Receives the "I" or "U" chosen in GridView1_RowCommand; the other handlers always
            // pass "U".
            spParam[160] = obj_db.dbParameter("@DML_TYPE", dml_type, "String", "In");
            spParam[161] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
            // LineID is a by-value parameter, so the value assigned here stays inside this method;
            // the handlers see the saved line only after rebinding the grids from the database.
            LineID = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_VALVIVEL_PO_LINES_ALL", spParam, 161);
        }
        /// <summary>
        /// Produces the text of spParam assignment statements for the line DML procedure from SQL
        /// Server's catalog views. For each parameter it writes one statement of the shape used in
        /// DML_Detailline, numbered by its row position. The results are collected into a
        /// one-column DataTable that is local to this method.
        /// </summary>
        public void GenDmlScript()
        {
            List<String> lst = new List<String>();
            DataTable dt = new DataTable();
            obj_db = new Database();
            ds = new DataSet();
            // Joins sys.parameters to sys.procedures by object_id and to sys.types on both
            // system_type_id and user_type_id, so each parameter of the named procedure yields one
            // row with its declared type name.
            ds = obj_db.Local_GetDataSet("select sys.parameters.name as param,sys.types.name as type from sys.parameters  inner join sys.procedures on parameters.object_id = procedures.object_id inner join sys.types on parameters.system_type_id = types.system_type_id AND parameters.user_type_id = types.user_type_id where procedures.name = 'SP_DML_VALVIVEL_PO_LINES_ALL'");
            if (ds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    string param = ds.Tables[0].Rows[i]["param"].ToString();
                    string type = ds.Tables[0].Rows[i]["type"].ToString();
                    // Maps varchar to String, numeric to Int32 and datetime to DateTime; any other
                    // type name, such as int or nvarchar, is left as the SQL name and written out
                    // unchanged.
                    if (type == "varchar")
                    {
                        type = "String";
                    }
                    else if (type == "numeric")
                    {
                        type = "Int32";
                    }
                    else if (type == "datetime")
                    {
                        type = "DateTime";
                    }
                    // Int32 and DateTime get the DBNull placeholder and every other type the empty
                    // literal, as DML_Detailline does for most unused columns. Example: a numeric
                    // @quantity as the nineteenth catalog row (i = 18) yields spParam[18] =
                    // obj_db.dbParameter("@quantity",Convert.DBNull.ToString(),"Int32","In");
                    if (type == "Int32" || type == "DateTime")
                    {
                        lst.Add("spParam[" + i + "] = obj_db.dbParameter(\"" + param + "\",Convert.DBNull.ToString(),\"" + type + "\",\"In\");");
                    }
                    else
                    {
                        lst.Add("spParam[" + i + "] = obj_db.dbParameter(\"" + param + "\",\"\",\"" + type + "\",\"In\");");
                    }


                }
                // Each generated statement becomes one row of column1, in the same order as the
                // catalog rows were read.
                DataTable dtScripts = new DataTable();
                dtScripts.Columns.Add("column1", typeof(string));
                foreach (string scriptvalue in lst)
                {
                    DataRow dr = dtScripts.NewRow();
                    dr["column1"] = scriptvalue;
                    dtScripts.Rows.Add(dr);
                }
            }
        }
        #endregion
        /// <summary>
        /// For each data row of GridView1 (header and footer rows are skipped), binds the line type
        /// dropdown, then restores the row's saved value from hid_line_type. The bind must come
        /// first, because setting SelectedValue on a list that already has items requires the value
        /// to be one of them.
        /// </summary>
        protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                DropDownList ddl_line_type = (DropDownList)e.Row.FindControl("ddl_line_type");
                // One lookup query per row, so a grid with ten saved lines plus the blank row runs
                // the procedure eleven times.
                BindLineType(ddl_line_type);
                HiddenField hid_ddl_line_type = (HiddenField)e.Row.FindControl("hid_line_type");
                // An empty value means no line type is saved, which leaves the "--- Select ---"
                // item at index 0 as the shown choice.
                if (hid_ddl_line_type.Value != "")
                {
                    ddl_line_type.SelectedValue = hid_ddl_line_type.Value;
                }
            }
        }
        /// <summary>
        /// Same pattern for GridView2: bind the price type list for the row, then select the value
        /// held in hid_Pricetpe when it is not empty.
        /// </summary>
        protected void GridView2_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                DropDownList ddl_pr_type = (DropDownList)e.Row.FindControl("ddl_pr_type");
                HiddenField hid_ddl_pr_type = (HiddenField)e.Row.FindControl("hid_Pricetpe");
                // The bind runs before the selection for the same reason as in
                // GridView1_RowDataBound: the saved value has to be among the list items when it
                // is assigned.
                BindPriceType(ddl_pr_type);
                if (hid_ddl_pr_type.Value != "")
                {
                    ddl_pr_type.SelectedValue = hid_ddl_pr_type.Value;
                }
            }
        }
        /// <summary>
        /// Hazard class lookup for a GridView4 row, using the same session-and-popup steps as the
        /// other lookups. LOOKUP_CODE goes to hid_Hazard, which every line save passes as
        /// HAZARD_CLASS_ID.
        /// </summary>
        protected void btn_lov_hzrd_ServerClick(object sender, EventArgs e)
        {
            obj_db = new Database();
            // LIKE with wildcards on both sides matches every lookup type whose name contains
            // HAZARD_CLASS, so rows from more than one lookup type can appear in the popup.
            string sql = "Select L.LOOKUP_CODE,L.MEANING From FND_LOOKUP_VALUES L Where L.LOOKUP_TYPE Like '%HAZARD_CLASS%'";
            ds = new System.Data.DataSet();
            ds = obj_db.Local_GetDataSet(sql);
            int rowindex = ((GridViewRow)((Control)sender).Parent.Parent).RowIndex;
            HiddenField hid_Hazard = (HiddenField)GridView4.Rows[rowindex].Cells[0].FindControl("hid_Hazard");
            TextBox txt_Hazard = (TextBox)GridView4.Rows[rowindex].Cells[0].FindControl("txt_Hazard");
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> dic = new Dictionary<string, int>();
                dic.Add(hid_Hazard.ClientID, 1);
                dic.Add(txt_Hazard.ClientID, 2);
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = dic;
            }
            else
            {
                Session["lov_ds"] = ds;
            }
            String fpage = "/Lov/lov.aspx";
            String s = "window.open('" + fpage + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + s + "</script>");
            // Keeps the More tab open after the postback, as btn_lov_Transnature_Click does for
            // the other GridView4 lookup.
            Page.ClientScript.RegisterStartupScript(GetType(), "Tab_Show", "$('#More_click').tab('show');", true);
            ds = null;
            obj_db = null;
        }
    }
}
