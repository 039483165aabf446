/*
 * Lets a user pick a user group and a menu, list that menu's detail options as checkboxes showing
 * each one's current allow flag, and write the checkbox states back. The first GET fills both
 * dropdowns through stored procedures and builds the Cancel link from the decrypted query string.
 * Search reads the options for the selected pair, and Save then sends one insert-type DML call per
 * listed checkbox. The fields obj_db, spParams and ds are scratch objects that every handler
 * replaces before use.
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

namespace Theme.SMIM.Group_Menu_Access
{
    public partial class GroupAccess : System.Web.UI.Page
    {
        Database obj_db;
        SqlParameter[] spParams;
        DataSet ds;
        QueryStringModule qrystr = new QueryStringModule();
        string decryptMenuUrl = "";


        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                bindGroups();
                bindMenu();

                //decrypt query string values here
                decryptMenuUrl = qrystr.getDecryptParams(HttpContext.Current.Request.Url.ToString());
                // Keeps the decrypted string up to, but not including, its last '&' and
                // re-encrypts it, so "a=1&b=2&c=3" becomes "a=1&b=2". The string must contain an
                // '&', because with none LastIndexOf returns -1 and Substring throws.
                string cancelUrl = "GroupAccess.aspx" + qrystr.Encrypt(decryptMenuUrl.Substring(0, decryptMenuUrl.LastIndexOf('&')));
                // The click handler assigns location.href in the browser, so Cancel reloads the
                // page client-side instead of posting back.
                aCancel.Attributes.Add("onclick", "return document.location.href='" + cancelUrl + "'");
            }
        }
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            try
            {
                obj_db = new Database();
                ds = new DataSet();
                spParams = new SqlParameter[3];
                // Sends the dropdowns' selected values as they are, so a still-selected
                // placeholder sends "0".
                spParams[0] = obj_db.dbParameter("@UGrpId", ddlGroup.SelectedValue.ToString(), "Int32", "In");
                spParams[1] = obj_db.dbParameter("@MenuCode", ddlMenu.SelectedValue.ToString(), "String", "In");
                spParams[2] = obj_db.dbParameter("@OptionAllow", "%", "String", "In");

                ds = obj_db.Local_GetDataSetSP("SP_GetMenu_ACCESS", spParams);

                if (ds.Tables.Count > 0)
                {
                    // Clearing first keeps a repeated search from appending to the previous list.
                    chkList.Items.Clear();
                    // The options come from the second result table, where each row supplies
                    // MenuDtlCode as value, Description as text and an Allow flag.
                    if (ds.Tables[1].Rows.Count > 0)
                    {
                        for (int i = 0; i < ds.Tables[1].Rows.Count; i++)
                        {

                            string menuCode = ds.Tables[1].Rows[i]["MenuDtlCode"].ToString();
                            string menuDesc = ds.Tables[1].Rows[i]["Description"].ToString();

                            ListItem lst = new ListItem(menuDesc, menuCode);
                            // Inserting at i keeps item index equal to row index, so Items[i]
                            // below is the item just added.
                            chkList.Items.Insert(i, lst);

                            // Only an exact "Y" checks the box, and any other value, including
                            // empty, leaves it unchecked.
                            if (ds.Tables[1].Rows[i]["Allow"].ToString() == "Y")
                            {
                                chkList.Items[i].Selected = true;
                            }
                            else
                                chkList.Items[i].Selected = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application error : " + ex.Message.ToString();
            }
        }
        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                string menuCode = ddlMenu.SelectedValue.ToString();
                string grpcode = ddlGroup.SelectedValue.ToString();
                // A non-empty list sends every item with "Y" or "N", while an empty list sends one
                // call with an empty detail code and "Y".
                if (chkList.Items.Count > 0)
                {
                    for (int i = 0; i < chkList.Items.Count; i++)
                    {

                        // menuDesc holds the item's Value, which is the MenuDtlCode that Search
                        // loaded, not the description text.
                        string menuDesc =chkList.Items[i].Value.ToString();
                        string isAllow = chkList.Items[i].Selected == true ? "Y" : "N";
                        obj_db = new Database();
                        spParams = new SqlParameter[7];
                        spParams[0] = obj_db.dbParameter("@UGrpAccess#", "0", "Int32", "In");
                        spParams[1] = obj_db.dbParameter("@UGrpId", grpcode, "Int32", "In");
                        spParams[2] = obj_db.dbParameter("@MenuCode", menuCode, "String", "In");
                        spParams[3] = obj_db.dbParameter("@MenuDtlCOde", menuDesc, "String", "In");
                        spParams[4] = obj_db.dbParameter("@OptionAllow", isAllow, "String", "In");
                        // Every call passes DMLType "I", whether the box is checked or not.
                        spParams[5] = obj_db.dbParameter("@DMLType", "I", "String", "In");
                        // The output parameter is registered but never read after the call.
                        spParams[6] = obj_db.dbParameter("@POutput", "0", "Int32", "Out");

                        obj_db.ExecuteSP_NoReturnVal("Sp_DML_SMIM_UGroupAccess_TR", spParams);
                    }
                }
                else
                {
                    obj_db = new Database();
                    spParams = new SqlParameter[7];
                    spParams[0] = obj_db.dbParameter("@UGrpAccess#", "0", "Int32", "In");
                    spParams[1] = obj_db.dbParameter("@UGrpId", grpcode, "Int32", "In");
                    spParams[2] = obj_db.dbParameter("@MenuCode", menuCode, "String", "In");
                    spParams[3] = obj_db.dbParameter("@MenuDtlCOde", "", "String", "In");
                    spParams[4] = obj_db.dbParameter("@OptionAllow", "Y", "String", "In");
                    spParams[5] = obj_db.dbParameter("@DMLType", "I", "String", "In");
                    spParams[6] = obj_db.dbParameter("@POutput", "0", "Int32", "Out");

                    obj_db.ExecuteSP_NoReturnVal("Sp_DML_SMIM_UGroupAccess_TR", spParams);
                }


                // This success message is reached only if every call succeeds. An exception
                // partway through the loop shows the error label, and the calls already made stay
                // executed.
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
        //To bind Group DDL
        private void bindGroups()
        {
            try
            {
                obj_db = new Database();
                spParams = new SqlParameter[1];
                ds = new DataSet();
                // Passes "%" as the group id in order to fetch the group list.
                spParams[0] = obj_db.dbParameter("@UGrpId", "%", "String", "In");
                ds = obj_db.Local_GetDataSetSP("Sp_GetAll_SMIM_UGroupMST_ST", spParams);

                // The dropdown is bound only when the first table has rows, and otherwise it stays
                // empty, without the placeholder.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddlGroup.DataSource = ds;
                    ddlGroup.DataValueField = "UGrpId";
                    ddlGroup.DataTextField = "UGrpName";
                    ddlGroup.DataBind();
                    // The placeholder is inserted after DataBind so that it sits first and is not
                    // replaced by the bound items.
                    ListItem lst = new ListItem("---- Select ----", "0");
                    ddlGroup.Items.Insert(0, lst);
                    obj_db = null;
                    ds = null;
                }
            }
            catch
            {
                // Rethrowing sends load failures out of Page_Load, since unlike the button
                // handlers it has no error label handling.
                throw;
            }
        }
        //To bind Menu DDL
        private void bindMenu()
        {
            try
            {
                obj_db = new Database();
                spParams = new SqlParameter[1];
                ds = new DataSet();
                spParams[0] = obj_db.dbParameter("@MenuCode", "%", "String", "In");
                // Same pattern as bindGroups, with "%" as the menu code for the full menu list.
                ds = obj_db.Local_GetDataSetSP("Sp_GetAll_SMAM_MenuMST_ST", spParams);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddlMenu.DataSource = ds;
                    ddlMenu.DataValueField = "MenuCode";
                    ddlMenu.DataTextField = "Description";
                    ddlMenu.DataBind();
                    ListItem lst = new ListItem("---- Select ----", "0");
                    ddlMenu.Items.Insert(0, lst);
                    obj_db = null;
                    ds = null;
                    // Unlike bindGroups, this method also releases the parameter array.
                    spParams = null;
                }
            }
            catch
            {
                throw;
            }
        }
    }
}
