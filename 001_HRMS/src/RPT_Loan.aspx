<%@ Page Title="Loans" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.RPT_Loan" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server"></asp:ScriptManager>
    <div class="panel panel-default">
        <div class="panel-heading"><b>Loans</b></div>
        <div class="panel-body">
            <div id="divMessage" runat="server" visible="false" class="alert alert-info"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
            <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
            <asp:HiddenField ID="hid_per" runat="server" />
            <div class="form-inline">
                <label>Employee</label>
                <div class="input-group"><asp:TextBox ID="txt_emp" runat="server" CssClass="form-control" />
                    <span class="input-group-btn"><button id="btn_lov_emp" runat="server" class="btn btn-default" causesvalidation="false" onserverclick="btn_lov_emp_Click">...</button></span></div>
                <label id="Label2" runat="server">From (dd-mm-yyyy)</label>
                <asp:TextBox ID="txt_date_frm" runat="server" CssClass="form-control"></asp:TextBox>
                <asp:RequiredFieldValidator ID="req_emp" runat="server" ControlToValidate="txt_date_frm" ErrorMessage="Enter the date" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator>
                <label id="Label3" runat="server">To (dd-mm-yyyy)</label>
                <asp:TextBox ID="txt_date_to" runat="server" CssClass="form-control"></asp:TextBox>
                <asp:Button ID="btn_run" runat="server" Text="Run" CssClass="btn btn-primary" OnClick="btn_run_Click" />
            </div>
        </div>
    </div>
    <rsweb:ReportViewer ID="rpt_loan" runat="server" Width="100%"></rsweb:ReportViewer>
</asp:Content>
