/*
 * Serves organization chart data to client script through a static page method, and the page does
 * no server work when it loads.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Web.Security;
using System.Web.Services;

namespace HRMS
{
    public partial class Organization_Hierarchy : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            
        }
        /// <summary>
        /// Returns one [id, name, parent_id] array per query row. The left joins keep units that
        /// belong to no hierarchy, and these come back with a null parent_id. A unit listed under
        /// two different parents yields two rows.
        /// </summary>
        [WebMethod]
        public static List<object> GetChartData()
        {
            List<object> chartData = new List<object>();
            string str = "select distinct ORGANIZATION_ID as id,NAME as name,h.REFERENCE_TYPE_ID as  parent_id, (select NAME from HR_ORGANIZATION_UNITS  where ORGANIZATION_ID=h.REFERENCE_TYPE_ID) as Parent_Name from HR_ORGANIZATION_UNITS as u "+
                                "left join HR_HIERARCHY_DETAIL as d on d.REFERENCE_TYPE_DTL_ID=u.ORGANIZATION_ID "+
                                "left join HR_HIERARCHY_MASTER as h on h.HIERARCHY_MASTER_ID=d.HIERARCHY_MASTER_ID";

            Database dbobj = new Database();
            DataSet ds = new DataSet();
            ds = dbobj.Local_GetDataSet(str);

            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                chartData.Add(new object[]
                {
                    ds.Tables[0].Rows[i]["id"],ds.Tables[0].Rows[i]["name"],ds.Tables[0].Rows[i]["parent_id"]
                });
            }
        
            return chartData;
        }

    }
}
