<%@ Page Title="Employee detail" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.HR.People.RPT_employee_detail" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Employee detail</h3>
    <div id="divMessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
    <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
    <asp:ScriptManager ID="ScriptManager1" runat="server"></asp:ScriptManager>
    <asp:Panel ID="main_pnl" runat="server" CssClass="panel panel-default"><div class="panel-body">
        <div class="row">
            <div class="col-sm-3 form-group"><label>Business group</label>
                <asp:DropDownList ID="ddl_busines_g" runat="server" CssClass="form-control"></asp:DropDownList></div>
            <div class="col-sm-3 form-group"><label id="Label3" runat="server">Department</label>
                <asp:DropDownList ID="ddl_dept" runat="server" CssClass="form-control"></asp:DropDownList></div>
            <div class="col-sm-3 form-group"><label id="Label2" runat="server">Job</label>
                <asp:DropDownList ID="ddl_job" runat="server" CssClass="form-control"></asp:DropDownList></div>
            <div class="col-sm-3 form-group"><label id="Label1" runat="server">Position</label>
                <asp:DropDownList ID="ddl_position" runat="server" CssClass="form-control"></asp:DropDownList></div>
        </div>
        <asp:Button ID="btn_run" runat="server" Text="Run" CssClass="btn btn-primary" OnClick="btn_run_Click" />
        <rsweb:ReportViewer ID="ReportViewer1" runat="server" Width="100%"></rsweb:ReportViewer>
    </div></asp:Panel>
</asp:Content>
