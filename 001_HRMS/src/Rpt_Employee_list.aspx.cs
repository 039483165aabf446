/*
 * Shows an employee list report and offers a person picker. On first load it runs
 * SP_RPT_EMPLOYEE_BASIC. When that returns rows, it points the report viewer at a local RDLC file
 * and feeds it the first table. The picker button puts people from the user's business groups into
 * session and opens a popup page that finds them by session key name.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Microsoft.Reporting.WebForms;

namespace HRMS
{
    public partial class Rpt_Employee_list : System.Web.UI.Page
    {
        private Database obj_db;
        private SqlParameter[] spParams;
        private DataSet ds;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["s_id"] == null || Session["u_id"] == null) { Response.Redirect("/Login1.aspx"); }         
            if (!IsPostBack)
            {
                generate_report();
            }
        }
        protected void btn_lov_person_Click(object sender, EventArgs e)
        {
            obj_db = new Database();
            // Lists people only from the business groups that FN_GET_BG_USERS returns for this
            // user and Global.sysdate.
            string strsql = "select PERSON_ID AS [ID] , FULL_NAME AS [NAME] from PER_ALL_PEOPLE_VW WHERE BUSINESS_GROUP_ID IN (select ID from dbo.FN_GET_BG_USERS('" + Session["u_id"].ToString() + "','" + Global.sysdate + "'))";
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet(strsql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> dicRtnInfo = new Dictionary<string, int>();
                dicRtnInfo.Add(hid_person_id.ClientID, 1);// 1 for ID
                dicRtnInfo.Add(txt_person_name.ClientID, 2); // 2 For NAME
                // The popup opens even when no rows are found. In that case these session keys
                // keep whatever an earlier call stored there.
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = dicRtnInfo;
            }
            string s, insert_data;
            string url = "/Lov/lov.aspx";
            s = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            insert_data = "<script language=javascript>" + s + "</script>";
            // Writing from an event handler puts the script ahead of the page markup, so the
            // browser runs it as the response loads.
            Response.Write(insert_data);
        }

        private void generate_report()
        {
            try
            {
                ds = new DataSet();
                obj_db = new Database();
                ds = obj_db.Local_GetDataSet("SP_RPT_EMPLOYEE_BASIC");
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ReportViewer1.ProcessingMode = ProcessingMode.Local;
                    string path = Server.MapPath("~/Report/HR/Employee_list.rdlc");
                    this.ReportViewer1.LocalReport.ReportPath = path;
                    // The name "DataSet1" must match the dataset name defined in
                    // Employee_list.rdlc.
                    ReportDataSource rds = new ReportDataSource("DataSet1", ds.Tables[0]);
                    ReportViewer1.LocalReport.DataSources.Clear();                    
                    ReportViewer1.LocalReport.DataSources.Add(rds);
                }
            }
            catch (Exception ex) { diverrorMessage.Visible = true; lblerrorMessage.Text = "Application Error :" + ex.Message;  }
        }
    }
}
