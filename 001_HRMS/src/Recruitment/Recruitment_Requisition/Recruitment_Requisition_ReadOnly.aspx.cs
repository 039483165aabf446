/*
 * Shows a recruitment requisition read-only to an approver and records the approval in the
 * workflow. The page loads the header fields and line grid for the requisition whose encrypted id
 * arrives in the query string. Approving reads the highest sequence of the REC_prc_1 workflow and
 * compares it with the encrypted step in sq. At the last step it logs the approval and sends a
 * final notice. Otherwise it logs the approval and passes the sb value to
 * Global.Insert_Notification.
 */
using System;
using System.Data;
using System.Web;
using HRMS;
using System.Data.SqlClient;


namespace HRMS.Recruitment.Recruitment_Requisition
{
    public partial class Recruitment_Requisition_ReadOnly : System.Web.UI.Page
    {
        Database obj_db;
        SqlParameter[] spParam;
        DataSet ds;
        DataTable dt;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Response.Redirect with one argument ends the request, so a user missing either
            // session id never reaches the loading code or the button handlers.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            if (!IsPostBack)
            {
                if (Request.QueryString["id"] != null)
                {
                    // Without an id nothing is loaded and the fields stay empty. GetAll runs first
                    // and rewrites hid_requisition with the header id from the database before
                    // GetAllDetailLine reads it.
                    hid_requisition.Value = Global.Decrypt(Request.QueryString["id"].ToString());
                    GetAll();
                    GetAllDetailLine();

                }
            }

        }

        protected void GetAll()
        {
            obj_db = new Database();
            ds = new DataSet();
            spParam = new SqlParameter[1];

            spParam[0] = obj_db.dbParameter("@REQUESITION_HEADER_ID", hid_requisition.Value, "String", "In");

            ds = obj_db.Local_GetDataSetSP("SP_GETALL_SLC_HR_REQUESITION_HEADER", spParam);

            // Only the first returned row is shown. If no header matches, the fields keep their
            // empty values.
            if (ds.Tables[0].Rows.Count > 0)
            {

                hid_requisition.Value = ds.Tables[0].Rows[0]["REQUESITION_HEADER_ID"].ToString();
                txt_bg.Text = ds.Tables[0].Rows[0]["BUSINESS_GROUP_NAME"].ToString();
                txt_coment.Text = ds.Tables[0].Rows[0]["COMMENTS"].ToString();
                txt_req_date.Text = ds.Tables[0].Rows[0]["REQUEST_DATE"].ToString();
                txt_req_ref.Text = ds.Tables[0].Rows[0]["REQUESTEE_REFERENCE"].ToString();
                txt_date_frm.Text = ds.Tables[0].Rows[0]["DATE_FROM"].ToString();
                txt_date_to.Text = ds.Tables[0].Rows[0]["DATE_TO"].ToString();
                txt_due_date.Text = ds.Tables[0].Rows[0]["DUE_DATE"].ToString();
                hid_req_no.Value = ds.Tables[0].Rows[0]["REQUESTEE_USER_ID"].ToString();
                txt_req_no.Text = ds.Tables[0].Rows[0]["UserName"].ToString();
                hid_req_by_user.Value = ds.Tables[0].Rows[0]["REQUESTEE_USER_BY"].ToString();
                txt_req_by_user.Text = ds.Tables[0].Rows[0]["REQUESTEE_USER_BY_NAME"].ToString();
            }


        }


        protected void GetAllDetailLine()
        {

            obj_db = new Database();
            ds = new DataSet();
            spParam = new SqlParameter[2];

            // '%' is passed for the line id, while the header id limits the lines to this
            // requisition.
            spParam[0] = obj_db.dbParameter("@REQUESITION_LINE_ID", "%", "String", "In");
            spParam[1] = obj_db.dbParameter("@REQUESITION_HEADER_ID", hid_requisition.Value, "Int32", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GETALL_SLC_HR_REQUESITION_LINES", spParam);

            // Appends exactly one blank row after the fetched lines, so the grid always shows at
            // least one row, even for a requisition with no lines.
            for (int i = 0; i < 1; i++)
            {
                ds.Tables[0].Rows.Add(ds.Tables[0].NewRow());
            }
            GridView1.DataSource = ds;
            GridView1.DataBind();
        }

        private void WorkFlow()
        {
            obj_db = new Database();
            ds = new DataSet();
            // MAX returns one row even when no setup lines match. A null result converts to an
            // empty string, so the Rows.Count check always passes.
            ds = obj_db.Local_GetDataSet("select MAX(sequence_id) as seq from WF_SETUP_LINES l inner join WF_SETUP_HEADER h on l.header_id = h.header_id where form_function_name = 'REC_prc_1'");

            if (ds.Tables[0].Rows.Count > 0)
            {
                id = ds.Tables[0].Rows[0]["seq"].ToString();


                // An sq equal to the highest sequence means this approver is the last step. The
                // approval is logged, and Global.Final_notification receives a message built from
                // txt_coment along with the status page path.
                if (id == Global.Decrypt(Request.QueryString["sq"].ToString()))
                {
                    string a = Global.Insert_activity("REC_prc_1", Global.Decrypt(Request.QueryString["id"].ToString()), "Approved", Session["u_id"].ToString(), "Approved", Global.Decrypt(Request.QueryString["sq"].ToString()));
                    Global.Final_notification(Session["u_id"].ToString(), Global.Decrypt(Request.QueryString["sq"].ToString()), "REC_prc_1", "Your Request Against " + txt_coment.Text + " has been Approved", a, Global.Decrypt(Request.QueryString["id"].ToString()), "/Recruitment/Recruitment Requisition/Recruitment_Requisition_Status.aspx");
                }


                else
                {

                    // Earlier steps log the same approval but hand off through
                    // Global.Insert_Notification with the decrypted sb value instead of a final
                    // notice. This branch needs id, sq and sb in the query string.
                    string a = Global.Insert_activity("REC_prc_1", Global.Decrypt(Request.QueryString["id"].ToString()), "Approved", Session["u_id"].ToString(), "Approved", Global.Decrypt(Request.QueryString["sq"].ToString()));
                    Global.Insert_Notification(Session["u_id"].ToString(), Global.Decrypt(Request.QueryString["sq"].ToString()), "REC_prc_1", Global.Decrypt(Request.QueryString["sb"].ToString()), a, Global.Decrypt(Request.QueryString["id"].ToString()));
                }

            }
        }

        protected void btn_apr_Click(object sender, EventArgs e)
        {
            // The workflow write runs before the message is shown. Both buttons are then disabled
            // so this page cannot submit the same approval again.
            WorkFlow();
            divmessage.Visible = true;
            lbl_msg.Text = "Request has been Accepted !";
            btn_apr.Enabled = false;
            btn_rej.Enabled = false;
        }

        protected void btn_rej_Click(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Holds the highest workflow sequence read in WorkFlow and is reset on every request.
        /// </summary>
        string id = "";
    }
}
