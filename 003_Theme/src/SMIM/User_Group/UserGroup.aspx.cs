/*
 * Edits one user group through stored procedures. On first load it decrypts the query string,
 * fills the type list from the access policies, loads the group named by the query string's third
 * value unless that value is "0", and points Cancel back at the index. Save validates the name,
 * then inserts or updates depending on whether hidGroupId already holds an id, and writes the
 * returned id back so later saves on the same page update. Each helper builds a fresh Database and
 * reuses the shared spParams and ds fields for its call.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;

namespace Theme.SMIM.User_Group
{
    // The user-group edit page that the index (Index.aspx.cs) links to for add (uid=0) and edit (uid=the group's id).
    public partial class UserGroup : System.Web.UI.Page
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
                // The type list is bound before GetGroup runs, because GetGroup looks up the
                // stored type among these items.
                bindPolicy();
                // The query string needs at least three &-separated pairs, and the third value is
                // the group id: "m=1&p=2&uid=5" gives "5".
                string temp = decryptMenuUrl.Split('&')[2].Split('=')[1];
                if (temp != "0")
                    GetGroup(temp);
                // This drops the last pair (the group id) and re-encrypts the rest, so
                // "m=1&p=2&uid=5" sends the index only "m=1&p=2".
                string Url = "Index.aspx" + qrystr.Encrypt(decryptMenuUrl.Substring(0, decryptMenuUrl.LastIndexOf('&')));
                aCancel.Attributes.Add("onclick", "return document.location.href='" + Url + "'");
            }
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                if (txtGroupName.Text == "")
                {
                    diverrorMessage.Visible = true;
                    lblerrorMessage.Text = "Please fill the group name.";
                    return;
                }
                // An empty hidGroupId means insert ("I"), and anything else means update ("U").
                // The id that the procedure returns is stored here, so a second click updates the
                // row just inserted.
                hidGroupId.Value = insUpdelGroup(hidGroupId.Value == "" ? "I" : "U");
                diverrorMessage.Visible = false;
                divMessage.Visible = true;
                lblMessage.Text = "User Group successfully saved.";
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application error : " + ex.Message.ToString();
            }
        }

        private string insUpdelGroup(string DMLType)
        {
            obj_db = new Database();
            spParams = new SqlParameter[8];
            spParams[0] = obj_db.dbParameter("@UGrpId", hidGroupId.Value, "Int32", "In");
            spParams[1] = obj_db.dbParameter("@UGrpName", txtGroupName.Text, "String", "In");
            spParams[2] = obj_db.dbParameter("@UGrpStatus", ddlStatus.SelectedValue, "String", "In");
            spParams[3] = obj_db.dbParameter("@UGrpType", ddlType.SelectedValue, "String", "In");
            spParams[4] = obj_db.dbParameter("@CreatedOn", DateTime.Now.ToString("yyyy-MM-dd"), "DateTime", "In");
            spParams[5] = obj_db.dbParameter("@CreatedBy", "0", "Int32", "In");
            spParams[6] = obj_db.dbParameter("@DMLTYPE", DMLType, "String", "In");
            spParams[7] = obj_db.dbParameter("@pOutput", "0", "Int32", "Out");
            // The 7 is the index of the @pOutput output parameter, whose value comes back as the
            // string result.
            return obj_db.ExecuteSP_GetReturnStringVal("SP_DML_SMIM_UGroupMst_ST", spParams, 7);
        }

        private void GetGroup(string UGrpId)
        {
            obj_db = new Database();
            spParams = new SqlParameter[1];
            spParams[0] = obj_db.dbParameter("@UGrpId", UGrpId, "String", "In");
            ds = obj_db.Local_GetDataSetSP("Sp_GetAll_SMIM_UGroupMST_ST", spParams);
            if (ds.Tables[0].Rows.Count > 0)
            {
                hidGroupId.Value = ds.Tables[0].Rows[0]["UGrpId"].ToString();
                txtGroupName.Text = ds.Tables[0].Rows[0]["UGrpName"].ToString();
                ddlStatus.SelectedValue = ds.Tables[0].Rows[0]["UGrpStatus"].ToString();
                // FindByValue gives null when the stored type is not among the bound policies, and
                // the list then keeps its current selection.
                ListItem type = ddlType.Items.FindByValue(ds.Tables[0].Rows[0]["UGrpType"].ToString());
                if (type != null)
                    ddlType.SelectedValue = type.Value;
            }
        }

        // the group's type: the access policy whose users are its members
        private void bindPolicy()
        {
            obj_db = new Database();
            spParams = new SqlParameter[2];
            spParams[0] = obj_db.dbParameter("@UAccPolicy", "%", "String", "In");
            spParams[1] = obj_db.dbParameter("@Description", "%", "String", "In");
            ddlType.DataSource = obj_db.Local_GetDataSetSP("SP_GetAll_SMIM_UAccess_Policy_ST", spParams);
            // Binding on PolicyId means a group's UGrpType holds a policy id, not its description.
            ddlType.DataValueField = "PolicyId";
            ddlType.DataTextField = "Description";
            ddlType.DataBind();
        }
    }
}
