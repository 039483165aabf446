/*
 * Posts balanced journal vouchers and renders a single voucher as a PDF. The get button loads
 * vouchers between the two dates through SP_GET_JVs. The save button walks the grid and, for each
 * checked row whose credit and debit totals match, marks the header as balanced and posted, then
 * reloads. A "gVw" command renders one voucher through the JV_Voucher report to a file under ~/PDF
 * and redirects the browser to it. Dates stay in the boxes as day-month-year and are converted to
 * year-month-day only around the procedure call.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;


namespace HRMS.GL.TransPosting
{
    public partial class TransPosting : System.Web.UI.Page
    {
        Database db_obj;
        SqlParameter[] spParam;
        System.Data.DataSet ds;
        protected void Page_Load(object sender, EventArgs e)
        {


            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
        }

        private void GetAll()
        {
            // The boxes are converted to year-month-day for the query and restored at the end of
            // this method, so callers always see day-month-year.
            txt_frm_date.Text = Global.DMYtoYMD(txt_frm_date.Text);
            txt_todate.Text = Global.DMYtoYMD(txt_todate.Text);
            db_obj = new Database();
            spParam = new SqlParameter[2];
            ds = new System.Data.DataSet();
            spParam[0] = db_obj.dbParameter("@START_DATE", txt_frm_date.Text, "DateTime", "In");
            spParam[1] = db_obj.dbParameter("@END_DATE", txt_todate.Text, "DateTime", "In");
            ds = db_obj.Local_GetDataSetSP("SP_GET_JVs", spParam);
            // With no rows, the grid is not rebound and the save button keeps its previous
            // visibility; only a non-empty result rebinds and shows the button.
            if (ds.Tables[0].Rows.Count > 0)
            {
                GridView1.DataSource = ds;
                GridView1.DataBind();
                btn_save.Visible = true;
            }
            txt_frm_date.Text = Global.YMDtoDMY(txt_frm_date.Text);
            txt_todate.Text = Global.YMDtoDMY(txt_todate.Text);
        }

        private void Save()
        {
            db_obj = new Database();

            foreach (GridViewRow gr in GridView1.Rows)
            {
                CheckBox chk_post = ((CheckBox)gr.FindControl("chk_post"));


                if (chk_post.Checked)
                {
                    // Cells 0, 5 and 6 are read as the header id, credit sum and debit sum.
                    // Convert throws if a cell holds non-numeric text.
                    long id = Convert.ToInt64(gr.Cells[0].Text);

                    double sum_credit = Convert.ToDouble(gr.Cells[5].Text);
                    double sum_debit = Convert.ToDouble(gr.Cells[6].Text);

                    // Totals are compared exactly. For example, 100.50 against 100.50 posts, while
                    // 100.50 against 100.49 sets the error message and leaves that row unposted.
                    // Other checked rows are still processed, so both messages can appear
                    // together.
                    if (sum_debit == sum_credit)
                    {
                        // The BALANCED_JE_FLAG='N' condition means a header that is already posted
                        // is not updated again. POSTED_DATE and LAST_UPDATE_DATE take the server's
                        // current time as text.
                        string qry_post = "update GL_JE_HEADERS set BALANCED_JE_FLAG = 'Y'" +
                                          ",POSTED_DATE='" + DateTime.Now.ToString() + "'" +
                                          ",LAST_UPDATE_DATE='" + DateTime.Now.ToString() + "',LAST_UPDATED_BY=" + Session["u_id"].ToString() + ",LAST_UPDATE_LOGIN=" + Session["s_id"].ToString() + " where BALANCED_JE_FLAG='N' and JE_HEADER_ID=" + id;
                        db_obj.ExecuteNonQuery(qry_post);
                        divmessage.Visible = true;
                        // The message uses the date boxes as they stand, already back in
                        // day-month-year form after GetAll.
                        lbl_msg.Text = "Transaction Posted Successfully between " + txt_frm_date.Text + " and " + txt_todate.Text;
                    }
                    else if (sum_debit != sum_credit)
                    {
                        diverrmessage.Visible = true;
                        lbl_err_msg.Text = "Debit Amount must be equal to Credit Amount";
                    }



                }
            }
            // Reloading refreshes the list with the posting results; GetAll converts the boxes and
            // restores them again.
            GetAll();
        }

        private void GenerateReport(string ID)
        {

        }


        protected void btn_get_Click(object sender, EventArgs e)
        {
            GetAll();
        }
        protected void btn_save_Click(object sender, EventArgs e)
        {
            Save();
        }

        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {



            // The command source must be a LinkButton inside a grid row. Cells 0 to 3 supply the
            // header id, voucher number, currency type and date.
            GridViewRow row = (GridViewRow)((LinkButton)e.CommandSource).NamingContainer;
            if (e.CommandName == "gVw")
            {


                string ID = row.Cells[0].Text;
                string no = row.Cells[1].Text;
                string type = row.Cells[2].Text;
                string dt = row.Cells[3].Text;

                
                
                    db_obj = new Database();
                    ds = new System.Data.DataSet();

                    spParam = new SqlParameter[1];
                    spParam[0] = db_obj.dbParameter("@HEADER_ID", ID, "String", "In");
                    

                    // The voucher's lines come from SP_GENERATE_VOUCHERS for this header id and
                    // feed the report's "DataSet1". The three row values go in as the date, v_no
                    // and currency parameters.
                    ds = db_obj.Local_GetDataSetSP("SP_GENERATE_VOUCHERS", spParam);
                    // This viewer is created in code only to render; it is never added to the
                    // page.
                    Microsoft.Reporting.WebForms.ReportViewer ReportViewer2 = new Microsoft.Reporting.WebForms.ReportViewer
                        {
                            Visible=true,
                            ProcessingMode=Microsoft.Reporting.WebForms.ProcessingMode.Local
                        };
                    string path =ReportViewer2.LocalReport.ReportPath = Server.MapPath("~/Report/GL/JV_Voucher.rdlc");
                    
                    ReportViewer2.LocalReport.ReportPath = path;
                    Microsoft.Reporting.WebForms.ReportDataSource source = new Microsoft.Reporting.WebForms.ReportDataSource("DataSet1", ds.Tables[0]);

                    Microsoft.Reporting.WebForms.ReportParameter[] p = new Microsoft.Reporting.WebForms.ReportParameter[3];

                    p[0] = new Microsoft.Reporting.WebForms.ReportParameter("date", dt);
                    p[1] = new Microsoft.Reporting.WebForms.ReportParameter("v_no", no);
                    p[2] = new Microsoft.Reporting.WebForms.ReportParameter("currency", type);
                    ReportViewer2.LocalReport.SetParameters(p);

                    ReportViewer2.LocalReport.DataSources.Clear();
                    ReportViewer2.LocalReport.DataSources.Add(source);


                    string mime       ;
                    string           encoding   ;
                    string[]    streamids       ;
                    string extension;
                    Microsoft.Reporting.WebForms.Warning[] warnings;

                    // Render returns the PDF bytes. The mime, encoding, extension, stream id and
                    // warning outputs are required by the signature but are not read here.
                    byte[] bytes = ReportViewer2.LocalReport.Render("PDF", "<DeviceInfo>" + "  <OutputFormat>PDF</OutputFormat>" +
                                "  <HumanReadablePDF>False</HumanReadablePDF>" + "</DeviceInfo>",
                                out mime, out encoding, out extension, out streamids, out warnings);

                    // The file name carries the header id, so viewing the same voucher again
                    // overwrites voucher{ID}.pdf in the PDF folder.
                    using (System.IO.FileStream fs = System.IO.File.Create(System.Web.HttpContext.Current.Server.MapPath("~/PDF/") + "voucher" + ID + ".pdf"))
                    {
                        fs.Write(bytes, 0, bytes.Length);
                    }

                   string _open = "http://"+Request.ServerVariables["http_host"] + "/PDF/voucher" + ID + ".pdf";
                    // Passing false means the redirect does not end the current request, so the
                    // rest of the page cycle still runs before the browser follows the link.
                    Response.Redirect(_open, false);

                
            }
        }
    }
}
