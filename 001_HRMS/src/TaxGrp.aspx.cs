/*
 * Edits one tax group header and its list of tax detail lines. On first load, an encrypted id in
 * the query string is decrypted into hid_grp, which every later step uses as the group key. GetAll
 * fills the header boxes, and GetAllDtl binds the detail grid plus one blank row. btn_save inserts
 * or updates the header depending on whether hid_grp is empty, then writes the id the procedure
 * returns back into hid_grp. Each grid row's gAdd command inserts or updates that detail line and
 * rebinds the grid, while the lookup button hands a dataset to a popup through Session.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Collections.Generic;
using HRMS;


namespace HRMS
{
    public partial class TaxGrp : System.Web.UI.Page
    {
        /// <summary>
        /// GridView1_RowDataBound reassigns obj_db and ds while GetAllDtl's DataBind call is
        /// running, so no code may expect ds to still hold the detail rows after a bind.
        /// </summary>
        Database obj_db;
        SqlParameter[] spParam;
        DataSet ds;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }

            if (!IsPostBack)
            {
                // Without an id the page opens for a new group: hid_grp stays empty, so btn_save
                // will insert. GridView1 is made visible only here or after that first save.
                if (Request.QueryString["id"] != null)
                {
                    hid_grp.Value = Global.Decrypt(Request.QueryString["id"].ToString());
                    GetAll();
                    GridView1.Visible = true; 
                }

                // Runs for new groups too, with an empty hid_grp passed as the group id.
                GetAllDtl();
            }
        }

        public void Gen()
        {
            List<string> list2 = new List<string>();

            DataTable Param_info = new DataTable();

            obj_db = new Database();
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet("select sys.parameters.name as param,sys.types.name as type from sys.parameters  inner join sys.procedures on parameters.object_id = procedures.object_id inner join sys.types on parameters.system_type_id = types.system_type_id AND parameters.user_type_id = types.user_type_id where procedures.name = 'SP_DML_SYS_AP_AWT_GROUP_TAXES_ALL'");
            if (ds.Tables[0].Rows.Count > 0)
            {
                String param_name, param_dtype;
                for (int i=0;i<ds.Tables[0].Rows.Count;i++)
                {
                    param_name = ds.Tables[0].Rows[i]["param"].ToString();
                    param_dtype = ds.Tables[0].Rows[i]["type"].ToString();
                    if (param_dtype == "varchar")
                    {
                        param_dtype = "String";
                    }
                    else if (param_dtype == "numeric")
                    {
                        param_dtype = "Int32";
                    }
                    else if(param_dtype == "datetime")
                    {
                        param_dtype = "DateTime";
                    }

                    if (param_dtype == "Int32" || param_dtype == "DateTime")
                    {
                        list2.Add("spParam[" + i.ToString() + "] = obj_db.dbParameter(\"" + param_name + "\",Convert.DBNull.ToString(),\"" + param_dtype + "\",\"In\");");
                    }
                    else
                    {
                        list2.Add("spParam[" + i.ToString() + "] = obj_db.dbParameter(\"" + param_name + "\",\"\",\"" + param_dtype + "\",\"In\");");
                    }
                    
                }

                Param_info = new DataTable();
                Param_info.Columns.Add("column1", typeof(string));

                foreach (string item in list2)
                {
                    DataRow Param_row = Param_info.NewRow();
                    Param_row["column1"] = item;
                    Param_info.Rows.Add(Param_row);
                }
            }
        }

        void GetAll()
        {
            obj_db = new Database();
            ds = new DataSet();

            spParam = new SqlParameter[1];
            // Only the first returned row is used, and each field is copied in its string form, so
            // INACTIVE_DATE appears in the current culture's date format.
            spParam[0] = obj_db.dbParameter("@GROUP_ID", hid_grp.Value, "String", "In");

            ds = obj_db.Local_GetDataSetSP("SP_GET_SYS_AP_AWT_GROUPS", spParam);
            if (ds.Tables[0].Rows.Count > 0)
            {
                txt_name.Text = ds.Tables[0].Rows[0]["NAME"].ToString();
                txt_desc.Text = ds.Tables[0].Rows[0]["DESCRIPTION"].ToString();
                txt_date.Text = ds.Tables[0].Rows[0]["INACTIVE_DATE"].ToString();
            }
        }

        void DML(string dml_type)
        {
            obj_db = new Database();
            spParam = new SqlParameter[9];
            // The dml_type argument, "I" or "U", decides whether SP_DML_SYS_AP_AWT_GROUPS inserts
            // or updates the header built from the three text boxes.
            spParam[0] = obj_db.dbParameter("@GROUP_ID", hid_grp.Value, "Int32", "In");
            spParam[1] = obj_db.dbParameter("@NAME", txt_name.Text, "String", "In");
            spParam[2] = obj_db.dbParameter("@DESCRIPTION", txt_desc.Text, "String", "In");
            spParam[3] = obj_db.dbParameter("@INACTIVE_DATE", txt_date.Text, "DateTime", "In");
            spParam[4] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParam[5] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
            spParam[6] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParam[7] = obj_db.dbParameter("@DML_TYPE", dml_type, "char", "In");
            spParam[8] = obj_db.dbParameter("@P_OUT", DBNull.Value.ToString(), "Int32", "Out");

            // Index 8 is the output parameter. Its value replaces hid_grp, so after an insert the
            // page holds the new group's id and the next save becomes an update.
            hid_grp.Value = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_SYS_AP_AWT_GROUPS", spParam, 8);
        }

        void DML_DTL(string dml_type,string grp_dtl_id,string tax_name,string rank,string org_id)
        {
            obj_db = new Database();
            spParam = new SqlParameter[10];
            // Every detail line is written against the current hid_grp, so the group header must
            // be saved before any line can be added to it.
            spParam[0] = obj_db.dbParameter("@GROUP_ID", hid_grp.Value, "Int32", "In");
            spParam[1] = obj_db.dbParameter("@GROUP_DTL_ID", grp_dtl_id, "Int32", "In");
            spParam[2] = obj_db.dbParameter("@TAX_NAME", tax_name, "String", "In");
            spParam[3] = obj_db.dbParameter("@RANK", rank, "Int32", "In");
            spParam[4] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParam[5] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
            spParam[6] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
            spParam[7] = obj_db.dbParameter("@ORG_ID", org_id, "Int32", "In");
            spParam[8] = obj_db.dbParameter("@DML_TYPE", dml_type, "char", "In");
            spParam[9] = obj_db.dbParameter("@P_OUT", DBNull.Value.ToString(), "Int32", "Out");

            grp_dtl_id = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_SYS_AP_AWT_GROUP_TAXES_ALL", spParam, 9);
        }

        void GetAllDtl()
        {
            obj_db = new Database();
            ds = new DataSet();

            spParam = new SqlParameter[2];
            // '%' for GROUP_DTL_ID, combined with the current group id, asks for every detail line
            // of that group.
            spParam[0] = obj_db.dbParameter("@GROUP_DTL_ID", "%", "String", "In");
            spParam[1] = obj_db.dbParameter("@GROUP_ID", hid_grp.Value, "String", "In");

            ds = obj_db.Local_GetDataSetSP("SP_GET_SYS_AP_AWT_GROUP_TAXES_ALL", spParam);

            // Appends one empty row so the grid always offers a blank line for a new detail. Its
            // hid_grp_dtl is empty, which gAdd treats as an insert.
            for (int i = 0; i < 1; i++)
            {
                ds.Tables[0].Rows.Add(ds.Tables[0].NewRow());
            }

            // Binding fires GridView1_RowDataBound for every row, and that handler overwrites ds
            // and obj_db.
            GridView1.DataSource = ds;
            GridView1.DataBind();
        }

        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // The command must come from a LinkButton inside the row; its NamingContainer is the
            // row that holds the detail's input controls.
            GridViewRow gdr = (GridViewRow)((LinkButton)e.CommandSource).NamingContainer;

            if (e.CommandName == "gAdd") 
            {
                HiddenField hid_grp_dtl = (HiddenField)gdr.FindControl("hid_grp_dtl");
                DropDownList ddl_ou = (DropDownList)gdr.FindControl("ddl_ou");
                TextBox txt_rank = (TextBox)gdr.FindControl("txt_rank");
                TextBox txt_tax_code = (TextBox)gdr.FindControl("txt_tax_code");

                // An empty hid_grp_dtl marks the blank row and leads to an insert; a filled one
                // updates an existing line. With no organisation selected, neither branch runs and
                // nothing is saved or reported.
                if (hid_grp_dtl.Value == "" && ddl_ou.SelectedValue != "")
                {
                    DML_DTL("I", hid_grp_dtl.Value, txt_tax_code.Text, txt_rank.Text, ddl_ou.SelectedValue);
                    GetAllDtl();

                    diverrmessage.Visible = false;
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.save_msg;
                }
                else if (hid_grp_dtl.Value != "" && ddl_ou.SelectedValue != "")
                {
                    DML_DTL("U", hid_grp_dtl.Value, txt_tax_code.Text, txt_rank.Text, ddl_ou.SelectedValue);
                    GetAllDtl();

                    diverrmessage.Visible = false;
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.update_msg;
                }
            }
        }

        protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Header and footer rows are skipped; only data rows, including the blank one, receive
            // the organisation list.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                DropDownList ddl_ou = (DropDownList)e.Row.FindControl("ddl_ou");

                obj_db = new Database();
                ds = new DataSet();
                // Runs once per data row, so a group with five detail lines plus the blank row
                // issues six identical queries.
                ds = obj_db.Local_GetDataSet("select LEGAL_ENTITY_ID as id,LEGAL_ENTITY_NAME as [desc] from GL_LEGAL_ENTITY");
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_ou.DataTextField = "desc";
                    ddl_ou.DataValueField = "id";
                    ddl_ou.DataSource = ds;
                    ddl_ou.DataBind();

                    // This empty-valued first item is what gAdd's SelectedValue check treats as
                    // "no organisation chosen".
                    ListItem li = new ListItem("--- Select ---", "");
                    ddl_ou.Items.Insert(0, li);
                }

                // hid_org carries the row's saved organisation id so the list can show it after
                // binding; the blank row has none and keeps the placeholder.
                HiddenField hid_org = e.Row.FindControl("hid_org") as HiddenField;
                if (hid_org.Value != "")
                {
                    ddl_ou.SelectedValue = hid_org.Value;
                }
            }
        }

        protected void btn_lov_ServerClick(object sender, EventArgs e)
        {
            obj_db = new Database();

            // The three result columns come back as desc, name and site, in that order; dict_rtn
            // below pairs them with the numbers 1, 2 and 3.
            String qry = "select NAME as [desc],(select VENDOR_NAME from AP_SUPPLIERS as s where s.VENDOR_ID=AWT_VENDOR_ID) as name,(select ADDRESS_LINE1 from AP_SUPPLIER_SITES_ALL as s where s.VENDOR_SITE_ID=AWT_VENDOR_SITE_ID) as site from SYS_AP_TAX_CODES_ALL";

            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(qry);
            if (ds.Tables[0].Rows.Count > 0)
            {
                // The button sits in a cell whose parent is the GridViewRow, which identifies the
                // row whose text boxes receive the picked values.
                int index = ((GridViewRow)(sender as Control).Parent.Parent).RowIndex;
                TextBox txt_tax_code = (TextBox)GridView1.Rows[index].FindControl("txt_tax_code");
                TextBox txt_name = (TextBox)GridView1.Rows[index].FindControl("txt_name");
                TextBox txt_site = (TextBox)GridView1.Rows[index].FindControl("txt_site");

                // Keys are the rendered client ids of that row's three text boxes, each paired
                // with a column number.
                Dictionary<string, int> dict_rtn = new Dictionary<string, int>();
                dict_rtn.Add(txt_tax_code.ClientID, 1);
                dict_rtn.Add(txt_name.ClientID, 2);
                dict_rtn.Add(txt_site.ClientID, 3);

                // These session key names are the same ones sent to the popup in its query string,
                // ds=lov_ds and rinfo=lov_rtn_info.
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = dict_rtn;
            }
            else
            {
                // With no rows, only the dataset is replaced; lov_rtn_info keeps whatever an
                // earlier lookup left there.
                Session["lov_ds"] = ds;
            }
            String sOption = "/Lov/lov.aspx";
            String sScriptName = "window.open('" + sOption + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            // The script is written straight into the response, so the popup opens when the
            // browser loads the page this postback returns.
            Response.Write("<script language=javascript>" + sScriptName + "</script>");
        }

        protected void btn_save_Click(object sender, EventArgs e)
        {
            // An empty hid_grp means no group has been saved yet. The first save inserts, and DML
            // writes the new id back, which turns every later save into an update.
            if (hid_grp.Value == "")
            {
                DML("I");

                diverrmessage.Visible = false;
                divmessage.Visible = true;
                lbl_msg.Text = Global.save_msg;
                // Detail lines need a saved group id, so the grid is shown only once the insert
                // has run.
                GridView1.Visible = true; 
            }
            else if (hid_grp.Value != "")
            {
                DML("U");

                diverrmessage.Visible = false;
                divmessage.Visible = true;
                lbl_msg.Text = Global.update_msg;
            }
        }

        protected void btn_cancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("~/Payables/TaxGroup/TaxGrpIndex.aspx");
        }
    }
}
