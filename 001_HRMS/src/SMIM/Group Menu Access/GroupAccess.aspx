<%@ Page Language="C#" AutoEventWireup="true" Inherits="Theme.SMIM.Group_Menu_Access.GroupAccess" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>HRMS - Security</title>
    <link rel="stylesheet" href="/node_modules/bootstrap/dist/css/bootstrap.min.css" />
</head>
<body>
<form id="frmGrpAccess" runat="server">
<div class="container" style="max-width: 700px">
    <h3>Group menu access <a href="/HR/Dashboard/AdminDashboard.aspx" class="btn btn-default btn-sm">Home</a></h3>
    <div id="divMessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
    <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
    <div class="form-group"><label>User group</label><asp:DropDownList ID="ddlGroup" runat="server" CssClass="form-control"></asp:DropDownList></div>
    <div class="form-group"><label>Menu</label><asp:DropDownList ID="ddlMenu" runat="server" CssClass="form-control"></asp:DropDownList></div>
    <asp:Button ID="btnSearch" runat="server" Text="Show items" CssClass="btn btn-default" OnClick="btnSearch_Click" />
    <div id="divDtl" runat="server">
        <asp:CheckBoxList ID="chkList" runat="server" CssClass="checkbox"></asp:CheckBoxList>
    </div>
    <asp:Button ID="btnSave" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btnSave_Click" />
    <a id="aCancel" runat="server" href="#" class="btn btn-default">Reset</a>
</div>
</form>
</body>
</html>
