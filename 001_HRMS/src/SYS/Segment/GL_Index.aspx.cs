/*
 * Shows the flexfield segments tied to the GL_QUAL_LST qualifier lookup in a grid and lets the
 * user open or delete one. Page_Load checks the session, points the New anchor at the segment
 * entry page, and binds the grid once on the first request. grd_RowCommand takes the segment id
 * from the clicked row's first cell. It then either redirects to the entry page with that id
 * encrypted, or runs the DML procedure with type "D" and rebinds through get_all.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;

namespace HRMS.SYS.Segment
{
public partial class GL_Index : System.Web.UI.Page
{
    /// <summary>
    /// Scratch state shared by get_all and the delete branch of grd_RowCommand. Each path creates
    /// its own objects, so no value carries over between calls.
    /// </summary>
    Database obj_db = null;
    SqlParameter[] spParams = null;
    DataSet ds = null;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Both session ids are required, because the delete path later calls ToString on them for
        // the audit parameters.
        if ((Session["s_id"] == null) || (Session["u_id"] == null))
        {
            Response.Redirect("/Login1.aspx");
        }
        if (!IsPostBack)
        {
            // GL segments are made on the key-flex segment page, with the GL qualifier lookup.
            string url = "sys_flex_segments.aspx?qlf=GL_QUAL_LST";
            // JavaScriptStringEncode escapes the URL for the single-quoted script literal, so the
            // click navigates to the entry page.
            aNew.Attributes.Add("onclick", "return document.location.href='" + HttpUtility.JavaScriptStringEncode(url) + "'");
            get_all();
        }
    }

    /// <summary>
    /// Binds every segment ("%") with the GL_QUAL_LST qualifier lookup. When no rows come back, the
    /// grid is still rebound, so after a delete of the last row its earlier data is cleared.
    /// </summary>
    private void get_all()
    {
        try
        {
            obj_db = new Database();
            ds = new DataSet();
            spParams = new SqlParameter[2];
            spParams[0] = obj_db.dbParameter("@SEG_ID", "%", "String", "In");
            spParams[1] = obj_db.dbParameter("@lookup_type", "GL_QUAL_LST", "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GET_sys_flex_segments", spParams);
            // If the procedure returns no table, the grid is left unbound and keeps what it last
            // showed.
            if (ds.Tables.Count > 0)
            {
                grd.DataSource = ds.Tables[0];
                grd.DataBind();

            }
            obj_db = null;
            ds = null;
            spParams = null;

        }
        catch (Exception ew)
        {
            lblerrorMessage.Text = "Application Error :" + ew.Message;
        }
    }
    protected void grd_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        try
        {
            // The LinkButton's NamingContainer is its GridViewRow, and that row's RowIndex picks
            // the row in grd.Rows. A command raised by any other control type fails the cast and
            // lands in the catch.
            int index = ((GridViewRow)((LinkButton)e.CommandSource).NamingContainer).RowIndex;
            // Cells[0].Text is the rendered text of the first column, so that column must show the
            // segment id.
            string seg_id = grd.Rows[index].Cells[0].Text;
            if (e.CommandName == "gEdit")
            {
                // The key-flex segment page takes the encrypted segment id as "id".
                Response.Redirect("~/SYS/Segment/sys_flex_segments.aspx?qlf=GL_QUAL_LST&id=" + Global.Encrypt(seg_id));
            }
            else if (e.CommandName == "gDelete")
            {
                obj_db = new Database();
                // The DML procedure takes fourteen parameters. For a delete, only the segment id,
                // the user and session ids and the type "D" carry values; the rest are empty
                // strings.
                spParams = new SqlParameter[14];
                ds = new DataSet();
                spParams[0] = obj_db.dbParameter("@SEG_ID", seg_id, "Int32", "In");
                spParams[1] = obj_db.dbParameter("@SEG_CODE", "", "Int32", "In");
                spParams[2] = obj_db.dbParameter("@SEG_NAME", "", "String", "In");
                spParams[3] = obj_db.dbParameter("@SEG_PROMPT", "", "String", "In");
                spParams[4] = obj_db.dbParameter("@SEG_COLUMN", "", "String", "In");
                spParams[5] = obj_db.dbParameter("@SEG_VALUE_SET", "", "String", "In");
                spParams[6] = obj_db.dbParameter("@IS_ENABLE", "", "char", "In");
                spParams[7] = obj_db.dbParameter("@IS_VISIBLE", "", "char", "In");
                spParams[13] = obj_db.dbParameter("@QUALIFIER_LOOKUP_TYPE", "", "String", "In");
                spParams[8] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[9] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[10] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParams[11] = obj_db.dbParameter("@DML_TYPE", "D", "char", "In");
                spParams[12] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
                // Index 12 is @POUT, whose value comes back as the result; seg_id is not read
                // again afterwards.
                seg_id = obj_db.ExecuteSP_GetReturnStringVal("Sp_DML_sys_flex_segments", spParams, 12);
                divMessage.Visible = true;
                lblMessage.Text = Global.delete_msg;
                get_all();
            }
        }
        catch (Exception ew)
        {
            divMessage.Visible = false;
            diverrorMessage.Visible = true;
            lblerrorMessage.Text = "Application error : " + ew.Message.ToString();
        }
    }
    protected void btn_bck_seg_Click(object sender, EventArgs e)
    {
        // Expects id and d_id on this page's query string and passes both unchanged to the
        // chart-of-accounts values page.
        Response.Redirect("~/GL/ChartOfAccount/FND_FLEX_VALUES.aspx?id=" + Request.QueryString["id"].ToString() + "&d_id=" + Request.QueryString["d_id"].ToString());

    }
}
}
