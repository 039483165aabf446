<%@ Page Title="Leave dashboard" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.Leave.Dashboard.Leave_in_process" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server"></asp:ScriptManager>
    <asp:Panel ID="main_pnl" runat="server">
        <h3>Leave dashboard</h3>
        <div id="divMessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
        <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
        <div class="panel panel-default"><div class="panel-heading"><b>Leave in process</b></div><div class="panel-body">
            <rsweb:ReportViewer ID="rpt_leave_pending" runat="server" Width="100%"></rsweb:ReportViewer></div></div>
        <div class="panel panel-default"><div class="panel-heading"><b>Rejected leave</b></div><div class="panel-body">
            <rsweb:ReportViewer ID="rpt_leave_rejected" runat="server" Width="100%"></rsweb:ReportViewer></div></div>
        <div class="panel panel-default"><div class="panel-heading"><b>Monthly leave statistics</b></div><div class="panel-body">
            <rsweb:ReportViewer ID="rpt_monthly_leave_statistics" runat="server" Width="100%"></rsweb:ReportViewer></div></div>
        <div class="panel panel-default"><div class="panel-heading"><b>Leave days by department</b></div><div class="panel-body">
            <rsweb:ReportViewer ID="rpt_sick_days_by_dept" runat="server" Width="100%"></rsweb:ReportViewer></div></div>
    </asp:Panel>
</asp:Content>
