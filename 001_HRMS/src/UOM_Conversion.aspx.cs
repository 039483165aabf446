/*
 * Edits the unit-of-measure conversions of one UOM class in an editable grid. The class id arrives
 * encrypted in the "cls_id" query string and is decrypted into hid_cls on the first load. That
 * value scopes both the grid query and every save. Each row has its own inputs and a hidden
 * conversion id. Its "gadd" command inserts when that id is empty and updates otherwise, then
 * reloads the grid.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;

namespace HRMS
{
    public partial class UOM_Conversion : System.Web.UI.Page
    {
        Database obj_db;
        SqlParameter[] spParams;
        DataSet ds;
        
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Without "cls_id", the grid stays unbound and hid_cls stays empty.
                if (Request.QueryString["cls_id"] != null)
                {
                    hid_cls.Value = Global.Decrypt(Request.QueryString["cls_id"] ?? "");
                    GetAll();
                }
            }

        }

        private void GetAll()
        {
            obj_db = new Database();
            spParams = new SqlParameter[1];
            ds = new DataSet();
            spParams[0] = obj_db.dbParameter("@uom_class_id", hid_cls.Value, "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GETALL_VALVIVEL_MTL_UOM_CONVERSIONS", spParams);
            // When no rows come back, the grid is not rebound and keeps whatever it showed before.
            if (ds.Tables[0].Rows.Count > 0)
            {
                GridView1.DataSource = ds;
                GridView1.DataBind();
            }
        }

       

        private void DML(string dml_type, string id,string uom,string conversion_rate,string date)
        {
            obj_db = new Database();
            // Only the id, unit, class, rate, disable date, user and session ids and the DML flag
            // come from the page. Every other field is sent empty, since Convert.DBNull.ToString()
            // returns an empty string.
            spParams = new SqlParameter[21];
            spParams[0] =  obj_db.dbParameter("@UOM_CONVERSION_ID",id,"Int32", "In");
            spParams[1] = obj_db.dbParameter("@UNIT_OF_MEASURE", uom, "String", "In");
            spParams[2] = obj_db.dbParameter("@UOM_CODE", "", "String", "In");
            spParams[3] = obj_db.dbParameter("@UOM_CLASS", hid_cls.Value, "String", "In");
            spParams[4] = obj_db.dbParameter("@INVENTORY_ITEM_ID",Convert.DBNull.ToString(), "Int32", "In");
            spParams[5] = obj_db.dbParameter("@CONVERSION_RATE", conversion_rate, "Double", "In");
            spParams[6] = obj_db.dbParameter("@DEFAULT_CONVERSION_FLAG", "", "String", "In");
            // The null-conditional and ?? operators fall back to an empty string when a session
            // key is missing, so building these parameters does not throw.
            spParams[7] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"]?.ToString() ?? "", "Int32", "In");        
            spParams[8] = obj_db.dbParameter("@CREATED_BY", Session["u_id"]?.ToString() ?? "", "Int32", "In");
            spParams[9] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"]?.ToString() ?? "", "Int32", "In");
            spParams[10] = obj_db.dbParameter("@DISABLE_DATE", date, "DateTime", "In");
            spParams[11] = obj_db.dbParameter("@REQUEST_ID",Convert.DBNull.ToString(), "Int32", "In");
            spParams[12] = obj_db.dbParameter("@PROGRAM_APPLICATION_ID",Convert.DBNull.ToString(), "Int32", "In");
            spParams[13] = obj_db.dbParameter("@PROGRAM_ID",Convert.DBNull.ToString(), "Int32", "In");
            spParams[14] = obj_db.dbParameter("@PROGRAM_UPDATE_DATE", "", "DateTime", "In");
            spParams[15] = obj_db.dbParameter("@LENGTH", Convert.DBNull.ToString(), "Int32", "In");
            spParams[16] = obj_db.dbParameter("@WIDTH", Convert.DBNull.ToString(), "Int32", "In");
            spParams[17] = obj_db.dbParameter("@HEIGHT", Convert.DBNull.ToString(), "Int32", "In");
            spParams[18] = obj_db.dbParameter("@DIMENSION_UOM", "", "String", "In");
            spParams[19] = obj_db.dbParameter("@DML_TYPE",dml_type, "String", "In");
            spParams[20] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
            // @POUT is at index 20, which matches the index passed here. Assigning to id changes
            // only the local parameter; callers see the result through the GetAll reload.
            id = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_VALVIVEL_MTL_UOM_CONVERSIONS", spParams, 20);
        }
        protected void btn_cancel_Click(object sender, EventArgs e)
        {
            // The cls_id value is passed back still encrypted, exactly as it was received.
            Response.Redirect("~/Purcahsing/UOM_Classes.aspx?id="+Request.QueryString["cls_id"]);
        }
        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            LinkButton lnkbtn = e.CommandSource as LinkButton;
            GridViewRow gvr = lnkbtn.NamingContainer as GridViewRow;
            // The row index comes from the LinkButton's NamingContainer and is used to find that
            // row's own input controls.
            int RowIndex = gvr.RowIndex;
            // Any command name other than "gadd" is ignored.
            if (e.CommandName == "gadd")
            {
                string uom_conv_id = (GridView1.Rows[RowIndex].FindControl("hid_uom_conv") as HiddenField).Value;
                string uom = (GridView1.Rows[RowIndex].FindControl("txt_uom_name") as TextBox).Text;
                string conv = (GridView1.Rows[RowIndex].FindControl("txt_conver") as TextBox).Text;
                string date = (GridView1.Rows[RowIndex].FindControl("txt_inactive_dt") as TextBox).Text;
                if (uom_conv_id == "")
                {
                    DML("I",uom_conv_id,uom,conv,date);
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.save_msg;
                }
                else if (uom_conv_id != "")
                {
                    DML("U", uom_conv_id, uom, conv, date);
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.update_msg;
                }
                GetAll();
            }
        }
    }
}
