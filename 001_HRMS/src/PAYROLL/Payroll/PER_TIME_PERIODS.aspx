<%@ Page Title="Time Period" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.PER_TIME_PERIODS" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Time period</h3>
    <div id="divMessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
    <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
    <asp:Panel ID="main_pnl" runat="server">
        <asp:HiddenField ID="hid_TIME_PERIOD_ID" runat="server" /><asp:HiddenField ID="hid_PAYROLL_ID" runat="server" />
        <div class="row">
            <div class="col-md-3">Period Name <asp:TextBox ID="txt_PERIOD_NAME" runat="server" CssClass="form-control" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidator_txt_PERIOD_NAME" runat="server" ControlToValidate="txt_PERIOD_NAME" ErrorMessage="Required" ForeColor="Red" /></div>
            <div class="col-md-3">Description <asp:TextBox ID="txt_DESCRIPTION" runat="server" CssClass="form-control" /></div>
            <div class="col-md-3">Start Date <asp:TextBox ID="txt_START_DATE" runat="server" CssClass="form-control" placeholder="dd-mm-yyyy" /></div>
            <div class="col-md-3">End Date <asp:TextBox ID="txt_END_DATE" runat="server" CssClass="form-control" placeholder="dd-mm-yyyy" /></div>
        </div>
        <div class="row">
            <div class="col-md-3">Status <asp:DropDownList ID="ddl_STATUS" runat="server" CssClass="form-control">
                <asp:ListItem Value="">---- Select ----</asp:ListItem><asp:ListItem Value="O">Open</asp:ListItem><asp:ListItem Value="C">Closed</asp:ListItem></asp:DropDownList>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator_ddl_STATUS" runat="server" ControlToValidate="ddl_STATUS" ErrorMessage="Required" ForeColor="Red" /></div>
            <div class="col-md-3">Payment Date <asp:TextBox ID="txt_REGULAR_PAYMENT_DATE" runat="server" CssClass="form-control" placeholder="dd-mm-yyyy" /></div>
            <div class="col-md-3">Direct Deposit Date <asp:TextBox ID="txt_DEFAULT_DD_DATE" runat="server" CssClass="form-control" placeholder="dd-mm-yyyy" /></div>
            <div class="col-md-3">Cut Off Date <asp:TextBox ID="txt_CUT_OFF_DATE" runat="server" CssClass="form-control" placeholder="dd-mm-yyyy" /></div>
        </div>
        <div class="row">
            <div class="col-md-3">Payslip View Date <asp:TextBox ID="txt_PAYSLIP_VIEW_DATE" runat="server" CssClass="form-control" placeholder="dd-mm-yyyy" /></div>
        </div>
        <asp:Repeater ID="add_info" runat="server"><ItemTemplate>
            <div class="col-md-3"><asp:HiddenField ID="hid_field_name" runat="server" Value='<%# Eval("COL_NAME") %>' /><%# Eval("COL_NAME") %>
                <asp:TextBox ID="txt_r_value" runat="server" CssClass="form-control" Text='<%# Eval("value") %>' /></div>
        </ItemTemplate></asp:Repeater>
    </asp:Panel>
    <p style="clear: both"><asp:Button ID="btnSave" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btnSave_Click" />
        <a id="aCancel" runat="server" href="#" class="btn btn-default">Back</a></p>
</asp:Content>
