namespace HRMS.Purcahsing
{
    public partial class PurchaseOrder
    {
        protected global::System.Web.UI.WebControls.Button btn_save;
        protected global::System.Web.UI.WebControls.Button btn_cancel;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divmessage;
        protected global::System.Web.UI.WebControls.Label lbl_msg;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrmessage;
        protected global::System.Web.UI.WebControls.Label lbl_err_msg;
        protected global::System.Web.UI.WebControls.HiddenField hid_po_header_id;
        protected global::System.Web.UI.WebControls.HiddenField hid_Supplier;
        protected global::System.Web.UI.WebControls.HiddenField OrgID;
        protected global::System.Web.UI.WebControls.HiddenField hid_ShipLocation;
        protected global::System.Web.UI.WebControls.HiddenField hid_Agent;
        protected global::System.Web.UI.WebControls.HiddenField hid_Site;
        protected global::System.Web.UI.WebControls.HiddenField hid_billto;
        protected global::System.Web.UI.WebControls.HiddenField hid_Contact;
        protected global::System.Web.UI.WebControls.TextBox txt_OperatingUnit;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator req_OperatingUnit;
        protected global::System.Web.UI.HtmlControls.HtmlButton btn_lov_OperatingUnit;
        protected global::System.Web.UI.WebControls.TextBox txt_createdate;
        protected global::System.Web.UI.WebControls.TextBox txt_Porecno;
        protected global::System.Web.UI.WebControls.DropDownList ddl_Type;
        protected global::System.Web.UI.WebControls.TextBox txt_Suppier;
        protected global::System.Web.UI.HtmlControls.HtmlButton btn_lov_Suppier;
        protected global::System.Web.UI.WebControls.TextBox txt_Site;
        protected global::System.Web.UI.HtmlControls.HtmlButton btn_lov_Site;
        protected global::System.Web.UI.WebControls.TextBox txt_Contact;
        protected global::System.Web.UI.HtmlControls.HtmlButton btn_lov_Contact;
        protected global::System.Web.UI.WebControls.TextBox txt_shipto;
        protected global::System.Web.UI.HtmlControls.HtmlButton btn_lov_shipto;
        protected global::System.Web.UI.WebControls.TextBox txt_billto;
        protected global::System.Web.UI.HtmlControls.HtmlButton btn_lov_billto;
        protected global::System.Web.UI.WebControls.DropDownList ddl_Currency;
        protected global::System.Web.UI.WebControls.TextBox txt_Buyer;
        protected global::System.Web.UI.HtmlControls.HtmlButton btn_lov_Buyer;
        protected global::System.Web.UI.WebControls.DropDownList ddl_Status;
        protected global::System.Web.UI.WebControls.TextBox txt_PCard;
        protected global::System.Web.UI.WebControls.TextBox txt_Total;
        protected global::System.Web.UI.WebControls.TextBox txt_Desc;
        protected global::System.Web.UI.WebControls.Label lbl_due;
        protected global::System.Web.UI.WebControls.HiddenField hidTAB;
        protected global::System.Web.UI.WebControls.GridView GridView1;
        protected global::System.Web.UI.WebControls.GridView GridView2;
        protected global::System.Web.UI.WebControls.GridView GridView3;
        protected global::System.Web.UI.WebControls.GridView GridView4;
        protected global::System.Web.UI.WebControls.GridView GridView5;
        protected global::System.Web.UI.WebControls.Button btn_Catlog;
        protected global::System.Web.UI.WebControls.Button btn_Currency;
        protected global::System.Web.UI.WebControls.Button btn_Terms;
        protected global::System.Web.UI.WebControls.Button btn_Shipment;
        protected global::System.Web.UI.WebControls.Button btn_Approve;
    }
}
