<%@ Page Title="Voucher" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.Voucher" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="scriptManager" runat="server"></asp:ScriptManager>
    <asp:UpdatePanel ID="upMain" runat="server"><Triggers><asp:PostBackTrigger ControlID="btn_prnt" /></Triggers><ContentTemplate>
    <h3>Voucher <asp:Label ID="lbl_header" runat="server"></asp:Label></h3>
    <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
    <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
    <div id="div_ddl" runat="server" class="row form-group">
        <div class="col-sm-4">Voucher Template<asp:DropDownList ID="ddl_vch" runat="server" CssClass="form-control input-sm" AutoPostBack="true" OnSelectedIndexChanged="ddl_vch_SelectedIndexChanged"></asp:DropDownList></div>
    </div>
    <asp:HiddenField ID="hid_temp" runat="server" />
    <div id="dv" runat="server" visible="false">
    <asp:HiddenField ID="hid_journal" runat="server" /><asp:HiddenField ID="hid_lbl" runat="server" /><asp:HiddenField ID="hid_post" runat="server" />
    <asp:HiddenField ID="hid_pr_set_id" runat="server" /><asp:HiddenField ID="hid_per" runat="server" /><asp:HiddenField ID="hid_date" runat="server" />
    <div class="row form-group">
        <div class="col-sm-3">Voucher No<asp:TextBox ID="txt_control_total" runat="server" CssClass="form-control input-sm" ReadOnly="true"></asp:TextBox></div>
        <div class="col-sm-3">Journal<asp:TextBox ID="txt_journal" runat="server" CssClass="form-control input-sm"></asp:TextBox>
            <ajaxToolkit:AutoCompleteExtender ID="AutoCompleteExtender1" runat="server" TargetControlID="txt_journal" />
            <asp:RequiredFieldValidator ID="req_journal" runat="server" ControlToValidate="txt_journal" ErrorMessage="Enter the journal" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
        <div class="col-sm-3">Ledger<asp:DropDownList ID="ddl_ledger" runat="server" CssClass="form-control input-sm" OnSelectedIndexChanged="ddl_ledger_SelectedIndexChanged"></asp:DropDownList>
            <asp:RequiredFieldValidator ID="req_ddl_ledger" runat="server" ControlToValidate="ddl_ledger" ErrorMessage="Select the ledger" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
        <div class="col-sm-3">Period<div class="input-group"><asp:TextBox ID="txt_period" runat="server" CssClass="form-control input-sm"></asp:TextBox>
            <span class="input-group-btn"><button id="btn_lov_per" runat="server" type="button" class="btn btn-default btn-sm" causesvalidation="false" onserverclick="btn_lov_per_Click">...</button></span></div>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txt_period" ErrorMessage="Pick the period" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
    </div>
    <div class="row form-group">
        <div class="col-sm-3">Effective Date (dd-mm-yyyy)<asp:TextBox ID="txt_effective_date" runat="server" CssClass="form-control input-sm"></asp:TextBox>
            <asp:RegularExpressionValidator ID="regexpName" runat="server" ControlToValidate="txt_effective_date" ValidationExpression="\d{2}-\d{2}-\d{4}" ErrorMessage="dd-mm-yyyy" Display="Dynamic" ForeColor="Red"></asp:RegularExpressionValidator>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txt_effective_date" ErrorMessage="Enter the date" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
        <div class="col-sm-3"><span id="lbl_cur" runat="server">Currency</span><asp:TextBox ID="txt_currency" runat="server" CssClass="form-control input-sm" ReadOnly="true"></asp:TextBox></div>
        <div class="col-sm-3">Category<asp:TextBox ID="txt_category" runat="server" CssClass="form-control input-sm"></asp:TextBox></div>
        <div class="col-sm-3">Document No<asp:TextBox ID="txt_doc_no" runat="server" CssClass="form-control input-sm"></asp:TextBox></div>
    </div>
    <div class="row form-group">
        <div class="col-sm-3">Balance Type<asp:TextBox ID="txt_balancetype" runat="server" CssClass="form-control input-sm"></asp:TextBox></div>
        <div class="col-sm-3">Tax<asp:TextBox ID="txt_tax" runat="server" CssClass="form-control input-sm"></asp:TextBox></div>
        <div class="col-sm-3">Clearing Company<asp:TextBox ID="txt_clearing_company" runat="server" CssClass="form-control input-sm"></asp:TextBox></div>
        <div class="col-sm-3">Description<asp:TextBox ID="txt_desc" runat="server" CssClass="form-control input-sm"></asp:TextBox>
            <asp:RequiredFieldValidator ID="req_desc" runat="server" ControlToValidate="txt_desc" ErrorMessage="Enter the description" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
    </div>
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="GridView1_RowCommand" OnRowDataBound="GridView1_RowDataBound">
        <Columns>
            <asp:TemplateField HeaderText="Account"><ItemTemplate>
                <asp:Label ID="lbl_id" runat="server" Visible="false" Text='<%# ((System.Data.DataRowView)Container.DataItem).Row.Table.Columns.Contains("JE_LINE_NUM") ? Eval("JE_LINE_NUM") : "" %>'></asp:Label>
                <asp:HiddenField ID="hid_comb" runat="server" Value='<%# Eval("CODE_COMBINATION_ID") %>' />
                <div class="input-group"><asp:TextBox ID="txt_acc" runat="server" CssClass="form-control input-sm" Text='<%# Eval("ACCOUNT_ID") %>'></asp:TextBox>
                <span class="input-group-btn"><asp:Button ID="btn_desc" runat="server" Text="?" CssClass="btn btn-default btn-sm" CausesValidation="false" OnClick="btn_desc_Click" /></span></div>
            </ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="Debit"><ItemTemplate>
                <asp:TextBox ID="txt_debit" runat="server" CssClass="form-control input-sm" Text='<%# Eval("ACCOUNTED_DR") %>' AutoPostBack="true" OnTextChanged="txt_debit_TextChanged"></asp:TextBox>
            </ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="Credit"><ItemTemplate>
                <asp:TextBox ID="txt_credit" runat="server" CssClass="form-control input-sm" Text='<%# Eval("ACCOUNTED_CR") %>' AutoPostBack="true" OnTextChanged="txt_credit_TextChanged"></asp:TextBox>
            </ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="Description"><ItemTemplate>
                <asp:TextBox ID="txt_a_desc" runat="server" CssClass="form-control input-sm" Text='<%# Eval("des") %>'></asp:TextBox>
            </ItemTemplate></asp:TemplateField>
            <asp:TemplateField><ItemTemplate>
                <asp:LinkButton ID="lnk_dlt" runat="server" CssClass="fa fa-trash" ToolTip="Remove the line" CausesValidation="false" OnClick="lnk_dlt_Click"></asp:LinkButton>
            </ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
    <div class="row form-group">
        <div class="col-sm-3">Account<asp:TextBox ID="txt_acc_desc" runat="server" CssClass="form-control input-sm" ReadOnly="true"></asp:TextBox></div>
        <div class="col-sm-3">Total Debit<asp:TextBox ID="txt_dr" runat="server" CssClass="form-control input-sm"></asp:TextBox></div>
        <div class="col-sm-3">Total Credit<asp:TextBox ID="txt_cr" runat="server" CssClass="form-control input-sm"></asp:TextBox>
            <asp:CompareValidator ID="cmp_dr" runat="server" ControlToValidate="txt_cr" ControlToCompare="txt_dr" ErrorMessage="Credit must equal debit" Display="Dynamic" ForeColor="Red"></asp:CompareValidator></div>
    </div>
    <asp:Button ID="btn_save" runat="server" Text="Save" CssClass="btn btn-primary btn-sm" OnClick="btn_save_Click" />
    <asp:Button ID="btn_post" runat="server" Text="Post" CssClass="btn btn-success btn-sm" OnClick="btn_post_Click" />
    <asp:Button ID="btn_prnt" runat="server" Text="Print" CssClass="btn btn-default btn-sm" CausesValidation="false" OnClick="btn_prnt_Click" />
    <asp:Button ID="btn_cancel" runat="server" Text="Back" CssClass="btn btn-default btn-sm" CausesValidation="false" OnClick="btn_cancel_Click" />
    </div>
    </ContentTemplate></asp:UpdatePanel>
</asp:Content>
