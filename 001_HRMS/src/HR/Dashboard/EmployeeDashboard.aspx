<%@ Page Title="Dashboard" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.EmployeeDashboard" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <style> .chart-box { position: relative; } .panel-heading .pull-right a { margin-left: 6px; } </style>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Panel ID="main_pnl" runat="server">
        <h3>My dashboard</h3>
        <div class="row">
        <div class="col-md-6"><div id="div_empatt" runat="server" class="panel panel-default">
            <div class="panel-heading"><b>Month wise attendance</b><span class="pull-right">
                <asp:LinkButton ID="lnk_pie" runat="server" CommandName="pie" OnClick="lnk_chart_Click" ToolTip="Pie"><i class="fa fa-pie-chart"></i></asp:LinkButton>
                <asp:LinkButton ID="lnk_bar" runat="server" CommandName="bar" OnClick="lnk_chart_Click" ToolTip="Bar"><i class="fa fa-bar-chart"></i></asp:LinkButton>
                <asp:LinkButton ID="lnk_horizbar" runat="server" CommandName="horizontalBar" OnClick="lnk_chart_Click" ToolTip="Horizontal bar"><i class="fa fa-align-left"></i></asp:LinkButton>
                <asp:LinkButton ID="lnk_line" runat="server" CommandName="line" OnClick="lnk_chart_Click" ToolTip="Line"><i class="fa fa-line-chart"></i></asp:LinkButton>
                <asp:LinkButton ID="lnk_polarArea" runat="server" CommandName="polarArea" OnClick="lnk_chart_Click" ToolTip="Polar area"><i class="fa fa-bullseye"></i></asp:LinkButton>
                <asp:LinkButton ID="LinkButton25" runat="server" CommandName="doughnut" OnClick="lnk_chart_Click" ToolTip="Doughnut"><i class="fa fa-circle-o-notch"></i></asp:LinkButton>
            </span></div>
            <div class="panel-body"><div class="chart-box"><canvas id="CanvasEmpatt"></canvas></div>
                <asp:Literal ID="LtEmpAtt" runat="server"></asp:Literal></div>
        </div></div>
        <div class="col-md-6"><div id="div2" runat="server" class="panel panel-default">
            <div class="panel-heading"><b>Provident fund</b><span class="pull-right">
                <asp:LinkButton ID="LinkButton1" runat="server" CommandName="pie" OnClick="lnk_chart_pf_Click" ToolTip="Pie"><i class="fa fa-pie-chart"></i></asp:LinkButton>
                <asp:LinkButton ID="LinkButton2" runat="server" CommandName="bar" OnClick="lnk_chart_pf_Click" ToolTip="Bar"><i class="fa fa-bar-chart"></i></asp:LinkButton>
                <asp:LinkButton ID="LinkButton3" runat="server" CommandName="horizontalBar" OnClick="lnk_chart_pf_Click" ToolTip="Horizontal bar"><i class="fa fa-align-left"></i></asp:LinkButton>
                <asp:LinkButton ID="LinkButton4" runat="server" CommandName="line" OnClick="lnk_chart_pf_Click" ToolTip="Line"><i class="fa fa-line-chart"></i></asp:LinkButton>
                <asp:LinkButton ID="LinkButton5" runat="server" CommandName="polarArea" OnClick="lnk_chart_pf_Click" ToolTip="Polar area"><i class="fa fa-bullseye"></i></asp:LinkButton>
                <asp:LinkButton ID="LinkButton6" runat="server" CommandName="doughnut" OnClick="lnk_chart_pf_Click" ToolTip="Doughnut"><i class="fa fa-circle-o-notch"></i></asp:LinkButton>
            </span></div>
            <div class="panel-body"><div class="chart-box"><canvas id="CanvasEmpPF"></canvas></div>
                <asp:Literal ID="LitPF" runat="server"></asp:Literal></div>
        </div></div>
        </div>
        <div class="row">
            <div class="col-md-6"><div id="div1" runat="server" class="panel panel-default"><div class="panel-heading"><b>My department</b></div><div class="panel-body">
                <asp:GridView ID="GridView1" runat="server" CssClass="table table-condensed table-bordered" EmptyDataText="No other member in your department."></asp:GridView></div></div></div>
            <div class="col-md-6"><div class="panel panel-default"><div class="panel-heading"><b>Previous attendance</b></div><div class="panel-body">
                <asp:GridView ID="grd" runat="server" CssClass="table table-condensed table-bordered" EmptyDataText="No attendance recorded."></asp:GridView></div></div></div>
        </div>
    </asp:Panel>
</asp:Content>
