namespace HRMS.Purcahsing
{
    public partial class Requisitions
    {
        protected global::System.Web.UI.WebControls.Button btn_save;
        protected global::System.Web.UI.WebControls.Button btn_cancel;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divmessage;
        protected global::System.Web.UI.WebControls.Label lbl_msg;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrmessage;
        protected global::System.Web.UI.WebControls.Label lbl_err_msg;
        protected global::System.Web.UI.WebControls.HiddenField hid_REQUISITION_ID;
        protected global::System.Web.UI.WebControls.HiddenField hid_ORG_ID;
        protected global::System.Web.UI.WebControls.TextBox txt_operatingUnit;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator req_Operating;
        protected global::System.Web.UI.HtmlControls.HtmlButton btn_lov_operatingUnit;
        protected global::System.Web.UI.WebControls.TextBox txt_Number;
        protected global::System.Web.UI.WebControls.HiddenField hid_parentCode;
        protected global::System.Web.UI.WebControls.DropDownList ddl_type;
        protected global::System.Web.UI.WebControls.TextBox txt_preparer;
        protected global::System.Web.UI.WebControls.TextBox txt_Desc;
        protected global::System.Web.UI.WebControls.DropDownList ddl_status;
        protected global::System.Web.UI.WebControls.TextBox txt_GBP;
        protected global::System.Web.UI.WebControls.TextBox TextBox1;
        protected global::System.Web.UI.WebControls.HiddenField hidTAB;
        protected global::System.Web.UI.WebControls.GridView Grd_Line;
        protected global::System.Web.UI.WebControls.GridView Grd_Source;
        protected global::System.Web.UI.WebControls.GridView Grd_Dtl;
        protected global::System.Web.UI.WebControls.GridView Grd_Curr;
        protected global::System.Web.UI.WebControls.Label lbl_due;
        protected global::System.Web.UI.WebControls.DropDownList ddl_DestinationType;
        protected global::System.Web.UI.WebControls.TextBox txt_Source;
        protected global::System.Web.UI.WebControls.DropDownList ddl_reqstr;
        protected global::System.Web.UI.WebControls.DropDownList ddl_supp;
        protected global::System.Web.UI.WebControls.DropDownList ddl_org;
        protected global::System.Web.UI.WebControls.TextBox txt_Sites;
        protected global::System.Web.UI.WebControls.HiddenField HiddenField4;
        protected global::System.Web.UI.WebControls.DropDownList ddl_loc;
        protected global::System.Web.UI.WebControls.TextBox txt_Contact;
        protected global::System.Web.UI.WebControls.HiddenField HiddenField5;
        protected global::System.Web.UI.WebControls.TextBox txt_Subinventory;
        protected global::System.Web.UI.WebControls.TextBox txt_Phone;
    }
}
