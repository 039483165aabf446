/*
 * Lists the transaction rows of one SIT in a grid whose columns are built at run time. get_all
 * reads the segment definitions and builds a SELECT over FND_SIT_TRANSACTIONS. Dropdown-type
 * segments go through dbo.FN_GET_LOOKUP_MEANING. Each column is then renamed to its prompt and
 * generate_grid adds one BoundField per column. grd_RowCommand sends the chosen row's id,
 * encrypted, to the entry page.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;

namespace HRMS
{
    public partial class Sit_Trans_Index : System.Web.UI.Page
    {
        Database obj_db;
        SqlParameter[] spParams;
        DataSet ds;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["s_id"] == null || Session["u_id"] == null)
            { Response.Redirect("/Login1.aspx"); }

            if (!IsPostBack)
            {
                // The New link is built before sit_id is checked, so a missing sit_id produces the
                // path "FND_SIT_TRANSACTION.aspx?sit_id=".
                string Path = "FND_SIT_TRANSACTION.aspx?sit_id=" + Request.QueryString["sit_id"];
                aNew.Attributes.Add("onclick", "return document.location.href='" + HttpUtility.JavaScriptStringEncode(Path) + "'");

                if (Request.QueryString["sit_id"] != null)
                {
                    hid_sit_id.Value = Request.QueryString["sit_id"];
                }
                // get_all runs even without sit_id; TryParse then leaves 0 and the query filters
                // on SIT_ID = 0.
                get_all();
            }
        }

        private void get_all()
        {
            try
            {
                // The alias S is what the FN_GET_LOOKUP_MEANING arguments refer to.
                string from = "FND_SIT_TRANSACTIONS S";
                int sit_id;
                int.TryParse(hid_sit_id.Value, out sit_id);
                string where = " WHERE SIT_ID = " + sit_id;

                obj_db = new Database();
                spParams = new SqlParameter[1];
                ds = new DataSet();

                spParams[0] = obj_db.dbParameter("@SIT_ID", hid_sit_id.Value, "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_BIND_SIT_SEGMENTS", spParams);

                DataSet output_ds = new DataSet();
                string sql_string = "SELECT  SIT_TRANSACTION_ID  as Id";

                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    if (dr["FIELD_TYPE"].ToString() == "D")
                    {
                        // Example: for lookup type X on SEGMENT2 this appends ",
                        // dbo.FN_GET_LOOKUP_MEANING('X',S.SEGMENT2) SEGMENT2". Aliasing the result
                        // back to the segment name lets the rename loop find the column.
                        sql_string = sql_string + ", dbo.FN_GET_LOOKUP_MEANING(" + "'" + dr["LOOKUP_TYPE"].ToString() + "'" + ",S." + dr["SEGMENT_NAME"].ToString() + ") " + dr["SEGMENT_NAME"].ToString();
                    }
                    else if (dr["FIELD_TYPE"].ToString() != "D")
                    {
                        sql_string = sql_string + "," + dr["SEGMENT_NAME"].ToString();
                    }
                    

                }

                // Id is always the first column, followed by the segments in the order the
                // procedure returned them.
                output_ds = obj_db.Local_GetDataSet(sql_string + " from " +from+where);
                foreach(DataRow dr in ds.Tables[0].Rows)
                {
                    // Each segment column is renamed to its prompt, and the grid uses these names
                    // as headers. Two definitions with the same prompt would raise a
                    // duplicate-name error in this loop.
                    output_ds.Tables[0].Columns[dr["SEGMENT_NAME"].ToString()].ColumnName=dr["PROMPT"].ToString();
                }

                // With no definitions the query still runs but no grid columns are generated.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    lbl_sit_heading.Text = ds.Tables[0].Rows[0]["SIT_NAME"].ToString();
                    generate_grid(output_ds.Tables[0]);
                }

                obj_db = null;
                ds = null;
            }
            catch (Exception ex)
            {
                lblerrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message;
            }
        }

        /// <summary>
        /// Adds one BoundField per table column, using the column name as both the header and the
        /// data field. Because it only runs on the first request, the columns are not added twice.
        /// </summary>
        private void generate_grid(DataTable dt)
        {
            //Add Column to Grid
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                BoundField bfield = new BoundField();
                bfield.HeaderText = dt.Columns[i].ColumnName.ToString();
                bfield.DataField = dt.Columns[i].ColumnName.ToString();
                grd.Columns.Add(bfield);
            }
            grd.Columns[0].ItemStyle.HorizontalAlign = HorizontalAlign.Center;
            //Bind Gridview With The Datatable
            grd.DataSource = dt;
            grd.DataBind();
        }

        protected void grd_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                // The LinkButton's NamingContainer is its GridViewRow, which gives the index of
                // the row that was clicked.
                int myRowIndex = ((GridViewRow)((LinkButton)e.CommandSource).NamingContainer).RowIndex;
                string id = grd.Rows[myRowIndex].Cells[1].Text;

                if (e.CommandName == "gEdit")
                {
                    // The id is encrypted for the entry page, which reads it back with
                    // Global.Decrypt. sit_id is passed through unchanged.
                    this.Response.Redirect("~/SYS/Sit Setup/FND_SIT_TRANSACTION.aspx?sit_id=" + Request.QueryString["sit_id"] + "&id=" + Global.Encrypt(id.ToString()));
                }
            }
            catch (Exception ex)
            {
                divMessage.Visible = false;
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application error : " + ex.Message.ToString();
            }
        }
    
    }
}
