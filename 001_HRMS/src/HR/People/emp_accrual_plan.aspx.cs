/*
 * Shows the accrual balances of the signed-in person's current primary assignment and totals them
 * into a net entitlement. GetAll binds the rows of SP_GET_EMP_ACCRUAL_BAL to the grid, and
 * Cal_Net_Entitlement then reads the values back from the grid cells, so it must run after the
 * binding. The date boxes default to the first of January through today.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;

namespace HRMS.HR.People
{
    public partial class emp_accrual_plan : System.Web.UI.Page
    {

        Database obj_db;
        SqlParameter[] spParams;
        DataSet ds;
        DateTime dt;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            // ParseExact needs GetSysDate in exact year-month-day form; nothing here catches a
            // failure.
            dt = DateTime.ParseExact(Global.GetSysDate(), "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
            if (!IsPostBack)
            {
                // The year comes from Global.sysdate parsed with the current culture, while dt
                // comes from GetSysDate.
                int year = DateTime.Parse(Global.sysdate).Year;
                DateTime dt1 = new DateTime(year, 1, 1);
                txt_date_frm.Text = dt1.ToString("dd-MM-yyyy");
                txt_dateto.Text = dt.ToString("dd-MM-yyyy");

                GetAll();
                // Reads the grid just bound; with no rows it writes 0.
                Cal_Net_Entitlement();
            }
        }

        private void Cal_Net_Entitlement()
        {
            double add = 0;
            double sub = 0;
            string rule_fun, balance_dim_id;
            decimal sum;
            for (int i = 0; i < grd.Rows.Count; i++)
            {
                // Column 4 holds the rule and column 3 the amount; rows whose rule is neither Add
                // nor Subtract are skipped.
                rule_fun = grd.Rows[i].Cells[4].Text;
                // An empty cell renders as &nbsp; and is counted as 0.
                balance_dim_id = grd.Rows[i].Cells[3].Text.Replace("&nbsp;", "0");
                if (rule_fun == "Add")
                {
                    // add and sub both start at 0, so assigning on the first row gives the same
                    // total as adding.
                    if (i == 0)
                    {
                        add = Convert.ToDouble(balance_dim_id);
                    }
                    else
                    {
                        add = add + Convert.ToDouble(balance_dim_id);
                    }
                }
                else if (rule_fun == "Subtract")
                {
                    if (i == 0)
                    {
                        sub = Convert.ToDouble(balance_dim_id);
                    }
                    else
                    {
                        sub = sub + Convert.ToDouble(balance_dim_id);
                    }
                }
            }

            // Example: Add 10 and Add 2.5 with Subtract 5.375 gives 7.125; decimal.Round rounds
            // halves to even, so 7.12 is shown.
            sum = Convert.ToDecimal(add - sub);
            sum = decimal.Round(sum, 2);
            txt_net_ent.Text = sum.ToString();
        }

        private void GetAll()
        {
            ds = new DataSet();

            obj_db = new Database();
            spParams = new SqlParameter[2];
            // Convert.ToInt32 turns a missing person_id session value into 0.
            spParams[0] = obj_db.dbParameter("@ASSIGNMENT_ID", obj_db.ExecuteScalar("select ASSIGNMENT_ID from PER_ALL_ASSIGNMENTS where PRIMARY_FLAG = 'Y' and PERSON_ID = " + Convert.ToInt32(Session["person_id"]) + " and GETDATE() between EFFECTIVE_START_DATE and ISNULL(EFFECTIVE_END_DATE, GETDATE())"), "String", "In");   // the signed-in user's assignment, not a fixed 59
            spParams[1] = obj_db.dbParameter("@DATE", Global.sysdate, "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GET_EMP_ACCRUAL_BAL", spParams);

            // With no rows the grid is left unbound and the plan name blank.
            if (ds.Tables[0].Rows.Count > 0)
            {
                grd.DataSource = ds;
                grd.DataBind();
                // The plan name is taken from the first row only.
                txt_name.Text = ds.Tables[0].Rows[0]["Accrual_Plan_Name"].ToString();
            }
        }
    }
}
