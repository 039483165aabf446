/*
 * Keeps a three-column Month/Year/Amount table in view state and shows it in GridView1. The first
 * request stores an empty table and binds it, and each save click adds six fixed rows to that
 * table and binds it again.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace HRMS.EOBI
{
    public partial class EOBI_profile : System.Web.UI.Page
    {
       
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                //Create DataTable
                DataTable dt = new DataTable();

                //Create Columns
                dt.Columns.AddRange(new DataColumn[3]
                { new DataColumn("Month") ,
                new DataColumn("Year"),
                new DataColumn("Amount")
                });

                // The table is kept in view state so it survives postbacks, and btn_save_Click
                // casts it back from the same key.
                ViewState["data"] = dt;

                AddRow();
            }
        }
        private void AddRow()
        {
            GridView1.DataSource = (DataTable)ViewState["data"];
            GridView1.DataBind();
        }
        protected void btn_save_Click(object sender, EventArgs e)
        {
            DataTable dt = (DataTable)ViewState["data"];
            // The table read from view state is changed in place and saved again at the end of the
            // request, so rows build up: two clicks show twelve rows.
            dt.Rows.Add("January", "2019", "130");
            dt.Rows.Add("February", "2019", "130");
            dt.Rows.Add("March", "2019","130");
            dt.Rows.Add("April", "2019","130");
            dt.Rows.Add("May", "2019","130");
            dt.Rows.Add("June", "2019", "130");
            AddRow();
        }
    }
}
