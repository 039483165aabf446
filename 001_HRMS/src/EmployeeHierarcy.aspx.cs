/*
 * Serves organisation-chart rows to client script through a static page method; the page itself
 * binds nothing on load.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.DynamicData;
using System.Web.Security;
using System.Net.Mail;

namespace HRMS
{
    public partial class EmployeeHierarcy : System.Web.UI.Page
    {
 
        protected void Page_Load(object sender, EventArgs e)
        {
           
           
        }
       
        /// <summary>
        /// Called as an ASP.NET page method, so it needs no page instance and its result goes back
        /// serialized as JSON. Each procedure row becomes a six-item array: person_id, Name,
        /// Position, SUPERVISOR, PICURL and a profile link whose id is Global.Encrypt of person_id,
        /// in row order.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static List<Object> GetChartData()
        {
            var lstResult = new List<object>();
            string CommandName = "SP_GET_HEIRARCY_DATA";
            Database obj_db = new Database();
            DataSet ds = new DataSet();
            ds = obj_db.Local_GetDataSet(CommandName);
            for(int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                lstResult.Add(new object[] { ds.Tables[0].Rows[i]["person_id"],ds.Tables[0].Rows[i]["Name"], ds.Tables[0].Rows[i]["Position"], ds.Tables[0].Rows[i]["SUPERVISOR"],ds.Tables[0].Rows[i]["PICURL"],"/HR/People/PER_ALL_PEOPLE.aspx?id="+Global.Encrypt(ds.Tables[0].Rows[i]["person_id"].ToString()) });
            }
            return lstResult;
        }

    }
}
