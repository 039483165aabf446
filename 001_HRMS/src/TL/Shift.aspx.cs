/*
 * Loads rows from a stored procedure on every request, adds eight empty rows to the first table
 * and binds the result to the grid. The grid therefore always shows the fetched rows followed by
 * eight blank ones.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Data;

namespace HRMS.TL
{
public class Shift : System.Web.UI.Page
{
    Database db_obj;
    SqlParameter[] spParam;
    DataSet ds = new DataSet();
    protected HtmlGenericControl divmessage;
    protected Label lbl_msg;
    protected HtmlGenericControl diverrmessage;
    protected Label lbl_err_msg;
    protected GridView GridView1;
    protected void Page_Load(object sender, EventArgs e)
    {
        GetAll();
    }
    void GetAll()
    {
        db_obj = new Database();
        ds = new DataSet();

        spParam = new SqlParameter[2];
        spParam[0] = db_obj.dbParameter("@ID", "", "String", "In");
        spParam[1] = db_obj.dbParameter("@DTL_ID", "%", "String", "In");
        ds = db_obj.Local_GetDataSetSP("SP_GETALL_FND_OPN_BAL_DTL", spParam);

        //-----Adding New Row------
        for (int i = 0; i < 8; i++)
        {
            // Each pass adds one blank row and binds again. After the eighth pass the grid holds
            // the fetched rows plus eight empty rows.
            ds.Tables[0].Rows.Add(ds.Tables[0].NewRow());

            GridView1.DataSource = ds;
            GridView1.DataBind();
        }
    }
}
}
