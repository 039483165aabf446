<%@ Page Title="Recruitment requisition" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.Recruitment.Recruitment_Requisition.Recruitment_requisition" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="panel panel-default">
        <div class="panel-heading"><b>Recruitment requisition</b></div>
        <div class="panel-body">
            <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
            <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
            <asp:HiddenField ID="hid_requisition" runat="server" /><asp:HiddenField ID="hid_req" runat="server" /><asp:HiddenField ID="hidTAB" runat="server" />
            <div class="row">
                <div class="col-sm-3 form-group"><label>Business group</label><asp:DropDownList ID="ddl_busgroup" runat="server" CssClass="form-control"></asp:DropDownList><asp:RequiredFieldValidator ID="res_busgroup" runat="server" ControlToValidate="ddl_busgroup" ErrorMessage="Required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label>Request date</label><asp:TextBox ID="txt_req_date" runat="server" CssClass="form-control" placeholder="dd-mm-yyyy"></asp:TextBox><asp:RequiredFieldValidator ID="req_req_date" runat="server" ControlToValidate="txt_req_date" ErrorMessage="Required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label>Requestee</label><div class="input-group"><asp:HiddenField ID="hid_req_no" runat="server" /><asp:TextBox ID="txt_req_no" runat="server" CssClass="form-control"></asp:TextBox><span class="input-group-btn"><button type="button" id="btn_lov_req_no" runat="server" class="btn btn-default" onserverclick="btn_lov_req_no_Click" causesvalidation="false">...</button></span></div><asp:RequiredFieldValidator ID="req_req_no" runat="server" ControlToValidate="txt_req_no" ErrorMessage="Required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label>Requested by</label><div class="input-group"><asp:HiddenField ID="hid_req_by_user" runat="server" /><asp:TextBox ID="txt_req_by_user" runat="server" CssClass="form-control"></asp:TextBox><span class="input-group-btn"><button type="button" id="btn_lov_req_by_user" runat="server" class="btn btn-default" onserverclick="btn_lov_req_by_user_Click" causesvalidation="false">...</button></span></div><asp:RequiredFieldValidator ID="req_req_by_user" runat="server" ControlToValidate="txt_req_by_user" ErrorMessage="Required" CssClass="text-danger" Display="Dynamic" /></div>
            </div>
            <div class="row">
                <div class="col-sm-3 form-group"><label>Reference no.</label><asp:TextBox ID="txt_req_ref" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Date from</label><asp:TextBox ID="txt_date_frm" runat="server" CssClass="form-control" placeholder="dd-mm-yyyy"></asp:TextBox><asp:RequiredFieldValidator ID="req_date_frm" runat="server" ControlToValidate="txt_date_frm" ErrorMessage="Required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label>Date to</label><asp:TextBox ID="txt_date_to" runat="server" CssClass="form-control" placeholder="dd-mm-yyyy"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Due date</label><asp:TextBox ID="txt_due_date" runat="server" CssClass="form-control" placeholder="dd-mm-yyyy"></asp:TextBox><asp:RequiredFieldValidator ID="req_due_date" runat="server" ControlToValidate="txt_due_date" ErrorMessage="Required" CssClass="text-danger" Display="Dynamic" /></div>
            </div>
            <div class="form-group"><label>Comments</label><asp:TextBox ID="txt_coment" runat="server" CssClass="form-control"></asp:TextBox></div>
            <asp:Button ID="btn_save" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btn_save_Click" />
            <asp:Button ID="btn_clear" runat="server" Text="Clear" CssClass="btn btn-default" OnClick="btn_clear_Click" CausesValidation="false" />
            <asp:Button ID="btn_cancel" runat="server" Text="Back" CssClass="btn btn-default" OnClick="btn_cancel_Click" CausesValidation="false" />
            <h4>Positions</h4>
            <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowDataBound="GridView1_RowDataBound" OnRowCommand="GridView1_RowCommand">
                <Columns>
                    <asp:TemplateField HeaderText="Position"><ItemTemplate><asp:HiddenField ID="hid_line_id" runat="server" Value='<%# Eval("REQUESITION_LINE_ID") %>' /><asp:HiddenField ID="hid_position_id" runat="server" Value='<%# Eval("POSITION_ID") %>' /><asp:HiddenField ID="hid_pos_name" runat="server" /><asp:DropDownList ID="ddl_position" runat="server" CssClass="form-control"></asp:DropDownList></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Job"><ItemTemplate><asp:HiddenField ID="hid_job_id" runat="server" Value='<%# Eval("JOB_ID") %>' /><asp:DropDownList ID="ddl_jobtitle" runat="server" CssClass="form-control"></asp:DropDownList></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Shift"><ItemTemplate><asp:HiddenField ID="hid_shift_id" runat="server" Value='<%# Eval("JOB_SHIFT") %>' /><asp:DropDownList ID="ddl_shift" runat="server" CssClass="form-control"></asp:DropDownList></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Vacancies"><ItemTemplate><asp:TextBox ID="txt_vacancy" runat="server" CssClass="form-control" Text='<%# Eval("NO_OF_VACANCIES") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Career level"><ItemTemplate><asp:HiddenField ID="hid_career_id" runat="server" Value='<%# Eval("CAREER_LEVEL_ID") %>' /><asp:DropDownList ID="ddl_careerlvl" runat="server" CssClass="form-control"></asp:DropDownList></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Apply before"><ItemTemplate><asp:TextBox ID="txt_applybefore" runat="server" CssClass="form-control" placeholder="dd-mm-yyyy" Text='<%# Eval("POSITION_DUE_DATE") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Education"><ItemTemplate><asp:HiddenField ID="hid_qualif" runat="server" Value='<%# Eval("MIN_EDUCATION") %>' /><asp:DropDownList ID="ddl_qual" runat="server" CssClass="form-control"></asp:DropDownList></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lnk_add" runat="server" CommandName="gadd" Text="Save" CausesValidation="false" />
                        <asp:HyperLink ID="lnk_location" runat="server" Text="Locations" Visible='<%# Eval("REQUESITION_LINE_ID") != DBNull.Value %>' NavigateUrl='<%# Eval("REQUESITION_LINE_ID") == DBNull.Value ? "" : "/Requisition_Location.aspx?req_id=" + HRMS.Global.Encrypt(Eval("REQUESITION_HEADER_ID").ToString()) + "&req_line_id=" + HRMS.Global.Encrypt(Eval("REQUESITION_LINE_ID").ToString()) + "&bg_id=" + HRMS.Global.Encrypt(Eval("BUSINESS_GROUP_ID").ToString()) + "&pos_id=" + HRMS.Global.Encrypt(Eval("POSITION_ID").ToString()) + "&pos_name=" + HRMS.Global.Encrypt(Eval("POSITION_NAME").ToString()) %>' />
                        <asp:HyperLink ID="lnk_skills" runat="server" Text="Skills" Visible='<%# Eval("REQUESITION_LINE_ID") != DBNull.Value %>' NavigateUrl='<%# Eval("REQUESITION_LINE_ID") == DBNull.Value ? "" : "/Requisition_skills.aspx?req_id=" + HRMS.Global.Encrypt(Eval("REQUESITION_HEADER_ID").ToString()) + "&req_line_id=" + HRMS.Global.Encrypt(Eval("REQUESITION_LINE_ID").ToString()) + "&bg_id=" + HRMS.Global.Encrypt(Eval("BUSINESS_GROUP_ID").ToString()) + "&pos_id=" + HRMS.Global.Encrypt(Eval("POSITION_ID").ToString()) + "&pos_name=" + HRMS.Global.Encrypt(Eval("POSITION_NAME").ToString()) %>' /></ItemTemplate></asp:TemplateField>
                </Columns>
            </asp:GridView>
        </div>
    </div>
</asp:Content>
