/*
 * Lets a signed-in user choose a current employee from a popup list. Page_Load sends users without
 * both session IDs to the login page. The lookup button queries people whose effective dates cover
 * today and puts the results and a map of target controls in session state. It then writes a
 * script that opens the list page, passing only the session key names in the query string.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace HRMS.HR.People
{
    public partial class EmpEndSettlement : System.Web.UI.Page
    {
        Database obj_db;
        System.Data.SqlClient.SqlParameter[] spParam;
        DataSet ds;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Both session values are required; Response.Redirect with one argument ends the
            // response, so later event handlers do not run.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
        }

        protected void btn_lov_emp_ServerClick(object sender, EventArgs e)
        {
            obj_db = new Database();
            // A null EFFECTIVE_END_DATE is replaced by getdate(), so open-ended records count as
            // current; distinct collapses repeated ID and name pairs.
            string query = "select distinct PERSON_ID,FULL_NAME from PER_ALL_PEOPLE where getdate() between EFFECTIVE_START_DATE and ISNULL(EFFECTIVE_END_DATE,getdate())";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(query);
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<String, int> lov_rtn_info = new Dictionary<String, int>();
                // Maps each return control's client ID to a result column position: 1 for the
                // hidden person ID, 2 for the visible name.
                lov_rtn_info.Add(hid_emp.ClientID, 1);
                lov_rtn_info.Add(txt_emp_name.ClientID, 2);
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = lov_rtn_info;
            }
            else
            {
                // With no rows the map is not rewritten, so Session["lov_rtn_info"] keeps any
                // value from an earlier lookup.
                Session["lov_ds"] = ds;
            }
            string url = "/Lov/lov.aspx";
            string s = "window.open('" + url + "?ds=lov_ds" + "&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + s + "</script>");

        }

        protected void btn_save_Click(object sender, EventArgs e)
        {

        }
    }
}
