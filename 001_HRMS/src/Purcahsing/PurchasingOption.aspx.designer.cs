namespace HRMS.Purcahsing
{
    public partial class PurchasingOption
    {
        protected global::System.Web.UI.WebControls.Button btn_save;
        protected global::System.Web.UI.WebControls.Button btn_cancel;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divmessage;
        protected global::System.Web.UI.WebControls.Label lbl_msg;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrmessage;
        protected global::System.Web.UI.WebControls.Label lbl_err_msg;
        protected global::System.Web.UI.WebControls.DropDownList ddl_Organizations;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator req_Organiztion;
        protected global::System.Web.UI.WebControls.HiddenField hid_PurID;
        protected global::System.Web.UI.WebControls.HiddenField hid_RecAccount;
        protected global::System.Web.UI.WebControls.HiddenField hid_Linetype;
        protected global::System.Web.UI.WebControls.HiddenField hid_Ordertype;
        protected global::System.Web.UI.WebControls.TextBox txt_PriceTol;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator req_pricetol;
        protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox chk_eforcetol;
        protected global::System.Web.UI.WebControls.TextBox txt_pricetolamount;
        protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox chk_pricetolamount;
        protected global::System.Web.UI.WebControls.HiddenField hid_content_owner_id;
        protected global::System.Web.UI.WebControls.DropDownList ddl_fullotqty;
        protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox chk_Ddisposmessge;
        protected global::System.Web.UI.WebControls.HiddenField HiddenField1;
        protected global::System.Web.UI.WebControls.DropDownList ddl_recclospoint;
        protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox chk_Npoexists;
        protected global::System.Web.UI.WebControls.DropDownList ddl_Cancrequ;
        protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox chk_AllitemDescUpdate;
        protected global::System.Web.UI.WebControls.HiddenField HiddenField2;
        protected global::System.Web.UI.WebControls.TextBox txt_SbiBCI;
        protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox Chk_EnbuyerName;
        protected global::System.Web.UI.WebControls.HiddenField HiddenField3;
        protected global::System.Web.UI.WebControls.DropDownList ddl_Outputformat;
        protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox Chk_EnSupplierHold;
        protected global::System.Web.UI.WebControls.TextBox txt_Maxattfiles;
        protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox Chk_GaplessInvNumber;
        protected global::System.Web.UI.WebControls.TextBox txt_EmailAttachment;
        protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox Chk_Rfqreqired;
        protected global::System.Web.UI.WebControls.DropDownList ddl_ReqimportGroupby;
        protected global::System.Web.UI.WebControls.TextBox txt_Linetype;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator req_linetype;
        protected global::System.Web.UI.HtmlControls.HtmlButton btn_lov_LineType;
        protected global::System.Web.UI.WebControls.TextBox txt_internalReqordtype;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator req_internalReqordtype;
        protected global::System.Web.UI.HtmlControls.HtmlButton btn_lov_Ordertype;
        protected global::System.Web.UI.WebControls.DropDownList ddl_RateType;
        protected global::System.Web.UI.WebControls.HiddenField HiddenField8;
        protected global::System.Web.UI.WebControls.DropDownList ddl_Internalrequorder;
        protected global::System.Web.UI.WebControls.DropDownList ddl_MatchApproLavel;
        protected global::System.Web.UI.WebControls.TextBox txt_RecClosetol;
        protected global::System.Web.UI.WebControls.DropDownList ddl_PriceBreakType;
        protected global::System.Web.UI.WebControls.TextBox txt_Invoiceclose;
        protected global::System.Web.UI.WebControls.DropDownList ddl_Pricetype;
        protected global::System.Web.UI.WebControls.TextBox txt_Quotewardelay;
        protected global::System.Web.UI.WebControls.TextBox txt_MinimunReleaseAmount;
        protected global::System.Web.UI.WebControls.DropDownList ddl_AccReqFlag;
        protected global::System.Web.UI.WebControls.DropDownList ddl_AccureExpIte;
        protected global::System.Web.UI.WebControls.DropDownList ddl_automaticoffset;
        protected global::System.Web.UI.WebControls.DropDownList ddl_AccureInventoryItems;
        protected global::System.Web.UI.WebControls.TextBox txt_ExpenseAPAccrualAccount;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator req_ExpenseAPAccrualAccount;
        protected global::System.Web.UI.HtmlControls.HtmlButton btn_lov_ExpenseAPAccrualAccount;
        protected global::System.Web.UI.WebControls.Label lbl_due;
        protected global::System.Web.UI.WebControls.GridView GridView2;
    }
}
