<%@ Page Title="Bank Branch" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.Branch" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Bank branch</h3>
    <div id="divMessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
    <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
    <asp:Panel ID="main_pnl" runat="server">
        <asp:HiddenField ID="hid_BRANCH_ID" runat="server" /><asp:HiddenField ID="hid_BANK_ID" runat="server" /><asp:HiddenField ID="hid_BUSINESS_GROUP_ID" runat="server" />
        <div class="row">
            <div class="col-md-3">Branch Name <asp:TextBox ID="txt_BRANCH_NAME" runat="server" CssClass="form-control" /> <asp:RequiredFieldValidator ID="RequiredFieldValidator_txt_BRANCH_NAME" runat="server" ControlToValidate="txt_BRANCH_NAME" ErrorMessage="Required" ForeColor="Red" /></div>
            <div class="col-md-3">City <asp:DropDownList ID="ddl_CITY" runat="server" CssClass="form-control" /> <asp:RequiredFieldValidator ID="RequiredFieldValidator_ddl_CITY" runat="server" ControlToValidate="ddl_CITY" ErrorMessage="Required" ForeColor="Red" /></div>
            <div class="col-md-3">Address Line 1 <asp:TextBox ID="txt_ADDRESS_LINE_1" runat="server" CssClass="form-control" /></div>
            <div class="col-md-3">Address Line 2 <asp:TextBox ID="txt_ADDRESS_LINE_2" runat="server" CssClass="form-control" /></div>
        </div>
        <div class="row">
            <div class="col-md-3">Start Date <asp:TextBox ID="txt_DATE_START" runat="server" CssClass="form-control" placeholder="dd-mm-yyyy" /> <asp:RequiredFieldValidator ID="RequiredFieldValidator_txt_DATE_START" runat="server" ControlToValidate="txt_DATE_START" ErrorMessage="Required" ForeColor="Red" /></div>
            <div class="col-md-3">End Date <asp:TextBox ID="txt_DATE_END" runat="server" CssClass="form-control" placeholder="dd-mm-yyyy" /></div>
            <div class="col-md-3"><br /><asp:CheckBox ID="chk_ENABLED" runat="server" Text="Enabled" /></div>
        </div>
        <asp:Repeater ID="add_info" runat="server"><ItemTemplate>
            <div class="col-md-3"><asp:HiddenField ID="hid_field_name" runat="server" Value='<%# Eval("COL_NAME") %>' /><%# Eval("COL_NAME") %>
                <asp:TextBox ID="txt_r_value" runat="server" CssClass="form-control" Text='<%# Eval("value") %>' /></div>
        </ItemTemplate></asp:Repeater>
    </asp:Panel>
    <p style="clear: both"><asp:Button ID="btnSave" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btnSave_Click" />
        <a id="aCancel" runat="server" href="#" class="btn btn-default">Back</a></p>
</asp:Content>
