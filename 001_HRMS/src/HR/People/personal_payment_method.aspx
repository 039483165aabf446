<%@ Page Title="Personal payment method" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.HR.People.personal_payment_method" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Personal payment method</h3>
    <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
    <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
    <p><a id="home" runat="server" href="/HR/Dashboard/AdminDashboard.aspx">Home</a> / <a id="ppl_index" runat="server" href="#">People</a> / <a id="ppl" runat="server" href="#">Person</a> / <a id="assgn_url" runat="server" href="#">Assignment</a> / Personal payment method</p>
    <div class="panel panel-default"><div class="panel-body">
        <asp:HiddenField ID="hid_per_pay_method" runat="server" />
        <div class="row">
            <div class="col-sm-4 form-group"><label>Name</label>
                <asp:TextBox ID="txt_org_pay_name" runat="server" CssClass="form-control"></asp:TextBox><asp:RequiredFieldValidator ID="RequiredFieldValidator_txt_org_pay_name" runat="server" ControlToValidate="txt_org_pay_name" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
            <div class="col-sm-3 form-group"><label id="Label1" runat="server">Payment type</label>
                <asp:DropDownList ID="ddl_type" runat="server" CssClass="form-control"></asp:DropDownList><asp:RequiredFieldValidator ID="RequiredFieldValidator_ddl_type" runat="server" ControlToValidate="ddl_type" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
            <div class="col-sm-1 form-group"><label id="Label2" runat="server">Priority</label>
                <asp:TextBox ID="txt_priority" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-2 form-group"><label id="Label3" runat="server">Reference</label>
                <asp:TextBox ID="TextBox1" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-2 form-group"><label id="Label6" runat="server">Currency</label>
                <asp:DropDownList ID="ddl_pay_curr" runat="server" CssClass="form-control"></asp:DropDownList></div>
        </div>
        <div class="row">
            <div class="col-sm-2 form-group"><label id="Label4" runat="server">Amount</label>
                <asp:TextBox ID="txt_d_amount" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-2 form-group"><label id="Label5" runat="server">Percentage</label>
                <asp:TextBox ID="txt_d_percentage" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-4 form-group"><label id="Label7" runat="server">Bank</label>
                <asp:DropDownList ID="ddl_bnk" runat="server" CssClass="form-control" AutoPostBack="true" OnSelectedIndexChanged="ddl_bnk_SelectedIndexChanged"></asp:DropDownList></div>
            <div class="col-sm-4 form-group"><label id="Label8" runat="server">Branch</label>
                <asp:DropDownList ID="ddl_bnk_branch" runat="server" CssClass="form-control"></asp:DropDownList></div>
        </div>
        <div class="row">
            <div class="col-sm-3 form-group"><label id="Label12" runat="server">Account number</label>
                <asp:TextBox ID="txt_acc_no" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-3 form-group"><label id="Label13" runat="server">Account name</label>
                <asp:TextBox ID="txt_acc_name" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-2 form-group"><label id="Label14" runat="server">Account type</label>
                <asp:DropDownList ID="ddl_acc_type" runat="server" CssClass="form-control"></asp:DropDownList></div>
            <div class="col-sm-2 form-group"><label id="Label9" runat="server">Payee type</label>
                <asp:DropDownList ID="ddl_paye_type" runat="server" CssClass="form-control"><asp:ListItem Value="">--- Select ---</asp:ListItem><asp:ListItem Value="1">Self</asp:ListItem><asp:ListItem Value="2">Third party</asp:ListItem></asp:DropDownList></div>
            <div class="col-sm-2 form-group"><label id="Label10" runat="server">Payee name</label>
                <asp:TextBox ID="txt_payee_name" runat="server" CssClass="form-control"></asp:TextBox></div>
        </div>
        <div class="row">
            <div class="col-sm-3 form-group"><label id="Label11" runat="server">From (dd-mm-yyyy)</label>
                <asp:TextBox ID="txt_frm_date" runat="server" CssClass="form-control"></asp:TextBox><asp:RequiredFieldValidator ID="RequiredFieldValidator_txt_frm_date" runat="server" ControlToValidate="txt_frm_date" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
            <div class="col-sm-3 form-group"><label>To</label>
                <asp:TextBox ID="txt_to_date" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-3 form-group"><label>Developed of</label>
                <asp:TextBox ID="txt_develop_of" runat="server" CssClass="form-control"></asp:TextBox></div>
        </div>
        <asp:Button ID="btn_save" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btn_save_Click" />
        <asp:Button ID="btn_cancel" runat="server" Text="Back" CssClass="btn btn-default" OnClick="btn_cancel_Click" CausesValidation="false" />
    </div></div>
</asp:Content>
