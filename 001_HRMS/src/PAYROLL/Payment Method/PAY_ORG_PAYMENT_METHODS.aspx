<%@ Page Title="Payment Method" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.PAY_ORG_PAYMENT_METHODS" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Organization payment method</h3>
    <div id="divMessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
    <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
    <asp:Panel ID="main_pnl" runat="server">
        <asp:HiddenField ID="hid_ORG_PAYMENT_METHOD_ID" runat="server" />
        <div class="row">
            <div class="col-md-3">Business Group <asp:DropDownList ID="ddl_BUSINESS_GROUP_ID" runat="server" CssClass="form-control" /> <asp:RequiredFieldValidator ID="RequiredFieldValidator_ddl_BUSINESS_GROUP_ID" runat="server" ControlToValidate="ddl_BUSINESS_GROUP_ID" ErrorMessage="Required" ForeColor="Red" /></div>
            <div class="col-md-3">Name <asp:TextBox ID="txt_ORG_PAYMENT_METHOD_NAME" runat="server" CssClass="form-control" /> <asp:RequiredFieldValidator ID="RequiredFieldValidator_txt_ORG_PAYMENT_METHOD_NAME" runat="server" ControlToValidate="txt_ORG_PAYMENT_METHOD_NAME" ErrorMessage="Required" ForeColor="Red" /></div>
            <div class="col-md-3">Payment Type <asp:DropDownList ID="ddl_PAYMENT_TYPE_ID" runat="server" CssClass="form-control" /> <asp:RequiredFieldValidator ID="RequiredFieldValidator_ddl_PAYMENT_TYPE_ID" runat="server" ControlToValidate="ddl_PAYMENT_TYPE_ID" ErrorMessage="Required" ForeColor="Red" /></div>
            <div class="col-md-3">Currency <asp:DropDownList ID="ddl_CURRENCY_CODE" runat="server" CssClass="form-control" /> <asp:RequiredFieldValidator ID="RequiredFieldValidator_ddl_CURRENCY_CODE" runat="server" ControlToValidate="ddl_CURRENCY_CODE" ErrorMessage="Required" ForeColor="Red" /></div>
        </div>
        <div class="row">
            <div class="col-md-3">Bank <asp:DropDownList ID="ddl_BANK_ID" runat="server" CssClass="form-control" AutoPostBack="true" OnSelectedIndexChanged="ddl_BANK_ID_SelectedIndexChanged" /> <asp:RequiredFieldValidator ID="RequiredFieldValidator_ddl_BANK_ID" runat="server" ControlToValidate="ddl_BANK_ID" ErrorMessage="Required" ForeColor="Red" /></div>
            <div class="col-md-3">Branch <asp:DropDownList ID="ddl_BRANCH_ID" runat="server" CssClass="form-control"><asp:ListItem Value="">---- Select ----</asp:ListItem></asp:DropDownList> <asp:RequiredFieldValidator ID="RequiredFieldValidator_ddl_BRANCH_ID" runat="server" ControlToValidate="ddl_BRANCH_ID" ErrorMessage="Required" ForeColor="Red" /></div>
            <div class="col-md-3">Account Name <asp:TextBox ID="txt_ACCOUNT_NAME" runat="server" CssClass="form-control" /> <asp:RequiredFieldValidator ID="RequiredFieldValidator_txt_ACCOUNT_NAME" runat="server" ControlToValidate="txt_ACCOUNT_NAME" ErrorMessage="Required" ForeColor="Red" /></div>
            <div class="col-md-3">Account Number <asp:TextBox ID="txt_ACCOUNT_NUMBER" runat="server" CssClass="form-control" /> <asp:RequiredFieldValidator ID="RequiredFieldValidator_txt_ACCOUNT_NUMBER" runat="server" ControlToValidate="txt_ACCOUNT_NUMBER" ErrorMessage="Required" ForeColor="Red" /></div>
        </div>
        <div class="row">
            <div class="col-md-3">Effective Start Date <asp:TextBox ID="txt_EFFECTIVE_START_DATE" runat="server" CssClass="form-control" placeholder="dd-mm-yyyy" /></div>
            <div class="col-md-3">Effective End Date <asp:TextBox ID="txt_EFFECTIVE_END_DATE" runat="server" CssClass="form-control" placeholder="dd-mm-yyyy" /></div>
        </div>
        <asp:Repeater ID="add_info" runat="server"><ItemTemplate>
            <div class="col-md-3"><asp:HiddenField ID="hid_field_name" runat="server" Value='<%# Eval("COL_NAME") %>' /><%# Eval("COL_NAME") %>
                <asp:TextBox ID="txt_r_value" runat="server" CssClass="form-control" Text='<%# Eval("value") %>' /></div>
        </ItemTemplate></asp:Repeater>
    </asp:Panel>
    <p style="clear: both"><asp:Button ID="btnSave" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btnSave_Click" />
        <a id="aCancel" runat="server" href="#" class="btn btn-default">Back</a></p>
</asp:Content>
