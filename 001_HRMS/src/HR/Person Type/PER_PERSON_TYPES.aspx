<%@ Page Title="Person Type" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.PER_PERSON_TYPES" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Person Type</h3>
    <div id="divMessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
    <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
    <asp:Panel ID="main_pnl" runat="server" CssClass="panel panel-default"><div class="panel-body">
        <asp:HiddenField ID="hid_PERSON_TYPE_ID" runat="server" />
        <div class="row">
            <div class="col-sm-3 form-group"><label>Business group</label>
                <asp:DropDownList ID="ddl_BUSINESS_GROUP_ID" runat="server" CssClass="form-control"></asp:DropDownList>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator_ddl_BUSINESS_GROUP_ID" runat="server" ControlToValidate="ddl_BUSINESS_GROUP_ID" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
            <div class="col-sm-3 form-group"><label>User type</label>
                <asp:TextBox ID="txt_USER_PERSON_TYPE" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-3 form-group"><label>System type</label>
                <asp:DropDownList ID="ddl_SYSTEM_PERSON_TYPE" runat="server" CssClass="form-control"></asp:DropDownList>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator_ddl_SYSTEM_PERSON_TYPE" runat="server" ControlToValidate="ddl_SYSTEM_PERSON_TYPE" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
            <div class="col-sm-3 form-group"><label>Flags</label>
                <asp:CheckBox ID="chk_Active" runat="server" Text=" Active" /> <asp:CheckBox ID="chk_Default" runat="server" Text=" Default" /></div>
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
