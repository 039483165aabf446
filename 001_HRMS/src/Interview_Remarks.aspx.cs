/*
 * Shows the interview candidates in a repeater and binds a nested grid of scoring factors inside
 * each item. The candidate list comes from one stored procedure. As each repeater item binds, the
 * vacancy id in its hidden field is passed to GetFactors, which selects the factors set for the
 * recruitment action that follows the application's current action.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Data;
namespace HRMS
{
    public partial class Interview_Remarks : System.Web.UI.Page
    {
        Database Obj_db;
        SqlParameter[] SpParams;
        DataSet ds;

        protected void    Page_Load(object sender, EventArgs e)
        {
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            if (!IsPostBack)
            {
                GetAll();
            }
        }
        /// <summary>
        /// Binds only when the procedure returns rows; with none, the repeater stays unbound and
        /// shows nothing.
        /// </summary>
        private void GetAll()
        {
            Obj_db = new Database();
            ds = new DataSet();
                ds = Obj_db.Local_GetDataSetSP("SP_GETALL_INTERVIEW_CANDIDATE");

            if (ds.Tables[0].Rows.Count > 0)
            {
                rpt_Int_candidate.DataSource = ds;
                rpt_Int_candidate.DataBind();
            }
        }
        /// <summary>
        /// Returns factor titles with total and passing marks, matching factors whose action is the
        /// NEXT_ACTION_ID of the application's action line. A non-integer id, no rows or any
        /// exception all return null, which leaves the nested grid with no rows.
        /// </summary>
        public DataTable GetFactors(string vacancyID)
        {
            try
            {
                int vacancyNo;
                // Only the parsed integer reaches the SQL text. For example, '12' ends the query
                // with VACANCY_APPLY_ID =12, while 'abc' returns null before any query runs.
                if (!int.TryParse(vacancyID, out vacancyNo))
                {
                    return null;
                }
                DataSet ds = new DataSet();
                SpParams = new SqlParameter[1];
                Obj_db = new Database();
                String getfactor = "SELECT f.FACTOR_ID,f.TITLE AS TITLE,FD.TOTAL_MARKS,FD.PASSING_MARKS FROM SLC_HR_REQUISITION_FACTORS AS FD inner join SLC_HR_FACTORS as f on f.FACTOR_ID = FD.FACTOR_ID INNER JOIN SLC_HR_VACANCY_APPLY_HEADER AS V ON V.REQUESITION_HEADER_ID = FD.REQUESITION_HEADER_ID INNER JOIN SLC_HR_VACANCY_APPLY_LINES AS VL ON VL.VACANCY_APPLY_ID = V.VACANCY_APPLY_ID INNER JOIN SLC_HR_RECRUITMENT_PLAN_ACTION_LINES as PAL on PAL.ACTION_ID = VL.ACTION_ID WHERE FD.ACTION_ID = PAL.NEXT_ACTION_ID  AND V.VACANCY_APPLY_ID =" + vacancyNo;
                ds = Obj_db.Local_GetDataSet(getfactor);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    return ds.Tables[0];
                }
                else
                {
                    return null;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        protected void rpt_Int_candidate_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // Only item and alternating item rows are bound to a candidate row, so other item
            // types are skipped.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                String id = ((HiddenField)e.Item.FindControl("vacancyID")).Value.ToString();
                
                    (e.Item.FindControl("grd_fac") as GridView).DataSource = GetFactors(id);
                    (e.Item.FindControl("grd_fac") as GridView).DataBind();                
                
            }
        }

    }
}
