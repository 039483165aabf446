using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.UI.WebControls;

namespace HRMS.Lov
{
    /// <summary>
    /// The shared pick-list pop-up that the edit pages open with window.open. The opener puts a DataSet in
    /// Session[ds] and a Dictionary of its controls' ClientIDs to 1-based columns in Session[rinfo]; the optional
    /// Session[hinfo] maps names to the columns that are not shown. A click on a row writes that row's values into
    /// the opener's controls and closes the window.
    /// </summary>
    public partial class lov : System.Web.UI.Page
    {
        Dictionary<string, int> rtn_info;
        HashSet<int> hidden_cols = new HashSet<int>();
        List<Dictionary<string, string>> rows = new List<Dictionary<string, string>>();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            DataSet ds = Session[Request.QueryString["ds"] ?? ""] as DataSet;
            rtn_info = Session[Request.QueryString["rinfo"] ?? ""] as Dictionary<string, int>;
            Dictionary<string, int> h_info = Session[Request.QueryString["hinfo"] ?? ""] as Dictionary<string, int>;
            if (h_info != null)
            {
                hidden_cols.UnionWith(h_info.Values);
            }
            if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
            {
                lbl_msg.Text = "No Data found.";
                return;
            }
            grd.DataSource = ds.Tables[0];
            grd.DataBind();
            ClientScript.RegisterStartupScript(GetType(), "lov_rows", "var lov_rows = " + new JavaScriptSerializer().Serialize(rows) + ";", true);
        }

        protected void grd_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            foreach (int col in hidden_cols)
            {
                if (col >= 1 && col <= e.Row.Cells.Count)
                {
                    e.Row.Cells[col - 1].Visible = false;
                }
            }
            if (e.Row.RowType != DataControlRowType.DataRow)
            {
                return;
            }
            DataRow row = ((DataRowView)e.Row.DataItem).Row;
            Dictionary<string, string> pick = new Dictionary<string, string>();
            if (rtn_info != null)
            {
                foreach (KeyValuePair<string, int> item in rtn_info)
                {
                    pick[item.Key] = item.Value >= 1 && item.Value <= row.Table.Columns.Count ? CellText(row[item.Value - 1]) : "";
                }
            }
            e.Row.Attributes["onclick"] = "lov_pick(" + rows.Count + ")";
            rows.Add(pick);
            for (int i = 0; i < e.Row.Cells.Count && i < row.Table.Columns.Count; i++)
            {
                e.Row.Cells[i].Text = HttpUtility.HtmlEncode(CellText(row[i]));
            }
        }

        // Dates go back as year-month-day, the form the pages convert with Global.YMDtoDMY.
        private static string CellText(object value)
        {
            return value is DateTime ? ((DateTime)value).ToString("yyyy-MM-dd") : Convert.ToString(value);
        }
    }
}
