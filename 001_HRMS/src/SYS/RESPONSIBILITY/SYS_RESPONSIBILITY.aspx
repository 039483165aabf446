<%@ Page Title="Responsibility" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.SYS_RESPONSIBILITY" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="panel panel-default">
        <div class="panel-heading"><b>Responsibility</b></div>
        <div class="panel-body">
            <div id="divMessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
            <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
            <asp:HiddenField ID="hid_RESP_ID" runat="server" />
            <div class="row">
                <div class="col-sm-4 form-group"><label>Name</label><asp:TextBox ID="txt_RESP_NAME" runat="server" CssClass="form-control"></asp:TextBox>
                    <asp:RequiredFieldValidator ID="Req_txt_RESP_NAME" runat="server" ControlToValidate="txt_RESP_NAME" ErrorMessage="Enter the name" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
                <div class="col-sm-8 form-group"><label>Description</label><asp:TextBox ID="txt_DESCRIPTION" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-4 form-group"><label>Menu</label><asp:DropDownList ID="ddl_MENUCODE" runat="server" CssClass="form-control"></asp:DropDownList></div>
                <div class="col-sm-4 form-group"><label>Data group</label><asp:DropDownList ID="ddl_DG_CODE" runat="server" CssClass="form-control"></asp:DropDownList></div>
                <asp:Repeater ID="add_info" runat="server"></asp:Repeater>
            </div>
            <asp:Button ID="btnSave" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btnSave_Click" />
            <a id="aCancel" runat="server" href="#" class="btn btn-default">Back</a>
        </div>
    </div>
</asp:Content>
