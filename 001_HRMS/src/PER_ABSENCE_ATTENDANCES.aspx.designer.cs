namespace HRMS
{
    public partial class PER_ABSENCE_ATTENDANCES
    {
        protected global::System.Web.UI.HtmlControls.HtmlAnchor aCancel;
        protected global::System.Web.UI.WebControls.Repeater add_info;
        protected global::System.Web.UI.WebControls.Button btn_lov_PERSON_ID;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divMessage;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl diverrorMessage;
        protected global::System.Web.UI.WebControls.HiddenField hid_ABSENCE_ATTENDANCE_ID;
        protected global::System.Web.UI.WebControls.HiddenField hid_ABSENCE_ATTENDANCE_TYPE_ID;
        protected global::System.Web.UI.WebControls.HiddenField hid_ELEMENT_ENTRY_ID;
        protected global::System.Web.UI.WebControls.HiddenField hid_ELEMENT_LINK_ID;
        protected global::System.Web.UI.WebControls.HiddenField hid_ELEMENT_TYPE_ID;
        protected global::System.Web.UI.WebControls.HiddenField hid_assign;
        protected global::System.Web.UI.WebControls.Label lblMessage;
        protected global::System.Web.UI.WebControls.Label lblerrorMessage;
        protected global::System.Web.UI.WebControls.RadioButtonList rdo_uom;
        protected global::System.Web.UI.WebControls.TextBox txt_ABSENCE_ATTENDANCE_TYPE_CATEGORY;
        protected global::System.Web.UI.WebControls.TextBox txt_ABSENCE_ATTENDANCE_TYPE_ID;
        protected global::System.Web.UI.WebControls.TextBox txt_ABSENCE_DAYS;
        protected global::System.Web.UI.WebControls.TextBox txt_ABSENCE_HOURS;
        protected global::System.Web.UI.WebControls.TextBox txt_AUTHORISING_PERSON_ID;
        protected global::System.Web.UI.WebControls.TextBox txt_AUTHORISING_PERSON_NAME;
        protected global::System.Web.UI.WebControls.TextBox txt_COMMENTS;
        protected global::System.Web.UI.WebControls.TextBox txt_DATE_NOTIFICATION;
        protected global::System.Web.UI.WebControls.TextBox txt_EFFECTIVE_END_DATE;
        protected global::System.Web.UI.WebControls.TextBox txt_EFFECTIVE_START_DATE;
        protected global::System.Web.UI.WebControls.TextBox txt_PERSON_ID;
        protected global::System.Web.UI.WebControls.TextBox txt_PERSON_Name;
        protected global::System.Web.UI.WebControls.TextBox txt_REPLACEMENT_PERSON_ID;
        protected global::System.Web.UI.WebControls.TextBox txt_REPLACEMENT_PERSON_NAME;
        protected global::System.Web.UI.WebControls.TextBox txt_TIME_END;
        protected global::System.Web.UI.WebControls.TextBox txt_TIME_START;
    }
}
