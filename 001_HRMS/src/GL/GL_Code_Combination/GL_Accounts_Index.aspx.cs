/*
 * Lists every GL code combination in a grid and lets the user open one for editing or delete it.
 * Page_Load first checks the session, then fills the grid through GetAll on the first request
 * only. GridView1_RowCommand reads the row's id from the first cell and either redirects to
 * GL_Accounts.aspx with that id encrypted, or calls the DML stored procedure in delete mode and
 * rebinds the grid. Failures from either database call are shown in the error panel and are not
 * rethrown.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;

namespace HRMS.GL.GL_Code_Combination
{
	public partial class GL_Accounts_Index : System.Web.UI.Page
	{
        /// <summary>
        /// Shared by GetAll and the delete branch of GridView1_RowCommand; each call assigns new
        /// instances before use, so no value carries over between calls.
        /// </summary>
        Database obj_db;
        SqlParameter[] spParam;
        DataSet ds;

		protected void Page_Load(object sender, EventArgs e)
		{
			// Both session keys must be present. Response.Redirect with only a URL ends the
			// response, so GetAll is not reached for a missing session.
			if (Session["s_id"] == null || Session["u_id"] == null)
			{
				Response.Redirect("/Login1.aspx");
			}

            // The grid is bound here only on the first request. On later postbacks the list is
            // rebuilt only after a delete, which calls GetAll again.
            if (!IsPostBack)
            {
                GetAll();
            }
		}

        /// <summary>
        /// Loads all code combinations into GridView1 through SP_GETALL_GL_CODE_COMBINATIONS. If
        /// the call fails, the grid keeps its previous contents and the exception text goes to
        /// lbl_err_msg.
        /// </summary>
        private void GetAll()
        {
			try
			{
				obj_db = new Database();
				spParam = new SqlParameter[1];

				ds = new DataSet();

				// The single parameter is passed the string "%" rather than one id. The
				// procedure's own logic decides what rows that returns.
				spParam[0] = obj_db.dbParameter("@CODE_COMBINATION_ID", "%", "String", "In");

				ds = obj_db.Local_GetDataSetSP("SP_GETALL_GL_CODE_COMBINATIONS", spParam);

				GridView1.DataSource = ds;
				GridView1.DataBind();
			}
			catch (Exception ex)
			{
				diverrmessage.Visible = true;
				lbl_err_msg.Text = ex.Message;
			}
        }

		/// <summary>
		/// Handles both row buttons. The CommandSource must be a LinkButton inside a GridViewRow,
		/// or the casts throw and the message lands in the error panel. Any other command name
		/// falls through and does nothing.
		/// </summary>
		protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
		{
			try
			{
				LinkButton lnkdef = (LinkButton)e.CommandSource;
				GridViewRow grdrow = (GridViewRow)lnkdef.NamingContainer;
				// The id is taken from the text of column 0. The grid's first column must
				// therefore hold CODE_COMBINATION_ID; moving that column changes which value is
				// edited or deleted.
				String itemID = ((System.Web.UI.WebControls.GridViewRow)(grdrow)).Cells[0].Text;

				if (e.CommandName == "iedit")
				{
					// The id goes through Global.Encrypt before entering the query string, so
					// GL_Accounts.aspx must read it back with the matching routine.
					Response.Redirect("GL_Accounts.aspx?id=" + Global.Encrypt(itemID));
				}

				if (e.CommandName == "idelete")
				{
					obj_db = new Database();
					ds = new DataSet();
					// The delete reuses the full insert/update procedure signature. Every slot
					// from 0 to 115 is filled below, the last six out of written order, and any
					// index left unassigned would stay null in the array.
					spParam = new SqlParameter[116];

					// Only this id and @DML_TYPE "D" carry row-specific meaning here. Every other
					// value is a fixed blank string or "0" that satisfies the procedure's
					// parameter list. A non-numeric cell text for an Int32 parameter would surface
					// as an exception in the catch below.
					spParam[0] = obj_db.dbParameter("@CODE_COMBINATION_ID", itemID, "Int32", "In");
					spParam[1] = obj_db.dbParameter("@CHART_OF_ACCOUNTS_ID", "0", "Int32", "In");
					spParam[2] = obj_db.dbParameter("@ACCOUNT_ID", "", "String", "In");
					spParam[3] = obj_db.dbParameter("@DETAIL_POSTING_ALLOWED_FLAG", "", "String", "In");
					spParam[4] = obj_db.dbParameter("@DETAIL_BUDGETING_ALLOWED_FLAG", "", "String", "In");
					spParam[5] = obj_db.dbParameter("@ACCOUNT_TYPE", "", "String", "In");
					spParam[6] = obj_db.dbParameter("@ENABLED_FLAG", "", "String", "In");
					spParam[7] = obj_db.dbParameter("@SUMMARY_FLAG", "", "String", "In");
					spParam[8] = obj_db.dbParameter("@SEGMENT1", "", "String", "In");
					spParam[9] = obj_db.dbParameter("@SEGMENT2", "", "String", "In");
					spParam[10] = obj_db.dbParameter("@SEGMENT3", "", "String", "In");
					spParam[11] = obj_db.dbParameter("@SEGMENT4", "", "String", "In");
					spParam[12] = obj_db.dbParameter("@SEGMENT5", "", "String", "In");
					spParam[13] = obj_db.dbParameter("@SEGMENT6", "", "String", "In");
					spParam[14] = obj_db.dbParameter("@SEGMENT7", "", "String", "In");
					spParam[15] = obj_db.dbParameter("@SEGMENT8", "", "String", "In");
					spParam[16] = obj_db.dbParameter("@SEGMENT9", "", "String", "In");
					spParam[17] = obj_db.dbParameter("@SEGMENT10", "", "String", "In");
					spParam[18] = obj_db.dbParameter("@SEGMENT11", "", "String", "In");
					spParam[19] = obj_db.dbParameter("@SEGMENT12", "", "String", "In");
					spParam[20] = obj_db.dbParameter("@SEGMENT13", "", "String", "In");
					spParam[21] = obj_db.dbParameter("@SEGMENT14", "", "String", "In");
					spParam[22] = obj_db.dbParameter("@SEGMENT15", "", "String", "In");
					spParam[23] = obj_db.dbParameter("@SEGMENT16", "", "String", "In");
					spParam[24] = obj_db.dbParameter("@SEGMENT17", "", "String", "In");
					spParam[25] = obj_db.dbParameter("@SEGMENT18", "", "String", "In");
					spParam[26] = obj_db.dbParameter("@SEGMENT19", "", "String", "In");
					spParam[27] = obj_db.dbParameter("@SEGMENT20", "", "String", "In");
					spParam[28] = obj_db.dbParameter("@SEGMENT21", "", "String", "In");
					spParam[29] = obj_db.dbParameter("@SEGMENT22", "", "String", "In");
					spParam[30] = obj_db.dbParameter("@SEGMENT23", "", "String", "In");
					spParam[31] = obj_db.dbParameter("@SEGMENT24", "", "String", "In");
					spParam[32] = obj_db.dbParameter("@SEGMENT25", "", "String", "In");
					spParam[33] = obj_db.dbParameter("@SEGMENT26", "", "String", "In");
					spParam[34] = obj_db.dbParameter("@SEGMENT27", "", "String", "In");
					spParam[35] = obj_db.dbParameter("@SEGMENT28", "", "String", "In");
					spParam[36] = obj_db.dbParameter("@SEGMENT29", "", "String", "In");
					spParam[37] = obj_db.dbParameter("@SEGMENT30", "", "String", "In");
					spParam[38] = obj_db.dbParameter("@DESCRIPTION", "", "String", "In");
					spParam[39] = obj_db.dbParameter("@TEMPLATE_ID", "0", "Int32", "In");
					spParam[40] = obj_db.dbParameter("@ALLOCATION_CREATE_FLAG", "0", "String", "In");
					// The two date parameters are given empty strings typed as DateTime; how
					// dbParameter turns an empty string into a date value happens inside Database.
					spParam[41] = obj_db.dbParameter("@START_DATE_ACTIVE", "", "DateTime", "In");
					spParam[42] = obj_db.dbParameter("@END_DATE_ACTIVE", "", "DateTime", "In");
					spParam[43] = obj_db.dbParameter("@ATTRIBUTE1", "", "String", "In");
					spParam[44] = obj_db.dbParameter("@ATTRIBUTE2", "", "String", "In");
					spParam[45] = obj_db.dbParameter("@ATTRIBUTE3", "", "String", "In");
					spParam[46] = obj_db.dbParameter("@ATTRIBUTE4", "", "String", "In");
					spParam[47] = obj_db.dbParameter("@ATTRIBUTE5", "", "String", "In");
					spParam[48] = obj_db.dbParameter("@ATTRIBUTE6", "", "String", "In");
					spParam[49] = obj_db.dbParameter("@ATTRIBUTE7", "", "String", "In");
					spParam[50] = obj_db.dbParameter("@ATTRIBUTE8", "", "String", "In");
					spParam[51] = obj_db.dbParameter("@ATTRIBUTE9", "", "String", "In");
					spParam[52] = obj_db.dbParameter("@ATTRIBUTE10", "", "String", "In");
					spParam[53] = obj_db.dbParameter("@CONTEXT", "", "String", "In");
					spParam[54] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE1", "", "String", "In");
					spParam[55] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE2", "", "String", "In");
					spParam[56] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE3", "", "String", "In");
					spParam[57] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE4", "", "String", "In");
					spParam[58] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE5", "", "String", "In");
					spParam[59] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE6", "", "String", "In");
					spParam[60] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE7", "", "String", "In");
					spParam[61] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE8", "", "String", "In");
					spParam[62] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE9", "", "String", "In");
					spParam[63] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE10", "", "String", "In");
					spParam[64] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE11", "", "String", "In");
					spParam[65] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE12", "", "String", "In");
					spParam[66] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE13", "", "String", "In");
					spParam[67] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE14", "", "String", "In");
					spParam[68] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE15", "", "String", "In");
					spParam[69] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE16", "", "String", "In");
					spParam[70] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE17", "", "String", "In");
					spParam[71] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE18", "", "String", "In");
					spParam[72] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE19", "", "String", "In");
					spParam[73] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE20", "", "String", "In");
					spParam[74] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE21", "", "String", "In");
					spParam[75] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE22", "", "String", "In");
					spParam[76] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE23", "", "String", "In");
					spParam[77] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE24", "", "String", "In");
					spParam[78] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE25", "", "String", "In");
					spParam[79] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE26", "", "String", "In");
					spParam[80] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE27", "", "String", "In");
					spParam[81] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE28", "", "String", "In");
					spParam[82] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE29", "", "String", "In");
					spParam[83] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE30", "", "String", "In");
					spParam[84] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE31", "", "String", "In");
					spParam[85] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE32", "", "String", "In");
					spParam[86] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE33", "", "String", "In");
					spParam[87] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE34", "", "String", "In");
					spParam[88] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE35", "", "String", "In");
					spParam[89] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE36", "", "String", "In");
					spParam[90] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE37", "", "String", "In");
					spParam[91] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE38", "", "String", "In");
					spParam[92] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE39", "", "String", "In");
					spParam[93] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE40", "", "String", "In");
					spParam[94] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE41", "", "String", "In");
					spParam[95] = obj_db.dbParameter("@SEGMENT_ATTRIBUTE42", "", "String", "In");
					spParam[96] = obj_db.dbParameter("@REFERENCE1", "", "String", "In");
					spParam[97] = obj_db.dbParameter("@REFERENCE2", "", "String", "In");
					spParam[98] = obj_db.dbParameter("@REFERENCE3", "", "String", "In");
					spParam[99] = obj_db.dbParameter("@REFERENCE4", "", "String", "In");
					spParam[100] = obj_db.dbParameter("@REFERENCE5", "", "String", "In");
					spParam[101] = obj_db.dbParameter("@JGZZ_RECON_FLAG", "", "String", "In");
					spParam[102] = obj_db.dbParameter("@JGZZ_RECON_CONTEXT", "", "String", "In");
					spParam[103] = obj_db.dbParameter("@PRESERVE_FLAG", "", "String", "In");
					spParam[104] = obj_db.dbParameter("@REFRESH_FLAG", "", "String", "In");
					spParam[105] = obj_db.dbParameter("@IGI_BALANCED_BUDGET_FLAG", "", "String", "In");
					spParam[106] = obj_db.dbParameter("@COMPANY_COST_CENTER_ORG_ID", "0", "Int32", "In");
					spParam[107] = obj_db.dbParameter("@REVALUATION_ID", "0", "Int32", "In");
					spParam[108] = obj_db.dbParameter("@LEDGER_SEGMENT", "", "String", "In");
					spParam[109] = obj_db.dbParameter("@LEDGER_TYPE_CODE", "", "String", "In");
					// Indices 113 to 115 are assigned before 110 to 112. Any new parameter must
					// take a free index and the array size must grow with it.
					spParam[113] = obj_db.dbParameter("@LAST_UPDATED_BY", "0", "Int32", "In");
					spParam[114] = obj_db.dbParameter("@CREATED_BY", "0", "Int32", "In");
					spParam[115] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", "0", "Int32", "In");
					spParam[110] = obj_db.dbParameter("@ALTERNATE_CODE_COMBINATION_ID", "0", "Double", "In");
					// "D" selects the delete branch of SP_DML_GL_CODE_COMBINATIONS; the same
					// procedure is given other values for other operations.
					spParam[111] = obj_db.dbParameter("@DML_TYPE", "D", "String", "In");
					// @P_OUT is declared as output, but its value is never read on this page.
					spParam[112] = obj_db.dbParameter("@P_OUT", "0", "Int32", "Out");
					// The returned string is discarded. The success message below is shown
					// whenever this call does not throw, whatever the procedure reports.
					obj_db.ExecuteSP_GetReturnStringVal("SP_DML_GL_CODE_COMBINATIONS", spParam, 0);

					divmessage.Visible = true;
					lbl_msg.Text = Global.delete_msg;
					// Rebinding after the delete removes the row from the grid without a second
					// request.
					GetAll();
				}
			}
			catch (Exception ex)
			{
				// Any exception from the casts, the redirect or the procedure call is shown here.
				// The success panel may stay hidden while this one appears.
				diverrmessage.Visible = true;
				lbl_err_msg.Text = ex.Message;
			}
		}

		/// <summary>
		/// Opens the edit page with no id, which is the only difference from the iedit redirect.
		/// </summary>
		protected void btn_addnew_Click(object sender, EventArgs e)
		{
			Response.Redirect("GL_Accounts.aspx");
		}
	}
}
