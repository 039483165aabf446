/*
 * Lets a user assign menu options to a user group. On first load the page fills the group and menu
 * drop-downs from stored procedures and builds the Cancel link. Search loads the chosen menu's
 * detail options into a checkbox list and ticks those the group already has. Save writes each
 * option's ticked state back, one procedure call per option. The fields obj_db, spParams and ds
 * are shared scratch state that each method replaces before use. Save works on whatever the
 * checkbox list holds from an earlier Search; with an empty list it sends a single call instead.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace HRMS
{
    public class GroupAccess : System.Web.UI.Page
    {
        private Database obj_db;
        private System.Data.SqlClient.SqlParameter[] spParams;
        private DataSet ds;
        /// <summary>
        /// Decrypts the current query string and encrypts the shortened one used for the Cancel
        /// link.
        /// </summary>
        private QueryStringModule qrystr = new QueryStringModule();
        private string decryptMenuUrl = "";
        protected HtmlGenericControl divMessage;
        protected Label lblMessage;
        protected HtmlGenericControl diverrorMessage;
        protected Label lblerrorMessage;
        protected DropDownList ddlGroup;
        protected DropDownList ddlMenu;
        protected Button btnSearch;
        protected Button btnSave;
        protected HtmlAnchor aCancel;
        protected HtmlGenericControl divDtl;
        protected CheckBoxList chkList;
        protected void Page_Load(object sender, EventArgs e)
        {
            // A request missing either session value is sent to the login page before any binding
            // runs.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            // Binding happens only on the first request, because DataBind on a postback would
            // rebuild the items and lose the user's selection.
            if (!IsPostBack)
            {
                bindGroups();
                bindMenu();
                decryptMenuUrl = qrystr.getDecryptParams(System.Web.HttpContext.Current.Request.Url.ToString());
                // Drops the last '&'-separated segment before re-encrypting. For example,
                // "a=1&b=2&c=3" becomes "a=1&b=2". The decrypted string must contain '&', since
                // LastIndexOf returns -1 otherwise and Substring then throws.
                string url = "GroupAccess.aspx" + qrystr.Encrypt(decryptMenuUrl.Substring(0, decryptMenuUrl.LastIndexOf('&')));
                // The handler's return value is the assigned URL, so clicking the anchor navigates
                // to the shortened address.
                aCancel.Attributes.Add("onclick", "return document.location.href='" + url + "'");
            }
        }

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            try
            {
                obj_db = new Database();
                ds = new DataSet();
                spParams = new System.Data.SqlClient.SqlParameter[3];
                // With nothing chosen, the "0" value of the placeholder item is sent as the group
                // id.
                spParams[0] = obj_db.dbParameter("@UGrpId", ddlGroup.SelectedValue.ToString(), "Int32", "In");
                spParams[1] = obj_db.dbParameter("@MenuCode", ddlMenu.SelectedValue.ToString(), "String", "In");
                // "%" is passed as the option filter, so allowed and denied options are both
                // requested.
                spParams[2] = obj_db.dbParameter("@OptionAllow", "%", "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_GetMenu_ACCESS", spParams);
                // Clearing first stops repeated searches from stacking items.
                chkList.Items.Clear();
                // Only the second result set is read; it supplies the detail code, the description
                // and the Allow flag.
                if (ds.Tables.Count > 0 && ds.Tables[1].Rows.Count > 0)
                {
                    for (int x = 0; x < ds.Tables[1].Rows.Count; x++)
                    {
                        string codeDtl = ds.Tables[1].Rows[x]["MenuDtlCode"].ToString();
                        ListItem item = new ListItem(ds.Tables[1].Rows[x]["Description"].ToString(), codeDtl);
                        chkList.Items.Insert(x, item);
                        // Only an exact "Y" ticks the box; any other value leaves it unticked.
                        if (ds.Tables[1].Rows[x]["Allow"].ToString() == "Y")
                        {
                            chkList.Items[x].Selected = true;
                        }
                        else
                        {
                            chkList.Items[x].Selected = false;
                        }                       
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are shown on the page rather than raised.
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application error : " + ex.Message.ToString();
            }
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                string MenuCode = ddlMenu.SelectedValue.ToString();
                string UGrpId = ddlGroup.SelectedValue.ToString();
                if (chkList.Items.Count > 0)
                {
                    for (int y = 0; y < chkList.Items.Count; y++)
                    {
                        string UGrpAccess = chkList.Items[y].Value.ToString();
                        // Unticked items are sent as "N" rather than skipped, so every listed
                        // option gets a call.
                        string item_check = chkList.Items[y].Selected ? "Y" : "N";

                        // A new Database object is built for every item. If one call fails, the
                        // items before it have already been passed to the procedure.
                        obj_db = new Database();
                        spParams = new System.Data.SqlClient.SqlParameter[7];
                        spParams[0] = obj_db.dbParameter("@UGrpAccess#", "0", "Int32", "In");
                        spParams[1] = obj_db.dbParameter("@UGrpId", UGrpId, "Int32", "In");
                        spParams[2] = obj_db.dbParameter("@MenuCode", MenuCode, "String", "In");
                        spParams[3] = obj_db.dbParameter("@MenuDtlCOde", UGrpAccess, "String", "In");
                        spParams[4] = obj_db.dbParameter("@OptionAllow", item_check, "String", "In");
                        // "I" is sent for every row, whatever the ticked state.
                        spParams[5] = obj_db.dbParameter("@DMLType", "I", "String", "In");
                        // The output parameter is registered but never read back.
                        spParams[6] = obj_db.dbParameter("@POutput", "0", "Int32", "Out");
                        obj_db.ExecuteSP_NoReturnVal("Sp_DML_SMIM_UGroupAccess_TR", spParams);
                    }
                   
                }
                else
                {
                    // With an empty list, one call is made with an empty detail code and "Y".
                    obj_db = new Database();
                    spParams = new System.Data.SqlClient.SqlParameter[7];
                    spParams[0] = obj_db.dbParameter("@UGrpAccess#", "0", "Int32", "In");
                    spParams[1] = obj_db.dbParameter("@UGrpId", UGrpId, "Int32", "In");
                    spParams[2] = obj_db.dbParameter("@MenuCode", MenuCode, "String", "In");
                    spParams[3] = obj_db.dbParameter("@MenuDtlCOde", "", "String", "In");
                    spParams[4] = obj_db.dbParameter("@OptionAllow", "Y", "String", "In");
                    spParams[5] = obj_db.dbParameter("@DMLType", "I", "String", "In");
                    spParams[6] = obj_db.dbParameter("@POutput", "0", "Int32", "Out");
                    obj_db.ExecuteSP_NoReturnVal("Sp_DML_SMIM_UGroupAccess_TR", spParams);
                }
                // Hides any error left from an earlier failed attempt.
                diverrorMessage.Visible = false;
                divMessage.Visible = true;
                lblMessage.Text = "Menu successfully assigned to User Group. Please refresh the page.";
              
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application error : " + ex.Message.ToString();
            }
        }

        private void bindGroups()
        {
            try
            {
                obj_db = new Database();
                spParams = new System.Data.SqlClient.SqlParameter[1];
                ds = new DataSet();
                spParams[0] = obj_db.dbParameter("@UGrpId", "%", "String", "In");
                ds = obj_db.Local_GetDataSetSP("Sp_GetAll_SMIM_UGroupMST_ST", spParams);
                // With no rows, the drop-down stays empty and gets no placeholder item.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddlGroup.DataSource = ds;
                    ddlGroup.DataValueField = "UGrpId";
                    ddlGroup.DataTextField = "UGrpName";
                    ddlGroup.DataBind();
                    // The placeholder's value "0" is what Search and Save send when no group is
                    // picked.
                    ListItem selectItem = new ListItem("---- Select ----", "0");
                    ddlGroup.Items.Insert(0, selectItem);
                    obj_db = null;
                    ds = null;
                }
            }
            catch (Exception ex)
            {
                // Rethrows unchanged to Page_Load, which has no handler, so a binding failure ends
                // the request.
                throw;
            }
        }

        private void bindMenu()
        {
            try
            {
                obj_db = new Database();
                spParams = new System.Data.SqlClient.SqlParameter[1];
                ds = new DataSet();
                spParams[0] = obj_db.dbParameter("@MenuCode", "%", "String", "In");
                ds = obj_db.Local_GetDataSetSP("Sp_GetAll_SMAM_MenuMST_ST", spParams);

                // With no rows, the menu drop-down stays empty and gets no placeholder item.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddlMenu.DataSource = ds;
                    ddlMenu.DataValueField = "MenuCode";
                    ddlMenu.DataTextField = "Description";
                    ddlMenu.DataBind();
                    // The placeholder's value "0" is what Search and Save send as the menu code
                    // when no menu is picked.
                    ListItem selectItem = new ListItem("---- Select ----", "0");
                    ddlMenu.Items.Insert(0, selectItem);
                    obj_db = null;
                    ds = null;
                    spParams = null;
                }
            }
            catch (Exception ex)
            {
                // Rethrows unchanged to Page_Load, which has no handler, so a binding failure ends
                // the request.
                throw;
            }
        }
    }
}
