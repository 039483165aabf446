/*
 * Edits one evaluation-criteria header and its factor lines. A header id arrives encrypted in the
 * id query string and is kept decrypted in hid_Evmst. An empty hid_Evmst means a new header:
 * saving inserts it and stores the returned id, and only after that can factor lines be added.
 * Lines are shown in GridView2, which lists the saved lines plus one blank entry row, and each row
 * command inserts, updates or deletes through DML_Detail and then reloads the grid. Action and
 * factor choices come from a popup list page, which receives its rows and target control ids
 * through the session keys lov_ds and lov_rtn_info.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using System.Data.SqlClient;
namespace HRMS.Recruitment
{

    public partial class EvalationCeritria : System.Web.UI.Page
    {
        Database Obj_db;
        SqlParameter[] SpPrams;
        DataSet ds;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Both session keys must be set, or the user is sent to the login page. Redirect ends
            // the response by default, so the code below does not run for that request.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            if (!IsPostBack)
            {
                if (Request.QueryString["id"] != null)
                {
                    // The id is decrypted before GetAll and GetAllDetail run, because both read
                    // hid_Evmst.
                    hid_Evmst.Value = Global.Decrypt((Request.QueryString["id"]).ToString());
                    GetAll();
                }
                // This runs for a new header too, while hid_Evmst is still empty, so the grid
                // still shows its blank entry row.
                GetAllDetail();
                Bind_Bus_Group();
            }
        }

        protected void btn_cancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("EvalationCeriteriaIndex.aspx");
        }

        protected void btn_save_Click(object sender, EventArgs e)
        {
            try
            {
                // An empty hid_Evmst means no header has been saved yet, so the save inserts. DML
                // then stores the new id back, so the next save updates.
                if (hid_Evmst.Value == "")
                {
                    DML("I");
                    diverrmessage.Visible = false;
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.save_msg;
                }
                else if (hid_Evmst.Value != "" && ddl_Busunit.SelectedIndex != 0)
                {
                    // An update also needs a business group other than the placeholder at index 0.
                    // Otherwise the last branch shows a message and nothing is saved.
                    DML("U");
                    diverrmessage.Visible = false;
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.update_msg;
                }
                else
                {
                    divmessage.Visible = true;
                    lbl_msg.Text = "Evalation is Required!";
                }
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
            // DML turns both date boxes to year-month-day for the procedure. These lines turn them
            // back for display, and they run whichever branch was taken.
            txt_FromDt.Text = Global.YMDtoDMY(txt_FromDt.Text);
            txt_ToDt.Text = Global.YMDtoDMY(txt_ToDt.Text);
        }

        /// <summary>
        /// Loads every recruitment action into the session for the popup list page, then opens that
        /// page with a script.
        /// </summary>
        protected void btn_lov_Action_Click(object sender, EventArgs e)
        {
            Obj_db = new Database();
            string sql = "sELECT ACTION_ID as Action, DESCRIPTION  FROM SLC_HR_RECRUITMENT_ACTIONS A";

            ds = new DataSet();

            ds = Obj_db.Local_GetDataSet(sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                // rInfo pairs each target control's client id with a number: 1 for hid_Actionid
                // and 2 for txt_title. This follows the order of the query's two columns, Action
                // and DESCRIPTION.
                Dictionary<string, int> rInfo = new Dictionary<string, int>();
                rInfo.Add(hid_Actionid.ClientID, 1);
                rInfo.Add(txt_title.ClientID, 2);
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = rInfo;
            }
            else
            {
                // With no actions only the empty DataSet is stored, and lov_rtn_info keeps
                // whatever an earlier list left in the session.
                Session["lov_ds"] = ds;
            }
            string url = "/Lov/lov.aspx";
            string openNewWindow = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            // The script is written straight into the response, so the popup opens when the
            // browser renders this postback.
            Response.Write("<script language=javascript>" + openNewWindow + "</script>");
        }

        private void DML(string DML_Type)
        {
            try
            {
                // The text boxes themselves are overwritten with year-month-day text, and
                // btn_save_Click turns them back afterwards.
                txt_FromDt.Text = Global.DMYtoYMD(txt_FromDt.Text);
                txt_ToDt.Text = Global.DMYtoYMD(txt_ToDt.Text);

                Obj_db = new Database();
                ds = new DataSet();
                SpPrams = new SqlParameter[11];
                // On insert hid_Evmst is still empty when it is passed here.
                SpPrams[0] = Obj_db.dbParameter("@EVAL_HEADER_ID", (hid_Evmst.Value), "Int32", "In");
                SpPrams[1] = Obj_db.dbParameter("@BUSINESS_GROUP_ID", (ddl_Busunit.SelectedValue), "Int32", "In");
                SpPrams[2] = Obj_db.dbParameter("@ACTION_ID", (hid_Actionid.Value), "Int32", "In");
                SpPrams[3] = Obj_db.dbParameter("@Description", (txt_Desc.Text), "String", "In");
                SpPrams[4] = Obj_db.dbParameter("@DATE_FROM", (txt_FromDt.Text), "Datetime", "In");
                SpPrams[5] = Obj_db.dbParameter("@DATE_TO", (txt_ToDt.Text), "Datetime", "In");
                // CREATED_BY and LAST_UPDATED_BY take the user id from the session, and
                // LAST_UPDATE_LOGIN takes the session id.
                SpPrams[6] = Obj_db.dbParameter("@CREATED_BY", (Session["u_id"]).ToString(), "Int32", "In");
                SpPrams[7] = Obj_db.dbParameter("@LAST_UPDATE_LOGIN", (Session["s_id"]).ToString(), "Int32", "In");
                SpPrams[8] = Obj_db.dbParameter("@LAST_UPDATED_BY", (Session["u_id"]).ToString(), "Int32", "In");
                SpPrams[9] = Obj_db.dbParameter("@DML_Type", (DML_Type), "String", "In");
                SpPrams[10] = Obj_db.dbParameter("@Pout", ("0"), "Int32", "Out");
                // 10 is the position of @Pout in SpPrams.
                hid_Evmst.Value = Obj_db.ExecuteSP_GetReturnStringVal("SP_DML_SLC_HR_EVAL_HEADER", SpPrams, 10);
            }
            catch (Exception ex)
            {
                // The fields are cleared and the exception is rethrown, so btn_save_Click can show
                // its message.
                Obj_db = null;
                ds = null;
                SpPrams = null;
                throw;
            }
        }

        /// <summary>
        /// Fills the header controls from the first row returned for hid_Evmst. An empty hid_Evmst
        /// is sent as the % wildcard.
        /// </summary>
        protected void GetAll()
        {
            Obj_db = new Database();
            ds = new DataSet();
            SpPrams = new SqlParameter[1];
            SpPrams[0] = Obj_db.dbParameter("@EVAL_HEADER_ID", hid_Evmst.Value == "" ? "%" : hid_Evmst.Value, "String", "In");
            ds = Obj_db.Local_GetDataSetSP("SP_GETALL_SLC_HR_EVAL_HEADER", SpPrams);
            if (ds.Tables[0].Rows.Count > 0)
            {
                hid_Evmst.Value = ds.Tables[0].Rows[0]["EVAL_HEADER_ID"].ToString();
                hid_Actionid.Value = ds.Tables[0].Rows[0]["ACTION_ID"].ToString();
                txt_title.Text = ds.Tables[0].Rows[0]["ACTION"].ToString();
                ddl_Busunit.SelectedValue = ds.Tables[0].Rows[0]["BUSINESS_GROUP_ID"].ToString();
                txt_Desc.Text = ds.Tables[0].Rows[0]["DESCRIPTION"].ToString();
                // The dates are shown as the DataRow value's ToString text.
                txt_FromDt.Text = ds.Tables[0].Rows[0]["DATE_FROM"].ToString();
                txt_ToDt.Text = ds.Tables[0].Rows[0]["DATE_To"].ToString();
            }
        }

        /// <summary>
        /// Fills one row's type list from FND_LOOKUP_VALUES entries of type FACTOR_TYPE, with an
        /// empty-valued placeholder first. GridView2_RowDataBound calls it once for each data row,
        /// so each row runs the query again.
        /// </summary>
        protected void FactorType(DropDownList ddl_type)
        {
            Obj_db = new Database();
            ds = new DataSet();
            ds = Obj_db.Local_GetDataSet("SELECT LOOKUP_CODE as id,MEANING as [desc] FROM FND_LOOKUP_VALUES WHERE LOOKUP_TYPE='FACTOR_TYPE'");
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_type.DataTextField = "desc";
                ddl_type.DataValueField = "id";
                ddl_type.DataSource = ds;
                ddl_type.DataBind();
                ListItem li = new ListItem("--- Select ---", "");
                ddl_type.Items.Insert(0, li);
            }
        }

        private string DML_Detail(string DML_Type, string EVAL_LINE_ID, string Factor, string FactorType, string Validfrom, string Validto)
        {
            try
            {
                // Only the local copies are converted, so the grid's text boxes keep
                // day-month-year.
                Validfrom = Global.DMYtoYMD(Validfrom);
                Validto = Global.DMYtoYMD(Validto);
                Obj_db = new Database();
                ds = new DataSet();
                SpPrams = new SqlParameter[12];
                SpPrams[0] = Obj_db.dbParameter("@EVAL_HEADER_ID", (hid_Evmst.Value), "Int32", "In");
                SpPrams[1] = Obj_db.dbParameter("@EVAL_LINE_ID", (EVAL_LINE_ID), "Int32", "In");
                SpPrams[2] = Obj_db.dbParameter("@FACTOR_ID", (Factor), "Int32", "In");
                SpPrams[3] = Obj_db.dbParameter("@BUSINESS_GROUP_ID", (ddl_Busunit.SelectedValue), "Int32", "In");
                SpPrams[4] = Obj_db.dbParameter("@FactorType", (FactorType), "String", "In");
                SpPrams[5] = Obj_db.dbParameter("@DATE_FROM", (Validfrom), "Datetime", "In");
                SpPrams[6] = Obj_db.dbParameter("@DATE_TO", (Validto), "Datetime", "In");
                SpPrams[7] = Obj_db.dbParameter("@CREATED_BY", (Session["u_id"]).ToString(), "Int32", "In");
                SpPrams[8] = Obj_db.dbParameter("@LAST_UPDATE_LOGIN", (Session["u_id"]).ToString(), "Int32", "In");
                SpPrams[9] = Obj_db.dbParameter("@LAST_UPDATED_BY", (Session["u_id"]).ToString(), "Int32", "In");
                SpPrams[10] = Obj_db.dbParameter("@DML_Type", (DML_Type), "String", "In");
                SpPrams[11] = Obj_db.dbParameter("@Pout", ("0"), "Int32", "Out");
                EVAL_LINE_ID = Obj_db.ExecuteSP_GetReturnStringVal("SP_DML_SLC_HR_EVAL_LINES", SpPrams, 11);
                Obj_db = null;
                ds = null;
                SpPrams = null;
            }
            catch (Exception ex)
            {
                Obj_db = null;
                SpPrams = null;
                throw;
            }
            return EVAL_LINE_ID;
        }

        /// <summary>
        /// Reads the clicked row's controls. The gadd command then inserts or updates depending on
        /// whether the row already has a line id, and gDelete deletes the line.
        /// </summary>
        protected void GridView2_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            LinkButton lnk = (LinkButton)e.CommandSource;
            GridViewRow gvrow = (GridViewRow)lnk.NamingContainer;
            // The row is found through the link's naming container, so the command source must be
            // a LinkButton inside a grid row.
            int rowno = gvrow.RowIndex;
           
                       
            // The blank entry row has an empty hid_Evdtl, and that empty value is what marks a new
            // line below.
            string EVAL_LINE_ID = (((HiddenField)GridView2.Rows[rowno].FindControl("hid_Evdtl")).Value);
            string FactorId= (((HiddenField)GridView2.Rows[rowno].FindControl("hid_Factor")).Value);
            string Factor = ((TextBox)GridView2.Rows[rowno].FindControl("txt_Factor")).Text;
            string FactorType= ((DropDownList)GridView2.Rows[rowno].FindControl("ddl_Type")).SelectedValue;
            string Validfrom= ((TextBox)GridView2.Rows[rowno].FindControl("txt_efffrom")).Text;
            string Validto= ((TextBox)GridView2.Rows[rowno].FindControl("txt_efffrto")).Text;
            
            try
            {
                if (e.CommandName == "gadd")
                {
                    // Lines need a saved header, because DML_Detail sends hid_Evmst as the parent
                    // id.
                    if (hid_Evmst.Value != "")
                    {
                        // The factor text is the required field. For example, an empty line id
                        // with a factor inserts, line id 7 with a factor updates, and a row with
                        // no factor text shows the required message.
                        if (EVAL_LINE_ID == "" && Factor != "")
                        {
                            DML_Detail("I", EVAL_LINE_ID, FactorId, FactorType, Validfrom, Validto);
                            divmessage.Visible = true;
                            lbl_msg.Text = Global.save_msg;
                            GetAllDetail();
                        }
                        else if (EVAL_LINE_ID != "" && Factor != "")
                        {
                            DML_Detail("U", EVAL_LINE_ID, FactorId, FactorType, Validfrom, Validto);
                            divmessage.Visible = true;
                            lbl_msg.Text = Global.update_msg;
                            GetAllDetail();
                        }
                        else
                        {
                            divmessage.Visible = true;
                            lbl_msg.Text = "Fields are Required...!";
                        }
                        diverrmessage.Visible = false;
                    }
                    else
                    {
                        diverrmessage.Visible = true;
                        lbl_err_msg.Text = "Please Insert Master Record First...!";
                    }
                }
                else if (e.CommandName == "gDelete") 
                {
                    // Delete runs without the header or factor checks and uses the row's line id.
                    DML_Detail("D", EVAL_LINE_ID, FactorId, FactorType, Validfrom, Validto);
                    divmessage.Visible = true;
                    lbl_msg.Text = Global.delete_msg;
                    GetAllDetail();
                }
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }
        }

        /// <summary>
        /// Loads all lines for hid_Evmst (line id %) and binds them with one extra empty row
        /// appended, which becomes the entry row. For example, three saved lines show as four rows.
        /// </summary>
        private void GetAllDetail()
        {
            Obj_db = new Database();
            ds = new DataSet();
            SpPrams = new SqlParameter[2];
            SpPrams[0] = Obj_db.dbParameter("@EVAL_HEADER_ID", hid_Evmst.Value, "String", "In");
            SpPrams[1] = Obj_db.dbParameter("@EVAL_LINE_ID", "%", "String", "In");

            ds = Obj_db.Local_GetDataSetSP("SP_GETALL_SLC_HR_EVAL_LINES", SpPrams);
            for (int i = 0; i < 1; i++)
            {
                // NewRow gives a row with empty columns, so its hidden line id binds as empty.
                ds.Tables[0].Rows.Add(ds.Tables[0].NewRow());
            }
            GridView2.DataSource = ds;
            GridView2.DataBind();
        }

        /// <summary>
        /// Both branches leave the placeholder at index 0, which the SelectedIndex check in
        /// btn_save_Click relies on.
        /// </summary>
        protected void Bind_Bus_Group()
        {
            Obj_db = new Database();
            string sql = "Select B.BUSINESS_GROUP_ID,B.BUSINESS_GROUP_NAME From HR_BUSINESS_GROUP B";
            ds = new DataSet();
            ds = Obj_db.Local_GetDataSet(sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_Busunit.DataTextField = "BUSINESS_GROUP_NAME";
                ddl_Busunit.DataValueField = "BUSINESS_GROUP_ID";
                ddl_Busunit.DataSource = ds;
                ddl_Busunit.DataBind();
                ListItem ls = new ListItem("--- Select ---", "");
                ddl_Busunit.Items.Insert(0, ls);
            }
            else
            {
                ddl_Busunit.DataSource = null;
                ddl_Busunit.DataBind();
                ListItem ls = new ListItem("--- Select ---", "");
                ddl_Busunit.Items.Insert(0, ls);
            }
            Obj_db = null;
            ds = null;
        }

        protected void btn_lov_Factor_Click(object sender, EventArgs e)
        {
            int businessGroupId;
            // With the placeholder selected the parse leaves 0, so only factors with business
            // group 0 are listed.
            int.TryParse(ddl_Busunit.SelectedValue, out businessGroupId);
            Obj_db = new Database();
            string sql = "Select FACTOR_ID ,DESCRIPTION From SLC_HR_FACTORS where BUSINESS_GROUP_ID = '" + businessGroupId + "'";

            ds = new DataSet();

            ds = Obj_db.Local_GetDataSet(sql);
            // The sender's parent's parent is taken as the grid row, so the button must sit
            // directly inside a cell of GridView2.
            GridViewRow currentRow = (GridViewRow)(((Control)sender).Parent.Parent);
            int RowNo= currentRow.RowIndex;
            HiddenField FactorID = (HiddenField)GridView2.Rows[RowNo].Cells[1].FindControl("hid_Factor");
            TextBox FactorName = (TextBox)GridView2.Rows[RowNo].Cells[1].FindControl("txt_Factor");

            if (ds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, int> rInfo = new Dictionary<string, int>();
                // The popup returns its values into this row's hid_Factor (1) and txt_Factor (2),
                // following the order FACTOR_ID, DESCRIPTION.
                rInfo.Add(FactorID.ClientID, 1);
                rInfo.Add(FactorName.ClientID, 2);
                Session["lov_ds"] = ds;
                Session["lov_rtn_info"] = rInfo;
            }
            else
            {
                Session["lov_ds"] = ds;
            }
            string url = "/Lov/lov.aspx";
            string openNewWindow = "window.open('" + url + "?ds=lov_ds&rinfo=lov_rtn_info', 'popup_window', 'width=500,height=400,left=100,top=100,resizable=yes');";
            Response.Write("<script language=javascript>" + openNewWindow + "</script>");
        }

        /// <summary>
        /// For each data row, including the blank one, fills the type list and then selects the
        /// value held in hid_FormType. The blank row's empty value selects the placeholder.
        /// </summary>
        protected void GridView2_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                DropDownList ddl_type = (DropDownList)e.Row.FindControl("ddl_Type");
                HiddenField hid_FormType = (HiddenField)e.Row.FindControl("hid_FormType");

                if (ddl_type != null)
                {
                    FactorType(ddl_type);
                }
                ddl_type.SelectedValue = Convert.ToString(hid_FormType.Value);
            }
        }
    }
}
