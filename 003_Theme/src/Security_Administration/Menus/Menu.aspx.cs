/*
 * Edits one menu master record and the objects linked to it as detail rows. On first load, the
 * parent-menu list is bound and the menu named by the third decrypted query value is loaded. The
 * detail grid is then bound from the loaded menu code, with an extra blank row for new entries.
 * btnSave_Click writes the master fields, while row commands in the grid add or remove detail rows
 * and rebind it. The Cancel link returns to Index.aspx with the query string minus its last pair,
 * re-encrypted.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;

namespace Theme.Security_Administration.Menus
{
    public partial class Menu : System.Web.UI.Page
    {
        QueryStringModule qrystr = new QueryStringModule();
        private Database obj_db;
        SqlParameter[] spParams;
        DataSet ds;
        string decryptMenuUrl = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            decryptMenuUrl = qrystr.getDecryptParams(HttpContext.Current.Request.Url.ToString());
            if (!IsPostBack)
            {
                // Bound before GetMenu so the stored parent code is already an item when GetMenu
                // selects it.
                bindParentMenu();
                // Value of the third pair: for "user=a&group=3&c=M1" this is "M1"; an empty value
                // skips loading and leaves the form blank.
                string temp = decryptMenuUrl.Split('&')[2].Split('=')[1];
                if (temp != "")
                {
                    GetMenu(temp);
                }
                // Runs after GetMenu because it filters by txtMenucode.Text, which GetMenu fills;
                // with no menu loaded that box is still empty.
                bindDetailGrid();
                // Drops the last pair, so "user=a&group=3&c=M1" becomes "user=a&group=3" before it
                // is encrypted for the return link.
                string Url = "Index.aspx" + qrystr.Encrypt(decryptMenuUrl.Substring(0, decryptMenuUrl.LastIndexOf('&')));
                aCancel.Attributes.Add("onclick", "return document.location.href='" + Url + "'");
            }
            
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // Always sends "I", whether or not the menu was loaded from the query string.
                insUpdelMenu("I");
                divMessage.Visible = true;
                lblMessage.Text = "Menu succesfully saved.";
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application error : " + ex.Message.ToString();
            }
        }

        /// <summary>
        /// Every data row, including the blank row added by bindDetailGrid, gets the object list
        /// from a fresh GetObject("%") call, plus a "0" placeholder at the top.
        /// </summary>
        protected void OnRowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                DropDownList ddlObjects = e.Row.FindControl("ddlObjects") as DropDownList;
                ddlObjects.DataSource = GetObject("%");
                ddlObjects.DataTextField = "Description";
                ddlObjects.DataValueField = "ObjectId";
                ddlObjects.DataBind();
                ddlObjects.Items.Insert(0,new ListItem("---- Select ----","0"));

                Label ObjId = e.Row.FindControl("lblObject") as Label;
                string Glength = ObjId.Text;
                // The label carries the row's stored ObjectId; the blank row has none, so its
                // placeholder stays selected. A non-empty id must be in the list, since
                // FindByValue returns null otherwise.
                if (Glength != "")
                    ddlObjects.Items.FindByValue(Glength).Selected = true;
            }
        }

        protected void OnRowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                // The clicked LinkButton's naming container is its grid row, whose index locates
                // that row's code, object and sequence inputs.
                GridViewRow row = (GridViewRow)((LinkButton)e.CommandSource).NamingContainer;
                int RowIndex = row.RowIndex;
                string dMenuCode = (grdObject.Rows[RowIndex].FindControl("txtDMenuCode") as TextBox).Text;
                string ObjectId = (grdObject.Rows[RowIndex].FindControl("ddlObjects") as DropDownList).SelectedValue.ToString();
                string MenuSeq = (grdObject.Rows[RowIndex].FindControl("txtMenuDtlSeq") as TextBox).Text;
                // gAdd sends "I" and gDelete sends "D"; any other command only rebinds.
                if (e.CommandName == "gAdd")
                {
                    insUpdelMenuDetail("I", dMenuCode, ObjectId, MenuSeq);
                }
                else if (e.CommandName == "gDelete")
                {
                    insUpdelMenuDetail("D", dMenuCode, ObjectId, MenuSeq);
                }
                // Rebinding shows the change and restores the trailing blank row.
                bindDetailGrid();
            }
            catch (Exception)
            {
                throw;
            }
        }
        
        private void insUpdelMenu(string DMLType)
        {
            obj_db = new Database();
            spParams = new SqlParameter[8];
            spParams[0] = obj_db.dbParameter("@MenuCode", txtMenucode.Text, "String", "In");
            spParams[1] = obj_db.dbParameter("@MenuCategory", "P", "String", "In");
            spParams[2] = obj_db.dbParameter("@Description", txtDesc.Text, "String", "In");
            spParams[3] = obj_db.dbParameter("@AppCode", txtAppCode.Text, "String", "In");
            spParams[4] = obj_db.dbParameter("@AppMdlCode", txtAppModuleCode.Text, "String", "In");
            // Index 0 is the "---- Select ----" placeholder, sent as an empty parent code rather
            // than its value "0".
            spParams[5] = obj_db.dbParameter("@pMenucode", ddlPMenuCode.SelectedIndex == 0 ? "" : ddlPMenuCode.SelectedValue.ToString() , "String", "In");
            spParams[6] = obj_db.dbParameter("@MenuSeq", txtMenuSeq.Text, "Int32", "In");
            spParams[7] = obj_db.dbParameter("@DML_Type", DMLType, "String", "In");
            obj_db.ExecuteSP_NoReturnVal("Sp_DML_SMAM_MenuMST_ST", spParams);
        }

        private void insUpdelMenuDetail(string DMLType, string dMenuCode, string ObjectId, string MenuSeq)
        {
            obj_db = new Database();
            spParams = new SqlParameter[6];
            // Detail rows are keyed to the master code currently in txtMenucode, not to a value
            // stored in the row.
            spParams[0] = obj_db.dbParameter("@MenuCode", txtMenucode.Text, "String", "In");
            spParams[1] = obj_db.dbParameter("@MenuDtlCode", dMenuCode, "String", "In");
            spParams[2] = obj_db.dbParameter("@MenuDtlSeq", MenuSeq, "String", "In");
            spParams[3] = obj_db.dbParameter("@ObjectId", ObjectId, "Int32", "In");
            spParams[4] = obj_db.dbParameter("@pOutput", "", "String", "Out");
            spParams[5] = obj_db.dbParameter("@DMLType", DMLType, "String", "In");
            // The text of @pOutput (index 4) is shown to the user as is, whatever the procedure
            // returns.
            string result = obj_db.ExecuteSP_GetReturnStringVal("Sp_DML_SMAM_MenuDTL_ST", spParams, 4);
            divMessage.Visible = true;
            lblMessage.Text = result;
        }

        private void GetMenu(string MenuCode)
        {
            try
            {
                obj_db = new Database();
                spParams = new SqlParameter[1];
                ds = new DataSet();
                spParams[0] = obj_db.dbParameter("@MenuCode", MenuCode, "String", "In");
                ds = obj_db.Local_GetDataSetSP("Sp_GetAll_SMAM_MenuMST_ST", spParams);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    txtMenucode.Text = ds.Tables[0].Rows[0]["MenuCode"].ToString();
                    txtDesc.Text = ds.Tables[0].Rows[0]["Description"].ToString();
                    txtAppCode.Text = ds.Tables[0].Rows[0]["AppCode"].ToString();
                    txtAppModuleCode.Text = ds.Tables[0].Rows[0]["AppMdlCode"].ToString();
                    txtMenuSeq.Text = ds.Tables[0].Rows[0]["MenuSeq"].ToString();
                    // The parent is selected only when one is stored; otherwise the placeholder
                    // stays at index 0.
                    if (ds.Tables[0].Rows[0]["PMEnuCode"].ToString()!="")
                        ddlPMenuCode.SelectedValue = ds.Tables[0].Rows[0]["PMEnuCode"].ToString();
                    obj_db = null;
                    spParams = null;
                    ds = null;
                }
                else
                { }
                obj_db = null;
                ds = null;
                spParams = null;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Also overwrites the shared ds field with the returned set, so callers must not count on
        /// ds holding earlier data.
        /// </summary>
        private DataSet GetObject(string ObjectId)
        {
            try
            {
                obj_db = new Database();
                spParams = new SqlParameter[1];
                ds = new DataSet();
                spParams[0] = obj_db.dbParameter("@ObjectId", ObjectId, "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_GetAll_SMAM_ObjectMst_ST", spParams);
                return ds;
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void bindParentMenu()
        {
            obj_db = new Database();
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet("Select MenuCode, Description From SMAM_MenuMst_ST Order by MenuSeq");
            // With no menus, the list gets neither items nor the placeholder.
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddlPMenuCode.DataSource = ds;
                ddlPMenuCode.DataValueField = "MenuCode";
                ddlPMenuCode.DataTextField = "Description";
                ddlPMenuCode.DataBind();
                // Inserted after DataBind, which would otherwise replace the list's items.
                ListItem item = new ListItem("---- Select ----", "0"); 
                ddlPMenuCode.Items.Insert(0,item);
                obj_db = null;
                ds = null;
            }
        }

        private void bindDetailGrid()
        {
            obj_db = new Database();
            spParams = new SqlParameter[1];
            ds = new DataSet();
            spParams[0] = obj_db.dbParameter("@MenuCode", txtMenucode.Text, "String", "In");
            ds = obj_db.Local_GetDataSetSP("Sp_GetAll_SMAM_MenuDTL_ST", spParams);
            // The appended empty row gives the grid an input row for adding a detail, even when
            // the menu has none.
            ds.Tables[0].Rows.Add(ds.Tables[0].NewRow());
            grdObject.DataSource = ds;
            grdObject.DataBind();
        }
    }
}
