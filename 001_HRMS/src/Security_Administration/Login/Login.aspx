<%@ Page Language="C#" AutoEventWireup="true" Inherits="Theme.Security_Administration.Login.Login" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>HRMS - Security console</title>
    <link rel="stylesheet" href="/node_modules/bootstrap/dist/css/bootstrap.min.css" />
    <style>
        body { background: #424a5d; }
        .login { width: 340px; margin: 100px auto; background: #fff; padding: 25px; border-radius: 4px; }
        .login h2 { margin-top: 0; }
    </style>
</head>
<body>
<form id="formLogin" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server"></asp:ScriptManager>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
    <div class="login">
        <h2>Security console</h2>
        <div id="divMessage" runat="server" visible="false" class="alert alert-danger">
            <asp:Label ID="lblMessage" runat="server"></asp:Label>
            <asp:Button ID="btnClose" runat="server" Text="&times;" CssClass="close" OnClick="btnClose_Click" />
        </div>
        <div class="form-group"><label>User name</label><asp:TextBox ID="tbx_User" runat="server" CssClass="form-control"></asp:TextBox></div>
        <div class="form-group"><label>Password</label><asp:TextBox ID="tbx_password" runat="server" CssClass="form-control" TextMode="Password"></asp:TextBox></div>
        <asp:Button ID="btnLogin" runat="server" Text="Sign in" CssClass="btn btn-primary btn-block" OnClick="btnLogin_Click" />
    </div>
    </ContentTemplate></asp:UpdatePanel>
</form>
</body>
</html>
