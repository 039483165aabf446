<%@ Page Title="Accounting Setup" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.GL_LEGAL_ENTITY.gl_accounting_setup" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="scriptManager" runat="server"></asp:ScriptManager>
    <asp:UpdatePanel ID="upMain" runat="server"><ContentTemplate>
    <h3>Accounting Setup</h3>
    <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
    <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
    <asp:HiddenField ID="hid_led_id" runat="server" />
    <div class="row form-group">
        <div class="col-sm-4">Legal Entity<asp:DropDownList ID="ddl_lgl_entity" runat="server" CssClass="form-control input-sm"></asp:DropDownList></div>
        <div class="col-sm-4">Ledger Name *<asp:TextBox ID="txt_led_name" runat="server" CssClass="form-control input-sm"></asp:TextBox><asp:RequiredFieldValidator ID="req_led_name" runat="server" ControlToValidate="txt_led_name" ErrorMessage="Required" ForeColor="Red" Display="Dynamic"></asp:RequiredFieldValidator></div>
        <div class="col-sm-4">Ledger Category<asp:TextBox ID="txt_led_cat_code" runat="server" CssClass="form-control input-sm"></asp:TextBox></div>
    </div>
    <div class="row form-group">
        <div class="col-sm-4">Description *<asp:TextBox ID="txt_led_desc" runat="server" CssClass="form-control input-sm"></asp:TextBox><asp:RequiredFieldValidator ID="req_led_desc" runat="server" ControlToValidate="txt_led_desc" ErrorMessage="Required" ForeColor="Red" Display="Dynamic"></asp:RequiredFieldValidator></div>
        <div class="col-sm-4">Chart of Accounts<asp:DropDownList ID="ddl_coa" runat="server" CssClass="form-control input-sm"></asp:DropDownList></div>
        <div class="col-sm-4">Currency<asp:DropDownList ID="ddl_curr" runat="server" CssClass="form-control input-sm"></asp:DropDownList></div>
    </div>
    <div class="row form-group">
        <div class="col-sm-4">Accounting Calendar *<asp:DropDownList ID="ddl_prd_set" runat="server" CssClass="form-control input-sm" AutoPostBack="true" OnSelectedIndexChanged="ddl_prd_set_SelectedIndexChanged"></asp:DropDownList><asp:RequiredFieldValidator ID="req_prd_set" runat="server" ControlToValidate="ddl_prd_set" ErrorMessage="Required" ForeColor="Red" Display="Dynamic"></asp:RequiredFieldValidator></div>
        <div class="col-sm-4">Period Type<asp:TextBox ID="txt_per_type" runat="server" CssClass="form-control input-sm"></asp:TextBox></div>
        <div class="col-sm-4">First Opened Period *<asp:HiddenField ID="hid_per_name" runat="server" /><div class="input-group"><asp:TextBox ID="txt_per_name" runat="server" CssClass="form-control input-sm"></asp:TextBox><span class="input-group-btn"><button id="btn_lov_per_sets" runat="server" type="button" class="btn btn-default btn-sm" causesvalidation="false" onserverclick="btn_lov_per_sets_Click">...</button></span></div><asp:RequiredFieldValidator ID="req_per_name" runat="server" ControlToValidate="txt_per_name" ErrorMessage="Required" ForeColor="Red" Display="Dynamic"></asp:RequiredFieldValidator></div>
    </div>
    <div class="row form-group">
        <div class="col-sm-4">Code Combination<asp:TextBox ID="txt_code_com" runat="server" CssClass="form-control input-sm"></asp:TextBox></div>
        <div class="col-sm-4">Subledger Accounting Method<asp:HiddenField ID="hid_sub_acc_mth" runat="server" /><div class="input-group"><asp:TextBox ID="txt_sub_acc_mth" runat="server" CssClass="form-control input-sm"></asp:TextBox><span class="input-group-btn"><button id="btn_sub_acc_mth" runat="server" type="button" class="btn btn-default btn-sm" causesvalidation="false">...</button></span></div></div>
        <div class="col-sm-4">Journal Entry Language<asp:HiddenField ID="hid_jr_entry_lng" runat="server" /><div class="input-group"><asp:TextBox ID="txt_jr_entry_lng" runat="server" CssClass="form-control input-sm"></asp:TextBox><span class="input-group-btn"><button id="btn_jr_entry_lng" runat="server" type="button" class="btn btn-default btn-sm" causesvalidation="false">...</button></span></div></div>
    </div>
    <div class="row form-group">
        <div class="col-sm-4">Entered Currency Balancing Account<asp:HiddenField ID="hid_ent_curr_bal_acc" runat="server" /><div class="input-group"><asp:TextBox ID="txt_ent_curr_bal_acc" runat="server" CssClass="form-control input-sm"></asp:TextBox><span class="input-group-btn"><button id="btn_ent_curr_bal_acc" runat="server" type="button" class="btn btn-default btn-sm" causesvalidation="false" onserverclick="btn_ent_curr_bal_acc_ServerClick">...</button></span></div></div>
        <div class="col-sm-4"><asp:CheckBox ID="chk_use_csh" runat="server" Text=" Use Cash Basis Accounting" /></div>
        <div class="col-sm-4"><asp:CheckBox ID="chk_bal_subledg_ent" runat="server" Text=" Balance Subledger Entries by Ledger Currency" /></div>
    </div>
    <div class="row form-group">
        <div class="col-sm-4">Retained Earnings Account *<asp:HiddenField ID="hid_ret_earn" runat="server" /><div class="input-group"><asp:TextBox ID="txt_ret_earn" runat="server" CssClass="form-control input-sm"></asp:TextBox><span class="input-group-btn"><button id="btn_ret_earn" runat="server" type="button" class="btn btn-default btn-sm" causesvalidation="false" onserverclick="btn_ret_earn_ServerClick">...</button></span></div><asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="txt_ret_earn" ErrorMessage="Required" ForeColor="Red" Display="Dynamic"></asp:RequiredFieldValidator></div>
        <div class="col-sm-4"><asp:CheckBox ID="chk_nt_cl_bal" runat="server" Text=" Net Closing Balance Journal" /></div>
        <div class="col-sm-4">Suspense Account<asp:HiddenField ID="hid_susp_acc" runat="server" /><div class="input-group"><asp:TextBox ID="txt_susp_acc" runat="server" CssClass="form-control input-sm"></asp:TextBox><span class="input-group-btn"><button id="btn_susp_acc" runat="server" type="button" class="btn btn-default btn-sm" causesvalidation="false">...</button></span></div></div>
    </div>
    <div class="row form-group">
        <div class="col-sm-4">Rounding Differences Account<asp:HiddenField ID="hid_round_dif" runat="server" /><div class="input-group"><asp:TextBox ID="txt_round_dif" runat="server" CssClass="form-control input-sm"></asp:TextBox><span class="input-group-btn"><button id="btn_round_dif" runat="server" type="button" class="btn btn-default btn-sm" causesvalidation="false" onserverclick="btn_round_dif_ServerClick">...</button></span></div></div>
        <div class="col-sm-4"><asp:CheckBox ID="chk_enb_intra_bal" runat="server" Text=" Enable Intercompany Balancing" /></div>
        <div class="col-sm-4"><asp:CheckBox ID="chk_enb_jr_app" runat="server" Text=" Enable Journal Approval" /></div>
    </div>
    <div class="row form-group">
        <div class="col-sm-4"><asp:CheckBox ID="chk_enb_jr_ent_tx" runat="server" Text=" Enable Journal Entry Tax" /></div>
        <div class="col-sm-4">Default Period End Rate Type<asp:HiddenField ID="hid_def_pr_endrr_typ" runat="server" /><div class="input-group"><asp:TextBox ID="txt_def_pr_endrr_typ" runat="server" CssClass="form-control input-sm"></asp:TextBox><span class="input-group-btn"><button id="btn_def_pr_endrr_typ" runat="server" type="button" class="btn btn-default btn-sm" causesvalidation="false" onserverclick="btn_def_pr_endrr_typ_ServerClick">...</button></span></div></div>
        <div class="col-sm-4">Default Period Average Rate Type<asp:HiddenField ID="hid_def_avg_rt_typ" runat="server" /><div class="input-group"><asp:TextBox ID="txt_def_avg_rt_typ" runat="server" CssClass="form-control input-sm"></asp:TextBox><span class="input-group-btn"><button id="btn_def_avg_rt_typ" runat="server" type="button" class="btn btn-default btn-sm" causesvalidation="false" onserverclick="btn_def_avg_rt_typ_ServerClick">...</button></span></div></div>
    </div>
    <div class="row form-group">
        <div class="col-sm-4">Cumulative Translation Adjustment Account<asp:HiddenField ID="hid_cuml_trans" runat="server" /><div class="input-group"><asp:TextBox ID="txt_cuml_trans" runat="server" CssClass="form-control input-sm"></asp:TextBox><span class="input-group-btn"><button id="btn_cuml_trans" runat="server" type="button" class="btn btn-default btn-sm" causesvalidation="false" onserverclick="btn_cuml_trans_ServerClick">...</button></span></div></div>
        <div class="col-sm-4"><asp:CheckBox ID="chk_enb_recn" runat="server" Text=" Enable Reconciliation" /></div>
        <div class="col-sm-4"><asp:CheckBox ID="chk_enb_bdgt_ctrl" runat="server" Text=" Enable Budgetary Control" /></div>
    </div>
    <div class="row form-group">
        <div class="col-sm-4"><asp:CheckBox ID="chk_req_bdgt_jr" runat="server" Text=" Require Budget Journals" /></div>
        <div class="col-sm-4">Reserve for Encumbrance Account<asp:HiddenField ID="hid_resrv_ecumb_acc" runat="server" /><div class="input-group"><asp:TextBox ID="txt_resrv_ecumb_acc" runat="server" CssClass="form-control input-sm"></asp:TextBox><span class="input-group-btn"><button id="btn_resrv_ecumb_acc" runat="server" type="button" class="btn btn-default btn-sm" causesvalidation="false">...</button></span></div></div>
    </div>
    <div class="row form-group">
        <div class="col-sm-4">Start Date *<asp:TextBox ID="txt_strt_date" runat="server" CssClass="form-control input-sm"></asp:TextBox><asp:RequiredFieldValidator ID="req_strt_date" runat="server" ControlToValidate="txt_strt_date" ErrorMessage="Required" ForeColor="Red" Display="Dynamic"></asp:RequiredFieldValidator></div>
        <div class="col-sm-4">End Date<asp:TextBox ID="txt_end_date" runat="server" CssClass="form-control input-sm"></asp:TextBox></div>
    </div>
    <asp:Repeater ID="add_info" runat="server"><ItemTemplate>
        <div class="col-sm-4"><%# Eval("COL_NAME") %><asp:HiddenField ID="hid_field_name" runat="server" Value='<%# Eval("COL_NAME") %>' />
            <asp:TextBox ID="txt_r_value" runat="server" CssClass="form-control input-sm" Text='<%# Eval("value") %>'></asp:TextBox></div>
    </ItemTemplate></asp:Repeater>
    <div class="clearfix"></div>
    <asp:Button ID="btn_save" runat="server" Text="Save" CssClass="btn btn-primary btn-sm" OnClick="btn_save_Click" />
    <asp:Button ID="btn_clear" runat="server" Text="Clear" CssClass="btn btn-default btn-sm" CausesValidation="false" OnClick="btn_clear_Click" />
    <asp:Button ID="btn_cancel" runat="server" Text="Cancel" CssClass="btn btn-default btn-sm" CausesValidation="false" OnClick="btn_cancel_Click" />
    </ContentTemplate></asp:UpdatePanel>
</asp:Content>
