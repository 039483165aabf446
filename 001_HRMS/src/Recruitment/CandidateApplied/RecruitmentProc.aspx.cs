/*
 * Lets a recruiter score and advance candidates who applied to vacancies. The page first fills the
 * recruitment-plan list; choosing a plan loads that plan's actions, and choosing an action shows
 * one repeater item per applied candidate. Each item loads its own detail grid, factor grid and
 * status list. Saving an item inserts an apply line, then one evaluation line per factor, then
 * writes back the summed marks. The save path depends on the shared `vacancyApplyDtlId` field,
 * which the line insert sets before the factor inserts run.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;

namespace HRMS.Recruitment.CandidateApplied
{
    public partial class RecruitmentProc : System.Web.UI.Page
    {
        /// <summary>
        /// The `Obj_db`, `SpParams` and `ds` fields are created again by each method that uses
        /// them, so no value carries from one call to the next.
        /// </summary>
        Database Obj_db;
        SqlParameter[] SpParams;
        DataSet ds;
        /// <summary>
        /// Holds the id returned by the latest `DML_VacancyApplyDtl` call. The evaluation inserts
        /// and the total update in `btn_save_vac_dtl_Click` read it, so that call must come first.
        /// </summary>
        private string vacancyApplyDtlId = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            // The plan list is bound only on the first request, so later postbacks keep the user's
            // selection.
            if (!IsPostBack)
            {
                BindRecPlan();
            }
        }
        /// <summary>
        /// Loads all applied candidates into the repeater. Each bound item then fires
        /// `rpt_candidate_dtl_ItemDataBound`, which loads that item's grids.
        /// </summary>
        private void GetAllForCvFiltration()
        {
            Obj_db = new Database();
            ds = new DataSet();
            ds = Obj_db.Local_GetDataSetSP("SP_GETALL_CANDIDATE_APPLIED");
            // Both branches bind the same result, so an empty result still rebinds the repeater
            // and leaves it with no items.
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
        /// <summary>
        /// Returns the first table of candidate details for one application. It returns null when
        /// there are no rows or on any exception, so the grid bound to it gets no rows.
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
                return null;
            }
            catch (Exception ex)
            {
                return null;

            }
        }

        /// <summary>
        /// Gets the evaluation factors for the action chosen in `ddl_action`, so the factor grid
        /// changes with the page-level action. When the session has no user id, an empty string is
        /// sent.
        /// </summary>
        public DataTable GetFactors(string vacancyID)
        {
            try
            {
                DataSet ds = new DataSet();
                SpParams = new SqlParameter[3];
                Obj_db = new Database();
                SpParams[0] = Obj_db.dbParameter("@ACTION_ID", ddl_action.SelectedValue, "String", "In");
                SpParams[1] = Obj_db.dbParameter("@VACANCY_ID", vacancyID, "String", "In");
                // Checks `u_id` for null before reading it, so a missing session sends an empty
                // user id rather than throwing here.
                SpParams[2] = Obj_db.dbParameter("@USER_ID", Session["u_id"] == null ? "" : Session["u_id"].ToString(), "String", "In");
                ds = Obj_db.Local_GetDataSetSP("SP_GET_ACT_FACTORS", SpParams);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    return ds.Tables[0];
                }
                return null;
            }
            catch (Exception ex)
            {
                return null;

            }
        }

        /// <summary>
        /// Fills one item's status list from the ACTION_TYPE lookup values. The lookup code is the
        /// value and the meaning is the text.
        /// </summary>
        private void BindActionType(DropDownList ddl_actionType)
        {
            Obj_db = new Database();
            ds = new DataSet();
            ds = Obj_db.Local_GetDataSet("select LOOKUP_CODE as id,MEANING as[desc] from FND_LOOKUP_VALUES where LOOKUP_TYPE='ACTION_TYPE'");
            // When the lookup has no rows, the list is left as it was and gets no placeholder.
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_actionType.DataTextField = "desc";
                ddl_actionType.DataValueField = "id";
                ddl_actionType.DataSource = ds;
                ddl_actionType.DataBind();
                // The placeholder is inserted after `DataBind`, because binding replaces the
                // items. Its empty value means no choice.
                ListItem Item = new ListItem("--- Select ---", "");
                ddl_actionType.Items.Insert(0, Item);
            }
        }

        private void DML_VacancyApplyDtl(string dmltype, string vacancyID, string vacancyDtlID, string actionID, string plan_hdr_ID, string requisition_hdr_ID, string positionID, string city_id, string actionType, string comment,string status)
        {
            Obj_db = new Database();
            SpParams = new SqlParameter[20];
            SpParams[0] = Obj_db.dbParameter("@VACANCY_APPLY_ID", vacancyID, "Int32", "In");
            SpParams[1] = Obj_db.dbParameter("@VACANCY_APPLY_DTL_ID", vacancyDtlID, "Int32", "In");
            SpParams[2] = Obj_db.dbParameter("@ACTION_ID", actionID, "Int32", "In");
            SpParams[3] = Obj_db.dbParameter("@REC_PLAN_HEADER_ID", plan_hdr_ID, "Int32", "In");
            SpParams[4] = Obj_db.dbParameter("@REQUESITION_HEADER_ID", requisition_hdr_ID, "Int32", "In");
            SpParams[5] = Obj_db.dbParameter("@POSITION_ID", positionID, "Int32", "In");
            SpParams[6] = Obj_db.dbParameter("@CITY_ID", city_id, "Int32", "In");
            SpParams[7] = Obj_db.dbParameter("@RMFollow#", "0", "Int32", "In");
            // The total sent here is later overwritten by the update in `btn_save_vac_dtl_Click`,
            // which writes the sum of the factor marks.
            SpParams[8] = Obj_db.dbParameter("@TOTAL_OBT_MARKS", "10", "Int32", "In");
            SpParams[9] = Obj_db.dbParameter("@Interviewer#", "0", "Int32", "In");
            SpParams[10] = Obj_db.dbParameter("@ACTION_DATE", DateTime.Now.ToString(), "DateTime", "In");
            SpParams[11] = Obj_db.dbParameter("@ACTION_TYPE", actionType, "String", "In");
            SpParams[12] = Obj_db.dbParameter("@COMMENTS", comment, "String", "In");
            SpParams[18] = Obj_db.dbParameter("@STATUS", status, "String", "In");
            // Reads `u_id` and `s_id` from the session without a null check, so both must be set
            // before saving.
            SpParams[13] = Obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
            SpParams[14] = Obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
            SpParams[15] = Obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
            SpParams[16] = Obj_db.dbParameter("@DML_TYPE", dmltype, "String", "In");
            SpParams[17] = Obj_db.dbParameter("@POUT", "0", "Int32", "Out");
            SpParams[19] = Obj_db.dbParameter("@USERID", Session["u_id"]==null?"":Session["u_id"].ToString(), "Int32", "In");
            // The 17 passed here must match the index of the `@POUT` parameter above.
            vacancyApplyDtlId = Obj_db.ExecuteSP_GetReturnStringVal("SP_DML_SLC_HR_VACANCY_APPLY_LINES", SpParams, 17);
        }

        /// <summary>
        /// Writes one evaluation line for a single factor, linked to the apply line by
        /// `vacancyDtlID`. The output in slot 9 is read but not kept.
        /// </summary>
        private void DML_VacancyApplyEvalDTL(string dmltype, string vacancyID, string vacancyDtlID, string actionID, string factorID, string ObtMrks, string vacancyEvalDtlId)
        {
            Obj_db = new Database();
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
            Obj_db.ExecuteSP_GetReturnStringVal("SP_DML_SLC_HR_VACANCY_APPLY_EVAL_LINES", SpParams, 9);
        }

        /// <summary>
        /// Loads the actions linked to the selected plan by joining actions to the plan's action
        /// lines.
        /// </summary>
        private void BindAction()
        {
            Obj_db = new Database();
            ds = new DataSet();
            int planHeaderId;
            // `TryParse` leaves `planHeaderId` at 0 if the value is not a number. The selection
            // handler calls this method only when a real plan is chosen.
            int.TryParse(ddl_rec_pln.SelectedValue, out planHeaderId);
            ds = Obj_db.Local_GetDataSet("select ra.ACTION_ID as id,DESCRIPTION as [desc] from SLC_HR_RECRUITMENT_ACTIONS as ra inner join SLC_HR_RECRUITMENT_PLAN_ACTION_LINES as rpal on rpal.ACTION_ID= ra.ACTION_ID where rpal.RECRUITMENT_PLAN_HEADER_ID= " + planHeaderId.ToString());
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_action.DataTextField = "desc";
                ddl_action.DataValueField = "id";
                ddl_action.DataSource = ds;
                ddl_action.DataBind();
                ListItem Item = new ListItem("--- Select ---", "");
                ddl_action.Items.Insert(0, Item);
            }


        }

        /// <summary>
        /// Loads every recruitment plan into `ddl_rec_pln`, with a placeholder at index 0.
        /// </summary>
        private void BindRecPlan()
        {
            Obj_db = new Database();
            ds = new DataSet();
            ds = Obj_db.Local_GetDataSet("select REC_PLAN_HEADER_ID as id,PLAN_NAME as [desc] from SLC_HR_RECRUITMENT_PLAN_HEADER");
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_rec_pln.DataTextField = "desc";
                ddl_rec_pln.DataValueField = "id";
                ddl_rec_pln.DataSource = ds;
                ddl_rec_pln.DataBind();
                ListItem Item = new ListItem("--- Select ---", "");
                ddl_rec_pln.Items.Insert(0, Item);
            }
        }


        /// <summary>
        /// Choosing an action reloads every candidate item, because each item's factor grid depends
        /// on `ddl_action`.
        /// </summary>
        protected void ddl_action_SelectedIndexChanged(object sender, EventArgs e)
        {
            rpt_candidate_dtl.Visible = true;
            GetAllForCvFiltration();
        }

        protected void btn_vw_Click(object sender, EventArgs e)
        {

        }


        /// <summary>
        /// Saves one candidate's evaluation. The controls are found inside the repeater item that
        /// holds the clicked button.
        /// </summary>
        protected void btn_save_vac_dtl_Click(object sender, EventArgs e)
        {
            RepeaterItem Ritem = (RepeaterItem)((Button)sender).NamingContainer;
            GridView GvFactors = (GridView)Ritem.FindControl("grd_fac");
            TextBox txt_comment = (TextBox)Ritem.FindControl("txt_comment");
            HiddenField hid_vacancyID = (HiddenField)Ritem.FindControl("vacancyID");
            HiddenField hid_city = (HiddenField)Ritem.FindControl("hid_city");
            HiddenField hid_pos = (HiddenField)Ritem.FindControl("hid_pos");
            HiddenField hid_rowID = (HiddenField)Ritem.FindControl("hid_requisition");
            HiddenField hid_pln_hdr = (HiddenField)Ritem.FindControl("hid_pln_hdr");
            DropDownList ddl_status = (DropDownList)Ritem.FindControl("ddl_status");
            double ObtMrks = 0;
            // Checks every mark before any write, so one blank or non-numeric mark stops the save
            // with nothing inserted.
            foreach (GridViewRow Item in GvFactors.Rows)
            {
                TextBox txt_chk = (TextBox)Item.FindControl("txt_mrk_obt");
                double chkMrks;
                if (txt_chk.Text == "")
                {
                    divmessage.Visible = true;
                    lbl_msg.Text = "All Fields are Required...!";
                    return;
                }
                if (!double.TryParse(txt_chk.Text, out chkMrks))
                {
                    divmessage.Visible = true;
                    lbl_msg.Text = "Marks must be numeric...!";
                    return;
                }
            }
            // The apply line must be inserted before the factor loop, because it sets
            // `vacancyApplyDtlId`. The status sent is the action's text when `ddl_status` is "A",
            // and "Rejected" otherwise.
            DML_VacancyApplyDtl("I", hid_vacancyID.Value, "0", ddl_action.SelectedValue, hid_pln_hdr.Value, hid_rowID.Value, hid_pos.Value, hid_city.Value, ddl_status.SelectedValue, txt_comment.Text,ddl_status.SelectedValue=="A"?ddl_action.SelectedItem.Text:"Rejected");
            foreach (GridViewRow Item in GvFactors.Rows)
            {
                HiddenField hid_factor = (HiddenField)Item.FindControl("hid_factor");
                TextBox txt_mrk_obt = (TextBox)Item.FindControl("txt_mrk_obt");
                if (txt_mrk_obt.Text == "")
                {
                    divmessage.Visible = true;
                    lbl_msg.Text = "All Fields are Required...!";
                }
                else
                {
                    // Adds up the marks. For example, marks of 7.5 and 8 give an `ObtMrks` of
                    // 15.5, which the update below stores as the line's total.
                    ObtMrks += Convert.ToDouble(txt_mrk_obt.Text);
                    DML_VacancyApplyEvalDTL("I", hid_vacancyID.Value, vacancyApplyDtlId, ddl_action.SelectedValue, hid_factor.Value, txt_mrk_obt.Text, "0");
                }
            }
            Obj_db = new Database();
            long vacancyApplyId;
            // A value that fails to parse leaves the id at 0 for the update's where clause.
            long.TryParse(hid_vacancyID.Value, out vacancyApplyId);
            long vacancyApplyLineId;
            long.TryParse(vacancyApplyDtlId, out vacancyApplyLineId);
            Obj_db.ExecuteNonQuery("Update SLC_HR_VACANCY_APPLY_LINES set TOTAL_OBT_MARKS=" + ObtMrks.ToString() + " where VACANCY_APPLY_ID=" + vacancyApplyId.ToString() + " and VACANCY_APPLY_DTL_ID =" + vacancyApplyLineId.ToString());

            // Rebinds the repeater so the page shows the saved state.
            GetAllForCvFiltration();
        }

        /// <summary>
        /// Runs for each bound repeater item. Header and footer items are skipped because they lack
        /// these controls. Each candidate item makes its own calls for details, factors and
        /// statuses.
        /// </summary>
        protected void rpt_candidate_dtl_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            if ((e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem))
            {
                string vacancyID = ((HiddenField)e.Item.FindControl("vacancyID")).Value.ToString();
                ((GridView)e.Item.FindControl("grd_candidate_dtl_valus")).DataSource = GetVacancyDTL(vacancyID);
                ((GridView)e.Item.FindControl("grd_candidate_dtl_valus")).DataBind();
                ((GridView)e.Item.FindControl("grd_fac")).DataSource = GetFactors(vacancyID);
                ((GridView)e.Item.FindControl("grd_fac")).DataBind();
                DropDownList ddl_actionType = (DropDownList)e.Item.FindControl("ddl_status");
                BindActionType(ddl_actionType);
            }
        }

        protected void ddl_rec_pln_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 is the placeholder. Choosing it hides the action panel instead of loading
            // actions for plan 0.
            if (ddl_rec_pln.SelectedIndex > 0)
            {
                dv_act.Visible = true;
                BindAction();

            }
            else
            {
                dv_act.Visible = false;
            }
        }
    }
}
