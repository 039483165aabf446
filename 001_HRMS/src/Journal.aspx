<%@ Page Title="Journal" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.Journal" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="scriptManager" runat="server"></asp:ScriptManager>
    <asp:UpdatePanel ID="upMain" runat="server"><Triggers><asp:PostBackTrigger ControlID="btn_prnt" /></Triggers><ContentTemplate>
    <h3>Journal</h3>
    <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
    <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
    <asp:HiddenField ID="hid_journal" runat="server" /><asp:HiddenField ID="hid_lbl" runat="server" /><asp:HiddenField ID="hid_post" runat="server" />
    <asp:HiddenField ID="hid_fr_cur" runat="server" /><asp:HiddenField ID="hid_payroll" runat="server" /><asp:HiddenField ID="hid_pr_set_id" runat="server" />
    <asp:HiddenField ID="hid_per" runat="server" /><asp:HiddenField ID="hid_date" runat="server" /><asp:HiddenField ID="row_id" runat="server" />
    <div class="row form-group">
        <div class="col-sm-3">Voucher No<asp:TextBox ID="txt_control_total" runat="server" CssClass="form-control input-sm" ReadOnly="true"></asp:TextBox></div>
        <div class="col-sm-3">Journal<asp:TextBox ID="txt_journal" runat="server" CssClass="form-control input-sm"></asp:TextBox>
            <asp:RequiredFieldValidator ID="req_journal" runat="server" ControlToValidate="txt_journal" ErrorMessage="Enter the journal" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
        <div class="col-sm-3">Ledger<asp:DropDownList ID="ddl_ledger" runat="server" CssClass="form-control input-sm" AutoPostBack="true" OnSelectedIndexChanged="ddl_ledger_SelectedIndexChanged"></asp:DropDownList>
            <asp:RequiredFieldValidator ID="req_ddl_ledger" runat="server" ControlToValidate="ddl_ledger" ErrorMessage="Select the ledger" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
        <div class="col-sm-3">Period<asp:DropDownList ID="ddl_periods" runat="server" Visible="false"></asp:DropDownList>
            <div class="input-group"><asp:TextBox ID="txt_period" runat="server" CssClass="form-control input-sm"></asp:TextBox>
            <span class="input-group-btn"><button id="btn_lov_per" runat="server" type="button" class="btn btn-default btn-sm" causesvalidation="false" onserverclick="btn_lov_per_Click">...</button></span></div>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txt_period" ErrorMessage="Pick the period" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
    </div>
    <div class="row form-group">
        <div class="col-sm-3">Effective Date (dd-mm-yyyy)<asp:TextBox ID="txt_effective_date" runat="server" CssClass="form-control input-sm" OnTextChanged="txt_effective_date_TextChanged"></asp:TextBox>
            <asp:RegularExpressionValidator ID="regexpName" runat="server" ControlToValidate="txt_effective_date" ValidationExpression="\d{2}-\d{2}-\d{4}" ErrorMessage="dd-mm-yyyy" Display="Dynamic" ForeColor="Red"></asp:RegularExpressionValidator>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txt_effective_date" ErrorMessage="Enter the date" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
        <div class="col-sm-3"><span id="lbl_cur" runat="server">Currency</span><asp:TextBox ID="txt_currency" runat="server" CssClass="form-control input-sm" ReadOnly="true"></asp:TextBox>
            <div id="div_chng_cur" runat="server"><button id="btn_chng_curr" runat="server" type="button" class="btn btn-link btn-sm" onclick="document.querySelector('[id$=_curr]').style.display='block';">Change currency</button></div></div>
        <div class="col-sm-3">Category<asp:TextBox ID="txt_category" runat="server" Visible="false"></asp:TextBox><asp:DropDownList ID="ddl_cat" runat="server" CssClass="form-control input-sm"></asp:DropDownList></div>
        <div class="col-sm-3">Source<asp:DropDownList ID="ddl_source" runat="server" CssClass="form-control input-sm" AutoPostBack="true" OnSelectedIndexChanged="ddl_source_SelectedIndexChanged"></asp:DropDownList></div>
    </div>
    <div class="row form-group">
        <div class="col-sm-3">Balance Type<asp:TextBox ID="txt_balancetype" runat="server" CssClass="form-control input-sm"></asp:TextBox></div>
        <div class="col-sm-3">Document No<asp:TextBox ID="txt_doc_no" runat="server" CssClass="form-control input-sm"></asp:TextBox></div>
        <div class="col-sm-3">Tax<asp:TextBox ID="txt_tax" runat="server" CssClass="form-control input-sm"></asp:TextBox></div>
        <div class="col-sm-3">Clearing Company<asp:TextBox ID="txt_clearing_company" runat="server" CssClass="form-control input-sm"></asp:TextBox></div>
    </div>
    <div class="row form-group">
        <div class="col-sm-3">Batch<asp:DropDownList ID="ddl_batch" runat="server" CssClass="form-control input-sm"></asp:DropDownList></div>
        <div class="col-sm-6">Description<asp:TextBox ID="txt_desc" runat="server" CssClass="form-control input-sm"></asp:TextBox>
            <asp:RequiredFieldValidator ID="req_desc" runat="server" ControlToValidate="txt_desc" ErrorMessage="Enter the description" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
        <div class="col-sm-3">Status<asp:TextBox ID="txt_status" runat="server" CssClass="form-control input-sm"></asp:TextBox></div>
    </div>
    <div id="curr" runat="server" class="row form-group" style="display:none">
        <div class="col-sm-3">Currency<asp:DropDownList ID="ddl_curr" runat="server" CssClass="form-control input-sm" AutoPostBack="true" OnSelectedIndexChanged="ddl_curr_SelectedIndexChanged"></asp:DropDownList></div>
        <div class="col-sm-3">Rate Type<asp:DropDownList ID="ddl_type" runat="server" CssClass="form-control input-sm"></asp:DropDownList></div>
        <div class="col-sm-2">Rate Date<asp:TextBox ID="txt_date" runat="server" CssClass="form-control input-sm" AutoPostBack="true" OnTextChanged="txt_date_TextChanged"></asp:TextBox></div>
        <div class="col-sm-2">Rate<asp:TextBox ID="txt_rate" runat="server" CssClass="form-control input-sm"></asp:TextBox></div>
        <div id="div_rst_cur" runat="server" class="col-sm-2" style="display:none"><br /><button id="btn_reset_curr" runat="server" type="button" class="btn btn-link btn-sm" causesvalidation="false" onserverclick="btn_reset_curr_Click">Reset currency</button></div>
        <asp:TextBox ID="txt_curr_conversion_date" runat="server" Visible="false"></asp:TextBox><asp:TextBox ID="txt_dtl_period" runat="server" Visible="false"></asp:TextBox><asp:TextBox ID="txt_method" runat="server" Visible="false"></asp:TextBox>
    </div>
    <asp:Repeater ID="add_info" runat="server"><ItemTemplate>
        <asp:HiddenField ID="hid_field_name" runat="server" Value='<%# Eval("col_name") %>' /><asp:TextBox ID="txt_r_value" runat="server" Text='<%# Eval("value") %>'></asp:TextBox>
    </ItemTemplate></asp:Repeater>
    <h4>Account segments</h4>
    <div class="row form-group">
    <asp:Repeater ID="rpt_cost" runat="server" OnItemDataBound="rpt_cost_OnItemDataBound"><ItemTemplate>
        <div class="col-sm-3"><%# Eval("PROMPT") %>
            <asp:HiddenField ID="hid_vs_name" runat="server" Value='<%# Eval("SEG_VALUE_SET") %>' />
            <asp:HiddenField ID="hid_value" runat="server" Value='<%# Eval("VALUE") %>' />
            <asp:DropDownList ID="ddl_r_value" runat="server" CssClass="form-control input-sm"></asp:DropDownList></div>
    </ItemTemplate></asp:Repeater>
    <div class="col-sm-3"><br /><asp:Button ID="btn_rpt_load" runat="server" Text="Make Account" CssClass="btn btn-default btn-sm" CausesValidation="false" OnClick="btn_rpt_load_Click" /></div>
    </div>
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="GridView1_RowCommand" OnRowDataBound="GridView1_RowDataBound" OnRowDeleting="GridView1_RowDeleting">
        <Columns>
            <asp:TemplateField HeaderText="Account"><ItemTemplate>
                <asp:Label ID="lbl_id" runat="server" Text='<%# Eval("JE_LINE_NUM") %>' Visible="false"></asp:Label>
                <asp:HiddenField ID="hid_acc" runat="server" /><asp:HiddenField ID="hid_comb" runat="server" Value='<%# Eval("CODE_COMBINATION_ID") %>' />
                <asp:HiddenField ID="hf_desc" runat="server" Value='<%# Eval("desc") %>' /><asp:HiddenField ID="hid_acc_desc" runat="server" />
                <asp:HiddenField ID="hid_ldgr" runat="server" Value='<%# Eval("LEDGER_ID") %>' />
                <div class="input-group"><asp:TextBox ID="txt_acc" runat="server" CssClass="form-control input-sm" Text='<%# Eval("ACCOUNT_ID") %>' onfocus='<%# "document.querySelector(\"[id$=_row_id]\").value=" + Container.DataItemIndex %>'></asp:TextBox>
                <span class="input-group-btn"><asp:LinkButton ID="btn_lov" runat="server" Text="..." CssClass="btn btn-default btn-sm" CausesValidation="false" OnClick="btn_lov_Click"></asp:LinkButton>
                <asp:LinkButton ID="btn_desc" runat="server" Text="?" CssClass="btn btn-default btn-sm" CausesValidation="false" OnClick="btn_desc_Click"></asp:LinkButton></span></div>
            </ItemTemplate></asp:TemplateField>
            <asp:TemplateField><HeaderTemplate><asp:Label ID="dbt" runat="server" Text="Debit"></asp:Label></HeaderTemplate><ItemTemplate>
                <asp:TextBox ID="txt_debit" runat="server" CssClass="form-control input-sm" Text='<%# Eval("ACCOUNTED_DR") %>' AutoPostBack="true" OnTextChanged="txt_debit_TextChanged"></asp:TextBox>
            </ItemTemplate></asp:TemplateField>
            <asp:TemplateField><HeaderTemplate><asp:Label ID="crdt" runat="server" Text="Credit"></asp:Label></HeaderTemplate><ItemTemplate>
                <asp:TextBox ID="txt_credit" runat="server" CssClass="form-control input-sm" Text='<%# Eval("ACCOUNTED_CR") %>' AutoPostBack="true" OnTextChanged="txt_credit_TextChanged"></asp:TextBox>
            </ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="Description"><ItemTemplate>
                <asp:TextBox ID="txt_a_desc" runat="server" CssClass="form-control input-sm" Text='<%# Eval("des") %>'></asp:TextBox>
            </ItemTemplate></asp:TemplateField>
            <asp:TemplateField><ItemTemplate>
                <asp:LinkButton ID="lnk_add" runat="server" CommandName="g_add" CssClass="fa fa-plus" ToolTip="Add a line" CausesValidation="false"></asp:LinkButton>
                <asp:LinkButton ID="lnk_dlt" runat="server" CssClass="fa fa-trash" ToolTip="Remove the line" CausesValidation="false" OnClick="lnk_dlt_Click"></asp:LinkButton>
            </ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
    <div class="row form-group">
        <div class="col-sm-3">Account<asp:TextBox ID="txt_acc_desc" runat="server" CssClass="form-control input-sm" ReadOnly="true"></asp:TextBox></div>
        <div class="col-sm-3">Total Debit<asp:TextBox ID="txt_dr" runat="server" CssClass="form-control input-sm"></asp:TextBox></div>
        <div class="col-sm-3">Total Credit<asp:TextBox ID="txt_cr" runat="server" CssClass="form-control input-sm"></asp:TextBox>
            <asp:CompareValidator ID="cmp_dr" runat="server" ControlToValidate="txt_cr" ControlToCompare="txt_dr" ValidationGroup="post" ErrorMessage="Credit must equal debit" Display="Dynamic" ForeColor="Red"></asp:CompareValidator></div>
    </div>
    <asp:Button ID="btn_save" runat="server" Text="Save" CssClass="btn btn-primary btn-sm" OnClick="btn_save_Click" />
    <asp:Button ID="btn_save_dtl" runat="server" Text="Check Lines" CssClass="btn btn-default btn-sm" CausesValidation="false" OnClick="btn_save_dtl_Click" />
    <asp:Button ID="btn_post" runat="server" Text="Post" CssClass="btn btn-success btn-sm" Visible="false" ValidationGroup="post" OnClick="btn_post_Click" />
    <asp:Button ID="btn_rev" runat="server" Text="Reverse" CssClass="btn btn-warning btn-sm" Visible="false" CausesValidation="false" OnClick="btn_rev_Click" />
    <asp:Button ID="btn_roll_bck" runat="server" Text="Roll Back" CssClass="btn btn-danger btn-sm" Visible="false" CausesValidation="false" OnClick="btn_roll_bck_Click" />
    <asp:Button ID="btn_prnt" runat="server" Text="Print" CssClass="btn btn-default btn-sm" CausesValidation="false" OnClick="btn_prnt_Click" />
    <asp:Button ID="btn_detail" runat="server" Text="Line Detail" CssClass="btn btn-default btn-sm" CausesValidation="false" OnClick="btn_detail_Click" />
    <asp:Button ID="btn_cl" runat="server" Text="Clear" CssClass="btn btn-default btn-sm" CausesValidation="false" OnClick="btn_cl_Click" />
    <asp:Button ID="btn_clear" runat="server" Text="New" CssClass="btn btn-default btn-sm" CausesValidation="false" OnClick="btn_clear_Click" />
    <asp:Button ID="btn_cancel" runat="server" Text="Back" CssClass="btn btn-default btn-sm" CausesValidation="false" OnClick="btn_cancel_Click" />
    </ContentTemplate></asp:UpdatePanel>
</asp:Content>
