/*
 * A purchase-order shipment page that shows one shipment across three grids, with each grid
 * holding a different set of fields. Each grid is bound to its own copy of the same
 * stored-procedure result, plus one blank row. When a grid row raises the "gadd" command, its
 * handler uses that row index to collect values from all three grids. It then chooses insert or
 * update mode and hands the values to DML, which builds the stored-procedure parameters. The
 * fields obj_db, ds and spParam are shared scratch state that every helper reassigns on each call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Data;
using AjaxControlToolkit;

namespace HRMS.Purcahsing
{
    public partial class Shipment : System.Web.UI.Page
    {
        /// <summary>
        /// Every helper replaces this with a new Database instance before use, so no connection
        /// state is carried between calls.
        /// </summary>
        Database obj_db;
        /// <summary>
        /// The parameter array is shared by DML and GetAllDetail, and each one overwrites it. The
        /// handlers call DML and then GetAllDetail, so once a handler returns this holds
        /// GetAllDetail's 3-element array.
        /// </summary>
        SqlParameter[] spParam;
        /// <summary>
        /// This is reassigned by GenDmlScript and by each GetAllDetail call, so it only holds the
        /// most recent query result.
        /// </summary>
        DataSet ds;

        /// <summary>
        /// On the first request, builds the parameter script and binds all three grids. Postbacks
        /// skip this, so the row-command handlers read the values the user posted before they
        /// rebind the grids.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                string id = Request.QueryString["id"];

                // Runs before the grid binding. It reads only the system catalog and does not
                // touch the grids.
                GenDmlScript();
                // The three grids are bound one after another from three separate, identical
                // stored-procedure calls. This keeps their row counts equal, which the row-command
                // handlers rely on when they use one row index across all three grids.
                GetAllDetail(GridView1);
                GetAllDetail(GridView2);
                GetAllDetail(GridView3);
            }
        }

        protected void btn_lov_Org_Click(object sender, EventArgs e)
        {

        }
        protected void btn_lov_Shipto_Click(object sender, EventArgs e)
        {

        }

        protected void btn_lov_UOM_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Leaves the page without reading or saving any grid values.
        /// </summary>
        protected void btn_cancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("Buyers_Index.aspx");
        }

        /// <summary>
        /// Handles the "gadd" command from the first grid, the only grid whose handler can insert
        /// as well as update. The mode comes from the row's hidden ids: a non-empty po_header_id is
        /// required, a line id with no shipment number gives an insert, and a line id with a
        /// shipment number gives an update.
        /// </summary>
        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
             // The command source is cast to LinkButton, so the command must come from a
             // LinkButton inside a row, or the cast throws. The index is taken before the command
             // name is checked.
             int index = ((GridViewRow)((LinkButton)e.CommandSource).NamingContainer).RowIndex;
            if (e.CommandName == "gadd")
            {
                // These are read with as and then dereferenced, so a row template without a
                // HiddenField of exactly this ID throws NullReferenceException instead of
                // returning an empty value.
                string lbl_name1 = (GridView1.Rows[index].FindControl("hid_line_id") as HiddenField).Value;
                string lbl_name2 = (GridView1.Rows[index].FindControl("hid_po_header_id") as HiddenField).Value;
                string lbl_name3 = (GridView1.Rows[index].FindControl("hid_Location") as HiddenField).Value;
                string lbl_name4 = (GridView1.Rows[index].FindControl("hid_UOM") as HiddenField).Value;
                string lbl_name5 = (GridView1.Rows[index].FindControl("hid_org") as HiddenField).Value;
                string lbl_name6 = (GridView1.Rows[index].FindControl("hidShipment_Num") as HiddenField).Value;


                // Editable header values of the same row in the first grid. The text is passed on
                // unparsed, so date and number formats are whatever the user typed.
                string lbl_h_1 = (GridView1.Rows[index].FindControl("txt_Number") as TextBox).Text;
                string lbl_h_2 = (GridView1.Rows[index].FindControl("txt_Org") as TextBox).Text;
                string lbl_h_3 = (GridView1.Rows[index].FindControl("txt_Shipto") as TextBox).Text;
                string lbl_h_4 = (GridView1.Rows[index].FindControl("txt_UOM") as TextBox).Text;
                string lbl_h_5 = (GridView1.Rows[index].FindControl("txt_qty") as TextBox).Text;
                string lbl_h_6 = (GridView1.Rows[index].FindControl("txt_PROMISED_DATE") as TextBox).Text;
                string lbl_h_7 = (GridView1.Rows[index].FindControl("txt_Needby") as TextBox).Text;
                string lbl_h_8 = (GridView1.Rows[index].FindControl("txt_type") as TextBox).Text;
                string lbl_h_9 = (GridView1.Rows[index].FindControl("txt_noteforrec") as TextBox).Text;
                string lbl_h_c = (GridView1.Rows[index].FindControl("txt_cityoforgin") as TextBox).Text;
                string lbl_h_d = (GridView1.Rows[index].FindControl("txt_Reserved") as TextBox).Text;

                // The row index from the first grid is reused here, which is valid only while all
                // three grids have the same row order. These two controls are read as HiddenField
                // despite their txt_ prefix, so the markup must declare them that way.
                string lbl_h_e = (GridView2.Rows[index].FindControl("txt_Recclosetol") as HiddenField).Value;
                string lbl_h_f = (GridView2.Rows[index].FindControl("txt_invoiceclode") as HiddenField).Value;
                // Each checkbox is turned into "Y" when checked and "N" when not, so the flag
                // columns only ever receive those two letters.
                string lbl_h_g = ((GridView2.Rows[index].FindControl("chk_Accurat") as CheckBox).Checked == true ? "Y" : "N");
                string lbl_h_h = ((GridView2.Rows[index].FindControl("chk_Firm") as CheckBox).Checked == true ? "Y" : "N");
                string lbl_h_i = ((GridView2.Rows[index].FindControl("chk_VMI") as CheckBox).Checked == true ? "Y" : "N");
                string lbl_h_j = ((GridView2.Rows[index].FindControl("chk_Consigned") as CheckBox).Checked == true ? "Y" : "N");

                // Receipt-control values come from the third grid at the same index. The two
                // drop-downs pass SelectedValue, not the visible text.
                string lbl_h_k = (GridView3.Rows[index].FindControl("txt_Dayearly") as TextBox).Text;
                string lbl_h_l = (GridView3.Rows[index].FindControl("txt_DayLate") as TextBox).Text;
                string lbl_h_m = (GridView3.Rows[index].FindControl("ddl_Action") as DropDownList).SelectedValue;
                string lbl_h_n = (GridView3.Rows[index].FindControl("txt_lastacceptdate") as TextBox).Text;
                string lbl_h_o = (GridView3.Rows[index].FindControl("txt_Tolerance") as TextBox).Text; 
                string lbl_h_p = (GridView3.Rows[index].FindControl("ddl_Action1") as DropDownList).SelectedValue;
                string lbl_h_q = ((GridView3.Rows[index].FindControl("chk_Allowsub") as CheckBox).Checked == true ? "Y" : "N");
                string lbl_h_r = (GridView3.Rows[index].FindControl("txt_rev") as TextBox).Text;
                string lbl_h_s = (GridView3.Rows[index].FindControl("txt_Routing") as TextBox).Text;
                string  lbl_h_t = (GridView3.Rows[index].FindControl("txt_Enfoorce") as TextBox).Text;

                // An empty po_header_id means the row is not tied to a header. Nothing is built,
                // and only the error panel is shown.
                if (lbl_name2 != "")
                {
                    // Example: hid_line_id "5" with an empty hidShipment_Num takes this insert
                    // branch, and the save message is shown. If hidShipment_Num were "2", the next
                    // branch would run as an update.
                    if (lbl_name1 != "" && lbl_name6 == "")
                    {
                        // The argument order must match DML's signature. txt_Number goes to
                        // Shipment_Num, and the po_line_id from hid_line_id goes last.
                        // match_option is always passed as "", and txt_Routing and txt_Enfoorce
                        // fill the routing and enforce parameters.
                        DML("I", lbl_h_1, lbl_name2, lbl_name5, lbl_name3, lbl_name4, lbl_h_5, lbl_h_6, lbl_h_7, lbl_h_9, lbl_h_c, lbl_h_d, lbl_h_e, lbl_h_f, "", lbl_h_g, lbl_h_h, lbl_h_i, lbl_h_j, lbl_h_k, lbl_h_l, lbl_h_m,lbl_h_n,lbl_h_o,lbl_h_p,lbl_h_q,lbl_h_s,lbl_h_t, lbl_name1);
                        divmessage.Visible=true;
                        lbl_msg.Text = Global.save_msg;
                    }
                    else if (lbl_name1 != "" && lbl_name6 != "")
                    {
                        // Identical to the insert call apart from the "U" DML type. Both calls
                        // share the same argument order.
                        DML("U", lbl_h_1, lbl_name2, lbl_name5, lbl_name3, lbl_name4, lbl_h_5, lbl_h_6, lbl_h_7, lbl_h_9, lbl_h_c, lbl_h_d, lbl_h_e, lbl_h_f, "", lbl_h_g, lbl_h_h, lbl_h_i, lbl_h_j, lbl_h_k, lbl_h_l, lbl_h_m, lbl_h_n, lbl_h_o, lbl_h_p, lbl_h_q, lbl_h_s, lbl_h_t, lbl_name1);
                        divmessage.Visible=true;
                        lbl_msg.Text = Global.update_msg;
                    }
                    else
                    {
                        // Reached when hid_line_id is empty, whatever the shipment number is.
                        divmessage.Visible = true;
                        lbl_msg.Text = "Fields are Required...!";
                    }

                    // Rebinding discards what the user typed and reloads all three grids from the
                    // stored procedure, including a new blank row. This runs after every branch
                    // that passed the header check.
                    GetAllDetail(GridView1);
                    GetAllDetail(GridView2);
                    GetAllDetail(GridView3);
                    diverrmessage.Visible = false;
                }
                else
                {
                    // The success panel is left as it was, so only the error panel changes on this
                    // path.
                    diverrmessage.Visible = true;
                    lbl_err_msg.Text = "Please Insert Master Record First...!";
                }
            }
        }
        /// <summary>
        /// The command in the second grid can only update. A row without both a line id and a
        /// shipment number gets the required-fields message instead of an insert. It still reads
        /// values from all three grids at the clicked row's index.
        /// </summary>
        protected void GridView2_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            int index = ((GridViewRow)((LinkButton)e.CommandSource).NamingContainer).RowIndex;
            if (e.CommandName == "gadd")
            {
                string lbl_name1 = (GridView1.Rows[index].FindControl("hid_line_id") as HiddenField).Value;
                string lbl_name2 = (GridView1.Rows[index].FindControl("hid_po_header_id") as HiddenField).Value;
                string lbl_name3 = (GridView1.Rows[index].FindControl("hid_Location") as HiddenField).Value;
                string lbl_name4 = (GridView1.Rows[index].FindControl("hid_UOM") as HiddenField).Value;
                string lbl_name5 = (GridView1.Rows[index].FindControl("hid_org") as HiddenField).Value;
                string lbl_name6 = (GridView1.Rows[index].FindControl("hidShipment_Num") as HiddenField).Value;


                string lbl_h_1 = (GridView1.Rows[index].FindControl("txt_Number") as TextBox).Text;
                string lbl_h_2 = (GridView1.Rows[index].FindControl("txt_Org") as TextBox).Text;
                string lbl_h_3 = (GridView1.Rows[index].FindControl("txt_Shipto") as TextBox).Text;
                string lbl_h_4 = (GridView1.Rows[index].FindControl("txt_UOM") as TextBox).Text;
                string lbl_h_5 = (GridView1.Rows[index].FindControl("txt_qty") as TextBox).Text;
                string lbl_h_6 = (GridView1.Rows[index].FindControl("txt_PROMISED_DATE") as TextBox).Text;
                string lbl_h_7 = (GridView1.Rows[index].FindControl("txt_Needby") as TextBox).Text;
                string lbl_h_8 = (GridView1.Rows[index].FindControl("txt_type") as TextBox).Text;
                string lbl_h_9 = (GridView1.Rows[index].FindControl("txt_noteforrec") as TextBox).Text;
                string lbl_h_c = (GridView1.Rows[index].FindControl("txt_cityoforgin") as TextBox).Text;
                string lbl_h_d = (GridView1.Rows[index].FindControl("txt_Reserved") as TextBox).Text;

                string lbl_h_e = (GridView2.Rows[index].FindControl("txt_Recclosetol") as HiddenField).Value;
                string lbl_h_f = (GridView2.Rows[index].FindControl("txt_invoiceclode") as HiddenField).Value;
                string lbl_h_g = ((GridView2.Rows[index].FindControl("chk_Accurat") as CheckBox).Checked == true ? "Y" : "N");
                string lbl_h_h = ((GridView2.Rows[index].FindControl("chk_Firm") as CheckBox).Checked == true ? "Y" : "N");
                string lbl_h_i = ((GridView2.Rows[index].FindControl("chk_VMI") as CheckBox).Checked == true ? "Y" : "N");
                string lbl_h_j = ((GridView2.Rows[index].FindControl("chk_Consigned") as CheckBox).Checked == true ? "Y" : "N");

                string lbl_h_k = (GridView3.Rows[index].FindControl("txt_Dayearly") as TextBox).Text;
                string lbl_h_l = (GridView3.Rows[index].FindControl("txt_DayLate") as TextBox).Text;
                string lbl_h_m = (GridView3.Rows[index].FindControl("ddl_Action") as DropDownList).SelectedValue;
                string lbl_h_n = (GridView3.Rows[index].FindControl("txt_lastacceptdate") as TextBox).Text;
                string lbl_h_o = (GridView3.Rows[index].FindControl("txt_Tolerance") as TextBox).Text;
                string lbl_h_p = (GridView3.Rows[index].FindControl("ddl_Action1") as DropDownList).SelectedValue;
                string lbl_h_q = ((GridView3.Rows[index].FindControl("chk_Allowsub") as CheckBox).Checked == true ? "Y" : "N");
                string lbl_h_r = (GridView3.Rows[index].FindControl("txt_rev") as TextBox).Text;
                string lbl_h_s = (GridView3.Rows[index].FindControl("txt_Routing") as TextBox).Text;
                string lbl_h_t = (GridView3.Rows[index].FindControl("txt_Enfoorce") as TextBox).Text;

                if (lbl_name2 != "")
                {
                    // Unlike the first grid's handler, there is no insert branch. An empty
                    // shipment number falls through to the else branch.
                    if ( lbl_name1 != "" && lbl_name6 != "")
                    {
                        // Same argument order as the first grid's update call, so changes to DML's
                        // parameters must be made in all four calls.
                        DML("U", lbl_h_1, lbl_name2, lbl_name5, lbl_name3, lbl_name4, lbl_h_5, lbl_h_6, lbl_h_7, lbl_h_9, lbl_h_c, lbl_h_d, lbl_h_e, lbl_h_f, "", lbl_h_g, lbl_h_h, lbl_h_i, lbl_h_j, lbl_h_k, lbl_h_l, lbl_h_m, lbl_h_n, lbl_h_o, lbl_h_p, lbl_h_q, lbl_h_s, lbl_h_t, lbl_name1);
                        divmessage.Visible = true;
                        lbl_msg.Text = Global.update_msg;
                    }
                    else
                    {
                        // Covers both a missing line id and a missing shipment number.
                        divmessage.Visible = true;
                        lbl_msg.Text = "Fields are Required...!";
                    }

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
        
        }

        /// <summary>
        /// The third grid's command follows the same update-only rules as the second grid. It
        /// gathers the full set of values from all three grids for the clicked row.
        /// </summary>
        protected void GridView3_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            int index = ((GridViewRow)((LinkButton)e.CommandSource).NamingContainer).RowIndex;
            if (e.CommandName == "gadd")
            {
                string lbl_name1 = (GridView1.Rows[index].FindControl("hid_line_id") as HiddenField).Value;
                string lbl_name2 = (GridView1.Rows[index].FindControl("hid_po_header_id") as HiddenField).Value;
                string lbl_name3 = (GridView1.Rows[index].FindControl("hid_Location") as HiddenField).Value;
                string lbl_name4 = (GridView1.Rows[index].FindControl("hid_UOM") as HiddenField).Value;
                string lbl_name5 = (GridView1.Rows[index].FindControl("hid_org") as HiddenField).Value;
                string lbl_name6 = (GridView1.Rows[index].FindControl("hidShipment_Num") as HiddenField).Value;


                string lbl_h_1 = (GridView1.Rows[index].FindControl("txt_Number") as TextBox).Text;
                string lbl_h_2 = (GridView1.Rows[index].FindControl("txt_Org") as TextBox).Text;
                string lbl_h_3 = (GridView1.Rows[index].FindControl("txt_Shipto") as TextBox).Text;
                string lbl_h_4 = (GridView1.Rows[index].FindControl("txt_UOM") as TextBox).Text;
                string lbl_h_5 = (GridView1.Rows[index].FindControl("txt_qty") as TextBox).Text;
                string lbl_h_6 = (GridView1.Rows[index].FindControl("txt_PROMISED_DATE") as TextBox).Text;
                string lbl_h_7 = (GridView1.Rows[index].FindControl("txt_Needby") as TextBox).Text;
                string lbl_h_8 = (GridView1.Rows[index].FindControl("txt_type") as TextBox).Text;
                string lbl_h_9 = (GridView1.Rows[index].FindControl("txt_noteforrec") as TextBox).Text;
                string lbl_h_c = (GridView1.Rows[index].FindControl("txt_cityoforgin") as TextBox).Text;
                string lbl_h_d = (GridView1.Rows[index].FindControl("txt_Reserved") as TextBox).Text;

                string lbl_h_e = (GridView2.Rows[index].FindControl("txt_Recclosetol") as HiddenField).Value;
                string lbl_h_f = (GridView2.Rows[index].FindControl("txt_invoiceclode") as HiddenField).Value;
                string lbl_h_g = ((GridView2.Rows[index].FindControl("chk_Accurat") as CheckBox).Checked == true ? "Y" : "N");
                string lbl_h_h = ((GridView2.Rows[index].FindControl("chk_Firm") as CheckBox).Checked == true ? "Y" : "N");
                string lbl_h_i = ((GridView2.Rows[index].FindControl("chk_VMI") as CheckBox).Checked == true ? "Y" : "N");
                string lbl_h_j = ((GridView2.Rows[index].FindControl("chk_Consigned") as CheckBox).Checked == true ? "Y" : "N");

                string lbl_h_k = (GridView3.Rows[index].FindControl("txt_Dayearly") as TextBox).Text;
                string lbl_h_l = (GridView3.Rows[index].FindControl("txt_DayLate") as TextBox).Text;
                string lbl_h_m = (GridView3.Rows[index].FindControl("ddl_Action") as DropDownList).SelectedValue;
                string lbl_h_n = (GridView3.Rows[index].FindControl("txt_lastacceptdate") as TextBox).Text;
                string lbl_h_o = (GridView3.Rows[index].FindControl("txt_Tolerance") as TextBox).Text;
                string lbl_h_p = (GridView3.Rows[index].FindControl("ddl_Action1") as DropDownList).SelectedValue;
                string lbl_h_q = ((GridView3.Rows[index].FindControl("chk_Allowsub") as CheckBox).Checked == true ? "Y" : "N");
                string lbl_h_r = (GridView3.Rows[index].FindControl("txt_rev") as TextBox).Text;
                string lbl_h_s = (GridView3.Rows[index].FindControl("txt_Routing") as TextBox).Text;
                string lbl_h_t = (GridView3.Rows[index].FindControl("txt_Enfoorce") as TextBox).Text;

                if (lbl_name2 != "")
                {
                    // An update needs both the line id and the shipment number. Any other
                    // combination shows the required-fields message.
                    if (lbl_name1 != "" && lbl_name6 != "")
                    {
                        // The arguments are the same as in the other update calls. They are built
                        // from the row values collected above at this row's index.
                        DML("U", lbl_h_1, lbl_name2, lbl_name5, lbl_name3, lbl_name4, lbl_h_5, lbl_h_6, lbl_h_7, lbl_h_9, lbl_h_c, lbl_h_d, lbl_h_e, lbl_h_f, "", lbl_h_g, lbl_h_h, lbl_h_i, lbl_h_j, lbl_h_k, lbl_h_l, lbl_h_m, lbl_h_n, lbl_h_o, lbl_h_p, lbl_h_q, lbl_h_s, lbl_h_t, lbl_name1);
                        divmessage.Visible = true;
                        lbl_msg.Text = Global.update_msg;
                    }
                    else
                    {
                        divmessage.Visible = true;
                        lbl_msg.Text = "Fields are Required...!";
                    }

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

        }


        /// <summary>
        /// Moves to the distributions page without saving the current row.
        /// </summary>
        protected void btn_Distributions_Click (object sender, EventArgs e)
        {
            Response.Redirect("Distributions.aspx");
        }

        /// <summary>
        /// Reads the parameter list of SP_DML_VALVIVEL_PO_LINE_LOCATIONS_all from the system
        /// catalog. It builds one dbParameter assignment line per parameter, in the form used in
        /// DML.
        /// </summary>
        public void GenDmlScript()
        {
            //Generate C# SP execution script

            List<string> arrs = new List<string>();

            DataTable dt_2 = new DataTable();

            // The shared obj_db and ds fields are reassigned here, so anything they held before is
            // replaced.
            obj_db = new Database();
            ds = new DataSet();
            // Joining on both system_type_id and user_type_id matches each parameter to exactly
            // one sys.types row. The query has no ORDER BY, so the row order, and with it the
            // index written into each line, is whatever SQL Server returns.
            ds = obj_db.Local_GetDataSet("select sys.parameters.name as param,sys.types.name as type from sys.parameters  inner join sys.procedures on parameters.object_id = procedures.object_id inner join sys.types on parameters.system_type_id = types.system_type_id AND parameters.user_type_id = types.user_type_id where procedures.name = 'SP_DML_VALVIVEL_PO_LINE_LOCATIONS_all'");

            // When the procedure does not exist or has no parameters, no lines are produced.
            if (ds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    string param = ds.Tables[0].Rows[i]["param"].ToString();
                    string value = ds.Tables[0].Rows[i]["type"].ToString();

                    // Only three SQL type names are mapped: varchar to String, numeric to Int32,
                    // and datetime to DateTime. Any other type name, such as int or nvarchar, is
                    // left unchanged and handled by the String-style branch below.
                    if (value == "varchar")
                    {
                        value = "String";
                    }
                    else if (value == "numeric")
                    {
                        value = "Int32";
                    }
                    else if (value == "datetime")
                    {
                        value = "DateTime";
                    }

                    // Example: a numeric @Quantity at row 6 becomes spParam[6] =
                    // obj_db.dbParameter("@Quantity",Convert.DBNull.ToString(),"Int32","In");,
                    // using the DBNull text as the default value for numbers and dates.
                    if (value == "Int32" || value == "DateTime")
                    {
                        arrs.Add("spParam[" + i.ToString() + "] = obj_db.dbParameter(\"" + param + "\",Convert.DBNull.ToString(),\"" + value + "\",\"In\");");
                    }
                    else
                    {
                        // Every other type, mapped or not, gets an empty string literal as its
                        // default value.
                        arrs.Add("spParam[" + i.ToString() + "] = obj_db.dbParameter(\"" + param + "\",\"\",\"" + value + "\",\"In\");");
                    }
                }


                // The generated lines are copied into a one-column table, one line per row, in
                // list order.
                DataTable dataTable = new DataTable();
                dataTable.Columns.Add("column1", typeof(string));

                foreach (var str in arrs)
                {
                    DataRow dataRow = dataTable.NewRow();
                    dataRow["column1"] = str;
                    dataTable.Rows.Add(dataRow);
                }
            }


        }

        /// <summary>
        /// Fills the shared spParam array with the shipment values for the stored procedure, using
        /// the dml_type flag "I" or "U" chosen by the row-command handlers. All values arrive as
        /// strings, and the type name given for each ("Int32", "DateTime", "String") is handed to
        /// dbParameter for conversion.
        /// </summary>
        private void DML(string dml_type, string Shipment_Num,  string po_header_id, string Ship_To_Organization_Id, string Ship_To_Location_Id, string Unit_Meas_Lookup_Code, string Quantity, string PROMISED_DATE, string need_by_date, string note_to_receiver, string country_of_origin_code, string encumbered_flag, string receive_close_tolerance, string invoice_close_tolerance, string match_option, string accrue_on_receipt_flag, string firm_status_lookup_code, string vmi_flag, string consigned_flag, string days_early_receipt_allowed, string days_late_receipt_allowed, string receipt_days_exception_code, string last_accept_date, string Qty_Rcv_Tolerance, string QTY_RCV_EXCEPTION_CODE, string ALLOW_SUBSTITUTE_RECEIPTS_FLAG, string RECEIVING_ROUTING_ID, string ENFORCE_SHIP_TO_LOCATION_CODE, string po_line_id)

        {
            obj_db = new Database();
            // The array is sized 168, but only indices 0 to 35 are assigned below.
            spParam = new SqlParameter[168];

            // Slots 0 to 2 hold the shipment number and the header and line ids, which together
            // identify the shipment row. po_line_id is the last argument in the signature but is
            // placed third here.
            spParam[0] = obj_db.dbParameter("@Shipment_Num", Shipment_Num, "Int32", "In");
            spParam[1] = obj_db.dbParameter("@po_header_id", po_header_id, "Int32", "In");
            spParam[2] = obj_db.dbParameter("@po_line_id", po_line_id, "Int32", "In");
            spParam[3] = obj_db.dbParameter("@Ship_To_Organization_Id", Ship_To_Organization_Id, "Int32", "In");
            spParam[4] = obj_db.dbParameter("@Ship_To_Location_Id", Ship_To_Location_Id, "Int32", "In");
            spParam[5] = obj_db.dbParameter("@Unit_Meas_Lookup_Code", Unit_Meas_Lookup_Code, "String", "In");
            spParam[6] = obj_db.dbParameter("@Quantity", Quantity, "Int32", "In");
            spParam[7] = obj_db.dbParameter("@PROMISED_DATE", PROMISED_DATE, "DateTime", "In");
            spParam[8] = obj_db.dbParameter("@need_by_date", need_by_date, "DateTime", "In");
            spParam[9] = obj_db.dbParameter("@note_to_receiver", note_to_receiver, "String", "In");
            spParam[10] = obj_db.dbParameter("@country_of_origin_code", country_of_origin_code, "String", "In");
            spParam[11] = obj_db.dbParameter("@encumbered_flag", encumbered_flag, "String", "In");
            spParam[12] = obj_db.dbParameter("@receive_close_tolerance", receive_close_tolerance, "Int32", "In");
            spParam[13] = obj_db.dbParameter("@invoice_close_tolerance", invoice_close_tolerance, "Int32", "In");
            spParam[14] = obj_db.dbParameter("@match_option", match_option, "String", "In");
            spParam[15] = obj_db.dbParameter("@accrue_on_receipt_flag", accrue_on_receipt_flag, "String", "In");
            spParam[16] = obj_db.dbParameter("@firm_status_lookup_code", firm_status_lookup_code, "String", "In");
            spParam[17] = obj_db.dbParameter("@vmi_flag", vmi_flag, "String", "In");
            spParam[18] = obj_db.dbParameter("@consigned_flag", consigned_flag, "String", "In");
            spParam[19] = obj_db.dbParameter("@days_early_receipt_allowed", days_early_receipt_allowed, "String", "In");
            // The day-count fields are passed with the "String" type even though they hold numbers
            // typed by the user.
            spParam[20] = obj_db.dbParameter("@days_late_receipt_allowed", days_late_receipt_allowed, "String", "In");

            spParam[21] = obj_db.dbParameter("@receipt_days_exception_code", receipt_days_exception_code, "String", "In");
            spParam[22] = obj_db.dbParameter("@last_accept_date", last_accept_date, "String", "In");
            spParam[23] = obj_db.dbParameter("@Qty_Rcv_Tolerance", Qty_Rcv_Tolerance, "String", "In");
            spParam[24] = obj_db.dbParameter("@QTY_RCV_EXCEPTION_CODE", QTY_RCV_EXCEPTION_CODE, "String", "In");
            spParam[25] = obj_db.dbParameter("@ALLOW_SUBSTITUTE_RECEIPTS_FLAG", ALLOW_SUBSTITUTE_RECEIPTS_FLAG, "String", "In");
            spParam[26] = obj_db.dbParameter("@RECEIVING_ROUTING_ID", RECEIVING_ROUTING_ID, "Int32", "In");
            spParam[27] = obj_db.dbParameter("@ENFORCE_SHIP_TO_LOCATION_CODE", ENFORCE_SHIP_TO_LOCATION_CODE, "String", "In");

            // The update and creation dates both use the current server time converted to text, so
            // their format follows the server culture.
            spParam[28] = obj_db.dbParameter("@last_update_date", DateTime.Now.ToString(), "DateTime", "In");
            // Both update-tracking parameters come from the session's u_id entry. If the session
            // has no u_id, ToString is called on null and throws, so a user must be logged in.
            spParam[29] = obj_db.dbParameter("@last_updated_by", Session["u_id"].ToString(), "Int32", "In");
            spParam[30] = obj_db.dbParameter("@last_update_login", Session["u_id"].ToString(), "Int32", "In");
            spParam[31] = obj_db.dbParameter("@creation_date", DateTime.Now.ToString(), "DateTime", "In");
            // The creator comes from the session's s_id entry, not u_id, so both entries must be
            // present.
            spParam[32] = obj_db.dbParameter("@created_by", Session["s_id"].ToString(), "Int32", "In");
            // Convert.DBNull.ToString() yields an empty string, so no location id is supplied. The
            // result depends on how dbParameter handles empty text for an Int32.
            spParam[33] = obj_db.dbParameter("@location_id", Convert.DBNull.ToString(), "Int32", "In");
            // Carries the mode chosen by the handler: "I" from the first grid's insert branch, or
            // "U" from any update branch.
            spParam[34] = obj_db.dbParameter("@DML_TYPE", dml_type, "String", "In");
            // This is the only parameter declared with the "Out" direction. Its initial value is
            // "0".
            spParam[35] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
        }
        /// <summary>
        /// Loads all shipment rows through the get-all stored procedure and binds them to the given
        /// grid, with one empty row added at the end. Each of the three grids calls this
        /// separately, so they get separate but identical data sets.
        /// </summary>
        private void GetAllDetail(GridView grd)
        {
            obj_db = new Database();
            ds = new DataSet();
            spParam = new SqlParameter[3];
            // Each of the three filters is passed as "%" with the "String" type, even though DML
            // sends the same ids as Int32.
            spParam[0] = obj_db.dbParameter("@Shipment_Num", "%", "String", "In");
            spParam[1] = obj_db.dbParameter("@po_header_id", "%", "String", "In");
            spParam[2] = obj_db.dbParameter("@po_line_id", "%", "String", "In");
             // The shared ds is replaced here, so only the most recent grid's data set stays in
             // the field after Page_Load or a row command finishes.
             ds = obj_db.Local_GetDataSetSP("SP_getall_VALVIVEL_PO_LINE_LOCATIONS_all", spParam);
            
            // The loop body runs only when i is 0, so exactly one blank row is added. That row
            // gives the grid an empty line to fill in, and its hidden fields are bound from an
            // empty record.
            for (int i = 0; i < 1; i++)
            {
                ds.Tables[0].Rows.Add(ds.Tables[0].NewRow());
            }
            // Binds the whole DataSet, so the grid shows its first table, the one the blank row
            // was added to.
            grd.DataSource = ds;
            grd.DataBind();
        }
    }
}
