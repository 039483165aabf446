<%@ Page Title="Person" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.PER_ALL_PEOPLE" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Person</h3>
    <div id="divMessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
    <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
    <asp:Panel ID="main_pnl" runat="server" CssClass="panel panel-default"><div class="panel-body">
        <asp:HiddenField ID="hid_PERSON_ID" runat="server" />
        <div class="row">
            <div class="col-sm-3 form-group"><label>Business group</label>
                <asp:DropDownList ID="ddl_BUSINESS_GROUP_ID" runat="server" CssClass="form-control"></asp:DropDownList>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator_ddl_BUSINESS_GROUP_ID" runat="server" ControlToValidate="ddl_BUSINESS_GROUP_ID" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
            <div class="col-sm-3 form-group"><label>Person type</label>
                <asp:DropDownList ID="ddl_PERSON_TYPE_ID" runat="server" CssClass="form-control" AutoPostBack="true" OnSelectedIndexChanged="ddl_PERSON_TYPE_ID_SelectedIndexChanged"></asp:DropDownList>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator_ddl_PERSON_TYPE_ID" runat="server" ControlToValidate="ddl_PERSON_TYPE_ID" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
            <div class="col-sm-3 form-group"><asp:Panel ID="pnl_emp" runat="server"><label>Employee number</label>
                <asp:TextBox ID="txt_EMPLOYEE_NUMBER" runat="server" CssClass="form-control"></asp:TextBox>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator_txt_EMPLOYEE_NUMBER" runat="server" ControlToValidate="txt_EMPLOYEE_NUMBER" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></asp:Panel>
                <asp:Panel ID="pnl_app" runat="server" Visible="false"><label>Applicant number</label>
                <asp:TextBox ID="txt_APPLICANT_NUMBER" runat="server" CssClass="form-control"></asp:TextBox></asp:Panel></div>
            <div class="col-sm-3 form-group" rowspan="3"><img id="img_profile" runat="server" alt="photo" style="max-height:90px" /></div>
        </div>
        <div class="row">
            <div class="col-sm-2 form-group"><label>Title</label>
                <asp:DropDownList ID="ddl_TITLE" runat="server" CssClass="form-control"></asp:DropDownList>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator_ddl_TITLE" runat="server" ControlToValidate="ddl_TITLE" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
            <div class="col-sm-3 form-group"><label>First name</label>
                <asp:TextBox ID="txt_FIRST_NAME" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-2 form-group"><label>Middle names</label>
                <asp:TextBox ID="txt_MIDDLE_NAMES" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-3 form-group"><label>Last name</label>
                <asp:TextBox ID="txt_LAST_NAME" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-2 form-group"><label>Gender</label>
                <asp:DropDownList ID="ddl_gender" runat="server" CssClass="form-control"><asp:ListItem Value="">---- Select ----</asp:ListItem><asp:ListItem Value="M">Male</asp:ListItem><asp:ListItem Value="F">Female</asp:ListItem></asp:DropDownList>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator_ddl_gender" runat="server" ControlToValidate="ddl_gender" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
        </div>
        <div class="row">
            <div class="col-sm-3 form-group"><label>Date of birth (dd-mm-yyyy)</label>
                <asp:TextBox ID="txt_DATE_OF_BIRTH" runat="server" CssClass="form-control"></asp:TextBox>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txt_DATE_OF_BIRTH" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
            <div class="col-sm-1 form-group"><label>Age</label>
                <asp:TextBox ID="txt_age" runat="server" CssClass="form-control" ReadOnly="true"></asp:TextBox></div>
            <div class="col-sm-2 form-group"><label>Town of birth</label>
                <asp:TextBox ID="txt_TOWN_OF_BIRTH" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-2 form-group"><label>Region of birth</label>
                <asp:TextBox ID="txt_REGION_OF_BIRTH" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-2 form-group"><label>Country of birth</label>
                <asp:TextBox ID="txt_COUNTRY_OF_BIRTH" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-2 form-group"><label>National identifier</label>
                <asp:TextBox ID="txt_NATIONAL_IDENTIFIER" runat="server" CssClass="form-control"></asp:TextBox></div>
        </div>
        <div class="row">
            <div class="col-sm-3 form-group"><label>Marital status</label>
                <asp:DropDownList ID="ddl_MARITAL_STATUS" runat="server" CssClass="form-control"></asp:DropDownList></div>
            <div class="col-sm-3 form-group"><label>Nationality</label>
                <asp:DropDownList ID="ddl_NATIONALITY" runat="server" CssClass="form-control"></asp:DropDownList></div>
            <div class="col-sm-3 form-group"><label>E-mail</label>
                <asp:TextBox ID="txt_EMAIL_ADDRESS" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-3 form-group"><label>Office number</label>
                <asp:TextBox ID="txt_OFFICE_NUMBER" runat="server" CssClass="form-control"></asp:TextBox></div>
        </div>
        <div class="row">
            <div class="col-sm-3 form-group"><label>Effective from</label>
                <asp:TextBox ID="txt_EFFECTIVE_START_DATE" runat="server" CssClass="form-control"></asp:TextBox>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txt_EFFECTIVE_START_DATE" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
            <div class="col-sm-3 form-group"><label>Effective to</label>
                <asp:TextBox ID="txt_EFFECTIVE_END_DATE" runat="server" CssClass="form-control" ReadOnly="true"></asp:TextBox></div>
            <div class="col-sm-3 form-group"><label>Hire date</label>
                <asp:TextBox ID="txt_START_DATE" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-3 form-group"><label>Original date of hire</label>
                <asp:TextBox ID="txt_ORIGINAL_DATE_OF_HIRE" runat="server" CssClass="form-control"></asp:TextBox></div>
        </div>
        <div class="row">
            <div class="col-sm-3 form-group"><label>Mail stop</label>
                <asp:TextBox ID="txt_MAILSTOP" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-3 form-group"><label>Internal location</label>
                <asp:TextBox ID="txt_INTERNAL_LOCATION" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-3 form-group"><label>Known as</label>
                <asp:TextBox ID="txt_KNOWN_AS" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-3 form-group"><label>Previous last name</label>
                <asp:TextBox ID="txt_PREVIOUS_LAST_NAME" runat="server" CssClass="form-control"></asp:TextBox></div>
        </div>
        <div class="row">
            <div class="col-sm-3 form-group"><label>&nbsp;</label><br /><asp:CheckBox ID="chk_RESUME_EXISTS" runat="server" Text=" Resume exists" /></div>
            <div class="col-sm-3 form-group"><label>Resume updated</label>
                <asp:TextBox ID="txt_RESUME_LAST_UPDATED" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-3 form-group"><label>Hold applicant until</label>
                <asp:TextBox ID="txt_HOLD_APPLICANT_DATE_UNTIL" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-3 form-group"><label>Registered disabled</label>
                <asp:TextBox ID="txt_REGISTERED_DISABLED_FLAG" runat="server" CssClass="form-control"></asp:TextBox></div>
        </div>
        <div class="row">
            <div class="col-sm-3 form-group"><label>&nbsp;</label><br /><asp:CheckBox ID="chk_BACKGROUND_CHECK_STATUS" runat="server" Text=" Background checked" /></div>
            <div class="col-sm-3 form-group"><label>Background check date</label>
                <asp:TextBox ID="txt_BACKGROUND_DATE_CHECK" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-3 form-group"><label>&nbsp;</label><br /><asp:CheckBox ID="chk_REHIRE_RECOMMENDATION" runat="server" Text=" Rehire recommended" /></div>
            <div class="col-sm-3 form-group"><label>Rehire reason</label>
                <asp:TextBox ID="txt_REHIRE_REASON" runat="server" CssClass="form-control"></asp:TextBox></div>
        </div>
        <div class="row">
            <div class="col-sm-3 form-group"><label>Honors</label>
                <asp:TextBox ID="txt_HONORS" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-3 form-group"><label>Blood type</label>
                <asp:DropDownList ID="ddl_BLOOD_TYPE" runat="server" CssClass="form-control"></asp:DropDownList></div>
            <div class="col-sm-3 form-group"><label>Last medical test</label>
                <asp:TextBox ID="txt_LAST_MEDICAL_TEST_DATE" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-3 form-group"><label>Medical test by</label>
                <asp:TextBox ID="txt_LAST_MEDICAL_TEST_BY" runat="server" CssClass="form-control"></asp:TextBox></div>
        </div>
        <div class="row">
            <div class="col-sm-3 form-group"><label>Benefit group</label>
                <asp:DropDownList ID="ddl_BENEFIT_GROUP_ID" runat="server" CssClass="form-control"></asp:DropDownList></div>
            <div class="col-sm-3 form-group"><label>Death certificate received</label>
                <asp:TextBox ID="txt_RECEIPT_OF_DEATH_CERT_DATE" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-3 form-group"><label>Uses tobacco</label>
                <asp:DropDownList ID="ddl_USES_TOBACCO_FLAG" runat="server" CssClass="form-control"></asp:DropDownList></div>
            <div class="col-sm-3 form-group"><label>&nbsp;</label><br /><asp:CheckBox ID="CheckBox1" runat="server" Text=" Other medical cover" /></div>
        </div>
        <div class="row">
            <div class="col-sm-3 form-group"><label>Medical plan no.</label>
                <asp:TextBox ID="txt_COORD_BEN_MED_PLN_NO" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-3 form-group"><label>&nbsp;</label><br /><asp:CheckBox ID="CheckBox3" runat="server" Text=" Dependant adopted" /></div>
            <div class="col-sm-3 form-group"><label>Adoption date</label>
                <asp:TextBox ID="txt_DPDNT_ADOPTION_DATE" runat="server" CssClass="form-control"></asp:TextBox></div>
        </div>
        <div class="row">
            <asp:Repeater ID="add_info" runat="server"><ItemTemplate>
                <div class="col-sm-3 form-group"><label><%# Eval("PROMPT") %></label>
                    <asp:HiddenField ID="hid_field_name" runat="server" Value='<%# Eval("COL_NAME") %>' />
                    <asp:TextBox ID="txt_r_value" runat="server" CssClass="form-control" Text='<%# Eval("value") %>'></asp:TextBox></div>
            </ItemTemplate></asp:Repeater>
        </div>
        <asp:Button ID="btnSave" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btnSave_Click" />
        <a id="btn_modal_popup" runat="server" href="#" class="btn btn-primary" data-toggle="modal" data-target="#save_modal">Save</a>
        <a id="aCancel" runat="server" href="#" class="btn btn-default">Back</a>
        <asp:Button ID="btn_address" runat="server" Text="Addresses" CssClass="btn btn-default" OnClick="btn_address_Click" CausesValidation="false" />
        <a id="btn_assignment" runat="server" href="#" class="btn btn-default">Assignment</a>
        <a id="acontact" runat="server" href="#" class="btn btn-default">Contacts</a>
        <a id="aQual" runat="server" href="#" class="btn btn-default">Qualifications</a>
        <a id="aPreEmp" runat="server" href="#" class="btn btn-default">Previous employers</a>
        <a id="att" runat="server" href="#" class="btn btn-default">Attachments</a>
        <a id="aPic" runat="server" href="#" class="btn btn-default" data-toggle="modal" data-target="#pic_modal">Picture</a>
        <div id="save_modal" class="modal fade"><div class="modal-dialog"><div class="modal-content"><div class="modal-body">
            <p>Keep the old record as history, or correct it in place?</p>
            <asp:Button ID="btn_update" runat="server" Text="Update" CssClass="btn btn-primary" OnClick="btn_update_Click" />
            <asp:Button ID="btn_correct" runat="server" Text="Correct" CssClass="btn btn-default" OnClick="btnSave_Click" />
        </div></div></div></div>
    </div></asp:Panel>
    <div id="pic_modal" class="modal fade"><div class="modal-dialog"><div class="modal-content"><div class="modal-body">
        <asp:Label ID="Label1" runat="server" Text="Picture"></asp:Label>
        <asp:FileUpload ID="FileUpload1" runat="server" />
        <asp:TextBox ID="txt_filename" runat="server" CssClass="form-control" placeholder="Title"></asp:TextBox>
        <asp:RequiredFieldValidator ID="RequiredFieldValidator_txt_filename" runat="server" ControlToValidate="txt_filename" ErrorMessage="Required" Display="Dynamic" ForeColor="Red" ValidationGroup="pic"></asp:RequiredFieldValidator>
        <asp:Button ID="btnSave_pic" runat="server" Text="Upload" CssClass="btn btn-primary" OnClick="btnSave_pic_Click" ValidationGroup="pic" />
        <asp:Repeater ID="rept" runat="server"><ItemTemplate>
            <div><img src='<%# Eval("att_physical_file_path") %>' alt="" style="max-height:60px" /><asp:HiddenField ID="hid_id" runat="server" Value='<%# Eval("att_id") %>' />
                <asp:LinkButton ID="lnk_current" runat="server" OnClick="btn_img_update_Click" CausesValidation="false">Use</asp:LinkButton> |
                <asp:LinkButton ID="lnk_delete" runat="server" OnClick="btn_img_dlt_Click" CausesValidation="false">Delete</asp:LinkButton></div>
        </ItemTemplate></asp:Repeater>
    </div></div></div></div>
</asp:Content>
