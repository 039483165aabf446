/*
 * Runs a candidate screening page: the user picks a requisition, then a recruitment step, and the
 * page lists the applicants with their details, the scoring factors for that step and an outcome
 * choice. Page_Load fills the requisition dropdown once, ddl_req_SelectedIndexChanged fills the
 * step dropdown, and ddl_action_SelectedIndexChanged binds the applicant repeater. The repeater's
 * ItemDataBound handler then fills each item's detail grid, factor grid and outcome list. Saving
 * an item checks its marks, inserts a detail line through a stored procedure, adds one evaluation
 * line per factor row tied to the returned id, writes the summed marks back and rebinds the list.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;

namespace HRMS
{
    public partial class CandidateApp : System.Web.UI.Page
    {
        /// <summary>
        /// Shared by most methods, each of which creates a new helper and reassigns it rather than
        /// reusing the one from an earlier call.
        /// </summary>
        Database Obj_db;
        SqlParameter[] SpParams;
        /// <summary>
        /// GetVacancyDTL and GetFactors declare a local ds that hides this field, so only the other
        /// methods write here.
        /// </summary>
        DataSet ds;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Both session keys are needed later as the user and login ids on every insert, so a
            // request missing either one is sent to the login page.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                // Response.Redirect with one argument ends the response, so BindRequest is not
                // reached for a user who is not logged in.
                Response.Redirect("/Login1.aspx");
            }
            if (!IsPostBack)
            {
                // Binds only on the first load; on postbacks the dropdown keeps its items and
                // selection from view state, so the change handlers can read them.
                BindRequest();
            }
        }
        /// <summary>
        /// Loads every applied candidate from SP_GETALL_CANDIDATE_APPLIED into the repeater, which
        /// raises rpt_candidate_dtl_ItemDataBound once for each row.
        /// </summary>
        private void GetAllForCvFiltration()
        {
            Obj_db = new Database();
            ds = new DataSet();
            ds = Obj_db.Local_GetDataSetSP("SP_GETALL_CANDIDATE_APPLIED");

            // Both branches bind the same result, so an empty table still rebinds and leaves the
            // repeater with no items instead of showing the previous list.
            if (ds.Tables[0].Rows.Count > 0)
            {
                rpt_candidate_dtl.DataSource = ds;
                rpt_candidate_dtl.DataBind();
            }
            else
            {
                rpt_candidate_dtl.DataSource = ds;
                rpt_candidate_dtl.DataBind();
            }

        }
        private void BindAction(string RecruitmentPlanID)
        {

            Obj_db = new Database();
            ds = new DataSet();

            int planLineId;
            // A value that does not parse leaves planLineId at 0, and that 0 is what goes into the
            // query text.
            int.TryParse(RecruitmentPlanID, out planLineId);

            string stringsql = @"select a.ACTION_ID as id,a.DESCRIPTION as [desc] from VALVIVEL_HR_RECRUITMENT_ACTIONS as a
							inner join VALVIVEL_HR_RECRUITMENT_PLAN_ACTION_LINES as AL on AL.ACTION_ID=a.ACTION_ID
							where AL.RECRUITMENT_PLAN_LINE_ID=" + planLineId;



            ds = Obj_db.Local_GetDataSet(stringsql);

            // The old steps are cleared first, so when no steps are found the dropdown is left
            // empty.
            ddl_action.Items.Clear();
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_action.DataTextField = "desc";
                ddl_action.DataValueField = "id";

                ddl_action.DataSource = ds;
                ddl_action.DataBind();
                // The placeholder has an empty value and sits at index 0, which is why
                // ddl_action_SelectedIndexChanged acts only when SelectedIndex is above 0.
                var li = new ListItem("--- Select ---", "");
                ddl_action.Items.Insert(0, li);
            }
        }
        /// <summary>
        /// Fills the requisition dropdown with one entry per recruitment plan line; its value is
        /// the plan line id that BindAction later filters on.
        /// </summary>
        private void BindRequest()
        {
            Obj_db = new Database();
            ds = new DataSet();
            // The display text joins the comments, a dash and the position name; in SQL Server the
            // + operator gives NULL for the whole text if either side is NULL.
            string stringsql = @"SELECT pl.REC_PLAN_LINE_ID AS id, COMMENTS+ '-'+(SELECT NAME FROM PER_POSITIONS AS P WHERE P.POSITION_ID=RL.POSITION_ID) AS [desc] FROM VALVIVEL_HR_REQUESITION_HEADER AS RH
                            INNER JOIN VALVIVEL_HR_REQUESITION_LINES AS RL ON RL.REQUESITION_HEADER_ID=RH.REQUESITION_HEADER_ID
                            INNER JOIN VALVIVEL_HR_RECRUITMENT_PLAN_LINES AS PL ON PL.REQUEST_HEADER_ID=RL.REQUESITION_LINE_ID";
            ds = Obj_db.Local_GetDataSet(stringsql);

            if (ds.Tables[0].Rows.Count > 0){
                ddl_req.DataTextField = "desc";
                ddl_req.DataValueField = "id";

                ddl_req.DataSource = ds;
                ddl_req.DataBind();
                var li = new ListItem("--- Select ---", "");
                // Index 0 is the placeholder, which ddl_req_SelectedIndexChanged skips.
                ddl_req.Items.Insert(0, li);

            }
        }
        /// <summary>
        /// Returns the detail rows for one application; both an empty result and any exception give
        /// null, so the grid bound to it shows no rows.
        /// </summary>
        public DataTable GetVacancyDTL(string vacancyID)
        {

            try
            {
                DataSet ds = new DataSet();
                SpParams = new SqlParameter[1];
                Obj_db = new Database();
                SpParams[0] = Obj_db.dbParameter("@VACANCY_APPLY_ID", vacancyID, "String", "In");
                ds = Obj_db.Local_GetDataSetSP("SP_GETALL_CANDIDATE_APPLIED_DTL", SpParams);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    return ds.Tables[0];
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                return null;
            }

        }
        /// <summary>
        /// Builds the factor list for the step chosen in the page-level ddl_action, so every
        /// repeater item gets the same factors with their total and passing marks.
        /// </summary>
        public DataTable GetFactors()
        {
            try
            {
                DataSet ds = new DataSet();
                SpParams = new SqlParameter[1];
                Obj_db = new Database();
                int actionId;
                int.TryParse(ddl_action.SelectedValue, out actionId);
                // The type column is the lookup meaning for the factor type, and the last
                // condition matches each evaluation line to the same evaluation header as the
                // requisition factor.
                string strsqll = "SELECT f.FACTOR_ID,f.TITLE AS TITLE,(SELECT MEANING FROM FND_LOOKUP_VALUES WHERE LOOKUP_TYPE='FACTOR_TYPE' AND LOOKUP_CODE=EL.FactorType) as type" + "," +
                                "FD.TOTAL_MARKS,FD.PASSING_MARKS FROM VALVIVEL_HR_REQUISITION_FACTORS " +
                                "AS FD inner join VALVIVEL_HR_FACTORS as f on f.FACTOR_ID=FD.FACTOR_ID " +
                                " INNER JOIN VALVIVEL_HR_EVAL_LINES AS EL ON EL.FACTOR_ID=F.FACTOR_ID" +
                                " WHERE FD.ACTION_ID =" + actionId + "" +
                                " AND EL.EVAL_HEADER_ID=FD.EVAL_HEADER_ID";
                ds = Obj_db.Local_GetDataSet(strsqll);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    return ds.Tables[0];
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Fills one item's outcome dropdown from the ACTION_TYPE lookup codes; the code "A" later
        /// decides the saved status.
        /// </summary>
        private void BindActionType(DropDownList ddl_actionType)
        {
            Obj_db = new Database();
            ds = new DataSet();

            ds = Obj_db.Local_GetDataSet("select LOOKUP_CODE as id,MEANING as[desc] from FND_LOOKUP_VALUES where LOOKUP_TYPE='ACTION_TYPE'");

            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_actionType.DataTextField = "desc";
                ddl_actionType.DataValueField = "id";

                ddl_actionType.DataSource = ds;
                ddl_actionType.DataBind();
                var li = new ListItem("--- Select ---", "");
                ddl_actionType.Items.Insert(0, li);
            }

        }

        /// <summary>
        /// Holds the id returned by the last DML_VacancyApplyDtl call; a page instance lasts for
        /// one request, so it is valid only within the same save postback.
        /// </summary>
        private string vacancyApplyDtlId = "";

        private void DML_VacancyApplyDtl(string dmltype, string vacancyID, string vacancyDtlID, string actionID, string plan_hdr_ID, string requisition_hdr_ID, string positionID, string city_id, string actionType, string comment,string status)
        {
            // Rewrites the two date text boxes in place through Global.DMYtoYMD before the call.
            txt_date_frm.Text = Global.DMYtoYMD(txt_date_frm.Text);
            txt_date_to.Text = Global.DMYtoYMD(txt_date_to.Text);

            Obj_db = new Database();
            // The array has 19 slots; they are filled out of order below, but each index from 0 to
            // 18 gets a parameter.
            SpParams = new SqlParameter[19];

            SpParams[0] = Obj_db.dbParameter("@VACANCY_APPLY_ID", vacancyID, "Int32", "In");
            SpParams[1] = Obj_db.dbParameter("@VACANCY_APPLY_DTL_ID", vacancyDtlID, "Int32", "In");
            SpParams[2] = Obj_db.dbParameter("@ACTION_ID", actionID, "Int32", "In");
            SpParams[3] = Obj_db.dbParameter("@REC_PLAN_HEADER_ID", plan_hdr_ID, "Int32", "In");
            SpParams[4] = Obj_db.dbParameter("@REQUESITION_HEADER_ID", requisition_hdr_ID, "Int32", "In");
            SpParams[5] = Obj_db.dbParameter("@POSITION_ID", positionID, "Int32", "In");
            SpParams[6] = Obj_db.dbParameter("@CITY_ID", city_id, "Int32", "In");
            SpParams[7] = Obj_db.dbParameter("@RMFollow#", "0", "Int32", "In");

            // The fixed 10 stored here is replaced after saving by the UPDATE in
            // btn_save_vac_dtl_Click, which writes the sum of the entered marks.
            SpParams[8] = Obj_db.dbParameter("@TOTAL_OBT_MARKS", "10", "Int32", "In");
            SpParams[9] = Obj_db.dbParameter("@Interviewer#", "0", "Int32", "In");

            SpParams[10] = Obj_db.dbParameter("@ACTION_DATE", DateTime.Now.ToString(), "DateTime", "In");
            SpParams[11] = Obj_db.dbParameter("@ACTION_TYPE", actionType, "String", "In");
            SpParams[12] = Obj_db.dbParameter("@COMMENTS", comment, "String", "In");

            SpParams[18] = Obj_db.dbParameter("@STATUS", status, "String", "In");

            SpParams[13] = Obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
            SpParams[14] = Obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
            SpParams[15] = Obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
            
            SpParams[16] = Obj_db.dbParameter("@DML_TYPE", dmltype, "String", "In");
            SpParams[17] = Obj_db.dbParameter("@POUT", "0", "Int32", "Out");

            // Index 17 is the @POUT output parameter; the returned string becomes the detail id
            // that the evaluation lines and the marks update use.
            vacancyApplyDtlId = Obj_db.ExecuteSP_GetReturnStringVal("SP_DML_VALVIVEL_HR_VACANCY_APPLY_LINES", SpParams, 17);
        }


        /// <summary>
        /// Inserts one factor score for a detail line through
        /// SP_DML_VALVIVEL_HR_VACANCY_APPLY_EVAL_LINES; vacancyDtlID ties it to the line from
        /// DML_VacancyApplyDtl.
        /// </summary>
        private void DML_VacancyApplyEvalDTL(string dmltype, string vacancyID, string vacancyDtlID, string actionID, string factorID, string ObtMrks, string vacancyEvalDtlId)
        {

            Obj_db = new Database();
            // The 11 slots are filled out of order, index 10 first, but each index from 0 to 10 is
            // set.
            SpParams = new SqlParameter[11];

            SpParams[0] = Obj_db.dbParameter("@VACANCY_APPLY_ID", vacancyID, "Int32", "In");
            SpParams[1] = Obj_db.dbParameter("@VACANCY_APPLY_DTL_ID", vacancyDtlID, "Int32", "In");
            SpParams[10] = Obj_db.dbParameter("@VACANCY_APPLY_EVAL_ID", vacancyEvalDtlId, "Int32", "In");
            SpParams[2] = Obj_db.dbParameter("@ACTION_ID", actionID, "Int32", "In");
            SpParams[3] = Obj_db.dbParameter("@FACTOR_ID", factorID, "Int32", "In");
            SpParams[4] = Obj_db.dbParameter("@OBTAINED_MARKS", ObtMrks, "Double", "In");

            SpParams[5] = Obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
            SpParams[6] = Obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
            SpParams[7] = Obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");

            SpParams[8] = Obj_db.dbParameter("@DML_TYPE", dmltype, "String", "In");
            SpParams[9] = Obj_db.dbParameter("@POUT", "0", "Int32", "Out");

            Obj_db.ExecuteSP_GetReturnStringVal("SP_DML_VALVIVEL_HR_VACANCY_APPLY_EVAL_LINES", SpParams, 9);
        }

        protected void rpt_candidate_dtl_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // Header, footer and separator items have no such controls, so only data items are
            // filled.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                // Each item makes three database round trips: details by its hidden application
                // id, the factor list and the outcome lookup.
                string intervacancyID = ((HiddenField)e.Item.FindControl("vacancyID")).Value.ToString();
                ((GridView)e.Item.FindControl("grd_candidate_dtl_valus")).DataSource = GetVacancyDTL(intervacancyID);
                ((GridView)e.Item.FindControl("grd_candidate_dtl_valus")).DataBind();

                ((GridView)e.Item.FindControl("grd_fac")).DataSource = GetFactors();
                ((GridView)e.Item.FindControl("grd_fac")).DataBind();

                DropDownList ddl_actionType = (DropDownList)e.Item.FindControl("ddl_status");
                BindActionType(ddl_actionType);
            }
        }

        protected void btn_vw_Click(object sender, EventArgs e)
        {
           
        }

        protected void ddl_action_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 is the placeholder, so selecting it neither shows nor rebinds the repeater.
            if (ddl_action.SelectedIndex > 0)
            {
                rpt_candidate_dtl.Visible = true;
                GetAllForCvFiltration();
            }
        }

        protected void btn_save_vac_dtl_Click(object sender, EventArgs e)
        {
            // The button sits inside a repeater item, so its NamingContainer gives that item's own
            // grid, comment box and hidden ids.
            RepeaterItem row = (RepeaterItem)((Button)sender).NamingContainer;
            GridView grd_factors = (GridView)row.FindControl("grd_fac");
            TextBox txtcomments = (TextBox)row.FindControl("txt_comment");
            HiddenField vacancyID = (HiddenField)row.FindControl("vacancyID");
            HiddenField city_id = (HiddenField)row.FindControl("hid_city");
            HiddenField position_id = (HiddenField)row.FindControl("hid_pos");
            HiddenField requisition_hdr_ID = (HiddenField)row.FindControl("hid_requisition");
            HiddenField plan_hdr_ID = (HiddenField)row.FindControl("hid_pln_hdr");

            DropDownList ddl_status = (DropDownList)row.FindControl("ddl_status");

            double TotalMarks = 0;

            // Every mark is checked before any write, so one blank or non-numeric mark stops the
            // save with a message and nothing is inserted.
            foreach (GridViewRow chk in grd_factors.Rows)
            {
                TextBox txtMarks = (TextBox)chk.FindControl("txt_mrk_obt");
                double mark;
                if (txtMarks.Text == "" || !double.TryParse(txtMarks.Text, out mark))
                {
                    divmessage.Visible = true;
                    lbl_msg.Text = "All Fields are Required...!";
                    return;
                }
            }
            
            // The outcome code "A" saves the status "First Interview" and any other selection
            // saves "Rejected".
            DML_VacancyApplyDtl("I", vacancyID.Value, "0", ddl_action.SelectedValue, plan_hdr_ID.Value, requisition_hdr_ID.Value, position_id.Value, city_id.Value, ddl_status.SelectedValue, txtcomments.Text, ddl_status.SelectedValue == "A" ? "First Interview" : "Rejected");

            foreach (GridViewRow dr in grd_factors.Rows)
            {
                HiddenField factorID = (HiddenField)dr.FindControl("hid_factor");
                TextBox txtObtMarks = (TextBox)dr.FindControl("txt_mrk_obt");

                // Blank or non-numeric marks are turned away before the detail line is inserted,
                // so this branch is not reached for them.
                if (txtObtMarks.Text == "")
                {
                    divmessage.Visible = true;
                    lbl_msg.Text = "All Fields are Required...!";
                }
                else
                {
                    // Adds up the marks while each factor score is inserted; for example, marks of
                    // 7.5 and 8 give a total of 15.5.
                    TotalMarks += Convert.ToDouble(txtObtMarks.Text);
                    DML_VacancyApplyEvalDTL("I", vacancyID.Value, vacancyApplyDtlId, ddl_action.SelectedValue, factorID.Value, txtObtMarks.Text, "0");
                }
            }

            int applyId;
            // A value that does not parse becomes 0 here and goes into the WHERE clause as 0.
            int.TryParse(vacancyID.Value, out applyId);
            int applyDtlId;
            int.TryParse(vacancyApplyDtlId, out applyDtlId);

            Obj_db = new Database();
            // Writes the summed total over the fixed 10 given at insert, so for the example above
            // the line ends with 15.5.
            Obj_db.ExecuteNonQuery("Update VALVIVEL_HR_VACANCY_APPLY_LINES set TOTAL_OBT_MARKS=" + TotalMarks.ToString() + " where VACANCY_APPLY_ID=" + applyId + " and VACANCY_APPLY_DTL_ID =" + applyDtlId);

            // Rebinds the whole list so the saved item reloads from the database.
            GetAllForCvFiltration();
        }

        protected void ddl_req_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Skips the placeholder at index 0; choosing a real requisition refills the step
            // dropdown for that plan line.
            if (ddl_req.SelectedIndex > 0)
            {
                BindAction(ddl_req.SelectedValue);
            }
        }
    }
}
