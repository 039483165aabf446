/*
 * Lists all suppliers in a grid and routes to the edit page: a row's "gEdit" command sends its id
 * encrypted as "id", and the add-new button opens the edit page with no id so it saves as an
 * insert. The same session check as the edit page redirects to login before the grid loads.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace HRMS
{
    public partial class SupplierIndex : System.Web.UI.Page
    {
        #region DECLARATION
        Database obj_db;
        System.Data.SqlClient.SqlParameter[] spParams;
        DataSet ds;

        #endregion

        #region PAGE LOAD
        protected void Page_Load(object sender, EventArgs e)
        {
            #region Check_Authentication
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            #endregion
            if (!IsPostBack)
            {
                GetAll();
            }
        }
        #endregion

        #region FUNCTION

        #region GetAll
        /// <summary>
        /// Binds the grid whether or not rows come back; both branches do the same, so an empty
        /// result still binds and shows the grid's empty state.
        /// </summary>
        private void GetAll()
        {
            obj_db = new Database();
            ds = new DataSet();
            spParams = new System.Data.SqlClient.SqlParameter[1];

            // "%" is sent in place of a single vendor id, the same procedure the edit page calls
            // with one decrypted id.
            spParams[0] = obj_db.dbParameter("@VENDOR_ID", "%", "String", "In");
            ds = obj_db.Local_GetDataSetSP("SP_GETALL_AP_SUPPLIERS", spParams);
            if (ds.Tables[0].Rows.Count > 0)
            {
                grd.DataSource = ds;
                grd.DataBind();
            }
            else
            {
                grd.DataSource = ds;
                grd.DataBind();
            }
        }
        #endregion

        #endregion

        #region GRID EVENT
        /// <summary>
        /// Takes the id from cell 0 of the clicked row, so that column must stay the vendor id; a
        /// non-LinkButton command source would fail the cast.
        /// </summary>
        protected void grd_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            #region Get Grid Values
            GridViewRow clickedspIRow = (GridViewRow)((LinkButton)(e.CommandSource)).NamingContainer;
            string VenID = (clickedspIRow.Cells[0].Text).ToString();
            #endregion
            #region grid edit event
            if (e.CommandName == "gEdit")
            {
                // Only the vendor id is passed, encrypted; the edit page decrypts it into its
                // hidden field.
                Response.Redirect("~/Payables/Supplier.aspx?id=" + Global.Encrypt(VenID));
            }
            #endregion
        }
        #endregion

        #region EVENTS

        #region btn_addnew_Click
        /// <summary>
        /// No query string, so the edit page starts with an empty hidden field and its first save
        /// inserts.
        /// </summary>
        protected void btn_addnew_Click(object sender, EventArgs e)
        {
            Response.Redirect("~/Payables/Supplier.aspx");
        }
        #endregion
        #endregion

    }
}
