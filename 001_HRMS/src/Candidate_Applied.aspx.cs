/*
 * Drives a recruitment screen on which a user picks an action from a dropdown and records each
 * listed candidate's marks and decision for that action. Choosing action 4, 5 or 6 shows one of
 * three repeaters and binds it from a stored procedure. Each repeater item then loads its own
 * grids through per-item queries. A save button inside an item first inserts a vacancy apply line
 * through DML_VacancyApplyDtl, which leaves the new line's key in the vacancyApplyDtlId field. It
 * then inserts one evaluation line per marked factor under that key and overwrites the line's
 * total with the sum of the marks. The Obj_db, ds and SpParams fields are replaced by almost every
 * method, so a method that reads one of them relies on what the call before it left there.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Data;

namespace HRMS
{
    public partial class CandidateApplied : System.Web.UI.Page
    {
        /// <summary>
        /// Replaced with a new helper by each method that touches the database;
        /// btn_save_vac_dtl_for_final_Click reuses the one that DML_VacancyApplyDtl leaves here.
        /// </summary>
        Database Obj_db;
        /// <summary>
        /// Rebuilt to the exact size each stored procedure call needs, and every slot is filled
        /// before the call.
        /// </summary>
        SqlParameter[] SpParams;
        /// <summary>
        /// Scratch data set that each loading method reassigns; it holds only the result of the
        /// last query run.
        /// </summary>
        DataSet ds;
        /// <summary>
        /// Key of the vacancy apply line returned by the last DML_VacancyApplyDtl call. The save
        /// handlers use it as the parent key of the evaluation lines and in the total-marks update.
        /// The page object starts fresh with every request, so this holds a value only after that
        /// call in the same postback.
        /// </summary>
        private string vacancyApplyDtlId = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            // Both session keys are later written as user and login ids. Without them the request
            // goes to the login page, and Response.Redirect with one argument ends the response,
            // so nothing below runs.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }

            if (!IsPostBack)
            {
                // The action list is bound only on the first request. On postbacks it is not
                // rebound, so the selection read by ddl_action_SelectedIndexChanged and the save
                // handlers is not reset.
                BindAction();
            }
        }
        #region function
        /// <summary>
        /// Turns text into a number literal for SQL built by concatenation. Text that long.TryParse
        /// accepts is written back as that number; anything else, empty text included, becomes the
        /// literal NULL. For example "42" gives 42, while "" or "4a" gives NULL, so a condition
        /// such as ACTION_ID = NULL matches no row under SQL Server's default null handling instead
        /// of breaking the statement.
        /// </summary>
        private static string SqlNumber(string value)
        {
            long number;
            return long.TryParse(value, out number) ? number.ToString() : "NULL";
        }

        // A mark that is filled in but is not a number would make Convert.ToDouble throw after
        // the candidate line and the earlier marks were written, so it is turned away first; so is
        // an empty mark where every row's mark is saved (required), which the save would skip.
        private bool MarksAreNumbers(GridView grd_fact, bool required = false)
        {
            double mark;
            foreach (GridViewRow gvrow in grd_fact.Rows)
            {
                string text = ((TextBox)gvrow.FindControl("txt_mrk_obt")).Text;
                if (required && text == "")
                {
                    divmessage.Visible = true;
                    lbl_msg.Text = "All Fields are Required...!";
                    return false;
                }
                if (text != "" && !double.TryParse(text, out mark))
                {
                    divmessage.Visible = true;
                    lbl_msg.Text = "Marks must be numeric...!";
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Binds the first repeater from SP_GETALL_CANDIDATE_APPLIED; binding raises
        /// rpt_candidate_dtl_ItemDataBound for each row, which loads that item's grids.
        /// </summary>
        private void GetAllForCvFiltration()
        {
            Obj_db = new Database();
            ds = new DataSet();
            ds = Obj_db.Local_GetDataSetSP("SP_GETALL_CANDIDATE_APPLIED");
            // Both branches bind the same data, so an empty first table still rebinds the repeater
            // and clears items shown before.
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

        private void BindAction()
        {
            Obj_db = new Database();
            ds = new DataSet();
            ds = Obj_db.Local_GetDataSet("select ACTION_ID as id,DESCRIPTION as [desc] from VALVIVEL_HR_RECRUITMENT_ACTIONS");
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_action.DataTextField = "desc";
                ddl_action.DataValueField = "id";
                ddl_action.DataSource = ds;
                ddl_action.DataBind();
                // The empty-valued placeholder is added after DataBind, since binding with the
                // default AppendDataBoundItems setting clears existing items. It is added only
                // when rows exist, and choosing it makes ddl_action_SelectedIndexChanged hide all
                // repeaters.
                ListItem li = new ListItem("--- Select ---", "");
                ddl_action.Items.Insert(0, li);
            }
        }

        /// <summary>
        /// Returns the first table of SP_GETALL_CANDIDATE_APPLIED_DTL for one vacancy apply id, or
        /// null when that table has no rows or any exception is thrown; a null source binds the
        /// detail grid with no rows.
        /// </summary>
        public DataTable GetVacancyDTL(string vacancyID)
        {
            try
            {
                DataSet Dsproceedings = new DataSet();
                SpParams = new SqlParameter[1];
                Obj_db = new Database();
                SpParams[0] = Obj_db.dbParameter("@VACANCY_APPLY_ID", vacancyID, "String", "In");
                Dsproceedings = Obj_db.Local_GetDataSetSP("SP_GETALL_CANDIDATE_APPLIED_DTL", SpParams);

                if (Dsproceedings.Tables[0].Rows.Count > 0)
                {
                    return Dsproceedings.Tables[0];
                }
                else { return null; }

            }
            catch (Exception e)
            {
                return null;
            }
        }

        /// <summary>
        /// Lists the factors to mark for a requisition at the action now selected in ddl_action,
        /// with each factor's type meaning and its total and passing marks. A factor appears once
        /// for each evaluation line naming it under the requisition factor's evaluation header. The
        /// result is null when no row matches, when either id fails to parse (SqlNumber gives
        /// NULL), or on any exception.
        /// </summary>
        public DataTable GetFactors(string requisitionID)
        {
            try
            {
                DataSet Dsproceedings = new DataSet();
                SpParams = new SqlParameter[1];
                Obj_db = new Database();
                string query = "SELECT f.FACTOR_ID,f.TITLE AS TITLE,(SELECT MEANING FROM FND_LOOKUP_VALUES WHERE LOOKUP_TYPE='FACTOR_TYPE' AND LOOKUP_CODE=EL.FactorType) as type,FD.TOTAL_MARKS,FD.PASSING_MARKS FROM VALVIVEL_HR_REQUISITION_FACTORS AS FD inner join VALVIVEL_HR_FACTORS as f on f.FACTOR_ID=FD.FACTOR_ID INNER JOIN VALVIVEL_HR_EVAL_LINES AS EL ON EL.FACTOR_ID=F.FACTOR_ID WHERE FD.ACTION_ID =" + SqlNumber(ddl_action.SelectedValue) + " AND FD.REQUESITION_HEADER_ID =" + SqlNumber(requisitionID) + " AND EL.EVAL_HEADER_ID=FD.EVAL_HEADER_ID";
                Dsproceedings = Obj_db.Local_GetDataSet(query);

                if (Dsproceedings.Tables[0].Rows.Count > 0)
                {
                    return Dsproceedings.Tables[0];
                }
                else { return null; }

            }
            catch (Exception e)
            {
                return null;
            }
        }

        /// <summary>
        /// Fills a per-item decision dropdown from the ACTION_TYPE lookup. The save handlers
        /// compare its value with "A" to pick the status text, so the placeholder's empty value
        /// counts as not "A".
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
                ListItem li = new ListItem("--- Select ---", "");
                ddl_actionType.Items.Insert(0, li);
            }
        }

        #region -- Insert and Update in Database

        /// <summary>
        /// Writes a vacancy apply line through SP_DML_VALVIVEL_HR_VACANCY_APPLY_LINES, passing
        /// dmltype ("I" from every caller here). It stores the call's result in vacancyApplyDtlId,
        /// which the callers then use as the key for evaluation lines and the total update, so it
        /// must run before those steps. Ids go in as text, with a type name for the helper to
        /// convert them.
        /// </summary>
        private void DML_VacancyApplyDtl(string dmltype, string vacancyID, string vacancyDtlID, string actionID, string plan_hdr_ID, string requisition_hdr_ID, string positionID, string city_id, string actionType, string comment, string status)
        {
             // Both date boxes get Global.DMYtoYMD's result written back into them, so their text
             // changes on every save.
             txt_date_frm.Text = Global.DMYtoYMD(txt_date_frm.Text);
            txt_date_to.Text = Global.DMYtoYMD(txt_date_to.Text);
            Obj_db = new Database();
            // The twenty slots are filled out of order (18 before 13). The 17 given to
            // ExecuteSP_GetReturnStringVal is the index of the @POUT output parameter.
            SpParams = new SqlParameter[20];
            SpParams[0] = Obj_db.dbParameter("@VACANCY_APPLY_ID", Convert.ToString(vacancyID), "Int32", "In");
            SpParams[1] = Obj_db.dbParameter("@VACANCY_APPLY_DTL_ID", Convert.ToString(vacancyDtlID), "Int32", "In");
            SpParams[2] = Obj_db.dbParameter("@ACTION_ID", Convert.ToString(actionID), "Int32", "In");
            SpParams[3] = Obj_db.dbParameter("@REC_PLAN_HEADER_ID", plan_hdr_ID, "Int32", "In");
            SpParams[4] = Obj_db.dbParameter("@REQUESITION_HEADER_ID", Convert.ToString(requisition_hdr_ID), "Int32", "In");
            SpParams[5] = Obj_db.dbParameter("@POSITION_ID", Convert.ToString(positionID), "Int32", "In");
            SpParams[6] = Obj_db.dbParameter("@CITY_ID", Convert.ToString(city_id), "Int32", "In");
            SpParams[7] = Obj_db.dbParameter("@RMFollow#", "0", "Int32", "In");
            // A fixed 10 goes in as the total; each save handler later overwrites TOTAL_OBT_MARKS
            // with the real sum of the factor marks.
            SpParams[8] = Obj_db.dbParameter("@TOTAL_OBT_MARKS", "10", "Int32", "In");
            SpParams[9] = Obj_db.dbParameter("@Interviewer#", "0", "Int32", "In");
            // The server's local time is passed as text in the current culture's format.
            SpParams[10] = Obj_db.dbParameter("@ACTION_DATE", DateTime.Now.ToString(), "DateTime", "In");
            SpParams[11] = Obj_db.dbParameter("@ACTION_TYPE", actionType, "String", "In");
            SpParams[12] = Obj_db.dbParameter("@COMMENTS", comment, "String", "In");
            SpParams[18] = Obj_db.dbParameter("@STATUS", status, "String", "In");
            SpParams[13] = Obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
            SpParams[14] = Obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
            SpParams[15] = Obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
            SpParams[16] = Obj_db.dbParameter("@DML_TYPE", dmltype, "String", "In");
            SpParams[17] = Obj_db.dbParameter("@POUT", "0", "Int32", "Out");
            SpParams[19] = Obj_db.dbParameter("@USERID", Session["u_id"]?.ToString() ?? "", "Int32", "In");
            vacancyApplyDtlId = Obj_db.ExecuteSP_GetReturnStringVal("SP_DML_VALVIVEL_HR_VACANCY_APPLY_LINES", SpParams, 17);
        }

        private void DML_VacancyApplyEvalDTL(string dmltype, string vacancyID, string vacancyDtlID, string actionID, string factorID, string ObtMrks, string vacancyEvalDtlId)
        {
            Obj_db = new Database();
            SpParams = new SqlParameter[11];
            SpParams[0] = Obj_db.dbParameter("@VACANCY_APPLY_ID", Convert.ToString(vacancyID), "Int32", "In");
            SpParams[1] = Obj_db.dbParameter("@VACANCY_APPLY_DTL_ID", Convert.ToString(vacancyDtlID), "Int32", "In");
            SpParams[10] = Obj_db.dbParameter("@VACANCY_APPLY_EVAL_ID", Convert.ToString(vacancyEvalDtlId), "Int32", "In");
            SpParams[2] = Obj_db.dbParameter("@ACTION_ID", Convert.ToString(actionID), "Int32", "In");
            SpParams[3] = Obj_db.dbParameter("@FACTOR_ID", Convert.ToString(factorID), "Int32", "In");
            SpParams[4] = Obj_db.dbParameter("@OBTAINED_MARKS", Convert.ToString(ObtMrks), "Double", "In");
            SpParams[5] = Obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
            SpParams[6] = Obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["s_id"].ToString(), "Int32", "In");
            SpParams[7] = Obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
            SpParams[8] = Obj_db.dbParameter("@DML_TYPE", dmltype, "String", "In");
            SpParams[9] = Obj_db.dbParameter("@POUT", "0", "Int32", "Out");
            Obj_db.ExecuteSP_GetReturnStringVal("SP_DML_VALVIVEL_HR_VACANCY_APPLY_EVAL_LINES", SpParams, 9);
        }
        #endregion
        #endregion
        #region -- Event

        protected void rpt_candidate_dtl_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // Only data items are filled; header, footer and separator items pass through
            // untouched.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                string vacancyID = ((HiddenField)e.Item.FindControl("vacancyID")).Value.ToString();

                GridView grd_dtl_valu = (GridView)e.Item.FindControl("grd_candidate_dtl_valus");
                // Each candidate costs three database round trips here (details, factors and
                // decision list), so binding time grows with the number of candidates.
                grd_dtl_valu.DataSource = GetVacancyDTL(vacancyID);
                grd_dtl_valu.DataBind();


                GridView grd_fact = (GridView)e.Item.FindControl("grd_fac");
                // GetFactors reads ddl_action at this moment, so the factor grid follows the
                // action selected when the repeater is bound.
                grd_fact.DataSource = GetFactors(((HiddenField)e.Item.FindControl("hid_requisition")).Value);
                grd_fact.DataBind();

                DropDownList ddl_status = (DropDownList)e.Item.FindControl("ddl_status");
                BindActionType(ddl_status);
            }
        }

        protected void btn_vw_Click(object sender, EventArgs e)
        {
        }

        protected void ddl_action_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Values 4, 5 and 6 each show one repeater and bind it; any other value, the
            // placeholder's empty one included, hides all three.
            if(ddl_action.SelectedValue == "4")
            {
                rpt_Int_candidate.Visible = false;
                rpt_final_process.Visible = false;
                rpt_candidate_dtl.Visible = true;
                GetAllForCvFiltration();
            }
            else if (ddl_action.SelectedValue == "5")
            {
                rpt_candidate_dtl.Visible = false;
                rpt_Int_candidate.Visible = true;
                GetAllForInterview();
            }
            else if (ddl_action.SelectedValue == "6")
            {
                rpt_candidate_dtl.Visible = false;
                rpt_Int_candidate.Visible = false;
                rpt_final_process.Visible = true;
                GetAllForFinalProcess();

            }
            else
            {
                Obj_db = null;
                ds = null;
                rpt_candidate_dtl.Visible = false;
                rpt_Int_candidate.Visible = false;
                rpt_final_process.Visible = false;
            }

            // Runs after every branch, so the header shows the placeholder text when nothing is
            // chosen.
            lbl_header.Text = ddl_action.SelectedItem.Text;
        }

        protected void btn_save_vac_dtl_Click(object sender, EventArgs e)
        {
            // The button sits in a repeater item, so its naming container is that item, and
            // FindControl below resolves only that candidate's controls.
            RepeaterItem item = (RepeaterItem)((Button)sender).NamingContainer;
            GridView grd_fact = (GridView)item.FindControl("grd_fac");

            TextBox txt_comment = (TextBox)item.FindControl("txt_comment");
            HiddenField vacancyID = (HiddenField)item.FindControl("vacancyID");
            HiddenField CityID = (HiddenField)item.FindControl("hid_city");
            HiddenField PosID = (HiddenField)item.FindControl("hid_pos");
            HiddenField hid_Requition_HdrID = (HiddenField)item.FindControl("hid_requisition");
            HiddenField hid_pln_HdrID = (HiddenField)item.FindControl("hid_pln_hdr");
            DropDownList ddl_status = (DropDownList)item.FindControl("ddl_status");

            double totaldtlMarks = 0;
            // Validation runs before anything is written. With required set, one empty or
            // non-numeric mark stops the save, so no apply line is created without its marks.
            if (!MarksAreNumbers(grd_fact, true))
            {
                return;
            }
            // The apply line goes in first so that vacancyApplyDtlId holds its key for the
            // evaluation lines below. A decision of "A" stores "First Interview"; anything else,
            // the empty placeholder included, stores "Rejected".
            DML_VacancyApplyDtl("I", vacancyID.Value, "0", ddl_action.SelectedValue, hid_pln_HdrID.Value, hid_Requition_HdrID.Value, PosID.Value, CityID.Value, ddl_status.SelectedValue, txt_comment.Text, ddl_status.SelectedValue == "A" ? "First Interview" : "Rejected");
            foreach (GridViewRow gvrow in grd_fact.Rows)
            {
                HiddenField hid_factor = (HiddenField)gvrow.FindControl("hid_factor");
                TextBox txt_mrk_obt = (TextBox)gvrow.FindControl("txt_mrk_obt");
                if (txt_mrk_obt.Text == "")
                {
                    divmessage.Visible = true;
                    lbl_msg.Text = "All Fields are Required...!";
                }
                else
                {
                    // Running sum of the marks: for example, marks 7 and 8.5 give 15.5, which
                    // replaces the fixed 10 stored with the line.
                    totaldtlMarks = totaldtlMarks + Convert.ToDouble(txt_mrk_obt.Text);
                    DML_VacancyApplyEvalDTL("I", vacancyID.Value, vacancyApplyDtlId, ddl_action.SelectedValue, hid_factor.Value, txt_mrk_obt.Text, "0");
                }
            }
            Obj_db = new Database();
            // Both ids go through SqlNumber, so a key that fails to parse turns the WHERE clause
            // into a comparison with NULL and updates no row.
            Obj_db.ExecuteNonQuery("Update VALVIVEL_HR_VACANCY_APPLY_LINES set TOTAL_OBT_MARKS=" + totaldtlMarks.ToString() + " where VACANCY_APPLY_ID="+ SqlNumber(vacancyID.Value) +" and VACANCY_APPLY_DTL_ID ="+ SqlNumber(vacancyApplyDtlId) +"");

            // Rebinding reloads every item, so the saved candidate's grids are rebuilt from the
            // database.
            GetAllForCvFiltration();
        }

        #endregion


        /// <summary>
        /// Binds the second repeater from SP_GETALL_INTERVIEW_CANDIDATE for the selected action id,
        /// sent as a string; each item then runs rpt_Int_candidate_ItemDataBound.
        /// </summary>
        private void GetAllForInterview()
        {
            Obj_db = new Database();
            ds = new DataSet();
            SpParams = new SqlParameter[1];
            SpParams[0] = Obj_db.dbParameter("@ACTION_ID", ddl_action.SelectedValue, "String", "In");
            ds = Obj_db.Local_GetDataSetSP("SP_GETALL_INTERVIEW_CANDIDATE", SpParams);
            if (ds.Tables[0].Rows.Count > 0)
            {
                rpt_Int_candidate.DataSource = ds;
                rpt_Int_candidate.DataBind();
            }
            else
            {
                rpt_Int_candidate.DataSource = ds;
                rpt_Int_candidate.DataBind();
            }

        }

        /// <summary>
        /// Lists the factors a candidate is marked on at the selected action. A row is reached only
        /// when an earlier apply line of the candidate has ACTION_TYPE 'A' and the plan's action
        /// line for it names the selected action as NEXT_ACTION_ID. Each row also carries the saved
        /// mark (cast to int), taken only from evaluation lines the signed-in user created. It
        /// carries the comment and decision only from lines whose userid is that user. If any of
        /// these scalar subqueries finds more than one row, SQL Server raises an error and the
        /// catch returns null, which leaves the grid empty.
        /// </summary>
        public DataTable GetFactorsForInterview(string vacancyID)
        {
            try
            {
                DataSet Dsproceedings = new DataSet();
                SpParams = new SqlParameter[1];
                Obj_db = new Database();
                string query = "SELECT f.FACTOR_ID, f.TITLE AS TITLE,FD.TOTAL_MARKS,FD.PASSING_MARKS," +
                    "(select cast(e.OBTAINED_MARKS as int) from VALVIVEL_HR_VACANCY_APPLY_EVAL_LINES as e where e.FACTOR_ID = fd.FACTOR_ID and fd.ACTION_ID = " + SqlNumber(ddl_action.SelectedValue) + " and e.VACANCY_APPLY_ID = v.VACANCY_APPLY_ID  " +
                    "and e.vacancy_apply_eval_id  in (select VACANCY_APPLY_EVAL_ID from VALVIVEL_HR_VACANCY_APPLY_EVAL_LINES where " +
                    "ACTION_ID = " + SqlNumber(ddl_action.SelectedValue) + "  and VACANCY_APPLY_ID = v.VACANCY_APPLY_ID  and CREATED_BY = " + Session["u_id"]?.ToString() + ")) as Mrk_Obt," +
                    "(select val.COMMENTS	from VALVIVEL_HR_VACANCY_APPLY_LINES as val where val.VACANCY_APPLY_ID=  v.VACANCY_APPLY_ID and val.ACTION_ID = " + SqlNumber(ddl_action.SelectedValue) + " and userid =" + Session["u_id"]?.ToString() + " and val.VACANCY_APPLY_DTL_ID in (select li.VACANCY_APPLY_DTL_ID from VALVIVEL_HR_VACANCY_APPLY_LINES as li where li.VACANCY_APPLY_ID=v.VACANCY_APPLY_ID and li.VACANCY_APPLY_ID=val.VACANCY_APPLY_ID)) as COMMENTS," +
                    "(select val.ACTION_TYPE from VALVIVEL_HR_VACANCY_APPLY_LINES as val where val.VACANCY_APPLY_ID = v.VACANCY_APPLY_ID and val.ACTION_ID = " + SqlNumber(ddl_action.SelectedValue) + " and userid =" + Session["u_id"]?.ToString() + " and val.VACANCY_APPLY_DTL_ID in (select li.VACANCY_APPLY_DTL_ID from VALVIVEL_HR_VACANCY_APPLY_LINES as li where li.VACANCY_APPLY_ID=v.VACANCY_APPLY_ID and li.VACANCY_APPLY_ID=val.VACANCY_APPLY_ID)) as ACTION_TYPE " +
                    " FROM VALVIVEL_HR_REQUISITION_FACTORS AS FD inner join VALVIVEL_HR_FACTORS as f on f.FACTOR_ID = FD.FACTOR_ID INNER JOIN VALVIVEL_HR_VACANCY_APPLY_HEADER AS V ON V.REQUESITION_HEADER_ID = FD.REQUESITION_HEADER_ID INNER JOIN VALVIVEL_HR_VACANCY_APPLY_LINES AS VL ON VL.VACANCY_APPLY_ID = V.VACANCY_APPLY_ID INNER JOIN VALVIVEL_HR_RECRUITMENT_PLAN_ACTION_LINES as PAL on PAL.ACTION_ID = VL.ACTION_ID AND PAL.REQUEST_HEADER_ID = V.REQUESITION_HEADER_ID WHERE FD.ACTION_ID = PAL.NEXT_ACTION_ID AND V.VACANCY_APPLY_ID =" + SqlNumber(vacancyID) + " AND PAL.NEXT_ACTION_ID =" + SqlNumber(ddl_action.SelectedValue) + " AND VL.ACTION_TYPE = 'A'";
                Dsproceedings = Obj_db.Local_GetDataSet(query);

                if (Dsproceedings.Tables[0].Rows.Count > 0)
                {
                    return Dsproceedings.Tables[0];
                }
                else { return null; }

            }
            catch (Exception e)
            {
                return null;
            }
        }

        protected void rpt_Int_candidate_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                string vacancyID = ((HiddenField)e.Item.FindControl("vacancyID")).Value.ToString();
                GridView grd_fact = (GridView)e.Item.FindControl("grd_fac");
                grd_fact.DataSource = GetFactorsForInterview(vacancyID);
                grd_fact.DataBind();

                DropDownList ddl_status = (DropDownList)e.Item.FindControl("ddl_status");
                GridView grd_dtl_fac = (GridView)e.Item.FindControl("grd_fac");
                if (grd_dtl_fac.Rows.Count == 0)
                {
                    // no factor marked at this action in the candidate's plan: no row to read a comment from
                    BindActionType(ddl_status);
                    return;
                }
                // every factor row of the candidate holds the same comment and decision: the first one's (the item's
                // index, read here before, is no row of a second candidate's one-factor grid)
                HiddenField hid_cmt = (HiddenField)grd_dtl_fac.Rows[0].FindControl("hid_cmt");
                HiddenField hid_act_type = (HiddenField)grd_dtl_fac.Rows[0].FindControl("hid_act_typ");
                TextBox txt_comment = (TextBox)e.Item.FindControl("txt_comment");
                Button btn_save = (Button)e.Item.FindControl("btn_save_vac_dtl_for_Intv");
                
                // Shows the comment carried by the first factor row in the item's comment box.
                txt_comment.Text = hid_cmt.Value;
                if (hid_act_type.Value != "")
                {
                    // The value is set while the list is still unbound. A ListControl with no
                    // items keeps it and selects it when BindActionType's DataBind runs; a value
                    // missing from the lookup then throws.
                    ddl_status.SelectedValue = hid_act_type.Value;
                }
                if (hid_act_type.Value != "")
                {
                    // A saved decision disables the item's save button, so this user cannot add a
                    // second apply line for the same action.
                    btn_save.Enabled = false;
                }
                BindActionType(ddl_status);
            }
        }

        /// <summary>
        /// Follows the same sequence as btn_save_vac_dtl_Click: validate, insert the apply line,
        /// insert one evaluation line per mark, then overwrite the total. Here a decision of "A"
        /// stores "Final Process", and the second repeater is rebound afterwards.
        /// </summary>
        protected void btn_save_vac_dtl_for_Intv_Click(object sender, EventArgs e)
        {
            RepeaterItem item = (RepeaterItem)((Button)sender).NamingContainer;
            GridView grd_fact = (GridView)item.FindControl("grd_fac");

            TextBox txt_comment = (TextBox)item.FindControl("txt_comment");
            HiddenField vacancyID = (HiddenField)item.FindControl("vacancyID");
            HiddenField CityID = (HiddenField)item.FindControl("hid_city");
            HiddenField PosID = (HiddenField)item.FindControl("hid_pos");
            HiddenField hid_Requition_HdrID = (HiddenField)item.FindControl("hid_requisition");
            HiddenField hid_pln_HdrID = (HiddenField)item.FindControl("hid_pln_hdr");
            DropDownList ddl_status = (DropDownList)item.FindControl("ddl_status");

            double totaldtlMarks = 0;
            if (!MarksAreNumbers(grd_fact, true))
            {
                return;
            }
            DML_VacancyApplyDtl("I", vacancyID.Value, "0", ddl_action.SelectedValue, hid_pln_HdrID.Value, hid_Requition_HdrID.Value, PosID.Value, CityID.Value, ddl_status.SelectedValue, txt_comment.Text, ddl_status.SelectedValue == "A" ? "Final Process" : "Rejected");
            foreach (GridViewRow gvrow in grd_fact.Rows)
            {
                HiddenField hid_factor = (HiddenField)gvrow.FindControl("hid_factor");
                TextBox txt_mrk_obt = (TextBox)gvrow.FindControl("txt_mrk_obt");
                if (txt_mrk_obt.Text == "")
                {
                    divmessage.Visible = true;
                    lbl_msg.Text = "All Fields are Required...!";
                }
                else
                {
                    totaldtlMarks = totaldtlMarks + Convert.ToDouble(txt_mrk_obt.Text);
                    DML_VacancyApplyEvalDTL("I", vacancyID.Value, vacancyApplyDtlId, ddl_action.SelectedValue, hid_factor.Value, txt_mrk_obt.Text, "0");
                }
            }
            Obj_db = new Database();
            // The total is written after all evaluation lines, so it equals the sum of the marks
            // just inserted.
            Obj_db.ExecuteNonQuery("Update VALVIVEL_HR_VACANCY_APPLY_LINES set TOTAL_OBT_MARKS=" + totaldtlMarks.ToString() + " where VACANCY_APPLY_ID=" + SqlNumber(vacancyID.Value) + " and VACANCY_APPLY_DTL_ID =" + SqlNumber(vacancyApplyDtlId) + "");

            GetAllForInterview();
        }
        /// <summary>
        /// Binds the third repeater from SP_GETALL_FINAL_PROCESS for the selected action; each item
        /// then runs rpt_final_process_ItemDataBound.
        /// </summary>
        private void GetAllForFinalProcess()
        {
            Obj_db = new Database();
            ds = new DataSet();
            SpParams = new SqlParameter[1];
            SpParams[0] = Obj_db.dbParameter("@ACTION_ID", ddl_action.SelectedValue, "String", "In");
            ds = Obj_db.Local_GetDataSetSP("SP_GETALL_FINAL_PROCESS", SpParams);
            if (ds.Tables[0].Rows.Count > 0)
            {
                rpt_final_process.DataSource = ds;
                rpt_final_process.DataBind();
            }
            else
            {
                rpt_final_process.DataSource = ds;
                rpt_final_process.DataBind();
            }

        }

        /// <summary>
        /// For one candidate, returns each apply line with ACTION_TYPE 'A' (except ACTION_ID 6),
        /// with the action's name, TOTAL_MARKS, PASSING_MARKS and the line's TOTAL_OBT_MARKS. Two
        /// such lines for one action give two rows. The result is null when nothing matches or any
        /// exception is thrown.
        /// </summary>
        public DataTable GetFactorsForFinalProcess(string vacancyID)
        {
            try
            {
                DataSet Dsproceedings = new DataSet();
                SpParams = new SqlParameter[1];
                Obj_db = new Database();

                string query = "select P.ACTION_ID,(SELECT DESCRIPTION FROM VALVIVEL_HR_RECRUITMENT_ACTIONS AS A WHERE A.ACTION_ID = P.ACTION_ID) AS " +
                    "ActionName,TOTAL_MARKS,PASSING_MARKS,v.TOTAL_OBT_MARKS from VALVIVEL_HR_RECRUITMENT_PLAN_ACTION_LINES as P inner join VALVIVEL_HR_VACANCY_APPLY_LINES as V " +
                    "ON V.ACTION_ID = P.ACTION_ID AND P.REQUEST_HEADER_ID = V.REQUESITION_HEADER_ID where V.VACANCY_APPLY_ID = " + SqlNumber(vacancyID) + " AND V.ACTION_TYPE = 'A' and v.ACTION_ID!=6";

                Dsproceedings = Obj_db.Local_GetDataSet(query);

                if (Dsproceedings.Tables[0].Rows.Count > 0)
                {
                    return Dsproceedings.Tables[0];
                }
                else { return null; }

            }
            catch (Exception e)
            {
                return null;
            }
        }

        protected void rpt_final_process_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                string vacancyID = ((HiddenField)e.Item.FindControl("vacancyID")).Value.ToString();
                GridView grd_fact = (GridView)e.Item.FindControl("grd_fac");
                grd_fact.DataSource = GetFactorsForFinalProcess(vacancyID);
                grd_fact.DataBind();


                DropDownList ddl_status = (DropDownList)e.Item.FindControl("ddl_status");
                BindActionType(ddl_status);

            }
        }

        /// <summary>
        /// Unlike the other save handlers, marks here are optional, and factor ids come from the
        /// evaluation lines of the selected action rather than from hidden fields in the grid.
        /// </summary>
        protected void btn_save_vac_dtl_for_final_Click(object sender, EventArgs e)
        {
            RepeaterItem item = (RepeaterItem)((Button)sender).NamingContainer;
            GridView grd_fact = (GridView)item.FindControl("grd_fac");

            TextBox txt_comment = (TextBox)item.FindControl("txt_comment");
            HiddenField vacancyID = (HiddenField)item.FindControl("vacancyID");
            HiddenField CityID = (HiddenField)item.FindControl("hid_city");
            HiddenField PosID = (HiddenField)item.FindControl("hid_pos");
            HiddenField hid_Requition_HdrID = (HiddenField)item.FindControl("hid_requisition");
            HiddenField hid_pln_HdrID = (HiddenField)item.FindControl("hid_pln_hdr");
            DropDownList ddl_status = (DropDownList)item.FindControl("ddl_status");

            double totaldtlMarks = 0;
            // Called without required, so empty marks pass; only non-numeric ones stop the save.
            if (!MarksAreNumbers(grd_fact))
            {
                return;
            }
            // A decision of "A" stores "Offer". The insert also leaves a fresh Database helper in
            // Obj_db, which the query below reuses.
            DML_VacancyApplyDtl("I", vacancyID.Value, "0", ddl_action.SelectedValue, hid_pln_HdrID.Value, hid_Requition_HdrID.Value, PosID.Value, CityID.Value, ddl_status.SelectedValue, txt_comment.Text, ddl_status.SelectedValue == "A" ? "Offer" : "Rejected");

            ds = new DataSet();

            // The subquery is correlated: a factor is listed when its evaluation line's own header
            // has the selected action id. The order of the returned rows decides which grid row
            // each factor is paired with.
            ds = Obj_db.Local_GetDataSet("select FACTOR_ID from VALVIVEL_HR_EVAL_LINES as l where EVAL_HEADER_ID=(select EVAL_HEADER_ID from VALVIVEL_HR_EVAL_HEADER as h where h.EVAL_HEADER_ID=l.EVAL_HEADER_ID and h.ACTION_ID=" + SqlNumber(ddl_action.SelectedValue) + ")");
            if(ds.Tables[0].Rows.Count > 0)
            {
                // Factor i takes the mark of grid row i; if the grid has fewer rows than there are
                // factors, the later factors get no evaluation line.
                for(int i=0; i<ds.Tables[0].Rows.Count; i++)
                {

                    string fact_id = ds.Tables[0].Rows[i]["FACTOR_ID"].ToString();
                    // the factor's mark is the one of the grid row at the factor's place, stored once
                    foreach (GridViewRow gvrow in grd_fact.Rows.Cast<GridViewRow>().Where(r => r.RowIndex == i))
                    {
                        TextBox txt_mrk_obt = (TextBox)gvrow.FindControl("txt_mrk_obt");
                        // An empty mark writes no evaluation line and only shows the message; the
                        // loop carries on with the next factor.
                        if (txt_mrk_obt.Text == "")
                        {
                            divmessage.Visible = true;
                            lbl_msg.Text = "All Fields are Required...!";
                        }
                        else
                        {
                            totaldtlMarks = totaldtlMarks + Convert.ToDouble(txt_mrk_obt.Text);
                            DML_VacancyApplyEvalDTL("I", vacancyID.Value, vacancyApplyDtlId, ddl_action.SelectedValue, fact_id, txt_mrk_obt.Text, "0");
                        }
                    }
                    Obj_db = new Database();
                    // Runs once per factor with the running sum, so the last pass leaves the full
                    // total: marks 6 and 9 write 6, then 15.
                    Obj_db.ExecuteNonQuery("Update VALVIVEL_HR_VACANCY_APPLY_LINES set TOTAL_OBT_MARKS=" + totaldtlMarks.ToString() + " where VACANCY_APPLY_ID=" + SqlNumber(vacancyID.Value) + " and VACANCY_APPLY_DTL_ID =" + SqlNumber(vacancyApplyDtlId) + "");
                }
                // Reached only when the selected action has evaluation lines; otherwise the apply
                // line is still inserted, but the repeater is not reloaded and no message is
                // shown.
                GetAllForFinalProcess();
                divmessage.Visible = true;
                lbl_msg.Text = Global.save_msg;
            }
        }

        protected void grd_candidate_dtl_valus_RowDataBound(object sender, GridViewRowEventArgs e)
        {
        }
    }
}
