/*
 * Provides the edit form for one segment definition, which maps a column of FND_SIT_TRANSACTIONS
 * to a prompt, field type, lookup type, default value and flags. On first load Page_Load checks
 * the session, fills the segment-name and lookup-type lists, and copies the decrypted ids into
 * hidden fields. When an id is present it calls get_all to load the record. btnSave_Click chooses
 * insert or update from whether hid_SIT_SEQ_ID is empty. DML sends every field to
 * Sp_DML_FND_SIT_SEGMENTS and writes the returned id back into that hidden field. The lists must
 * be bound before get_all runs, because it sets their SelectedValue.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI.WebControls;

namespace HRMS
{
    public partial class FND_SIT_SEGMENTS : System.Web.UI.Page    
    {
        /// <summary>
        /// Shared by all helpers, each of which assigns a fresh Database, parameter array or
        /// DataSet before use, so no helper relies on values left by another.
        /// </summary>
        Database obj_db = new Database();
        SqlParameter[] spParams;
        DataSet ds;
        string PageName = "FND_SIT_SEGMENTS.aspx";

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // If either session key is missing, the user is sent to the login page before any
                // data is bound.
                if (Session["s_id"] == null || Session["u_id"] == null)
                { Response.Redirect("/Login1.aspx"); }

                // Binding only on the first request keeps a postback from overwriting the user's
                // edits with database values.
                if (!IsPostBack)
                {
                    string Path = "Index.aspx";
                    aCancel.Attributes.Add("onclick", "return document.location.href='" + Path + "'");
                    // These two lists must hold their items before get_all assigns SelectedValue
                    // to them.
                    bind_segment();
                    bind_lookup();

                    if (Request.QueryString["st_id"] != null)
                    {
                        // st_id is the parent key that DML sends as @SIT_ID; it is decrypted with
                        // Global.Decrypt before it is stored.
                        hid_SIT_ID.Value = Global.Decrypt(Request.QueryString["st_id"].ToString());
                    }
                   
                    if (Request.QueryString["id"] != null)
                    {
                        // An id in the query string puts the form in edit mode. A filled
                        // hid_SIT_SEQ_ID is what makes btnSave_Click send "U" instead of "I".
                        hid_SIT_SEQ_ID.Value = Global.Decrypt(Request.QueryString["id"].ToString());
                        get_all();
                    }
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // An empty hidden id means insert. Any other value means update, so the else-if
                // condition is always true when it is reached.
                if (string.IsNullOrEmpty(hid_SIT_SEQ_ID.Value))
                {
                    // DML rethrows on failure, so the success message only appears after the
                    // procedure call completes.
                    DML("I");
                    divMessage.Visible = true;
                    lblMessage.Text = Global.save_msg;
                }
                else if (!string.IsNullOrEmpty(hid_SIT_SEQ_ID.Value))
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

        /// <summary>
        /// Builds the 17 parameters in a fixed order. Index 16 must stay the output slot, because
        /// its position is passed to ExecuteSP_GetReturnStringVal.
        /// </summary>
        private void DML(string DML_Type)
        {
            try
            {
                obj_db = new Database();
                spParams = new SqlParameter[17];

                ds = new DataSet();

                // On an insert this value is still empty; @DML_TYPE tells the procedure which path
                // to take.
                spParams[0] = obj_db.dbParameter("@SIT_SEQ_ID", hid_SIT_SEQ_ID.Value.ToString(), "Int32", "In");
                spParams[1] = obj_db.dbParameter("@SIT_ID", hid_SIT_ID.Value.ToString(), "Int32", "In");
                spParams[2] = obj_db.dbParameter("@SEQ_NO", txt_SEQ_NO.Text, "Int32", "In");
                spParams[3] = obj_db.dbParameter("@SEGMENT_NAME", ddl_SEGMENT_NAME.SelectedValue.ToString(), "String", "In");
                spParams[4] = obj_db.dbParameter("@PROMPT", txt_PROMPT.Text, "String", "In");
                spParams[5] = obj_db.dbParameter("@LOOKUP_TYPE", ddl_LOOKUP_TYPE.SelectedValue.ToString(), "String", "In");
                spParams[6] = obj_db.dbParameter("@FIELD_TYPE", ddl_FIELD_TYPE.SelectedValue.ToString(), "String", "In");
                spParams[7] = obj_db.dbParameter("@DEFAULT_VALUE", txt_DEFAULT_VALUE.Text, "String", "In");
                // Checkbox states are stored as "Y" or "N". get_all turns them back into a checked
                // state by comparing with "Y".
                spParams[8] = obj_db.dbParameter("@IS_REQUIRED", (chk_IS_REQUIRED.Checked==true ? "Y" : "N"), "char", "In");
                spParams[9] = obj_db.dbParameter("@IS_READONLY", (chk_IS_READONLY.Checked == true ? "Y" : "N"), "char", "In");
                spParams[10] = obj_db.dbParameter("@DATE_FROM", txt_DATE_FROM.Text, "DateTime", "In");
                spParams[11] = obj_db.dbParameter("@DATE_TO", txt_DATE_TO.Text, "DateTime", "In");

                // The audit columns take the user id from Session["u_id"] and the login id from
                // Session["s_id"].
                spParams[12] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[13] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
                spParams[14] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[15] = obj_db.dbParameter("@DML_TYPE", DML_Type, "char", "In");

                spParams[16] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");

                // The returned value replaces the hidden id. After a first insert, later saves of
                // the same form therefore go out as updates.
                hid_SIT_SEQ_ID.Value = obj_db.ExecuteSP_GetReturnStringVal("Sp_DML_FND_SIT_SEGMENTS", spParams, 16);
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
                // Rethrowing lets btnSave_Click skip its success message and show its own error
                // text instead.
                throw;
            }
        }

        private void bind_segment()
        {
            try
            {
                obj_db = new Database();
                ds = new DataSet();
                // Fills the list from the live schema, so it offers every FND_SIT_TRANSACTIONS
                // column whose name contains SEGMENT. A column added to that table appears here
                // without any code change.
                string sql = "SELECT Name FROM SYS.columns WHERE object_id = OBJECT_ID('FND_SIT_TRANSACTIONS') and Name like '%SEGMENT%'";
                ds = obj_db.Local_GetDataSet(sql);
                // With no matching columns the list stays empty and gets no placeholder.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_SEGMENT_NAME.DataValueField = "name";
                    ddl_SEGMENT_NAME.DataTextField = "name";
                    ddl_SEGMENT_NAME.DataSource = ds.Tables[0];
                    ddl_SEGMENT_NAME.DataBind();

                    // The placeholder is inserted after DataBind, because binding replaces the
                    // items. Its empty value sends an empty @SEGMENT_NAME when nothing is chosen.
                    ListItem itm1 = new ListItem("---- Select ----", "");
                    ddl_SEGMENT_NAME.Items.Insert(0, itm1);
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message;
            }
        }

        private void bind_lookup()
        {
            try
            {
                obj_db = new Database();
                ds = new DataSet();
                string sql = "select LOOKUP_TYPE from FND_LOOKUP_TYPES";
                ds = obj_db.Local_GetDataSet(sql);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl_LOOKUP_TYPE.DataValueField = "LOOKUP_TYPE";
                    ddl_LOOKUP_TYPE.DataTextField = "LOOKUP_TYPE";
                    ddl_LOOKUP_TYPE.DataSource = ds.Tables[0];
                    ddl_LOOKUP_TYPE.DataBind();

                    ListItem itm1 = new ListItem("---- Select ----", "");
                    ddl_LOOKUP_TYPE.Items.Insert(0, itm1);
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = ex.Message;
            }
        }

        private void get_all()
        {
            try
            {
                obj_db = new Database();
                ds = new DataSet();
                spParams = new SqlParameter[2];

                spParams[0] = obj_db.dbParameter("@SIT_ID", hid_SIT_ID.Value, "String", "In");
                spParams[1] = obj_db.dbParameter("@SIT_SEQ_ID", hid_SIT_SEQ_ID.Value, "String", "In");

                ds = obj_db.Local_GetDataSetSP("SP_GET_FND_SIT_SEGMENTS", spParams);
                if(ds.Tables[0].Rows.Count>0)
                {
                    txt_SEQ_NO.Text = ds.Tables[0].Rows[0]["SEQ_NO"].ToString();
                    // Setting SelectedValue requires a matching item to exist, which is why
                    // bind_segment and bind_lookup run first in Page_Load.
                    ddl_SEGMENT_NAME.SelectedValue = ds.Tables[0].Rows[0]["SEGMENT_NAME"].ToString();
                    txt_PROMPT.Text = ds.Tables[0].Rows[0]["PROMPT"].ToString();
                    ddl_LOOKUP_TYPE.SelectedValue = ds.Tables[0].Rows[0]["LOOKUP_TYPE"].ToString();
                    ddl_FIELD_TYPE.SelectedValue = ds.Tables[0].Rows[0]["FIELD_TYPE"].ToString();
                    txt_DEFAULT_VALUE.Text = ds.Tables[0].Rows[0]["DEFAULT_VALUE"].ToString();
                    // Only the exact text "Y" checks the box. "N", an empty string or any other
                    // value leaves it unchecked.
                    chk_IS_REQUIRED.Checked = (ds.Tables[0].Rows[0]["IS_REQUIRED"].ToString()=="Y" ? true : false);
                    chk_IS_READONLY.Checked = (ds.Tables[0].Rows[0]["IS_READONLY"].ToString() == "Y" ? true : false);
                    // The date fields show the stored values as produced by their ToString, which
                    // is also the text DML sends back as DateTime on the next save.
                    txt_DATE_FROM.Text = ds.Tables[0].Rows[0]["DATE_FROM"].ToString();
                    txt_DATE_TO.Text = ds.Tables[0].Rows[0]["DATE_TO"].ToString();
                }
              }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }

    }
}
