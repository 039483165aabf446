/*
 * Holds the period page's data helper, which builds stored-procedure parameters for inserting or
 * updating a purchasing period status. The caller supplies the period fields as strings, while the
 * user and session ids come from session state. The page itself does nothing on load.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Web.UI.HtmlControls;

namespace HRMS.Purcahsing
{
public partial class ControlPurchasing_Period : System.Web.UI.Page
{
    Database obj_db;
    SqlParameter[] spParams;
    DataSet ds;
    protected void Page_Load(object sender, EventArgs e)
    {
    }

    #region Data Inserted
    /// <summary>
    /// Each argument is a string that is passed to dbParameter along with a type name, and dml_type
    /// carries the insert or update code in the same way as DML on the template page.
    /// </summary>
    private void DML(string dml_type, string pr_status_id, string app_id, string pr_name, string cls_status, string strt_dt, string end_dt, string pr_type, string pr_year, string pr_num, string qtr_num, string adj_pr, string year_strt_dt, string qtr_strt_dt, string ledger_id)
    {
        obj_db = new Database();
        spParams = new SqlParameter[1];
        spParams[0] = obj_db.dbParameter("@PERIOD_STATUS_ID", pr_status_id, "Int32", "In");
        spParams[0] = obj_db.dbParameter("@APPLICATION_ID", app_id, "Int32", "In");
        // No value is passed in for the set of books, so it is sent as an empty string.
        spParams[0] = obj_db.dbParameter("@SET_OF_BOOKS_ID", "", "Int32", "In");
        spParams[0] = obj_db.dbParameter("@PERIOD_NAME", pr_name, "String", "In");
        // Unlike the template page, a missing session value becomes an empty string here rather
        // than causing a call to ToString on null.
        spParams[0] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"] == null ? "" : Session["u_id"].ToString(), "Int32", "In");
        spParams[0] = obj_db.dbParameter("@CLOSING_STATUS", cls_status, "String", "In");
        // The start and end dates, like the year and quarter start dates below, are passed as the
        // caller's strings under the Int32 type name.
        spParams[0] = obj_db.dbParameter("@START_DATE", strt_dt, "Int32", "In");
        spParams[0] = obj_db.dbParameter("@END_DATE", end_dt, "Int32", "In");
        spParams[0] = obj_db.dbParameter("@PERIOD_TYPE", pr_type, "Int32", "In");
        spParams[0] = obj_db.dbParameter("@PERIOD_YEAR", pr_year, "Int32", "In");
        spParams[0] = obj_db.dbParameter("@PERIOD_NUM", pr_num, "Int32", "In");
        spParams[0] = obj_db.dbParameter("@QUARTER_NUM", qtr_num, "Int32", "In");
        spParams[0] = obj_db.dbParameter("@ADJUSTMENT_PERIOD_FLAG", adj_pr, "Int32", "In");
        spParams[0] = obj_db.dbParameter("@CREATED_BY", Session["u_id"] == null ? "" : Session["u_id"].ToString(), "Int32", "In");
        spParams[0] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"] == null ? "" : Session["s_id"].ToString(), "Int32", "In");
        // The five attribute columns and the context column are sent as empty strings, since no
        // argument carries them.
        spParams[0] = obj_db.dbParameter("@ATTRIBUTE1", "", "String", "In");
        spParams[0] = obj_db.dbParameter("@ATTRIBUTE2", "", "String", "In");
        spParams[0] = obj_db.dbParameter("@ATTRIBUTE3", "", "String", "In");
        spParams[0] = obj_db.dbParameter("@ATTRIBUTE4", "", "String", "In");
        spParams[0] = obj_db.dbParameter("@ATTRIBUTE5", "", "String", "In");
        spParams[0] = obj_db.dbParameter("@CONTEXT", "", "String", "In");
        spParams[0] = obj_db.dbParameter("@YEAR_START_DATE", year_strt_dt, "Int32", "In");
        spParams[0] = obj_db.dbParameter("@QUARTER_START_DATE", qtr_strt_dt, "Int32", "In");
        spParams[0] = obj_db.dbParameter("@EFFECTIVE_PERIOD_NUM", "", "Int32", "In");
        spParams[0] = obj_db.dbParameter("@ELIMINATION_CONFIRMED_FLAG", "", "Int32", "In");
        spParams[0] = obj_db.dbParameter("@CHRONOLOGICAL_SEQ_STATUS_CODE", "", "Int32", "In");
        spParams[0] = obj_db.dbParameter("@LEDGER_ID", ledger_id, "Int32", "In");
        spParams[0] = obj_db.dbParameter("@MIGRATION_STATUS_CODE", "", "Int32", "In");
        spParams[0] = obj_db.dbParameter("@TRACK_BC_YTD_FLAG", "", "Int32", "In");
        spParams[0] = obj_db.dbParameter("@DML_TYPE", dml_type, "Int32", "In");
        // The output parameter is seeded with 0, matching the pattern the other pages use for
        // @POUT.
        spParams[0] = obj_db.dbParameter("@P_OUT", "0", "Int32", "Out");
    }
    #endregion

    
}
}
