<%@ Page Title="Employee list" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.Rpt_Employee_list" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Employee list</h3>
    <div id="divMessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
    <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
    <asp:ScriptManager ID="ScriptManager1" runat="server"></asp:ScriptManager>
    <asp:Panel ID="main_pnl" runat="server" CssClass="panel panel-default"><div class="panel-body">
        <div class="row">
            <div class="col-sm-4 form-group"><label>Person</label>
                <div class="input-group"><asp:TextBox ID="txt_person_name" runat="server" CssClass="form-control"></asp:TextBox>
                <span class="input-group-btn"><button id="btn_lov_person" runat="server" type="button" class="btn btn-default" onserverclick="btn_lov_person_Click">...</button></span></div>
                <asp:HiddenField ID="hid_person_id" runat="server" /></div>
            <div class="col-sm-4 form-group"><label>&nbsp;</label><br />
                <asp:Button ID="btn_run" runat="server" Text="Run" CssClass="btn btn-primary" />
                <asp:Button ID="btn_view_result" runat="server" Text="View" CssClass="btn btn-default" /></div>
        </div>
        <rsweb:ReportViewer ID="ReportViewer1" runat="server" Width="100%"></rsweb:ReportViewer>
    </div></asp:Panel>
</asp:Content>
