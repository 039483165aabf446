/*
 * A page with a text box and two drop-downs. On the first load it fills DropDownList1 with every
 * account_id in GL_CODE_COMBINATIONS. A static page method returns the period names that begin
 * with typed text, for lookups from client script. Each query opens its own connection from the
 * dbConnection connection string, and the using blocks dispose it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Data;
using System.Web.Services;
using System.Configuration;

namespace HRMS
{
    public class ABC : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected TextBox txtEmpName;
        protected DropDownList myselect;
        protected DropDownList DropDownList1;

        protected void Page_Load(object sender, EventArgs e)

        {
            // Only on the first request; on postbacks the list keeps its items through view state.
            if (!IsPostBack)
            {
                Get1();

            }
           
        }
        /// <summary>
        /// Static and marked as a WebMethod, so client script can call it without a page instance.
        /// It returns every PERIOD_NAME that begins with empName, and empty text returns them all.
        /// </summary>
        [WebMethod]
        public static List<string> GetEmployeeName(string empName)
        {
            List<string> employeeNames = new List<string>();

            using (SqlConnection conn = new SqlConnection(System.Configuration.ConfigurationManager.ConnectionStrings["dbConnection"].ConnectionString))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    // Appending '%' makes this a prefix match. The typed text is bound as data,
                    // but any '%' or '_' inside it still acts as a LIKE wildcard.
                    cmd.CommandText = "select PERIOD_NAME from GL_PERIODS where PERIOD_NAME LIKE ''+@SearchEmpName+'%'";
                    cmd.Connection = conn;
                    conn.Open();
                    cmd.Parameters.AddWithValue("@SearchEmpName", empName);
                    SqlDataReader sdr = cmd.ExecuteReader();
                    while (sdr.Read())
                    {
                        employeeNames.Add(sdr[0].ToString());
                    }
                    conn.Close();
                    return employeeNames;
                }
            }
        }

        /// <summary>
        /// Fills myselect with every account_id, each used as both text and value; DataBind
        /// replaces any items bound before.
        /// </summary>
        private void Get()
        {
            using (SqlConnection con = new SqlConnection(System.Configuration.ConfigurationManager.ConnectionStrings["dbConnection"].ConnectionString))
            {
                #region BindSkillsMaster


                SqlDataAdapter adapter;
                con.Open();

                SqlCommand cmd = new SqlCommand("select account_id from GL_CODE_COMBINATIONS", con);
                adapter = new SqlDataAdapter(cmd);
                DataTable dt = new DataTable();
                adapter.Fill(dt);
                myselect.DataSource = dt;
                myselect.DataTextField = "account_id";
                myselect.DataValueField = "account_id";
                myselect.DataBind();

                #endregion
            }
        }

        /// <summary>
        /// Same query as Get, bound to DropDownList1 instead.
        /// </summary>
        private void Get1()
        {
            using (SqlConnection con = new SqlConnection(System.Configuration.ConfigurationManager.ConnectionStrings["dbConnection"].ConnectionString))
            {
                #region BindSkillsMaster


                SqlDataAdapter adapter;
                con.Open();

                SqlCommand cmd = new SqlCommand("select account_id from GL_CODE_COMBINATIONS", con);
                adapter = new SqlDataAdapter(cmd);
                DataTable dt = new DataTable();
                adapter.Fill(dt);
                DropDownList1.DataSource = dt;
                DropDownList1.DataTextField = "account_id";
                DropDownList1.DataValueField = "account_id";
                DropDownList1.DataBind();

                #endregion
            }
        }
    }
}
