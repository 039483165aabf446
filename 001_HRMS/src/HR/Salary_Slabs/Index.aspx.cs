/*
 * Lists salary slabs in a grid and sends the user to the edit page. On first load GetAll fills the
 * grid. An edit command takes the slab id from the row's first cell, encrypts it and passes it in
 * the query string, while the new button opens the same edit page without an id.
 */
using System;
using System.Data;
namespace HRMS.HR.Salary_Slabs
{
    public partial class SlabIndex : System.Web.UI.Page
    {
        #region Global Decleration
        private Database obj_db;
        private System.Data.SqlClient.SqlParameter[] spParams;
        private DataSet ds;
        #endregion
        #region Page Load
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                GetAll();
            }
        }
        #endregion
        #region GetAll
        private void GetAll()
        {
            obj_db = new Database();
            ds = new System.Data.DataSet();
            spParams = new System.Data.SqlClient.SqlParameter[1];


            // "%" is sent as the slab id to ask for all slabs.
            spParams[0] = obj_db.dbParameter("@SALARY_SLAB_ID", "%", "String", "In");


            ds = obj_db.Local_GetDataSetSP("SP_GETALL_SLC_HR_SALARY_SLABS", spParams);

            // An empty result leaves the grid unbound.
            if (ds.Tables[0].Rows.Count > 0)
            {

                grd.DataSource = ds;
                grd.DataBind();
            }
        }
        #endregion

        #region grd_RowCommand
        protected void grd_RowCommand(object sender, System.Web.UI.WebControls.GridViewCommandEventArgs e)
        {
            // The id is read from the first cell of the row holding the clicked link button, so
            // that column must show the slab id.
            String id = (((e.CommandSource as System.Web.UI.WebControls.LinkButton).NamingContainer) as System.Web.UI.WebControls.GridViewRow).Cells[0].Text;
            if (e.CommandName == "gEdit")
            {
                Response.Redirect("~/HR/Salary Slabs/Salary_Slabs.aspx?id=" + Global.Encrypt(id));
            }
        }
        #endregion

        #region btn new Click
        protected void btn_new_Click(object sender, EventArgs e)
        {
            Response.Redirect("~/HR/Salary Slabs/Salary_Slabs.aspx");
        }
        #endregion
    }
}
