<%@ Page Title="Voucher" Language="C#" AutoEventWireup="true" Inherits="HRMS.Vouchers" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Voucher</title></head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="scriptManager" runat="server"></asp:ScriptManager>
        <rsweb:ReportViewer ID="ReportViewer1" runat="server" Width="100%"></rsweb:ReportViewer>
    </form>
</body>
</html>
