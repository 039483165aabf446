/*
 * Edit form for a single object record: name, description, app code and module code. On first
 * load, a uid query value makes GetObject fill the form and hidObjectId from the database. Saving
 * then inserts or updates through one stored procedure. The hidden field decides which: it is
 * empty for a new record and gets the returned key after an insert, so a second click on Save
 * updates the same row instead of adding another.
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
    public class Objects : System.Web.UI.Page
    {
        private Database obj_db;
        private System.Data.SqlClient.SqlParameter[] spParams;
        private DataSet ds;
        private QueryStringModule qrystr = new QueryStringModule();
        protected HtmlGenericControl diverrorMessage;
        protected Label lblerrorMessage;
        protected HiddenField hidObjectId;
        protected TextBox txtObjectName;
        protected RequiredFieldValidator req_txtObjectName;
        protected TextBox txtAppCode;
        protected TextBox txtMdlCode;
        protected TextBox txtDesc;
        protected RequiredFieldValidator Req_txtDesc;
        protected Button btnSave;
        protected HtmlAnchor aCancel;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            if (!IsPostBack)
            {
                // the index (Theme.SMAM_Object_Index) sends the object's id in clear as uid (0: a new object)
                if (Request.QueryString["uid"] != null)
                {
                    string ObjectId = Request.QueryString["uid"].ToString();
                    GetObject(ObjectId);
                }
               
                // The relative URL takes Cancel to Index.aspx in the same folder as this page.
                string url = "Index.aspx";
                aCancel.Attributes.Add("onclick", "return document.location.href='" + url + "'");
            }
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // Empty hidObjectId means nothing has been loaded or saved yet, so the row is
                // inserted; description and name must both be non-empty in every branch.
                if (hidObjectId.Value == "" && txtObjectName.Text != "" && txtDesc.Text != "")
                {
                    // Storing the returned value makes the next postback take the update branch.
                    hidObjectId.Value = insUpdelObject("I");
                    // Success messages also go through the error panel and label.
                    diverrorMessage.Visible = true;
                    lblerrorMessage.Text = "Object succesfully saved.";
                }
                else if (hidObjectId.Value != "" && txtObjectName.Text != "" && txtDesc.Text != "")
                {
                    // The hidden field is overwritten with the value the update returns as well.
                    hidObjectId.Value = insUpdelObject("U");
                    diverrorMessage.Visible = true;
                    lblerrorMessage.Text = "Object succesfully updated.";
                }
                else
                {
                    diverrorMessage.Visible = true;
                    lblerrorMessage.Text = "Please fill Object URL & Object Name.";
                }
              
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true;
                lblerrorMessage.Text = "Application error : " + ex.Message.ToString();
            }
        }

        private string insUpdelObject(string DMLType)
        {
            obj_db = new Database();
            spParams = new System.Data.SqlClient.SqlParameter[7];
            // On insert this sends the empty hidden-field value, typed as Int32.
            spParams[0] = obj_db.dbParameter("@ObjectId", hidObjectId.Value.ToString(), "Int32", "In");
            spParams[1] = obj_db.dbParameter("@Description", txtDesc.Text, "String", "In");
            spParams[2] = obj_db.dbParameter("@ObjectName", txtObjectName.Text, "String", "In");
            spParams[3] = obj_db.dbParameter("@AppCode", txtAppCode.Text, "String", "In");
            spParams[4] = obj_db.dbParameter("@MdlCOde", txtMdlCode.Text, "String", "In");
            spParams[5] = obj_db.dbParameter("@DMLType", DMLType, "String", "In");
            spParams[6] = obj_db.dbParameter("@pOutput", "0", "", "Out");
            return obj_db.ExecuteSP_GetReturnStringVal("SP_DML_SMAM_ObjectMst_ST", spParams, 6);
        }

        private void GetObject(string ObjectId)
        {
            try
            {
                obj_db = new Database();
                spParams = new System.Data.SqlClient.SqlParameter[1];
                ds = new DataSet();
                // The id from the query string is passed as text, exactly as received.
                spParams[0] = obj_db.dbParameter("@ObjectId", ObjectId, "String", "In");
                ds = obj_db.Local_GetDataSetSP("SP_GetAll_SMAM_ObjectMst_ST", spParams);
                // Only the first row is used; with no rows hidObjectId stays empty, so the next
                // save inserts.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // Filling the hidden field from the row is what makes a later save an update.
                    hidObjectId.Value = ds.Tables[0].Rows[0]["ObjectId"].ToString();
                    txtDesc.Text = ds.Tables[0].Rows[0]["Description"].ToString();
                    txtObjectName.Text = ds.Tables[0].Rows[0]["ObjectName"].ToString();
                    txtAppCode.Text = ds.Tables[0].Rows[0]["AppCode"].ToString();
                    txtMdlCode.Text = ds.Tables[0].Rows[0]["MdlCode"].ToString();
                    obj_db = null;
                    spParams = null;
                    ds = null;
                }
                obj_db = null;
                ds = null;
                spParams = null;
            }
            catch (Exception ex)
            {
                throw;
            }
        }
    }
}
