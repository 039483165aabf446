<%@ Page Title="Payroll Process" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.monthly_pay_process" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server"></asp:ScriptManager>
    <asp:Panel ID="main_pnl" runat="server" CssClass="panel panel-default">
        <div class="panel-heading"><b>Monthly payroll process</b></div>
        <div class="panel-body">
            <div id="divMessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
            <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
            <asp:HiddenField ID="hid_payroll_id" runat="server" /><asp:HiddenField ID="hid_period_id" runat="server" />
            <asp:HiddenField ID="hid_period_start_date" runat="server" /><asp:HiddenField ID="hid_period_end_date" runat="server" />
            <asp:HiddenField ID="hid_element_type_id" runat="server" /><asp:HiddenField ID="hid_element_type" runat="server" />
            <asp:HiddenField ID="hid_cls" runat="server" /><asp:HiddenField ID="hid_cmb" runat="server" /><asp:HiddenField ID="hid_acc_type" runat="server" />
            <div class="row">
                <div class="col-md-3">Period <div class="input-group"><asp:TextBox ID="txt_period_name" runat="server" CssClass="form-control" />
                    <span class="input-group-btn"><button id="btn_lov_period" runat="server" class="btn btn-default" causesvalidation="false" onserverclick="btn_lov_period_Click">...</button></span></div>
                    <asp:RequiredFieldValidator ID="RequiredFieldValidator_txt_period_name" runat="server" ControlToValidate="txt_period_name" ErrorMessage="Required" ForeColor="Red" /></div>
                <div class="col-md-3">Organization <asp:DropDownList ID="ddl_org" runat="server" CssClass="form-control" /></div>
                <div class="col-md-3">Position <asp:DropDownList ID="ddl_position" runat="server" CssClass="form-control" /></div>
                <div class="col-md-3">Grade <asp:DropDownList ID="ddl_grd" runat="server" CssClass="form-control" /></div>
            </div>
            <p><asp:Button ID="btn_run" runat="server" Text="Run" CssClass="btn btn-primary" OnClick="btn_run_Click" />
                <asp:Button ID="btn_tax" runat="server" Text="Calculate Tax" CssClass="btn btn-info" Visible="false" OnClick="btn_tax_Click" />
                <asp:Button ID="btn_run_payroll_process" runat="server" Text="Process Payroll" CssClass="btn btn-success" Visible="false" OnClick="btn_run_payroll_process_Click" />
                <asp:Button ID="btn_rollback_all" runat="server" Text="Rollback" CssClass="btn btn-warning" Visible="false" OnClick="btn_rollback_all_Click" />
                <asp:Button ID="btn_tr_gl" runat="server" Text="Transfer to GL" CssClass="btn btn-default" Visible="false" OnClick="btn_tr_gl_Click" />
                <a id="btn_email" runat="server" href="#email" class="btn btn-default">E-mail Payslips</a>
                <asp:CheckBox ID="chk_to_all" runat="server" Text="Select all" AutoPostBack="true" OnCheckedChanged="chk_to_all_CheckedChanged" />
                <asp:CheckBox ID="chk_pr_apv" runat="server" Text="Approve" AutoPostBack="true" OnCheckedChanged="chk_pr_apv_CheckedChanged" /></p>
            <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed"
                OnRowDataBound="GridView1_RowDataBound" OnRowCommand="GridView1_RowCommand">
                <Columns>
                    <asp:TemplateField><ItemTemplate><asp:CheckBox ID="chk_payroll" runat="server" />
                        <asp:HiddenField ID="hid_person_id" runat="server" Value='<%# Eval("PERSON_ID") %>' />
                        <asp:HiddenField ID="hid_ASSIGNMENT_ID" runat="server" Value='<%# Eval("ASSIGNMENT_ID") %>' />
                        <asp:HiddenField ID="hid_elemnt_id" runat="server" Value='<%# Eval("ELEMENT_TYPE_ID") %>' />
                        <asp:HiddenField ID="usr_email" runat="server" Value='<%# Eval("usr_email") %>' /></ItemTemplate></asp:TemplateField>
                    <asp:BoundField DataField="EMPLOYEE_NUMBER" HeaderText="Employee No" />
                    <asp:BoundField DataField="ASSIGNMENT_ID" HeaderText="Assignment" />
                    <asp:BoundField DataField="NAME" HeaderText="Name" />
                    <asp:BoundField DataField="STATUS" HeaderText="Status" />
                    <asp:TemplateField HeaderText="Deduct Loan"><ItemTemplate><asp:CheckBox ID="chk_loan" runat="server" Checked="true" Enabled='<%# Eval("LOAN") %>' /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Run Results"><ItemTemplate><div id="div_btn_modal" runat="server">
                        <asp:Repeater ID="rpt_run_result" runat="server" OnItemDataBound="rpt_run_result_ItemDataBound"><ItemTemplate>
                            <div><asp:HiddenField ID="hid_Element_Type_id" runat="server" Value='<%# Eval("ELEMENT_TYPE_ID") %>' />
                                <asp:HiddenField ID="HID_ASSIGNMENT_ID" runat="server" Value='<%# Eval("ASSIGNMENT_ID") %>' />
                                <b><%# Eval("ELEMENT_NAME") %></b> (<%# Eval("CLASSIFICATION") %>): <%# Eval("VALUE") %>
                                <asp:GridView ID="grd_run_result_valus" runat="server" AutoGenerateColumns="false" ShowHeader="false" CssClass="table table-condensed">
                                    <Columns><asp:BoundField DataField="NAME" /><asp:BoundField DataField="RESULT_VALUE" /></Columns></asp:GridView></div>
                        </ItemTemplate></asp:Repeater></div></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lnk_roll" runat="server" CommandName="cmd_roll" Text="Rollback" />
                        <asp:LinkButton ID="lnk_elem" runat="server" CommandName="cmd_elem" Text="Add Element" /></ItemTemplate></asp:TemplateField>
                </Columns>
            </asp:GridView>
            <div id="entry_values"><asp:Repeater ID="rpt_inputEntries" runat="server"><ItemTemplate></ItemTemplate></asp:Repeater>
                <a id="btn_modal_popup" runat="server" href="#entry_values"></a>
                <asp:Button ID="btn_save_inputvalues" runat="server" Text="Save Values" CssClass="btn btn-info" Visible="false" /></div>
            <div id="email" class="form-inline"><b>E-mail payslips from</b>
                <asp:TextBox ID="txt_eml" runat="server" CssClass="form-control" placeholder="sender e-mail" />
                <asp:RequiredFieldValidator ID="req_eml" runat="server" ControlToValidate="txt_eml" ErrorMessage="Required" ForeColor="Red" ValidationGroup="eml" />
                <asp:TextBox ID="txt_ps" runat="server" CssClass="form-control" TextMode="Password" placeholder="password" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txt_ps" ErrorMessage="Required" ForeColor="Red" ValidationGroup="eml" />
                <asp:Button ID="btneml" runat="server" Text="Send" CssClass="btn btn-primary" ValidationGroup="eml" OnClick="btneml_Click" /></div>
        </div>
    </asp:Panel>
</asp:Content>
