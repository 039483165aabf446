<%@ Page Title="Value" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.GL.ChartOfAccount.FND_FLEX_VALUES_detail" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="scriptManager" runat="server"></asp:ScriptManager>
    <asp:UpdatePanel ID="upMain" runat="server"><ContentTemplate>
    <ol class="breadcrumb"><li><a id="home" runat="server" href="/GL/ChartOfAccount/FND_FLEX_VALUES_Index.aspx">Chart of Accounts</a></li><li><a id="coa_url" runat="server" href="#">Structure</a></li><li>Value</li></ol>
    <h3>Value</h3>
    <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
    <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
    <asp:HiddenField ID="hid_flx_value_id" runat="server" />
    <div class="row form-group">
        <div class="col-sm-4">Value *<asp:TextBox ID="txt_val" runat="server" CssClass="form-control input-sm"></asp:TextBox><asp:RequiredFieldValidator ID="req_val" runat="server" ControlToValidate="txt_val" ErrorMessage="Required" ForeColor="Red" Display="Dynamic"></asp:RequiredFieldValidator></div>
        <div class="col-sm-4">Meaning *<asp:TextBox ID="txt_flx_val_mean" runat="server" CssClass="form-control input-sm"></asp:TextBox><asp:RequiredFieldValidator ID="req_flx_val_mean" runat="server" ControlToValidate="txt_flx_val_mean" ErrorMessage="Required" ForeColor="Red" Display="Dynamic"></asp:RequiredFieldValidator><asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="txt_flx_val_mean" Operator="DataTypeCheck" Type="String" Display="Dynamic"></asp:CompareValidator></div>
        <div class="col-sm-4">Description *<asp:TextBox ID="txt_desc" runat="server" CssClass="form-control input-sm"></asp:TextBox><asp:RequiredFieldValidator ID="req_desc" runat="server" ControlToValidate="txt_desc" ErrorMessage="Required" ForeColor="Red" Display="Dynamic"></asp:RequiredFieldValidator></div>
    </div>
    <div class="row form-group">
        <div class="col-sm-4">Structure Hierarchy<asp:TextBox ID="txt_str_her_name" runat="server" CssClass="form-control input-sm"></asp:TextBox></div>
        <div class="col-sm-4">Parent Account<asp:HiddenField ID="hid_parent_acount" runat="server" /><div class="input-group"><asp:TextBox ID="txt_parent_account" runat="server" CssClass="form-control input-sm"></asp:TextBox><span class="input-group-btn"><button id="btn_lov_parent_acc" runat="server" type="button" class="btn btn-default btn-sm" causesvalidation="false" onserverclick="btn_lov_parent_acc_Click">...</button></span></div></div>
        <div class="col-sm-4">Parent<asp:DropDownList ID="ddl_pr_acc" runat="server" CssClass="form-control input-sm"></asp:DropDownList></div>
    </div>
    <div class="row form-group">
        <div class="col-sm-4">Hierarchy Level<asp:TextBox ID="txt_her_lvl" runat="server" CssClass="form-control input-sm"></asp:TextBox></div>
        <div class="col-sm-4">Account Type<asp:DropDownList ID="ddl_acc_type" runat="server" CssClass="form-control input-sm"></asp:DropDownList></div>
        <div class="col-sm-4">From<asp:TextBox ID="txt_fromdate" runat="server" CssClass="form-control input-sm" placeholder="dd-mm-yyyy"></asp:TextBox></div>
    </div>
    <div class="row form-group">
        <div class="col-sm-4">To<asp:TextBox ID="txt_todate" runat="server" CssClass="form-control input-sm" placeholder="dd-mm-yyyy"></asp:TextBox></div>
        <div class="col-sm-4"><asp:CheckBox ID="chk_sum_flg" runat="server" Text=" Summary" /> <asp:CheckBox ID="chk_allow_budg" runat="server" Text=" Allow Budgeting" /> <asp:CheckBox ID="chk_allow_post" runat="server" Text=" Allow Posting" /></div>
        <div class="col-sm-4"><asp:CheckBox ID="chk_reconcile" runat="server" Text=" Reconcile" /> <asp:CheckBox ID="chk_thrd_prty_acc" runat="server" Text=" Third Party Control Account" /></div>
    </div>
    <asp:Repeater ID="add_info" runat="server"><ItemTemplate>
        <div class="col-sm-4"><%# Eval("COL_NAME") %><asp:HiddenField ID="hid_field_name" runat="server" Value='<%# Eval("COL_NAME") %>' />
            <asp:TextBox ID="txt_r_value" runat="server" CssClass="form-control input-sm" Text='<%# Eval("value") %>'></asp:TextBox></div>
    </ItemTemplate></asp:Repeater>
    <div class="clearfix"></div>
    <asp:Button ID="btn_save" runat="server" Text="Save" CssClass="btn btn-primary btn-sm" OnClick="btn_save_Click" />
    <asp:Button ID="btn_cancel" runat="server" Text="Cancel" CssClass="btn btn-default btn-sm" CausesValidation="false" OnClick="btn_cancel_Click" />
    </ContentTemplate></asp:UpdatePanel>
</asp:Content>
