<%@ Page Title="Employees' Bank Details" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.HR.RPT_bank_report" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server"></asp:ScriptManager>
    <h3>Employees' bank transfer details</h3>
    <div id="divMessage" runat="server" visible="false" class="alert alert-info"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
    <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
    <rsweb:ReportViewer ID="rpt_emp_bank_dtl" runat="server" Width="100%"></rsweb:ReportViewer>
</asp:Content>
