<%@ Page Title="PF contribution detail" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.PF.PF_CONTR_DETAIL_RPT" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server"></asp:ScriptManager>
    <h3>PF contribution detail</h3>
    <rsweb:ReportViewer ID="ReportViewer6" runat="server" Width="100%"></rsweb:ReportViewer>
</asp:Content>
