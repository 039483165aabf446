<%@ Page Title="Location" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.hr_location" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Location</h3>
    <div id="divMessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
    <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
    <asp:Panel ID="main_pnl" runat="server" CssClass="panel panel-default"><div class="panel-body">
        <asp:HiddenField ID="hid_LOCATION_ID" runat="server" />
        <div class="row">
            <div class="col-sm-4 form-group"><label>Code</label>
                <asp:TextBox ID="txt_LOCATION_CODE" runat="server" CssClass="form-control"></asp:TextBox>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator_txt_LOCATION_CODE" runat="server" ControlToValidate="txt_LOCATION_CODE" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
            <div class="col-sm-4 form-group"><label>Description</label>
                <asp:TextBox ID="txt_DESCRIPTION" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-4 form-group"><label>Scope</label>
                <asp:DropDownList ID="ddl_scope" runat="server" CssClass="form-control"></asp:DropDownList></div>
        </div>
        <div class="row">
            <div class="col-sm-4 form-group"><label>Inactive date (dd-mm-yyyy)</label>
                <asp:TextBox ID="txt_INACTIVE_DATE" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-4 form-group"><label>Legal address</label>
                <asp:CheckBox ID="chk_legalAddr" runat="server" Text=" Legal address" /></div>
            <div class="col-sm-4 form-group"><label>Shipping</label>
                <asp:RadioButton ID="RadioButton1" runat="server" GroupName="ship" Checked="true" Text=" Ship-to site" /> <asp:RadioButton ID="RadioButton2" runat="server" GroupName="ship" Text=" Receiving site" /></div>
        </div>
        <div class="row">
            <div class="col-sm-4 form-group"><label>Country</label>
                <asp:DropDownList ID="ddl_country" runat="server" CssClass="form-control" AutoPostBack="true" OnSelectedIndexChanged="ddl_country_SelectedIndexChanged"></asp:DropDownList></div>
            <div class="col-sm-4 form-group"><label>City</label>
                <asp:DropDownList ID="ddl_city" runat="server" CssClass="form-control"></asp:DropDownList></div>
            <div class="col-sm-4 form-group"><label>Postal code</label>
                <asp:TextBox ID="txt_POSTAL_CODE" runat="server" CssClass="form-control"></asp:TextBox></div>
        </div>
        <div class="row">
            <div class="col-sm-4 form-group"><label>Address line 1</label>
                <asp:TextBox ID="txt_ADDRESS_LINE_1" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-4 form-group"><label>Address line 2</label>
                <asp:TextBox ID="txt_ADDRESS_LINE_2" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-4 form-group"><label>Address line 3</label>
                <asp:TextBox ID="txt_ADDRESS_LINE_3" runat="server" CssClass="form-control"></asp:TextBox></div>
        </div>
        <div class="row">
            <div class="col-sm-4 form-group"><label>Telephone 1</label>
                <asp:TextBox ID="txt_TELEPHONE_NUMBER_1" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-4 form-group"><label>Telephone 2</label>
                <asp:TextBox ID="txt_TELEPHONE_NUMBER_2" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-4 form-group"><label>Telephone 3</label>
                <asp:TextBox ID="txt_TELEPHONE_NUMBER_3" runat="server" CssClass="form-control"></asp:TextBox></div>
        </div>
        <div class="row">
            <asp:Repeater ID="add_info" runat="server"><ItemTemplate>
                <div class="col-sm-3 form-group"><label><%# Eval("PROMPT") %></label>
                    <asp:HiddenField ID="hid_field_name" runat="server" Value='<%# Eval("COL_NAME") %>' />
                    <asp:TextBox ID="txt_r_value" runat="server" CssClass="form-control" Text='<%# Eval("value") %>'></asp:TextBox></div>
            </ItemTemplate></asp:Repeater>
        </div>
        <asp:Button ID="btnSave" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btnSave_Click" />
        <a id="aCancel" runat="server" href="#" class="btn btn-default">Back</a>
    </div></asp:Panel>
</asp:Content>
