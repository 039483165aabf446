<%@ Page Language="C#" AutoEventWireup="true" Inherits="HRMS.Recruitment.CandidateApplied.ViewCV" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>CV</title></head>
<body><form id="form1" runat="server"><asp:TextBox ID="TextBox1" runat="server" Visible="false"></asp:TextBox></form></body>
</html>
