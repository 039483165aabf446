/*
 * Serves position data to client script through a static page method. It returns each position
 * with its parent from the type 'P' hierarchy as an [id, name, parent_id] array. The page load
 * does nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;

namespace HRMS.HR.DashBoard
{
    public partial class Position_hierarchy : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
           
        }
        [System.Web.Services.WebMethod]
        public static List<object> GetChartData()
        {

            List<object> retList = new List<object>();
            // The left joins keep positions that have no hierarchy entry and give them a null
            // parent_id. Because TYPE='P' sits in the join condition, masters of other types yield
            // a null parent instead of dropping the row.
            string sp = "select distinct p.POSITION_ID as id,p.NAME as name,h.REFERENCE_TYPE_ID as "+ 
                        " parent_id, (select NAME from PER_POSITIONS  where POSITION_ID=h.REFERENCE_TYPE_ID) as Parent_Name " +
                        " from PER_POSITIONS as p left join HR_HIERARCHY_DETAIL as d on d.REFERENCE_TYPE_DTL_ID=p.POSITION_ID "+
                        " left join HR_HIERARCHY_MASTER as h on h.HIERARCHY_MASTER_ID=d.HIERARCHY_MASTER_ID and h.TYPE='P'";
            DataSet ds = new DataSet();
            Database db = new Database();
         
            ds = db.Local_GetDataSet(sp);

            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                retList.Add(new object[] { ds.Tables[0].Rows[i]["id"], ds.Tables[0].Rows[i]["name"] , ds.Tables[0].Rows[i]["parent_id"] });


            }


            return retList;

        }
    }
}
