/*
 * Edits one data group master record and lists its detail rows. On first load, the encrypted id in
 * the query string is decrypted into hid_DG_CODE. get_all then fills the name and description from
 * that code, and get_all_dtl fills the detail grid. Saving inserts when the hidden code is empty
 * and updates otherwise, then stores the code the procedure returns so later saves update the same
 * record. Grid commands take the detail code from the row's first cell and either open the detail
 * editor or delete that detail and rebind the grid.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;

namespace HRMS
{
    public partial class DataGroup : System.Web.UI.Page
    {
        /// <summary>
        /// Shared by every method, but each method replaces it with a new Database before calling a
        /// procedure. get_all_dtl and the delete path set it back to null afterwards.
        /// </summary>
        Database obj_db = new Database();
        private string PageName = "DataGroup.aspx";
        /// <summary>
        /// Rebuilt by each method for its own procedure call, so no parameter set or result
        /// survives from one call to the next.
        /// </summary>
        SqlParameter[] spParams;
        DataSet ds;
        
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // This runs on postbacks as well, so a request whose session lacks either id is
                // sent to the login page before any page logic runs.
                if (Session["s_id"] == null || Session["u_id"] == null)
                {
                    Response.Redirect("/Login1.aspx");
                }
                // Links and loaded values are set only on the first request. On postback, view
                // state keeps hid_DG_CODE and the typed text, so a save is not overwritten by a
                // reload.
                if (!IsPostBack)
                {
                    string id_cancel = "Index.aspx";
                    aCancel.Attributes.Add("onclick", "return document.location.href='" + id_cancel + "'");

                    // Without an id the page opens blank and hid_DG_CODE stays empty, so the first
                    // save inserts.
                    if (Request.QueryString["id"] != null)
                    {
                        // Must be set before get_all and get_all_dtl, because both send this value
                        // as @DG_CODE.
                        hid_DG_CODE.Value = Global.Decrypt(Request.QueryString["id"].ToString());
                        get_all();
                        get_all_dtl();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure while loading is shown in the error panel, and the page still
                // renders.
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }


        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // An empty code means no record has been saved from this page yet, so the click
                // inserts ("I"). Once DML stores the returned code, every later click on the same
                // page updates ("U").
                if (string.IsNullOrEmpty(hid_DG_CODE.Value))
                {
                    // DML catches its own exceptions and does not rethrow, so control always comes
                    // back here to set the message.
                    DML("I");
                    divMessage.Visible = true;
                    lblMessage.Text = Global.save_msg;
                }
                else if (!string.IsNullOrEmpty(hid_DG_CODE.Value))
                {
                    DML("U");
                    divMessage.Visible = true;
                    lblMessage.Text = Global.update_msg;
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }

        private void DML(string DML_Type)
        {
            try
            {
                obj_db = new Database();

                // The ten parameters sit in fixed slots. The output @POUT is slot 9, and that same
                // index is passed to ExecuteSP_GetReturnStringVal, so adding a parameter means
                // moving both together.
                spParams = new SqlParameter[10];
                ds = new DataSet();
                //0
                spParams[0] = obj_db.dbParameter("@DG_CODE", hid_DG_CODE.Value.ToString(), "String", "In");
                //1
                spParams[1] = obj_db.dbParameter("@DG_NAME", txt_DG_NAME.Text, "String", "In");
                //2
                spParams[2] = obj_db.dbParameter("@DESCRIPTION", txt_DESCRIPTION.Text, "String", "In");
                //3
                spParams[3] = obj_db.dbParameter("@DATE_FROM", Global.sysdate, "DateTime", "In");
                //4
                spParams[4] = obj_db.dbParameter("@DATE_TO", "", "DateTime", "In");
                //5
                spParams[5] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                //6
                spParams[6] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                //7
                spParams[7] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                //8
                spParams[8] = obj_db.dbParameter("@DML_TYPE", DML_Type, "char", "In");
                //9
                spParams[9] = obj_db.dbParameter("@POUT", "0", "String", "Out");

                // The procedure's output replaces the hidden code. This is how a first insert
                // turns the following saves into updates.
                hid_DG_CODE.Value = obj_db.ExecuteSP_GetReturnStringVal("Sp_DML_SYS_DATAGROUP_MST", spParams, 9);
                // Rebinds the grid with the code just returned, so the detail list matches the
                // saved master.
                get_all_dtl();
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }

      

        private string get_rptr_field_value(string field)
        {
            try
            {
                string value = "";

                for (int i = 0; i < add_info.Items.Count; i++)
                {
                    if (((HiddenField)add_info.Items[i].FindControl("hid_field_name")).Value == field)
                    {
                        value = ((TextBox)add_info.Items[i].FindControl("txt_r_value")).Text;
                        return value;
                    }
                }

                return value;
            }
            catch (Exception ex)
            {
                lblerrorMessage.Text = ex.Message;
                return null;
            }
        }

        private void get_all()
        {
            try
            {
                obj_db = new Database();

                spParams = new SqlParameter[1];
                ds = new DataSet();

                spParams[0] = obj_db.dbParameter("@DG_CODE", hid_DG_CODE.Value, "String", "In");

                ds = obj_db.Local_GetDataSetSP("SP_GET_SYS_DATAGROUP_MST", spParams);

                // The fields and the New link are set only when the master row exists; for an
                // unknown code the New link gets no onclick handler.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    txt_DG_NAME.Text = ds.Tables[0].Rows[0]["DG_NAME"].ToString();
                    txt_DESCRIPTION.Text = ds.Tables[0].Rows[0]["DESCRIPTION"].ToString();

                    // The detail editor needs the parent code. It is sent re-encrypted as dg_id,
                    // which DataGroupDtl decrypts and requires.
                    string id_new = "DataGroupDtl.aspx?dg_id=" + Global.Encrypt(hid_DG_CODE.Value);
                    aNew.Attributes.Add("onclick", "return document.location.href='" + id_new + "'");
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }

        private void get_all_dtl()
        {
            try
            {
                obj_db = new Database();

                spParams = new SqlParameter[2];
                ds = new DataSet();

                // "%" is sent as @DGD_CODE for this listing. DataGroupDtl.get_all calls the same
                // procedure with one detail code and reads only the first row.
                spParams[0] = obj_db.dbParameter("@DGD_CODE", "%", "String", "In");
                spParams[1] = obj_db.dbParameter("@DG_CODE", hid_DG_CODE.Value, "String", "In");

                ds = obj_db.Local_GetDataSetSP("SP_GET_SYS_DATAGROUP_DTL", spParams);
                // Binding null when no rows come back clears rows from an earlier bind, for
                // example after the last detail is deleted.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    grd_dtl.DataSource = ds.Tables[0];
                    grd_dtl.DataBind();
                }
                else
                {
                    grd_dtl.DataSource = null;
                    grd_dtl.DataBind();
                }
                obj_db = null;
                ds = null;
                spParams = null;

            }
            catch (Exception ex)
            {
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }

        protected void grd_dtl_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // The row index comes from the naming container of the clicked LinkButton, so both
            // commands must be raised by LinkButtons inside grd_dtl rows. Cell 0 of that row must
            // hold the detail code.
            int index = Convert.ToInt32(((GridViewRow)((LinkButton)e.CommandSource).NamingContainer).RowIndex);
            //Case for Update Button
            string col_value = grd_dtl.Rows[index].Cells[0].Text;
            if (e.CommandName == "gEdit")
            {
                // The group code and the detail code are both encrypted, matching the dg_id and id
                // keys that DataGroupDtl.Page_Load decrypts.
                Response.Redirect("~/SYS/Data Group/DataGroupDtl.aspx?dg_id=" + Global.Encrypt(hid_DG_CODE.Value) + "&id=" + Global.Encrypt(col_value));
            }
            else if (e.CommandName == "gDelete")
            {
                //Case for Delete Button
                obj_db = new Database();

                // Uses the same 13-slot layout as DataGroupDtl.DML, with @DML_TYPE set to "D".
                // Only @DGD_CODE and the session user and login ids carry real values, and the
                // output @POUT is at slot 11.
                spParams = new SqlParameter[13];
                ds = new DataSet();

                spParams[0] = obj_db.dbParameter("@DGD_CODE", col_value, "String", "In");
                spParams[12] = obj_db.dbParameter("@DG_CODE", "", "String", "In");
                spParams[1] = obj_db.dbParameter("@BUSINESS_GROUP_ID", "0", "Int32", "In");
                spParams[2] = obj_db.dbParameter("@LOCATION_ID", "0", "Int32", "In");
                spParams[3] = obj_db.dbParameter("@EFF_START_DATE", "", "DateTime", "In");
                spParams[4] = obj_db.dbParameter("@EFF_END_DATE", "", "DateTime", "In");
                spParams[5] = obj_db.dbParameter("@DATE_FROM", "", "DateTime", "In");
                spParams[6] = obj_db.dbParameter("@DATE_TO", "", "DateTime", "In");
                spParams[7] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[8] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParams[9] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[10] = obj_db.dbParameter("@DML_TYPE", "D", "char", "In");
                spParams[11] = obj_db.dbParameter("@POUT", "0", "String", "Out");

                col_value = obj_db.ExecuteSP_GetReturnStringVal("Sp_DML_SYS_DATAGROUP_DTL", spParams, 11);

                divMessage.Visible = true;
                lblMessage.Text = "The record has been successfully deleted...";
                // Rebinds the grid so the deleted row no longer shows.
                get_all_dtl();
                obj_db = null;
                spParams = null;
            }
        }

    }
}
