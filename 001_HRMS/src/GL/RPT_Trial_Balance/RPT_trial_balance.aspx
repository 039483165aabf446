<%@ Page Title="Trial Balance" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.GL.RPT_Trial_Balance.RPT_trial_balance" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server"></asp:ScriptManager>
    <div class="panel panel-default">
        <div class="panel-heading"><b>Trial Balance</b></div>
        <div class="panel-body">
            <div id="divMessage" runat="server" visible="false" class="alert alert-info"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
            <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
            <div class="form-inline">
                <label id="Label2" runat="server">From (dd-mm-yyyy)</label>
                <asp:TextBox ID="txt_date_frm" runat="server" CssClass="form-control"></asp:TextBox><asp:RequiredFieldValidator ID="Req_txt_date_frm" runat="server" ControlToValidate="txt_date_frm" ErrorMessage="Enter the date" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator>
                <label id="Label3" runat="server">To (dd-mm-yyyy)</label>
                <asp:TextBox ID="txt_date_to" runat="server" CssClass="form-control"></asp:TextBox><asp:RequiredFieldValidator ID="Req_txt_date_to" runat="server" ControlToValidate="txt_date_to" ErrorMessage="Enter the date" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator>
                <label id="Label5" runat="server">Company from</label>
                <asp:DropDownList ID="ddl_comp_frm" runat="server" CssClass="form-control"></asp:DropDownList>
                <label id="Label6" runat="server">to</label>
                <asp:DropDownList ID="ddl_comp_to" runat="server" CssClass="form-control"></asp:DropDownList>
                <label id="Label7" runat="server">Location from</label>
                <asp:DropDownList ID="ddl_loc_frm" runat="server" CssClass="form-control"></asp:DropDownList>
                <label id="Label8" runat="server">to</label>
                <asp:DropDownList ID="ddl_loc_to" runat="server" CssClass="form-control"></asp:DropDownList>
                <label id="Label9" runat="server">Business line from</label>
                <asp:DropDownList ID="ddl_lob_frm" runat="server" CssClass="form-control"></asp:DropDownList>
                <label id="Label10" runat="server">to</label>
                <asp:DropDownList ID="ddl_lob_to" runat="server" CssClass="form-control"></asp:DropDownList>
                <label id="Label4" runat="server">Cost centre from</label>
                <asp:DropDownList ID="ddl_coc_frm" runat="server" CssClass="form-control"></asp:DropDownList>
                <label id="Label12" runat="server">to</label>
                <asp:DropDownList ID="ddl_coc_to" runat="server" CssClass="form-control"></asp:DropDownList>
                <label id="Label1" runat="server">Account from</label>
                <asp:DropDownList ID="ddl_acc_frm" runat="server" CssClass="form-control"></asp:DropDownList>
                <label id="Label13" runat="server">to</label>
                <asp:DropDownList ID="ddl_acc_to" runat="server" CssClass="form-control"></asp:DropDownList>
                <label id="Label11" runat="server">Future from</label>
                <asp:DropDownList ID="cln_frm" runat="server" CssClass="form-control"></asp:DropDownList>
                <label id="Label14" runat="server">to</label>
                <asp:DropDownList ID="cln_to" runat="server" CssClass="form-control"></asp:DropDownList>
                <asp:Button ID="btn_run" runat="server" Text="Run" CssClass="btn btn-primary" OnClick="btn_run_Click" />
            </div>
        </div>
    </div>
    <rsweb:ReportViewer ID="ReportViewer1" runat="server" Width="100%"></rsweb:ReportViewer>
</asp:Content>
