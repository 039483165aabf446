<%@ Page Language="C#" AutoEventWireup="true" Inherits="Theme.SMIM_Index" %>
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
    <h3>User access policies <a id="aNew" runat="server" href="#" class="btn btn-primary btn-sm">New</a> <a href="/HR/Dashboard/AdminDashboard.aspx" class="btn btn-default btn-sm">Home</a></h3>
    <div id="divMessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
    <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
    <asp:GridView ID="grdUserAccessPolicy" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="grdUserAccessPolicy_RowCommand" EmptyDataText="No access policies.">
        <Columns>
            <asp:BoundField DataField="PolicyId" HeaderText="Id" />
            <asp:BoundField DataField="Description" HeaderText="Policy" />
            <asp:BoundField DataField="Min_PswdLen" HeaderText="Min. password length" />
            <asp:BoundField DataField="Max_PswdLen" HeaderText="Max. password length" />
            <asp:BoundField DataField="PswdExpiryDays" HeaderText="Password expires after (days)" />
            <asp:BoundField DataField="PswrdWrongLimit" HeaderText="Wrong password limit" />
            <asp:TemplateField><ItemTemplate>
                <asp:LinkButton ID="lnkEdit" runat="server" CommandName="gEdit" Text="Edit"></asp:LinkButton>
                <asp:LinkButton ID="lnkDelete" runat="server" CommandName="gDelete" Text="Delete" OnClientClick="return confirm('Delete this policy?');"></asp:LinkButton>
            </ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
</div>
</form>
</body>
</html>
