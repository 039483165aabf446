/*
 * A developer page that, on its first load, reads the parameter names and types of
 * SP_DML_PER_CONTACT_RELATIONSHIPS from the system catalog. For each parameter it produces one
 * line of C# that assigns spParams[i] through obj_db.dbParameter. The lines are gathered into a
 * list and then copied into a one-column DataTable, one row per line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace HRMS
{
    public class GenerateDML : System.Web.UI.Page
    {
        Database obj_db;
        System.Data.SqlClient.SqlParameter[] spParam;
        DataSet ds;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                Gen();
            }
        }
        public void Gen()
        {
            List<string> lstStrCmd = new List<string>();
            DataTable dt = new DataTable();
            obj_db = new Database();
            ds = new DataSet();

            // The type join matches on both system_type_id and user_type_id, so each parameter
            // pairs with exactly one type row.
            ds = obj_db.Local_GetDataSet("select sys.parameters.name as param,sys.types.name as type from sys.parameters " +
                                                        " inner join sys.procedures on parameters.object_id = procedures.object_id " +
                                                        " inner join sys.types on parameters.system_type_id = types.system_type_id " +
                                                        " AND parameters.user_type_id = types.user_type_id " +
                                                        " where procedures.name = 'SP_DML_PER_CONTACT_RELATIONSHIPS'");

            if (ds.Tables[0].Rows.Count > 0)
            {


                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {

                    string cname = ds.Tables[0].Rows[i]["param"].ToString();
                    string dtype = ds.Tables[0].Rows[i]["type"].ToString();

                    // Maps varchar to String, numeric to Int32 and datetime to DateTime; any other
                    // SQL type name, such as int or nvarchar, is written out unchanged.
                    if (dtype == "varchar")
                    {
                        dtype = "String";
                    }
                    else if (dtype == "numeric")
                    {
                        dtype = "Int32";
                    }
                    else if (dtype == "datetime")
                    {
                        dtype = "DateTime";
                    }

                    // Int32 and DateTime parameters get Convert.DBNull.ToString() as their value
                    // text, and all others get an empty string literal. For example, row 0 named
                    // @ID of type numeric yields spParams[0] =
                    // obj_db.dbParameter("@ID",Convert.DBNull.ToString(),"Int32","In");
                    if (dtype == "Int32" || dtype == "DateTime")
                    {
                        lstStrCmd.Add("spParams[" + i + "] = obj_db.dbParameter(\"" + cname + "\",Convert.DBNull.ToString(),\"" + dtype + "\",\"In\");");
                    }
                    else
                    {

                        lstStrCmd.Add("spParams[" + i + "] = obj_db.dbParameter(\"" + cname + "\",\"\",\"" + dtype + "\",\"In\");");
                    }



                }

                DataTable dt1 = new DataTable();

                dt1.Columns.Add("column1", typeof(string));

                // One row per generated line, kept in the same order as the catalog rows and their
                // spParams indexes.
                foreach (string str in lstStrCmd)
                {
                    DataRow dr = dt1.NewRow();
                    dr["column1"] = str;
                    dt1.Rows.Add(dr);
                }


            }

        }
    }
}
