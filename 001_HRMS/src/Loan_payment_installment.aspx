<%@ Page Title="Employee Loan" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.Loan_payment_installment" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Employee loan</h3>
    <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
    <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
    <asp:HiddenField ID="hid_loan" runat="server" /><asp:HiddenField ID="hid_per" runat="server" /><asp:HiddenField ID="hid_assignment" runat="server" />
    <asp:HiddenField ID="hid_pr_loan_amt" runat="server" /><asp:HiddenField ID="hid_sal" runat="server" />
    <div class="row">
        <div class="col-md-3">Employee <div class="input-group"><asp:TextBox ID="txt_emp" runat="server" CssClass="form-control" />
            <span class="input-group-btn"><button id="btn_lov_emp" runat="server" class="btn btn-default" causesvalidation="false" onserverclick="btn_lov_emp_Click">...</button></span></div>
            <asp:RequiredFieldValidator ID="req_emp" runat="server" ControlToValidate="txt_emp" ErrorMessage="Required" ForeColor="Red" /></div>
        <div class="col-md-3">Adjust From <asp:DropDownList ID="ddl_adjst" runat="server" CssClass="form-control" />
            <asp:RequiredFieldValidator ID="req" runat="server" ControlToValidate="ddl_adjst" ErrorMessage="Required" ForeColor="Red" /></div>
        <div class="col-md-3">PF Value <asp:TextBox ID="txt_val" runat="server" CssClass="form-control" /></div>
        <div class="col-md-3">Mark-up <asp:TextBox ID="txt_mrkup" runat="server" CssClass="form-control" /></div>
    </div>
    <div class="row">
        <div class="col-md-3">Loan Amount <asp:TextBox ID="txt_amount" runat="server" CssClass="form-control" onchange="loan_installment()" />
            <asp:RequiredFieldValidator ID="req_amt" runat="server" ControlToValidate="txt_amount" ErrorMessage="Required" ForeColor="Red" /></div>
        <div class="col-md-3">Installments <asp:TextBox ID="txt_no_inst" runat="server" CssClass="form-control" onchange="loan_installment()" />
            <asp:RequiredFieldValidator ID="req_no_ins" runat="server" ControlToValidate="txt_no_inst" ErrorMessage="Required" ForeColor="Red" /></div>
        <div class="col-md-3">Installment Amount <asp:TextBox ID="txt_ints_amt" runat="server" CssClass="form-control" />
            <asp:RequiredFieldValidator ID="req_ins_amt" runat="server" ControlToValidate="txt_ints_amt" ErrorMessage="Required" ForeColor="Red" /></div>
        <div class="col-md-3"><br /><asp:CheckBox ID="chk_alow" runat="server" Text="Allow more than the salary" /></div>
    </div>
    <div class="row">
        <div class="col-md-3">First Payment <asp:TextBox ID="txt_pay_frst_date" runat="server" CssClass="form-control" placeholder="dd-mm-yyyy" />
            <asp:RequiredFieldValidator ID="req_pay_date" runat="server" ControlToValidate="txt_pay_frst_date" ErrorMessage="Required" ForeColor="Red" /></div>
        <div class="col-md-3">Start Date <asp:TextBox ID="txt_strt_date" runat="server" CssClass="form-control" placeholder="dd-mm-yyyy" />
            <asp:RequiredFieldValidator ID="req_st_date" runat="server" ControlToValidate="txt_strt_date" ErrorMessage="Required" ForeColor="Red" /></div>
        <div class="col-md-3">End Date <asp:TextBox ID="txt_end_date" runat="server" CssClass="form-control" placeholder="dd-mm-yyyy" /></div>
        <div class="col-md-3">Loan Type <asp:DropDownList ID="ddl_loan_type" runat="server" CssClass="form-control" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="ddl_loan_type" ErrorMessage="Required" ForeColor="Red" /></div>
    </div>
    <p>Description <asp:TextBox ID="txt_desc" runat="server" CssClass="form-control" /></p>
    <p><asp:Button ID="btn_save" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btn_save_Click" />
        <asp:Button ID="btn_cancel" runat="server" Text="Back" CssClass="btn btn-default" CausesValidation="false" OnClick="btn_cancel_Click" /></p>
    <p><asp:Label ID="lbl_due" runat="server" /></p>
    <asp:GridView ID="GridView2" runat="server" AutoGenerateColumns="false" Visible="false" CssClass="table table-bordered table-condensed"
        OnRowCommand="GridView2_RowCommand" OnRowDataBound="GridView2_RowDataBound">
        <Columns>
            <asp:TemplateField HeaderText="Received"><ItemTemplate><asp:HiddenField ID="hid_loan_dtl" runat="server" Value='<%# Eval("LOAN_DETAIL_ID") %>' />
                <asp:TextBox ID="txt_rcv_date" runat="server" CssClass="form-control" Text='<%# Eval("RECEIVED_DATE") %>' placeholder="dd-mm-yyyy" /></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="Amount"><ItemTemplate><asp:TextBox ID="txt_rcv_amount" runat="server" CssClass="form-control" Text='<%# Eval("AMOUNT") %>' OnTextChanged="txt_rcv_amount_TextChanged" /></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="Mode"><ItemTemplate><asp:HiddenField ID="hid_pay_mode" runat="server" Value='<%# Eval("PAYMENT_MODE") %>' />
                <asp:DropDownList ID="ddl_pay_mode" runat="server" CssClass="form-control" /></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="Mark-up"><ItemTemplate><asp:TextBox ID="txt_mrkup" runat="server" CssClass="form-control" Text='<%# Eval("MARKUP") %>' /></ItemTemplate></asp:TemplateField>
            <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lnk_add" runat="server" CommandName="gadd" Text="Save" CausesValidation="false" />
                <asp:LinkButton ID="lnk_delete" runat="server" CommandName="gDelete" Text="Delete" CausesValidation="false" /></ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
    <script>
        function loan_installment() {
            var a = parseFloat(document.getElementById('<%= txt_amount.ClientID %>').value.replace(/,/g, '')),
                n = parseFloat(document.getElementById('<%= txt_no_inst.ClientID %>').value);
            if (a > 0 && n > 0) document.getElementById('<%= txt_ints_amt.ClientID %>').value = (a / n).toFixed(2);
        }
    </script>
</asp:Content>
