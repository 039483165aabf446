<%@ Page Title="HR dashboard" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.Hr_Dashboard" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server"></asp:ScriptManager>
    <asp:Panel ID="main_pnl" runat="server">
        <h3>HR dashboard <a id="ViewHierarcy" runat="server" href="/EmployeeHierarcy.aspx" class="btn btn-default btn-sm pull-right"><i class="fa fa-sitemap"></i> View hierarchy</a></h3>
        <div id="divMessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
        <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
        <div class="row">
            <div class="col-md-6"><div class="panel panel-default"><div class="panel-heading"><b>Organization wise head count</b></div><div class="panel-body">
                <rsweb:ReportViewer ID="ReportViewer1" runat="server" Width="100%"></rsweb:ReportViewer></div></div></div>
            <div class="col-md-6"><div class="panel panel-default"><div class="panel-heading"><b>Gender wise head count</b></div><div class="panel-body">
                <rsweb:ReportViewer ID="ReportViewer2" runat="server" Width="100%"></rsweb:ReportViewer></div></div></div>
        </div>
        <div class="panel panel-default"><div class="panel-heading"><b>Today's attendance</b></div><div class="panel-body">
                <asp:GridView ID="grd" runat="server" CssClass="table table-condensed table-bordered" EmptyDataText="No attendance for the working date."></asp:GridView></div></div>
        <div class="row">
            <div class="col-md-6"><div class="panel panel-default"><div class="panel-heading"><b>Department wise payroll summary</b></div><div class="panel-body">
                <rsweb:ReportViewer ID="ReportViewer3" runat="server" Width="100%"></rsweb:ReportViewer></div></div></div>
            <div class="col-md-6"><div class="panel panel-default"><div class="panel-heading"><b>Joining by month</b></div><div class="panel-body">
                <rsweb:ReportViewer ID="ReportViewer4" runat="server" Width="100%"></rsweb:ReportViewer></div></div></div>
        </div>
        <div class="row">
            <div class="col-md-6"><div class="panel panel-default"><div class="panel-heading"><b>Location wise head count</b></div><div class="panel-body">
                <rsweb:ReportViewer ID="ReportViewer5" runat="server" Width="100%"></rsweb:ReportViewer></div></div></div>
            <div class="col-md-6"><div class="panel panel-default"><div class="panel-heading"><b>Payroll summary</b></div><div class="panel-body">
                <rsweb:ReportViewer ID="ReportViewer6" runat="server" Width="100%"></rsweb:ReportViewer></div></div></div>
        </div>
    </asp:Panel>
</asp:Content>
