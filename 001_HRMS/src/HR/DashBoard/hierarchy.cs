/*
 * Exposes the people hierarchy to client script: a static page method runs SP_GET_HEIRARCY_DATA
 * and returns one six-element array per row.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;

namespace HRMS.HR.DashBoard
{
    public partial class Hierarchy : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
           
        }
        [System.Web.Services.WebMethod]
        public static List<object> GetChartData()
        {

            List<object> retList = new List<object>();
            string sp = "SP_GET_HEIRARCY_DATA";
            DataSet ds = new DataSet();
            Database db = new Database();
         
            ds = db.Local_GetDataSet(sp);

            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                // The array order is person id, name, position, supervisor, picture URL, then a
                // profile link whose id is encrypted with Global.Encrypt.
                retList.Add(new object[] { ds.Tables[0].Rows[i]["person_id"], ds.Tables[0].Rows[i]["Name"], ds.Tables[0].Rows[i]["Position"], ds.Tables[0].Rows[i]["SUPERVISOR"], ds.Tables[0].Rows[i]["PICURL"], "/HR/People/PER_ALL_PEOPLE.aspx?id=" + Global.Encrypt(ds.Tables[0].Rows[i]["person_id"].ToString()) });


            }


            return retList;

        }
    }
}
