<%@ Page Language="C#" AutoEventWireup="true" Inherits="Theme.WebForm1" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>HRMS - Security</title>
    <link rel="stylesheet" href="/node_modules/bootstrap/dist/css/bootstrap.min.css" />
</head>
<body>
<form id="Form1" runat="server">
<div class="container" style="max-width: 600px">
    <h3>User</h3>
    <div id="diverrorMessage" runat="server" visible="false" class="alert alert-info"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
    <asp:HiddenField ID="hdnUserId" runat="server" />
    <div class="form-group"><label>User name</label><asp:TextBox ID="txtUserName" runat="server" CssClass="form-control"></asp:TextBox></div>
    <div class="form-group"><label>Password</label><asp:TextBox ID="txtPassword" runat="server" TextMode="Password" CssClass="form-control"></asp:TextBox></div>
    <div class="form-group"><label>Access policy</label><asp:DropDownList ID="ddlPolicy" runat="server" CssClass="form-control"></asp:DropDownList></div>
    <div class="form-group"><label>Status (A active, F must change the password at first login, B blocked)</label><asp:DropDownList ID="ddlStatus" runat="server" CssClass="form-control"><asp:ListItem>A</asp:ListItem><asp:ListItem>F</asp:ListItem><asp:ListItem>B</asp:ListItem></asp:DropDownList></div>
    <div class="form-group"><label>Security question 1</label><asp:DropDownList ID="ddlFAQ1" runat="server" CssClass="form-control"><asp:ListItem>What is the name of your first school?</asp:ListItem><asp:ListItem>What is your mother's maiden name?</asp:ListItem><asp:ListItem>In which city were you born?</asp:ListItem><asp:ListItem>What was the name of your first pet?</asp:ListItem></asp:DropDownList><asp:TextBox ID="txtFAQ1" runat="server" CssClass="form-control" placeholder="Answer"></asp:TextBox></div>
    <div class="form-group"><label>Security question 2</label><asp:DropDownList ID="ddlFAQ2" runat="server" CssClass="form-control"><asp:ListItem>What is the name of your first school?</asp:ListItem><asp:ListItem>What is your mother's maiden name?</asp:ListItem><asp:ListItem>In which city were you born?</asp:ListItem><asp:ListItem>What was the name of your first pet?</asp:ListItem></asp:DropDownList><asp:TextBox ID="txtFAQ2" runat="server" CssClass="form-control" placeholder="Answer"></asp:TextBox></div>
    <asp:Button ID="btnSave" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btnSave_Click" />
    <a id="aCancel" runat="server" href="#" class="btn btn-default">Back</a>
    <% if (hdnUserId.Value != "") { %><a class="btn btn-default" href="/SYS/RESPONSIBILITY/SYS_USER_RESPONSIBILITY.aspx?id=<%= HttpUtility.UrlEncode(HRMS.Global.Encrypt(hdnUserId.Value)) %>&amp;uname=<%= HttpUtility.UrlEncode(HRMS.Global.Encrypt(txtUserName.Text)) %>">Responsibilities</a><% } %>
</div>
</form>
</body>
</html>
