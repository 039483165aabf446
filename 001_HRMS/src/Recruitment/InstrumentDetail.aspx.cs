/*
 * Lets a signed-in user maintain the instrument lines of one recruitment plan line. Each line has
 * an instrument type from a lookup list, a from date, a to date and a publish date. Page_Load
 * decrypts the plan, requisition, business group, position and city keys into hidden fields and
 * fills GridView4 through GetAllDetailInstrument, which appends one blank row for new entries.
 * GridView4_RowCommand reads a row's controls and calls DML_DETAILInstrument, which inserts when
 * the row's line id is blank and updates otherwise, after which the grid is reloaded. The fields
 * obj_db, spParams and ds are shared scratch state that each data method reassigns.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Data.Sql;

namespace HRMS.Recruitment
{
    public partial class InstrumentDetail : System.Web.UI.Page
    {
        Database obj_db;
        SqlParameter[] spParams;
        DataSet ds;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Without both session keys the request is redirected to the login page, and the
            // redirect also ends the response.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            // Decryption runs only on the first request that has Plan_Header, and later postbacks
            // rely on the hidden fields.
            if (!IsPostBack && Request.QueryString["Plan_Header"] != null)
            {
                hid_Reqplan.Value = Global.Decrypt(Request.QueryString["Plan_Header"].ToString());
                hid_requisition.Value = Global.Decrypt(Request.QueryString["Request_ID"].ToString());
                hid_bg_grp.Value = Global.Decrypt(Request.QueryString["bg_id"].ToString());
                hid_position.Value = Global.Decrypt(Request.QueryString["pos_id"].ToString());
                hid_City.Value = Global.Decrypt(Request.QueryString["City_id"].ToString());
                GetAllDetailInstrument();
            }
        }

        /// <summary>
        /// Inserts ("I") or updates ("U") one instrument line through
        /// SP_DML_VALVIVEL_HR_INSTRUMENTS, with id blank on an insert. The plan line id is
        /// decrypted from rec_lineID on each call, so that key must stay in the query string on
        /// postbacks. Exceptions are rethrown after the shared fields are cleared.
        /// </summary>
        private void DML_DETAILInstrument(string id, string DML_Type, string reqid, string postionID, string CityID,
            string DateFrom, string DateTo, string PublishDate,string instrument)
        {
            // Each entered date goes through Global.DMYtoYMD before it is bound as a Datetime
            // parameter.
            DateFrom = Global.DMYtoYMD(DateFrom);
            DateTo = Global.DMYtoYMD(DateTo);
            PublishDate = Global.DMYtoYMD(PublishDate);

            obj_db = new Database();
            ds = new DataSet();
            spParams = new SqlParameter[16];
            try
            {
                spParams[0] = obj_db.dbParameter("@REC_PLAN_HEADER_ID", hid_Reqplan.Value, "Int32", "In");
                spParams[1] = obj_db.dbParameter("@REQUESITION_HEADER_ID", reqid, "Int32", "In");
                spParams[2] = obj_db.dbParameter("@POSITION_ID", postionID, "Int32", "In");
                spParams[3] = obj_db.dbParameter("@CITY_ID", CityID, "Int32", "In");
                spParams[4] = obj_db.dbParameter("@DATE_FROM", DateFrom, "Datetime", "In");
                spParams[5] = obj_db.dbParameter("@DATE_TO", DateTo, "Datetime", "In");
                spParams[6] = obj_db.dbParameter("@PUBLISH_DATE", PublishDate, "Datetime", "In");
                spParams[7] = obj_db.dbParameter("@BUSINESS_GROUP_ID", hid_bg_grp.Value, "Int32", "In");
                // Slots 14 and 15 are set out of sequence, but all sixteen slots are still filled
                // before the call.
                spParams[14] = obj_db.dbParameter("@REC_PLAN_LINE_ID", Global.Decrypt(Request.QueryString["rec_lineID"].ToString()), "Int32", "In");
                 spParams[15] = obj_db.dbParameter("@INSTRUMENT_TYPE", instrument, "String", "In");
                spParams[8] = obj_db.dbParameter("@CREATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[9] = obj_db.dbParameter("@LAST_UPDATE_LOGIN", Session["u_id"].ToString(), "Int32", "In");
                spParams[10] = obj_db.dbParameter("@LAST_UPDATED_BY", Session["u_id"].ToString(), "Int32", "In");
                spParams[11] = obj_db.dbParameter("@DML_Type", DML_Type, "String", "In");
                spParams[12] = obj_db.dbParameter("@POUT", "0", "Int32", "Out");
                spParams[13] = obj_db.dbParameter("@INSTRUMENT_LINE_ID", id, "Int32", "In");

                // 12 is the index of the @POUT output parameter in spParams.
                id = obj_db.ExecuteSP_GetReturnStringVal("SP_DML_VALVIVEL_HR_INSTRUMENTS", spParams, 12);

                obj_db = null;
                ds = null;
                spParams = null;
            }
            catch (Exception ex)
            {
                obj_db = null;
                ds = null;
                spParams = null;
                throw;
            }

        }

        /// <summary>
        /// Fills one row's instrument dropdown from the RM_INSTRUMENTS lookup, with LOOKUP_CODE as
        /// value and MEANING as text, and then puts an empty-valued "--- Select ---" item first. If
        /// the lookup returns no rows, the dropdown is left untouched.
        /// </summary>
        private void BindInstrumentType(DropDownList ddl_instrument)
        {
            obj_db = new Database();
            ds = new DataSet();
            ds = obj_db.Local_GetDataSet("select LOOKUP_CODE as id,MEANING as [desc] from FND_LOOKUP_VALUES where LOOKUP_TYPE ='RM_INSTRUMENTS'");
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_instrument.DataTextField = "desc";
                ddl_instrument.DataValueField = "id";
                ddl_instrument.DataSource = ds;
                ddl_instrument.DataBind();
                ListItem list = new ListItem("--- Select ---", "");
                ddl_instrument.Items.Insert(0, list);

            }

        }

        /// <summary>
        /// Loads the instrument lines of the current plan header and plan line ("%" for the line
        /// id) into GridView4 and appends one blank row. That row's empty INSTRUMENT_LINE_ID makes
        /// a save from it an insert.
        /// </summary>
        protected void GetAllDetailInstrument()
        {
            obj_db = new Database();
            ds = new DataSet();
            spParams = new SqlParameter[3];

            spParams[0] = obj_db.dbParameter("@INSTRUMENT_LINE_ID", "%", "String", "In");
            spParams[1] = obj_db.dbParameter("@REC_PLAN_HEADER_ID", hid_Reqplan.Value, "Int32", "In");
            spParams[2] = obj_db.dbParameter("@REC_PLAN_LINE_ID", Global.Decrypt(Request.QueryString["rec_lineID"].ToString()), "String", "In");
            
            ds = obj_db.Local_GetDataSetSP("SP_GETALL_VALVIVEL_HR_INSTRUMENTS", spParams);
            for (int i = 0; i < 1; i++)
            {
                ds.Tables[0].Rows.Add(ds.Tables[0].NewRow());
            }
            GridView4.DataSource = ds;
            GridView4.DataBind();
        }


        /// <summary>
        /// For each data row, binds the instrument list and selects the stored type from
        /// hid_instrument_type. That value is empty on the blank row, which matches the select
        /// item. It also shows the decrypted requisition, position and city names.
        /// </summary>
        protected void GridView4_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if(e.Row.RowType == DataControlRowType.DataRow)
            {
                 TextBox txt_ReqId = (TextBox)e.Row.FindControl("txt_ReqId");
                TextBox txt_Pos = (TextBox)e.Row.FindControl("txt_Pos");
                TextBox txt_City = (TextBox)e.Row.FindControl("txt_City");
                DropDownList ddlres = (DropDownList)e.Row.FindControl("ddl_instrument_type");
                HiddenField hid_res = (HiddenField)e.Row.FindControl("hid_instrument_type");
                if (ddlres != null)
                {
                    BindInstrumentType(ddlres);
                }
                ddlres.SelectedValue = Convert.ToString(hid_res.Value);


                
                txt_ReqId.Text = Global.Decrypt(Request.QueryString["Req_Name"].ToString());
                txt_Pos.Text = Global.Decrypt(Request.QueryString["pos_name"].ToString());
                txt_City.Text = Global.Decrypt(Request.QueryString["City_name"].ToString());
            }

        }
        /// <summary>
        /// On "gadd", saves the clicked row: a blank INSTRUMENT_LINE_ID means insert and any other
        /// value means update, and GridView4 is then reloaded. A missing plan header shows a
        /// message asking for the master record. Any exception rethrown by DML_DETAILInstrument is
        /// shown in lbl_err_msg.
        /// </summary>
        protected void GridView4_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            GridViewRow gvrow = (GridViewRow)(((LinkButton)e.CommandSource).NamingContainer);
            int index = gvrow.RowIndex;
            string id = ((GridView4.Rows[index].FindControl("INSTRUMENT_LINE_ID")) as HiddenField).Value.ToString();
            string DateFrom = ((GridView4.Rows[index].FindControl("txt_DATE_FROM")) as TextBox).Text;
            string DateTo = ((GridView4.Rows[index].FindControl("txt_DATE_TO")) as TextBox).Text;
            string PublishDate = ((GridView4.Rows[index].FindControl("txt_PublishDate")) as TextBox).Text;
            string Instrument = ((GridView4.Rows[index].FindControl("ddl_instrument_type")) as DropDownList).SelectedValue;

            try
            {
                if (e.CommandName == "gadd")
                {
                    if (hid_Reqplan.Value != "")
                    {
                        if (id == "")
                        {
                            DML_DETAILInstrument(id, "I", hid_requisition.Value, hid_position.Value, hid_City.Value, DateFrom, DateTo, PublishDate,Instrument);
                            divmessage.Visible = true;
                            lbl_msg.Text = Global.save_msg;
                            GetAllDetailInstrument();
                        }
                        else if (id != "")
                        {
                            DML_DETAILInstrument(id, "U", hid_requisition.Value, hid_position.Value, hid_City.Value, DateFrom, DateTo, PublishDate, Instrument);
                            divmessage.Visible = true;
                            lbl_msg.Text = Global.update_msg;
                            GetAllDetailInstrument();
                        }
                        else
                        {
                            divmessage.Visible = true;
                            lbl_msg.Text = "Fields are Required...!";
                        }

                        // Reached only when the save path did not throw, so it clears an earlier
                        // error.
                        diverrmessage.Visible = false;
                    }
                    else
                    {
                        diverrmessage.Visible = true;
                        lbl_err_msg.Text = "Please Insert Master Record First...!";
                    }



                }
            }
            catch (Exception ex)
            {
                diverrmessage.Visible = true;
                lbl_err_msg.Text = ex.Message;
            }

        }
        protected void btn_cancel_Click(object sender, EventArgs e)
        {
            // Returns to the recruitment plan page, passing the still-encrypted Plan_Header on as
            // id.
            Response.Redirect("~/Recruitment/RecruitmentPlan.aspx?id=" + Request.QueryString["Plan_Header"].ToString() + "");

        }
    }
}
