<%@ Page Title="Leave status report" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.ESS.RPT_leave_status" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server"></asp:ScriptManager>
    <asp:Panel ID="main_pnl" runat="server">
        <h3>Leave status report</h3>
        <div id="divMessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
        <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
        <div class="row">
            <div class="col-md-4 form-group"><label id="Label1" runat="server">Status</label><asp:DropDownList ID="ddl_status" runat="server" CssClass="form-control"></asp:DropDownList></div>
            <div class="col-md-4 form-group"><label>Leave type</label><asp:DropDownList ID="ddl_leave_type" runat="server" CssClass="form-control"></asp:DropDownList></div>
            <div class="col-md-4 form-group"><label>&nbsp;</label><br /><asp:Button ID="btn" runat="server" Text="Show report" CssClass="btn btn-primary" OnClick="btn_Click" /></div>
        </div>
        <rsweb:ReportViewer ID="ReportViewer1" runat="server" Width="100%"></rsweb:ReportViewer>
    </asp:Panel>
</asp:Content>
