<%@ Page Title="Date-wise Vouchers" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.RPT_Voucher" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server"></asp:ScriptManager>
    <div class="panel panel-default">
        <div class="panel-heading"><b>Date-wise Vouchers</b></div>
        <div class="panel-body">
            <div id="divMessage" runat="server" visible="false" class="alert alert-info"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
            <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
            <div class="form-inline">
                <label id="Label2" runat="server">From (dd-mm-yyyy)</label>
                <asp:TextBox ID="txt_date_frm" runat="server" CssClass="form-control"></asp:TextBox><asp:RequiredFieldValidator ID="req_date_frm" runat="server" ControlToValidate="txt_date_frm" ErrorMessage="Enter the date" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator>
                <label id="Label3" runat="server">To (dd-mm-yyyy)</label>
                <asp:TextBox ID="txt_date_to" runat="server" CssClass="form-control"></asp:TextBox>
                <asp:Button ID="btn_run" runat="server" Text="Run" CssClass="btn btn-primary" OnClick="btn_run_Click" />
            </div>
        </div>
    </div>
    <rsweb:ReportViewer ID="ReportViewer1" runat="server" Width="100%"></rsweb:ReportViewer>
</asp:Content>
