<%@ Page Language="C#" AutoEventWireup="true" Inherits="Theme.SMIM.User_Group.UserGroup" %>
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
    <h3>User group</h3>
    <div id="divMessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
    <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
    <asp:HiddenField ID="hidGroupId" runat="server" />
    <div class="form-group"><label>Group name</label><asp:TextBox ID="txtGroupName" runat="server" CssClass="form-control"></asp:TextBox></div>
    <div class="form-group"><label>Status</label><asp:DropDownList ID="ddlStatus" runat="server" CssClass="form-control"><asp:ListItem Value="A" Text="Active"></asp:ListItem><asp:ListItem Value="I" Text="Inactive"></asp:ListItem></asp:DropDownList></div>
    <div class="form-group"><label>Members: the users of the access policy</label><asp:DropDownList ID="ddlType" runat="server" CssClass="form-control"></asp:DropDownList></div>
    <asp:Button ID="btnSave" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btnSave_Click" />
    <a id="aCancel" runat="server" href="#" class="btn btn-default">Back</a>
</div>
</form>
</body>
</html>
