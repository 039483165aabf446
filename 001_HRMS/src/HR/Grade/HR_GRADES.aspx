<%@ Page Title="Grade" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.HR_GRADES" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Grade</h3>
    <div id="divMessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
    <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
    <asp:Panel ID="main_pnl" runat="server" CssClass="panel panel-default"><div class="panel-body">
        <asp:HiddenField ID="hid_GRADE_ID" runat="server" />
        <div class="row">
            <div class="col-sm-4 form-group"><label>Business group</label>
                <asp:DropDownList ID="ddl_BUSINESS_GROUP_ID" runat="server" CssClass="form-control"></asp:DropDownList>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator_ddl_BUSINESS_GROUP_ID" runat="server" ControlToValidate="ddl_BUSINESS_GROUP_ID" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
            <div class="col-sm-4 form-group"><label>Name</label>
                <asp:TextBox ID="txt_NAME" runat="server" CssClass="form-control"></asp:TextBox>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator_txt_NAME" runat="server" ControlToValidate="txt_NAME" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
            <div class="col-sm-4 form-group"><label>Short name</label>
                <asp:TextBox ID="txt_SHORT_NAME" runat="server" CssClass="form-control"></asp:TextBox>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator_txt_SHORT_NAME" runat="server" ControlToValidate="txt_SHORT_NAME" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
        </div>
        <div class="row">
            <div class="col-sm-2 form-group"><label>From (dd-mm-yyyy)</label>
                <asp:TextBox ID="Txtfdate" runat="server" CssClass="form-control"></asp:TextBox>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator_Txtfdate" runat="server" ControlToValidate="Txtfdate" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
            <div class="col-sm-2 form-group"><label>To</label>
                <asp:TextBox ID="Txttdate" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-8 form-group"><label>Comments</label>
                <asp:TextBox ID="txt_COMMENTS" runat="server" CssClass="form-control"></asp:TextBox></div>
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
