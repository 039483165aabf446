/*
 * Builds a trial balance report filtered by flex values and a date range. On first load each pair
 * of lists is filled from FND_FLEX_VALUES for one value set, and both account lists from flex
 * values joined to GL_CODE_COMBINATIONS. The run button converts the date boxes and calls
 * SP_GET_TRIAL_BALANCE with wildcard-wrapped selections. It then binds the rows to a local RDLC
 * report or shows a message. The click handler converts the dates back afterwards, and each method
 * replaces the shared scratch fields.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Microsoft.Reporting.WebForms;
using System.Data;
using System.Data.SqlClient;

namespace HRMS.GL.RPT_Trial_Balance
{
    public partial class RPT_trial_balance : System.Web.UI.Page
    {
        /// <summary>
        /// Shared scratch fields; each method creates fresh instances before using them.
        /// </summary>
        Database obj_db; SqlParameter[] spParams; DataSet ds;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Response.Redirect with one argument ends the response, so the bindings below do not
            // run without both session keys.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }

            if (!IsPostBack)
            {
                // Both lists of a pair read the same FLEX_VALUE_SET_ID, so the two ends of a range
                // offer identical choices; the account lists are filled separately by a join.
                Get_Flex_Values(ddl_comp_frm, "1");
                Get_Flex_Values(ddl_comp_to, "1");

                Get_Flex_Values(ddl_loc_frm, "2");
                Get_Flex_Values(ddl_loc_to, "2");

                Get_Flex_Values(ddl_lob_frm, "3");
                Get_Flex_Values(ddl_lob_to, "3");

                Get_Flex_Values(ddl_coc_frm, "4");
                Get_Flex_Values(ddl_coc_to, "4");

                Get_Flex_Values(cln_frm, "6");
                Get_Flex_Values(cln_to, "6");

                BindAccountFrom();
                BindAccountTo();
            }
        }
        private void Get_Flex_Values(DropDownList ddl, string id)
        {
            // A failure here shows the exception text and leaves this list as it was; because the
            // catch is local, Page_Load goes on binding the remaining lists.
            try
            {
                obj_db = new Database(); ds = new DataSet();
                // The id goes straight into the WHERE clause as a numeric literal; the callers
                // pass only the fixed strings in Page_Load.
                ds = obj_db.Local_GetDataSet("select FLEX_VALUE as id,description as [desc] from FND_FLEX_VALUES where FLEX_VALUE_SET_ID =" + id + "");
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddl.DataValueField = "id"; ddl.DataTextField = "desc";
                    ddl.DataSource = ds.Tables[0]; ddl.DataBind();
                    ListItem li = new ListItem("---- Select ----", "");
                    ddl.Items.Insert(0, li);
                }
                else
                {
                    // With no rows the single item has an empty value, just like the placeholder,
                    // so Generate_Report sends "%%" for it.
                    ListItem li = new ListItem("No Data Found.", "");
                    ddl.Items.Insert(0, li);
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true; lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }

        private void BindAccountFrom()
        {
            obj_db = new Database();
            ds = new DataSet();
            // The join matches segment 5 of ACCOUNT_ID, split on '-', through
            // dbo.fn_get_segment_value; with no DISTINCT, a value appears once for each
            // combination that carries it.
            ds = obj_db.Local_GetDataSet("select FLEX_VALUE as id,v.description as [desc] from FND_FLEX_VALUES as v "
                                        + "inner join GL_CODE_COMBINATIONS as c on DBO.fn_get_segment_value(c.ACCOUNT_ID,'-',5) = v.FLEX_VALUE");
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_acc_frm.DataValueField = "id"; ddl_acc_frm.DataTextField = "desc";
                ddl_acc_frm.DataSource = ds.Tables[0]; ddl_acc_frm.DataBind();
                ListItem li = new ListItem("---- Select ----", "");
                ddl_acc_frm.Items.Insert(0, li);
            }
            else
            {
                ListItem li = new ListItem("No Data Found.", "");
                ddl_acc_frm.Items.Insert(0, li);
            }
        }
        
        /// <summary>
        /// Runs the same query as BindAccountFrom for the "to" list; with no try block here, a
        /// database failure propagates out of Page_Load.
        /// </summary>
        private void BindAccountTo()
        {
            obj_db = new Database();
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet("select FLEX_VALUE as id,v.description as [desc] from FND_FLEX_VALUES as v "
                                       + "inner join GL_CODE_COMBINATIONS as c on DBO.fn_get_segment_value(c.ACCOUNT_ID,'-',5) = v.FLEX_VALUE");
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_acc_to.DataValueField = "id"; ddl_acc_to.DataTextField = "desc";
                ddl_acc_to.DataSource = ds.Tables[0]; ddl_acc_to.DataBind();
                ListItem li = new ListItem("---- Select ----", "");
                ddl_acc_to.Items.Insert(0, li);
            }
            else
            {
                ListItem li = new ListItem("No Data Found.", "");
                ddl_acc_to.Items.Insert(0, li);
            }
        }

        private void Generate_Report()
        {
            try
            {
                txt_date_frm.Text = Global.DMYtoYMD(txt_date_frm.Text);
                txt_date_to.Text = Global.DMYtoYMD(txt_date_to.Text);
                
                obj_db = new Database(); spParams = new SqlParameter[8]; ds = new DataSet();

                // Each filter is wrapped in % signs: choosing 01 sends "%01%", and the empty
                // placeholder sends "%%".
                spParams[0] = obj_db.dbParameter("@COMPANY", "%" + ddl_comp_frm.SelectedValue.ToString() + "%", "String", "In");
                spParams[1] = obj_db.dbParameter("@LOCATION", "%" + ddl_loc_frm.SelectedValue.ToString() + "%", "String", "In");
                spParams[2] = obj_db.dbParameter("@LOB", "%" + ddl_lob_frm.SelectedValue.ToString() + "%", "String", "In");
                spParams[3] = obj_db.dbParameter("@COC", "%" + ddl_coc_frm.SelectedValue.ToString() + "%", "String", "In");
                spParams[4] = obj_db.dbParameter("@FUTURE", "%" + cln_to.SelectedValue + "%", "String", "In");
                spParams[5] = obj_db.dbParameter("@ACCOUNT", "%" + ddl_acc_frm.SelectedValue.ToString() + "%", "String", "In");
                // A blank date box is replaced by DateTime.Now.ToString(), the current date and
                // time in the server culture's format.
                spParams[6] = obj_db.dbParameter("@START_DATE", txt_date_frm.Text == "" ? DateTime.Now.ToString() : txt_date_frm.Text, "DateTime", "In");
                spParams[7] = obj_db.dbParameter("@END_DATE", txt_date_to.Text == "" ? DateTime.Now.ToString() : txt_date_to.Text, "DateTime", "In");

                ds = obj_db.Local_GetDataSetSP("SP_GET_TRIAL_BALANCE", spParams);

                // Only the first returned table is read; if there is none, the indexer throws and
                // the catch below reports it.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    diverrorMessage.Visible = false; ReportViewer1.Visible = true;
                    ReportViewer1.ProcessingMode = ProcessingMode.Local;
                    string reportPath = Server.MapPath("~/Report/GL/RPT_trial _balance.rdlc");
                    ReportViewer1.LocalReport.ReportPath = reportPath;

                    // "DataSet1" must match the dataset name declared in the RDLC file.
                    ReportDataSource rds = new ReportDataSource("DataSet1", ds.Tables[0]);
                    string date_frm = Global.YMDtoDMY(txt_date_frm.Text);
                    string date_to = Global.YMDtoDMY(txt_date_to.Text);

                    ReportParameter[] reportParameter = new ReportParameter[2];
                    reportParameter[0] = new ReportParameter("from", date_frm);
                    reportParameter[1] = new ReportParameter("to", date_to);
                    // The report path is set first because SetParameters checks these names
                    // against the report definition.
                    ReportViewer1.LocalReport.SetParameters(reportParameter);

                    // Clearing first keeps a repeated run from adding a second "DataSet1" source.
                    ReportViewer1.LocalReport.DataSources.Clear();
                    ReportViewer1.LocalReport.DataSources.Add(rds);
                }
                else
                {
                    diverrorMessage.Visible = true; lblerrorMessage.Text = "No Data Found..";
                    ReportViewer1.Visible = false;
                }
            }
            catch (Exception ex)
            {
                diverrorMessage.Visible = true; lblerrorMessage.Text = "Application Error :" + ex.Message;
            }
        }

        /// <summary>
        /// Dates are converted back to day-first again after the report runs because the error and
        /// empty-result paths skip the conversion inside the report method; on the success path the
        /// report method converts only copies for the labels, leaving the boxes year-first.
        /// </summary>
        protected void btn_run_Click(object sender, EventArgs e)
        {
            Generate_Report();
            txt_date_frm.Text = Global.YMDtoDMY(txt_date_frm.Text);
            txt_date_to.Text = Global.YMDtoDMY(txt_date_to.Text);
        }
    }

}
