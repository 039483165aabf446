<%@ Page Title="End of Service Settlement" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.RPT_EndSettlement" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server"></asp:ScriptManager>
    <asp:Panel ID="main_pnl" runat="server" CssClass="panel panel-default">
        <div class="panel-heading"><b>End of service settlement</b></div>
        <div class="panel-body">
            <div id="divMessage" runat="server" visible="false" class="alert alert-info"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
            <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
            <asp:HiddenField ID="hid_assignment" runat="server" /><asp:HiddenField ID="hid_effe_startdate" runat="server" />
            <asp:HiddenField ID="hid_effe_end_date" runat="server" /><asp:HiddenField ID="hid_period_end_date" runat="server" />
            <div class="form-inline">
                <label>Employee</label>
                <div class="input-group"><asp:TextBox ID="txt_emp_name" runat="server" CssClass="form-control" />
                    <span class="input-group-btn"><button id="btn_lov_person" runat="server" class="btn btn-default" causesvalidation="false" onserverclick="btn_lov_person_ServerClick">...</button></span></div>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator_txt_emp_name" runat="server" ControlToValidate="txt_emp_name" ErrorMessage="Choose an employee" Display="Dynamic" ForeColor="Red" />
                <asp:Button ID="btn_run" runat="server" Text="Run" CssClass="btn btn-primary" OnClick="btn_run_Click" />
            </div>
        </div>
    </asp:Panel>
    <rsweb:ReportViewer ID="rpt_end_settlement" runat="server" Width="100%"></rsweb:ReportViewer>
</asp:Content>
