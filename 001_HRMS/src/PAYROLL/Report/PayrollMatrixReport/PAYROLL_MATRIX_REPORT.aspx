<%@ Page Title="Payroll Matrix" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.PAYROLL.Report.PayrollMatrixReport.PAYROLL_MATRIX_REPORT" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server"></asp:ScriptManager>
    <div class="panel panel-default">
        <div class="panel-heading"><b>Payroll matrix</b></div>
        <div class="panel-body">
            <div id="divMessage" runat="server" visible="false" class="alert alert-info"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
            <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
            <div class="form-inline">
                <label>From (dd-mm-yyyy)</label> <asp:TextBox ID="txt_strt_date" runat="server" CssClass="form-control"></asp:TextBox>
                <label>To (dd-mm-yyyy)</label> <asp:TextBox ID="txt_end_date" runat="server" CssClass="form-control"></asp:TextBox>
                <asp:Button ID="btn" runat="server" Text="Run" CssClass="btn btn-primary" OnClick="btn_Click" />
            </div>
        </div>
    </div>
    <rsweb:ReportViewer ID="ReportViewer1" runat="server" Width="100%"></rsweb:ReportViewer>
</asp:Content>
