<%@ Page Title="PF account" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.PF_account_opening" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="panel panel-default">
        <div class="panel-heading"><b>PF account opening</b></div>
        <div class="panel-body">
            <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
            <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
            <div class="row">
                <div class="form-group col-md-3"><label>Account id</label><asp:TextBox ID="txt_account_id" runat="server" CssClass="form-control" ReadOnly="true"></asp:TextBox></div>
                <div class="form-group col-md-3"><label id="Label8" runat="server">Account code</label><asp:TextBox ID="txt_account_code" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="form-group col-md-6"><label>Employee</label><asp:DropDownList ID="ddl_employee" runat="server" CssClass="form-control" AutoPostBack="true" OnSelectedIndexChanged="ddl_employee_SelectedIndexChanged"></asp:DropDownList>
                    <asp:RequiredFieldValidator ID="req_employee" runat="server" ControlToValidate="ddl_employee" ErrorMessage="Select the employee" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
            </div>
            <div class="row">
                <div class="form-group col-md-4"><label id="Label1" runat="server">Basic salary</label><asp:TextBox ID="txt_b_salary" runat="server" CssClass="form-control" ReadOnly="true"></asp:TextBox></div>
                <div class="form-group col-md-4"><label id="Label2" runat="server">Employer contribution</label><asp:TextBox ID="txt_employeer_cont" runat="server" CssClass="form-control"></asp:TextBox>
                    <small>Employer contributions run so far: <asp:TextBox ID="txt_empl_amount" runat="server" CssClass="form-control input-sm" ReadOnly="true"></asp:TextBox></small></div>
                <div class="form-group col-md-4"><label id="Label3" runat="server">Employee contribution</label><asp:TextBox ID="txt_emp_cont" runat="server" CssClass="form-control"></asp:TextBox>
                    <small>Employee contributions run so far: <asp:TextBox ID="txt_emp_amount" runat="server" CssClass="form-control input-sm" ReadOnly="true"></asp:TextBox></small></div>
            </div>
            <div class="row">
                <div class="form-group col-md-3"><label id="Label9" runat="server">Employer opening balance</label><asp:TextBox ID="txt_employeer_opn_bal" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="form-group col-md-3"><label id="Label12" runat="server">Employee opening balance</label><asp:TextBox ID="txt_emp_opn_bal" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="form-group col-md-3"><label>Profit balance</label><asp:TextBox ID="txt_profit_bal" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="form-group col-md-3"><label>Loan opening</label><asp:TextBox ID="txt_loan_opn" runat="server" CssClass="form-control"></asp:TextBox></div>
            </div>
            <div class="row">
                <div class="form-group col-md-3"><label id="Label4" runat="server">Effective from (dd-mm-yyyy)</label><asp:TextBox ID="txt_strt_date" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="form-group col-md-3"><label id="Label5" runat="server">Effective to (dd-mm-yyyy)</label><asp:TextBox ID="txt_end_date" runat="server" CssClass="form-control"></asp:TextBox></div>
            </div>
            <asp:Button ID="btn_save" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btn_save_Click" />
            <asp:Button ID="btn_cancel" runat="server" Text="Back" CssClass="btn btn-default" CausesValidation="false" OnClick="btn_cancel_Click" />
        </div>
    </div>
</asp:Content>
