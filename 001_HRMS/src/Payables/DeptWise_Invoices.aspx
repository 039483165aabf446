<%@ Page Title="Department-wise invoices" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.DeptWise_Invoices" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server"></asp:ScriptManager>
    <h3>Department-wise invoices</h3>
    <div id="divMessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
    <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
    <div class="row">
        <div class="col-sm-3 form-group"><label>From</label><asp:TextBox ID="txt_frm" runat="server" CssClass="form-control" placeholder="dd-mm-yyyy"></asp:TextBox><asp:RequiredFieldValidator ID="Req_txt_frm" runat="server" ControlToValidate="txt_frm" ErrorMessage="Required" CssClass="text-danger" Display="Dynamic" /></div>
        <div class="col-sm-3 form-group"><label id="Label1" runat="server">To</label><asp:TextBox ID="txt_dateto" runat="server" CssClass="form-control" placeholder="dd-mm-yyyy"></asp:TextBox><asp:RequiredFieldValidator ID="Req_txt_dateto" runat="server" ControlToValidate="txt_dateto" ErrorMessage="Required" CssClass="text-danger" Display="Dynamic" /></div>
    </div>
    <asp:Button ID="btn_run" runat="server" Text="Run" CssClass="btn btn-primary" OnClick="btn_run_Click" />
    <rsweb:ReportViewer ID="ReportViewer1" runat="server" Width="100%"></rsweb:ReportViewer>
</asp:Content>
