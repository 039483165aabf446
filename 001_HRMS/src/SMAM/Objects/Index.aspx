<%@ Page Language="C#" AutoEventWireup="true" Inherits="Theme.SMAM_Object_Index" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>HRMS - Security</title>
    <link rel="stylesheet" href="/node_modules/bootstrap/dist/css/bootstrap.min.css" />
</head>
<body>
<form id="Form1" runat="server">
<div class="container">
    <h3>Objects <a id="aNew" runat="server" href="#" class="btn btn-primary btn-sm">New</a> <a href="/HR/Dashboard/AdminDashboard.aspx" class="btn btn-default btn-sm">Home</a></h3>
    <div id="divMessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
    <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
    <asp:GridView ID="grdObjects" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="grdUserAccessPolicy_RowCommand">
        <Columns>
            <asp:BoundField DataField="ObjectId" HeaderText="Id" />
            <asp:BoundField DataField="Description" HeaderText="Object name" />
            <asp:BoundField DataField="ObjectName" HeaderText="URL" />
            <asp:BoundField DataField="AppCode" HeaderText="Application" />
            <asp:BoundField DataField="MdlCode" HeaderText="Module" />
            <asp:TemplateField><ItemTemplate>
                <asp:LinkButton ID="lnkEdit" runat="server" CommandName="gEdit" Text="Edit"></asp:LinkButton>
                <asp:LinkButton ID="lnkDelete" runat="server" CommandName="gDelete" Text="Delete" OnClientClick="return confirm('Delete this object?');"></asp:LinkButton>
            </ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
</div>
</form>
</body>
</html>
