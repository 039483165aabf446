/*
 * Lets a user pick a requisition position and download its applicants as an Excel workbook. On
 * first load BindPosition fills ddl_pos from the requisition lines. The download button calls
 * GetCandidateDetail, which queries the vacancy applications for the chosen position and passes
 * the DataSet to ExportXLS only when rows come back. ExportXLS writes the table to a new .xlsx
 * file under App_Data/Exports, streams its bytes to the response as an attachment and ends the
 * response. Each method refills the fields obj_db, spParam and ds, which are per page instance, so
 * nothing is carried between requests.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.IO;
using Spire.Xls;
using Spire.Xls.Core.Spreadsheet;

namespace HRMS.Recruitment
{
    public partial class DownloadCandidateInfoInExcel : System.Web.UI.Page
    {
        Database obj_db;
        SqlParameter[] spParam;
        DataSet ds;
        protected void Page_Load(object sender, EventArgs e)
        {
            // The list is bound only on first load, so a postback keeps the user's selection for
            // the download click to read.
            if (!IsPostBack)
            {
                BindPosition();
            }
        }

        private void BindPosition()
        {
            obj_db = new Database();
            spParam = new SqlParameter[1];
            ds = new DataSet();
            // Each requisition line gives one list item, so a position on several lines appears
            // more than once. The item text is the position NAME found by the subquery.
            ds = obj_db.Local_GetDataSet("select POSITION_ID as id,(select NAME from PER_POSITIONS as p where p.POSITION_ID=l.POSITION_ID) as [desc] from SLC_HR_REQUESITION_LINES as l");
            // When there are no requisition lines the list stays unbound and gets no placeholder
            // item.
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_pos.DataTextField = "desc";
                ddl_pos.DataValueField = "id";
                ddl_pos.DataSource = ds;
                ddl_pos.DataBind();
                // The placeholder sits at index 0 with an empty value, which GetCandidateDetail's
                // TryParse turns into 0.
                ListItem li = new ListItem("--- Select ---", "");
                ddl_pos.Items.Insert(0, li);
            }
        }
        private void GetCandidateDetail()
        {
            int positionId;
            // A failed parse, such as the empty placeholder value, leaves positionId at 0, and the
            // query then filters on position 0.
            int.TryParse(ddl_pos.SelectedValue, out positionId);
            obj_db = new Database();
            ds = new DataSet();
            // Name joins the first and last name with a space. Both dates come back as varchar(10)
            // strings. Position and City are looked up by id through correlated subqueries.
            ds = obj_db.Local_GetDataSet("select \r\n                                            v.first_name + ' '+v.LAST_NAME as Name,\r\n                                            convert(varchar(10),v.DATE_OF_BIRTH,105)as DATE_OF_BIRTH,\r\n                                            v.EMAIL,\r\n                                            v.MOBILE_NO,\r\n                                            convert(varchar(10),apply_date,105) as apply_date,\r\n                                            (select p.Name from per_positions as p where p.position_id=v.position_id) as Position,\r\n                                            (select c.CITY_NAME from slc_city as c where c.city_id=v.city_id) as City,\r\n                                            v.CURRENT_GROSS_SALARY,\r\n                                            v.EXPECTED_SALARY,\r\n                                            v.NOTICE_PERIOD\r\n\r\n\r\n                                            from SLC_HR_VACANCY_APPLY_HEADER as v\r\n                                            where v.position_id='"+ positionId +"'");
            // With no matching applicants nothing is exported, and the page just renders again
            // without a file.
            if (ds.Tables[0].Rows.Count > 0)
            {
                ExportXLS(ds);
            }
        }
        /// <summary>
        /// Writes the first table of ds, with its column names as a header row, into the first
        /// worksheet, saves it to disk and sends it to the browser. The saved file stays on disk
        /// after the download.
        /// </summary>
        public void ExportXLS(DataSet ds)
        {
            Workbook workbook = new Workbook();

            Worksheet sheet = workbook.Worksheets[0];
            //Insert DataTable into a worksheet
            sheet.InsertDataTable(ds.Tables[0], true, 1, 1);

            // A new GUID for each call keeps concurrent exports from writing over each other's
            // file.
            string strfilename = HttpContext.Current.Server.MapPath("~/App_Data/Exports/" + Guid.NewGuid().ToString() + ".xlsx");
            //Save the excel file
            workbook.SaveToFile(strfilename, ExcelVersion.Version2010);
            //Read bytes from EXCEL file and return to browser for client dowload.
            if (File.Exists(strfilename))
            {
                using (Stream stream = File.OpenRead(strfilename))
                {
                    using (BinaryReader reader = new BinaryReader(stream))
                    {
                        // The whole file is read into memory, and the int cast limits it to
                        // int.MaxValue bytes.
                        byte[] bytes = reader.ReadBytes((int)stream.Length);
                        // Clearing the buffered output and headers keeps the page markup out of
                        // the downloaded file.
                        HttpContext.Current.Response.Clear();
                        HttpContext.Current.Response.ClearHeaders();
                        HttpContext.Current.Response.ContentType = "application/octetstream";
                        // The name is the selected item's text followed directly by the date in
                        // dd-MM-yyyy form, with no separator between them, then .xlsx.
                        HttpContext.Current.Response.AddHeader("Content-Disposition", "attachment; filename=" + ddl_pos.SelectedItem.Text + System.DateTime.Now.ToString("dd-MM-yyyy") +".xlsx");
                        HttpContext.Current.Response.BinaryWrite(bytes);
                    }
                }
                HttpContext.Current.Response.Flush();
                // End stops the rest of the page lifecycle, so no HTML is appended after the file
                // bytes. In ASP.NET it does this by throwing ThreadAbortException.
                HttpContext.Current.Response.End();
            }
        }

        protected void btn_dwnld_Click(object sender, EventArgs e)
        {
            GetCandidateDetail();
        }
    }
}
