<%@ Page Title="Element Type" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.PAY_ELEMENT_TYPES" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Element type</h3>
    <div id="divMessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
    <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
    <asp:Panel ID="main_pnl" runat="server" CssClass="form-horizontal">
        <asp:HiddenField ID="hid_ELEMENT_TYPE_ID" runat="server" />
        <div class="row">
            <div class="col-md-4">Business Group <asp:DropDownList ID="ddl_BUSINESS_GROUP_ID" runat="server" CssClass="form-control" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidator_ddl_BUSINESS_GROUP_ID" runat="server" ControlToValidate="ddl_BUSINESS_GROUP_ID" ErrorMessage="Required" ForeColor="Red" /></div>
            <div class="col-md-4">Element Name <asp:TextBox ID="txt_ELEMENT_NAME" runat="server" CssClass="form-control" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidator_txt_ELEMENT_NAME" runat="server" ControlToValidate="txt_ELEMENT_NAME" ErrorMessage="Required" ForeColor="Red" /></div>
            <div class="col-md-4">Reporting Name <asp:TextBox ID="txt_REPORTING_NAME" runat="server" CssClass="form-control" /></div>
        </div>
        <div class="row">
            <div class="col-md-4">Description <asp:TextBox ID="txt_DESCRIPTION" runat="server" CssClass="form-control" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidator_txt_DESCRIPTION" runat="server" ControlToValidate="txt_DESCRIPTION" ErrorMessage="Required" ForeColor="Red" /></div>
            <div class="col-md-4">Classification <asp:DropDownList ID="ddl_CLASSIFICATION_ID" runat="server" CssClass="form-control" /></div>
            <div class="col-md-4">Processing Priority <asp:TextBox ID="txt_PROCESSING_PRIORITY" runat="server" CssClass="form-control" /></div>
        </div>
        <div class="row">
            <div class="col-md-4">Type <asp:RadioButtonList ID="rdo_Type" runat="server" RepeatDirection="Horizontal" /></div>
            <div class="col-md-8">Termination Rule <asp:RadioButtonList ID="rdo_termination" runat="server" RepeatDirection="Horizontal" /></div>
        </div>
        <div class="row">
            <div class="col-md-12">
                <asp:CheckBox ID="chk_MULTIPLE_ENTRIES_ALLOWED_FLAG" runat="server" Text="Multiple Entries Allowed" />
                <asp:CheckBox ID="chk_CLOSED_FOR_ENTRY_FLAG" runat="server" Text="Closed for Entry" />
                <asp:CheckBox ID="chk_PROCESS_IN_RUN_FLAG" runat="server" Text="Process in Run" />
                <asp:CheckBox ID="chk_ONCE_EACH_PERIOD_FLAG" runat="server" Text="Once Each Period" />
                <asp:CheckBox ID="chk_shw_rpt" runat="server" Text="Show in Report" />
                <asp:CheckBox ID="chk_othr_pros" runat="server" Text="Other Process" />
                <asp:CheckBox ID="chk_gl" runat="server" Text="Transfer to GL" />
                <asp:CheckBox ID="chk_standard_link" runat="server" Text="Standard Link" />
            </div>
        </div>
        <div class="row">
            <div class="col-md-3">Input Currency <asp:DropDownList ID="ddl_INPUT_CURRENCY_CODE" runat="server" CssClass="form-control" /></div>
            <div class="col-md-3">Output Currency <asp:DropDownList ID="ddl_OUTPUT_CURRENCY_CODE" runat="server" CssClass="form-control" /></div>
            <div class="col-md-3">Effective Start Date <asp:TextBox ID="txt_EFFECTIVE_START_DATE" runat="server" CssClass="form-control" placeholder="dd-mm-yyyy" />
                <asp:RequiredFieldValidator ID="Req_txt_EFFECTIVE_START_DATE" runat="server" ControlToValidate="txt_EFFECTIVE_START_DATE" ErrorMessage="Required" ForeColor="Red" /></div>
            <div class="col-md-3">Effective End Date <asp:TextBox ID="txt_EFFECTIVE_END_DATE" runat="server" CssClass="form-control" placeholder="dd-mm-yyyy" /></div>
        </div>
        <asp:Repeater ID="add_info" runat="server"><ItemTemplate>
            <div class="col-md-3"><asp:HiddenField ID="hid_field_name" runat="server" Value='<%# Eval("COL_NAME") %>' /><%# Eval("COL_NAME") %>
                <asp:TextBox ID="txt_r_value" runat="server" CssClass="form-control" Text='<%# Eval("value") %>' /></div>
        </ItemTemplate></asp:Repeater>
    </asp:Panel>
    <p><asp:Button ID="btnSave" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btnSave_Click" />
        <a id="aCancel" runat="server" href="#" class="btn btn-default">Back</a>
        <a id="btn_input_value" runat="server" href="#" class="btn btn-info">Input Values</a></p>
</asp:Content>
