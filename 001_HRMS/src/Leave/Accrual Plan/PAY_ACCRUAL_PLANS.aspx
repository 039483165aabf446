<%@ Page Title="Accrual plan" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.PAY_ACCRUAL_PLANS" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Panel ID="main_pnl" runat="server">
        <h3>Accrual plan <span class="pull-right">
            <a id="btn_accural_bands" runat="server" href="#" class="btn btn-default btn-sm">Accrual bands</a>
            <a id="btn_calc_rule" runat="server" href="#" class="btn btn-default btn-sm">Net calculation rules</a></span></h3>
        <div id="divMessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
        <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
        <asp:HiddenField ID="hid_ACCRUAL_PLAN_ID" runat="server" /><asp:HiddenField ID="hid_elem" runat="server" />
        <div class="row">
            <div class="col-md-4 form-group"><label>Business group</label>
                <asp:DropDownList ID="ddl_BUSINESS_GROUP_ID" runat="server" CssClass="form-control"></asp:DropDownList>
                <asp:RequiredFieldValidator ID="Req_ddl_BUSINESS_GROUP_ID" runat="server" ControlToValidate="ddl_BUSINESS_GROUP_ID" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
            <div class="col-md-4 form-group"><label>Plan name</label>
                <asp:TextBox ID="txt_ACCRUAL_PLAN_NAME" runat="server" CssClass="form-control"></asp:TextBox>
                <asp:RequiredFieldValidator ID="Req_txt_ACCRUAL_PLAN_NAME" runat="server" ControlToValidate="txt_ACCRUAL_PLAN_NAME" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
            <div class="col-md-4 form-group"><label>Description</label>
                <asp:TextBox ID="txt_DESCRIPTION" runat="server" CssClass="form-control"></asp:TextBox>
                <asp:RequiredFieldValidator ID="Req_txt_DESCRIPTION" runat="server" ControlToValidate="txt_DESCRIPTION" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
        </div>
        <div class="row">
            <div class="col-md-4 form-group"><label>Accrual start</label>
                <asp:DropDownList ID="ddl_txt_ACCRUAL_START" runat="server" CssClass="form-control">
                    <asp:ListItem Value="HD">Hire Date</asp:ListItem>
                    <asp:ListItem Value="BOY">Beginning of Year</asp:ListItem>
                    <asp:ListItem Value="6MH">6 Months After Hire</asp:ListItem>
                </asp:DropDownList></div>
            <div class="col-md-4 form-group"><label>Element</label>
                <asp:DropDownList ID="ddl_ACCRUAL_PLAN_ELEMENT_TYPE_ID" runat="server" CssClass="form-control"></asp:DropDownList></div>
            <div class="col-md-4 form-group"><label>Units</label>
                <asp:DropDownList ID="ddl_PTO_INPUT_VALUE_ID" runat="server" CssClass="form-control"></asp:DropDownList></div>
        </div>
        <div class="row">
            <div class="col-md-4 form-group"><label>Start date (dd-mm-yyyy)</label>
                <asp:TextBox ID="txt_date" runat="server" CssClass="form-control"></asp:TextBox>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txt_date" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
            <div class="col-md-8 form-group"><label>Balance reset</label>
                <asp:RadioButtonList ID="rdo_BALANCE_ELEMENT_TYPE_ID" runat="server" RepeatDirection="Horizontal">
                    <asp:ListItem Value="1" Selected="True">No Balance</asp:ListItem>
                    <asp:ListItem Value="2">1 June</asp:ListItem>
                    <asp:ListItem Value="3">1 January</asp:ListItem>
                    <asp:ListItem Value="4">Hire Date Anniversary</asp:ListItem>
                    <asp:ListItem Value="5">Other</asp:ListItem>
                </asp:RadioButtonList></div>
        </div>
        <asp:Repeater ID="add_info" runat="server"><ItemTemplate>
            <div class="form-group"><label><%# Eval("COL_NAME") %></label>
                <asp:HiddenField ID="hid_field_name" runat="server" Value='<%# Eval("COL_NAME") %>' />
                <asp:TextBox ID="txt_r_value" runat="server" CssClass="form-control" Text='<%# Eval("value") %>'></asp:TextBox></div>
        </ItemTemplate></asp:Repeater>
        <asp:Button ID="btnSave" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btnSave_Click" />
        <a id="aCancel" runat="server" href="#" class="btn btn-default">Back</a>
    </asp:Panel>
</asp:Content>
