<%@ Page Title="Change password" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.Change_Password.change_password" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="panel panel-default" style="max-width: 420px">
        <div class="panel-heading"><b>Change password</b></div>
        <div class="panel-body">
            <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
            <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
            <div class="form-group"><label>Current password</label><asp:TextBox ID="txt_current_pass" runat="server" TextMode="Password" CssClass="form-control"></asp:TextBox></div>
            <div class="form-group"><label>New password</label><asp:TextBox ID="txt_new_pass" runat="server" TextMode="Password" CssClass="form-control"></asp:TextBox></div>
            <div class="form-group"><label>Confirm password</label><asp:TextBox ID="txt_confirm_pass" runat="server" TextMode="Password" CssClass="form-control"></asp:TextBox></div>
            <asp:Button ID="btn_save" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btn_save_Click" />
            <asp:Button ID="btn_cancel" runat="server" Text="Cancel" CssClass="btn btn-default" UseSubmitBehavior="false" OnClientClick="history.back(); return false;" />
        </div>
    </div>
</asp:Content>
