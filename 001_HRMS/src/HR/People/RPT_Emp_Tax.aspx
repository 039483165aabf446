<%@ Page Title="Employees' tax" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.HR.People.RPT_Emp_Tax" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server"></asp:ScriptManager>
    <asp:Panel ID="main_pnl" runat="server" CssClass="panel panel-default">
        <div class="panel-heading"><b>Employees' tax</b></div>
        <div class="panel-body">
            <div id="divMessage" runat="server" visible="false" class="alert alert-info"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
            <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
            <div class="form-inline">
                <label id="Label1" runat="server">From (dd-mm-yyyy)</label>
                <asp:TextBox ID="txt_frm" runat="server" CssClass="form-control"></asp:TextBox>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txt_frm" ErrorMessage="Enter the date" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator>
                <label id="Label2" runat="server">To (dd-mm-yyyy)</label>
                <asp:TextBox ID="txt_dateto" runat="server" CssClass="form-control"></asp:TextBox>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txt_dateto" ErrorMessage="Enter the date" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator>
                <asp:Button ID="btn_run" runat="server" Text="Run" CssClass="btn btn-primary" OnClick="btn_run_Click" />
            </div>
        </div>
    </asp:Panel>
    <asp:GridView ID="grd" runat="server" AutoGenerateColumns="false" CssClass="table table-condensed"><Columns>
        <asp:BoundField DataField="EMPLOYEE_ID" HeaderText="Employee" /><asp:BoundField DataField="EMPLOYEE" HeaderText="Name" /></Columns></asp:GridView>
    <rsweb:ReportViewer ID="rpt_tax" runat="server" Width="100%"></rsweb:ReportViewer>
</asp:Content>
