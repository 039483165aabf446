<%@ Page Title="User responsibility" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.SYS_USER_RESPONSIBILITY" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="panel panel-default" style="max-width: 700px">
        <div class="panel-heading"><b>User responsibility</b></div>
        <div class="panel-body">
            <div id="divMessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
            <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
            <asp:HiddenField ID="hid_userid" runat="server" />
            <div class="row">
                <div class="col-sm-6 form-group"><label>User</label><asp:TextBox ID="txt_Username" runat="server" CssClass="form-control" ReadOnly="true"></asp:TextBox></div>
                <div class="col-sm-6 form-group"><label>Responsibility</label><asp:DropDownList ID="ddl_resp" runat="server" CssClass="form-control"></asp:DropDownList></div>
                <div class="col-sm-6 form-group"><label>Date from (dd-mm-yyyy)</label><asp:TextBox ID="txt_DATE_FROM" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-6 form-group"><label>Date to (dd-mm-yyyy)</label><asp:TextBox ID="txt_DATE_TO" runat="server" CssClass="form-control"></asp:TextBox></div>
            </div>
            <asp:Button ID="btnSave" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btnSave_Click" />
            <a id="aCancel" runat="server" href="#" class="btn btn-default">Back</a>
        </div>
    </div>
</asp:Content>
