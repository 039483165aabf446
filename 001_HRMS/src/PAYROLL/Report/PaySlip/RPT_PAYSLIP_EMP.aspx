<%@ Page Title="Payslip" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.PAYROLL.Report.PaySlip.RPT_PAYSLIP_EMP" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server"></asp:ScriptManager>
    <asp:UpdatePanel ID="upMain" runat="server"><ContentTemplate>
    <asp:Panel ID="main_pnl" runat="server" CssClass="panel panel-default">
        <div class="panel-heading"><b>Payslip</b></div>
        <div class="panel-body">
            <div id="divMessage" runat="server" visible="false" class="alert alert-info"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
            <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
            <asp:HiddenField ID="hid_person_id" runat="server" /><asp:HiddenField ID="hid_assignment_id" runat="server" />
            <asp:HiddenField ID="hid_payroll_id" runat="server" /><asp:HiddenField ID="hid_period_id" runat="server" />
            <asp:HiddenField ID="hid_period_start_date" runat="server" /><asp:HiddenField ID="hid_period_end_date" runat="server" />
            <div class="form-inline">
                <label>Period</label>
                <div class="input-group"><asp:TextBox ID="txt_period_name" runat="server" CssClass="form-control" />
                    <span class="input-group-btn"><button id="btn_lov_period" runat="server" class="btn btn-default" causesvalidation="false" onserverclick="btn_lov_period_Click">...</button></span></div>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator_txt_period_name" runat="server" ControlToValidate="txt_period_name" ErrorMessage="Choose a period" Display="Dynamic" ForeColor="Red" />
                <asp:Button ID="btn_run" runat="server" Text="Run" CssClass="btn btn-primary" OnClick="btn_run_Click" />
            </div>
        </div>
    </asp:Panel>
    <rsweb:ReportViewer ID="ReportViewer1" runat="server" Width="100%"></rsweb:ReportViewer>
    </ContentTemplate></asp:UpdatePanel>
</asp:Content>
