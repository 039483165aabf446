<%@ Page Language="C#" AutoEventWireup="true" Inherits="HRMS.change_pass" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>HRMS - Change password</title>
    <link rel="stylesheet" href="/node_modules/bootstrap/dist/css/bootstrap.min.css" />
    <style> body { background: #f2f2f2; } .box { width: 360px; margin: 60px auto; background: #fff; padding: 25px; border-radius: 4px; } </style>
</head>
<body>
<form id="form1" runat="server">
    <div class="box">
        <h3>Change password</h3>
        <div class="form-group">
            <label>Current password</label>
            <asp:TextBox ID="txt_current_pass" runat="server" TextMode="Password" CssClass="form-control"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txt_current_pass" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator>
        </div>
        <div class="form-group">
            <label>New password</label>
            <asp:TextBox ID="txt_newpass" runat="server" TextMode="Password" CssClass="form-control"></asp:TextBox>
            <asp:RequiredFieldValidator ID="req_txt_newpass" runat="server" ControlToValidate="txt_newpass" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator>
        </div>
        <div class="form-group">
            <label>Confirm password</label>
            <asp:TextBox ID="txt_cnfrm_pass" runat="server" TextMode="Password" CssClass="form-control"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txt_cnfrm_pass" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator>
            <asp:CompareValidator ID="cmp_pass" runat="server" ControlToValidate="txt_cnfrm_pass" ControlToCompare="txt_newpass" ErrorMessage="Passwords do not match" Display="Dynamic" ForeColor="Red"></asp:CompareValidator>
        </div>
        <asp:Button ID="btnSave" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btnSave_Click" />
        <a href="/Login1.aspx" class="btn btn-default">Cancel</a>
        <div id="divMessage" runat="server" visible="false" class="alert alert-success" style="margin-top: 10px"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
        <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger" style="margin-top: 10px"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
    </div>
</form>
</body>
</html>
