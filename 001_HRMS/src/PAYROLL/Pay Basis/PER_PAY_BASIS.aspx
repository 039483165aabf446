<%@ Page Title="Pay Basis" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.PER_PAY_BASIS" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Pay basis</h3>
    <div id="divMessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
    <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
    <asp:Panel ID="main_pnl" runat="server">
        <asp:HiddenField ID="hid_PAY_BASIS_ID" runat="server" />
        <div class="row">
            <div class="col-md-3">Business Group <asp:DropDownList ID="ddl_BUSINESS_GROUP_ID" runat="server" CssClass="form-control" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidator_ddl_BUSINESS_GROUP_ID" runat="server" ControlToValidate="ddl_BUSINESS_GROUP_ID" ErrorMessage="Required" ForeColor="Red" /></div>
            <div class="col-md-3">Name <asp:TextBox ID="txt_NAME" runat="server" CssClass="form-control" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidator_txt_NAME" runat="server" ControlToValidate="txt_NAME" ErrorMessage="Required" ForeColor="Red" /></div>
            <div class="col-md-3">Pay Basis <asp:TextBox ID="txt_PAY_BASIS" runat="server" CssClass="form-control" /></div>
            <div class="col-md-3">Rate Basis <asp:TextBox ID="txt_RATE_BASIS" runat="server" CssClass="form-control" /></div>
        </div>
        <div class="row">
            <div class="col-md-3">Input Value <asp:TextBox ID="txt_INPUT_VALUE_ID" runat="server" CssClass="form-control" /></div>
            <div class="col-md-3">Rate <asp:TextBox ID="txt_RATE_ID" runat="server" CssClass="form-control" /></div>
            <div class="col-md-3">Annualized Hours <asp:TextBox ID="txt_ANNUALIZED_HOURS" runat="server" CssClass="form-control" /></div>
            <div class="col-md-3">Pay Annualization Factor <asp:TextBox ID="txt_PAY_ANNUALIZATION_FACTOR" runat="server" CssClass="form-control" /></div>
        </div>
        <div class="row">
            <div class="col-md-3">Grade Annualization Factor <asp:TextBox ID="txt_GRADE_ANNUALIZATION_FACTOR" runat="server" CssClass="form-control" /></div>
            <div class="col-md-3">Comments <asp:TextBox ID="txt_COMMENTS" runat="server" CssClass="form-control" /></div>
        </div>
        <asp:Repeater ID="add_info" runat="server"><ItemTemplate>
            <div class="col-md-3"><asp:HiddenField ID="hid_field_name" runat="server" Value='<%# Eval("COL_NAME") %>' /><%# Eval("COL_NAME") %>
                <asp:TextBox ID="txt_r_value" runat="server" CssClass="form-control" Text='<%# Eval("value") %>' /></div>
        </ItemTemplate></asp:Repeater>
    </asp:Panel>
    <p style="clear: both"><asp:Button ID="btnSave" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btnSave_Click" />
        <a id="aCancel" runat="server" href="#" class="btn btn-default">Back</a></p>
</asp:Content>
