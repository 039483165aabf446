/*
 * Runs Get on every request, including postbacks. Get builds a fresh DataSet that has no tables,
 * so rowCount is always 0.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI;

namespace HRMS.Recruitment
{
  public class TestPage : Page
  {
    private Database db_obj;
    private SqlParameter[] spParam;
    private DataSet ds = new DataSet();

    protected void Page_Load(object sender, EventArgs e)
    {
      this.Get();
    }

    private void Get()
    {
      this.db_obj = new Database();
      this.ds = new DataSet();
      int rowCount = this.ds.Tables.Count > 0 ? this.ds.Tables[0].Rows.Count : 0;
    }
  }
}
