<%@ Page Language="C#" AutoEventWireup="true" Inherits="HRMS.Login_.Login1" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>HRMS - Sign in</title>
    <link rel="stylesheet" href="/node_modules/bootstrap/dist/css/bootstrap.min.css" />
    <style>
        body { background: #424a5d; }
        .login { width: 340px; margin: 100px auto; background: #fff; padding: 25px; border-radius: 4px; }
        .login h2 { margin-top: 0; }
    </style>
</head>
<body>
<form id="form1" runat="server">
    <div class="login">
        <h2>HRMS</h2>
        <p class="text-muted">Sign in to your account</p>
        <div class="form-group">
            <label for="tbx_User">User name</label>
            <asp:TextBox ID="tbx_User" runat="server" CssClass="form-control" autofocus="autofocus"></asp:TextBox>
            <asp:RequiredFieldValidator ID="Req_tbx_User" runat="server" ControlToValidate="tbx_User" ErrorMessage="Enter the user name" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator>
        </div>
        <div class="form-group">
            <label for="tbx_password">Password</label>
            <asp:TextBox ID="tbx_password" runat="server" CssClass="form-control" TextMode="Password"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="tbx_password" ErrorMessage="Enter the password" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator>
        </div>
        <button id="btnLogin" runat="server" type="submit" class="btn btn-primary btn-block" onserverclick="btnLogin_ServerClick">Sign in</button>
        <div id="divMessage" runat="server" visible="false" class="alert alert-danger" style="margin-top: 10px">
            <asp:Label ID="lblMessage" runat="server"></asp:Label>
        </div>
        <details style="margin-top: 15px">
            <summary>Forgot password?</summary>
            <asp:TextBox ID="txt_reset" runat="server" CssClass="form-control" placeholder="E-mail"></asp:TextBox>
            <asp:Button ID="btn_reset" runat="server" Text="Send" CssClass="btn btn-default btn-sm" CausesValidation="false" OnClick="btn_reset_Click" />
        </details>
        <div id="div2" runat="server" class="text-muted small" style="margin-top: 15px">
            <asp:Label ID="Label1" runat="server" Text="Human Resource Management System"></asp:Label>
        </div>
    </div>
</form>
</body>
</html>
