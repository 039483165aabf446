<%@ Page Title="Dashboard" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.AdminDashboard" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <style> .chart-box { position: relative; } .panel-heading .pull-right a { margin-left: 6px; } </style>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Panel ID="main_pnl" runat="server">
        <h3>Dashboard <a id="ViewHierarcy" runat="server" href="/EmployeeHierarcy.aspx" class="btn btn-default btn-sm pull-right"><i class="fa fa-sitemap"></i> View hierarchy</a></h3>
        <div class="row">
        <div class="col-md-6"><div id="div_emdDept" runat="server" class="panel panel-default">
            <div class="panel-heading"><b>Department wise head count</b><span class="pull-right">
                <asp:LinkButton ID="lnk_pie" runat="server" CommandName="pie" OnClick="lnk_chart_Click" ToolTip="Pie"><i class="fa fa-pie-chart"></i></asp:LinkButton>
                <asp:LinkButton ID="lnk_bar" runat="server" CommandName="bar" OnClick="lnk_chart_Click" ToolTip="Bar"><i class="fa fa-bar-chart"></i></asp:LinkButton>
                <asp:LinkButton ID="lnk_horizbar" runat="server" CommandName="horizontalBar" OnClick="lnk_chart_Click" ToolTip="Horizontal bar"><i class="fa fa-align-left"></i></asp:LinkButton>
                <asp:LinkButton ID="lnk_line" runat="server" CommandName="line" OnClick="lnk_chart_Click" ToolTip="Line"><i class="fa fa-line-chart"></i></asp:LinkButton>
                <asp:LinkButton ID="lnk_polarArea" runat="server" CommandName="polarArea" OnClick="lnk_chart_Click" ToolTip="Polar area"><i class="fa fa-bullseye"></i></asp:LinkButton>
                <asp:LinkButton ID="LinkButton25" runat="server" CommandName="doughnut" OnClick="lnk_chart_Click" ToolTip="Doughnut"><i class="fa fa-circle-o-notch"></i></asp:LinkButton>
            </span></div>
            <div class="panel-body"><div class="chart-box"><canvas id="CanvasEmpDept"></canvas></div>
                <asp:Literal ID="LtEmpDept" runat="server"></asp:Literal></div>
        </div></div>
        <div class="col-md-6"><div id="div_gen" runat="server" class="panel panel-default">
            <div class="panel-heading"><b>Gender wise head count</b><span class="pull-right">
                <asp:LinkButton ID="LinkButton1" runat="server" CommandName="pie" OnClick="lnk_chart_gndr_Click" ToolTip="Pie"><i class="fa fa-pie-chart"></i></asp:LinkButton>
                <asp:LinkButton ID="LinkButton2" runat="server" CommandName="bar" OnClick="lnk_chart_gndr_Click" ToolTip="Bar"><i class="fa fa-bar-chart"></i></asp:LinkButton>
                <asp:LinkButton ID="LinkButton3" runat="server" CommandName="horizontalBar" OnClick="lnk_chart_gndr_Click" ToolTip="Horizontal bar"><i class="fa fa-align-left"></i></asp:LinkButton>
                <asp:LinkButton ID="LinkButton4" runat="server" CommandName="line" OnClick="lnk_chart_gndr_Click" ToolTip="Line"><i class="fa fa-line-chart"></i></asp:LinkButton>
                <asp:LinkButton ID="LinkButton5" runat="server" CommandName="polarArea" OnClick="lnk_chart_gndr_Click" ToolTip="Polar area"><i class="fa fa-bullseye"></i></asp:LinkButton>
                <asp:LinkButton ID="LinkButton24" runat="server" CommandName="doughnut" OnClick="lnk_chart_gndr_Click" ToolTip="Doughnut"><i class="fa fa-circle-o-notch"></i></asp:LinkButton>
            </span></div>
            <div class="panel-body"><div class="chart-box"><canvas id="myCanvas"></canvas></div>
                <asp:Literal ID="ltChart" runat="server"></asp:Literal></div>
        </div></div>
        </div>
        <div class="panel panel-default"><div class="panel-heading"><b>Today's attendance</b></div><div class="panel-body">
                <asp:GridView ID="grd" runat="server" CssClass="table table-condensed table-bordered" EmptyDataText="No attendance for the working date."></asp:GridView></div></div>
        <div class="row">
        <div class="col-md-6"><div id="div_org_pay" runat="server" class="panel panel-default">
            <div class="panel-heading"><b>Organization wise payroll summary</b><span class="pull-right">
                <asp:LinkButton ID="LinkButton6" runat="server" CommandName="pie" OnClick="lnk_chart_pay_summary_Click" ToolTip="Pie"><i class="fa fa-pie-chart"></i></asp:LinkButton>
                <asp:LinkButton ID="LinkButton7" runat="server" CommandName="bar" OnClick="lnk_chart_pay_summary_Click" ToolTip="Bar"><i class="fa fa-bar-chart"></i></asp:LinkButton>
                <asp:LinkButton ID="LinkButton8" runat="server" CommandName="horizontalBar" OnClick="lnk_chart_pay_summary_Click" ToolTip="Horizontal bar"><i class="fa fa-align-left"></i></asp:LinkButton>
                <asp:LinkButton ID="LinkButton9" runat="server" CommandName="line" OnClick="lnk_chart_pay_summary_Click" ToolTip="Line"><i class="fa fa-line-chart"></i></asp:LinkButton>
                <asp:LinkButton ID="LinkButton10" runat="server" CommandName="polarArea" OnClick="lnk_chart_pay_summary_Click" ToolTip="Polar area"><i class="fa fa-bullseye"></i></asp:LinkButton>
                <asp:LinkButton ID="LinkButton23" runat="server" CommandName="doughnut" OnClick="lnk_chart_pay_summary_Click" ToolTip="Doughnut"><i class="fa fa-circle-o-notch"></i></asp:LinkButton>
            </span></div>
            <div class="panel-body"><div class="chart-box"><canvas id="CanvasOrgPayroll"></canvas></div>
                <asp:Literal ID="LtOrgPayroll" runat="server"></asp:Literal></div>
        </div></div>
        <div class="col-md-6"><div id="div_loc" runat="server" class="panel panel-default">
            <div class="panel-heading"><b>Location wise head count</b><span class="pull-right">
                <asp:LinkButton ID="LinkButton11" runat="server" CommandName="pie" OnClick="lnk_chart_LocWise_headcount_Click" ToolTip="Pie"><i class="fa fa-pie-chart"></i></asp:LinkButton>
                <asp:LinkButton ID="LinkButton12" runat="server" CommandName="bar" OnClick="lnk_chart_LocWise_headcount_Click" ToolTip="Bar"><i class="fa fa-bar-chart"></i></asp:LinkButton>
                <asp:LinkButton ID="LinkButton13" runat="server" CommandName="horizontalBar" OnClick="lnk_chart_LocWise_headcount_Click" ToolTip="Horizontal bar"><i class="fa fa-align-left"></i></asp:LinkButton>
                <asp:LinkButton ID="LinkButton14" runat="server" CommandName="line" OnClick="lnk_chart_LocWise_headcount_Click" ToolTip="Line"><i class="fa fa-line-chart"></i></asp:LinkButton>
                <asp:LinkButton ID="LinkButton15" runat="server" CommandName="polarArea" OnClick="lnk_chart_LocWise_headcount_Click" ToolTip="Polar area"><i class="fa fa-bullseye"></i></asp:LinkButton>
                <asp:LinkButton ID="LinkButton22" runat="server" CommandName="doughnut" OnClick="lnk_chart_LocWise_headcount_Click" ToolTip="Doughnut"><i class="fa fa-circle-o-notch"></i></asp:LinkButton>
            </span></div>
            <div class="panel-body"><div class="chart-box"><canvas id="CanvasLoc"></canvas></div>
                <asp:Literal ID="LtLoc" runat="server"></asp:Literal></div>
        </div></div>
        <div class="col-md-6"><div id="div_pay" runat="server" class="panel panel-default">
            <div class="panel-heading"><b>Payroll wise summary</b><span class="pull-right">
                <asp:LinkButton ID="LinkButton16" runat="server" CommandName="pie" OnClick="lnk_chart_payroll_Click" ToolTip="Pie"><i class="fa fa-pie-chart"></i></asp:LinkButton>
                <asp:LinkButton ID="LinkButton17" runat="server" CommandName="bar" OnClick="lnk_chart_payroll_Click" ToolTip="Bar"><i class="fa fa-bar-chart"></i></asp:LinkButton>
                <asp:LinkButton ID="LinkButton18" runat="server" CommandName="horizontalBar" OnClick="lnk_chart_payroll_Click" ToolTip="Horizontal bar"><i class="fa fa-align-left"></i></asp:LinkButton>
                <asp:LinkButton ID="LinkButton19" runat="server" CommandName="line" OnClick="lnk_chart_payroll_Click" ToolTip="Line"><i class="fa fa-line-chart"></i></asp:LinkButton>
                <asp:LinkButton ID="LinkButton20" runat="server" CommandName="polarArea" OnClick="lnk_chart_payroll_Click" ToolTip="Polar area"><i class="fa fa-bullseye"></i></asp:LinkButton>
                <asp:LinkButton ID="LinkButton21" runat="server" CommandName="doughnut" OnClick="lnk_chart_payroll_Click" ToolTip="Doughnut"><i class="fa fa-circle-o-notch"></i></asp:LinkButton>
            </span></div>
            <div class="panel-body"><div class="chart-box"><canvas id="CanvasPayroll"></canvas></div>
                <asp:Literal ID="LtPayroll" runat="server"></asp:Literal></div>
        </div></div>
        </div>
    </asp:Panel>
</asp:Content>
