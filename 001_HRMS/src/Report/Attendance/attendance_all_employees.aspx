<%@ Page Title="Attendance of all employees" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.Report.Attendance.Attendance_all_employees" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Attendance of all employees</h3>
    <div id="divMessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
    <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
    <asp:ScriptManager ID="ScriptManager1" runat="server"></asp:ScriptManager>
    <asp:Panel ID="main_pnl" runat="server" CssClass="panel panel-default"><div class="panel-body">
        <div class="row">
            <div class="col-sm-4 form-group"><label>Report</label>
                <asp:DropDownList ID="ddl_att" runat="server" CssClass="form-control">
                    <asp:ListItem Value="~/Report/Attendance/RPT_Attendance_All_Employees.rdlc">Daily attendance</asp:ListItem>
                    <asp:ListItem Value="~/Report/Attendance/RPT_Attendance_Register.rdlc">Attendance register</asp:ListItem>
                </asp:DropDownList></div>
            <div class="col-sm-3 form-group"><label id="Label1" runat="server">From (dd-mm-yyyy)</label>
                <asp:TextBox ID="txt_frm" runat="server" CssClass="form-control"></asp:TextBox>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txt_frm" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
            <div class="col-sm-3 form-group"><label id="Label2" runat="server">To</label>
                <asp:TextBox ID="txt_dateto" runat="server" CssClass="form-control"></asp:TextBox>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txt_dateto" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
        </div>
        <asp:Button ID="btn_run" runat="server" Text="Run" CssClass="btn btn-primary" OnClick="btn_run_Click" />
        <rsweb:ReportViewer ID="ReportViewer1" runat="server" Width="100%"></rsweb:ReportViewer>
    </div></asp:Panel>
</asp:Content>
