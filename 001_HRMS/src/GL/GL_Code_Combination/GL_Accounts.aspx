<%@ Page Title="GL Account" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.GL.GL_Code_Combination.GL_Accounts" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="scriptManager" runat="server"></asp:ScriptManager>
    <asp:UpdatePanel ID="upMain" runat="server"><Triggers><asp:PostBackTrigger ControlID="btn_lov_loc" /></Triggers><ContentTemplate>
    <h3>GL Account</h3>
    <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
    <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
    <h4>Segments</h4>
    <div class="row form-group">
    <asp:Repeater ID="rpt_cost" runat="server" OnItemDataBound="rpt_cost_OnItemDataBound"><ItemTemplate>
        <div class="col-sm-3"><%# Eval("PROMPT") %>
            <asp:HiddenField ID="hid_vs_name" runat="server" Value='<%# Eval("SEG_VALUE_SET") %>' />
            <asp:HiddenField ID="hid_value" runat="server" Value='<%# Eval("VALUE") %>' />
            <asp:DropDownList ID="ddl_r_value" runat="server" CssClass="form-control input-sm"></asp:DropDownList></div>
    </ItemTemplate></asp:Repeater>
    <div class="col-sm-3"><br /><asp:Button ID="btn_rpt_load" runat="server" Text="Make Account" CssClass="btn btn-default btn-sm" CausesValidation="false" OnClick="btn_rpt_load_Click" /></div>
    </div>
    <asp:HiddenField ID="hid_acc" runat="server" />
    <div class="row form-group">
        <div class="col-sm-4">Account *<div class="input-group"><asp:TextBox ID="txt_acc" runat="server" CssClass="form-control input-sm"></asp:TextBox>
            <span class="input-group-btn"><button id="btn_lov_loc" runat="server" type="button" class="btn btn-default btn-sm" causesvalidation="false" onserverclick="btn_lov_parent_acc_Click">...</button></span></div>
            <asp:RequiredFieldValidator ID="req_acc" runat="server" ControlToValidate="txt_acc" ErrorMessage="Required" ForeColor="Red" Display="Dynamic"></asp:RequiredFieldValidator></div>
        <div class="col-sm-4">Account Type<asp:TextBox ID="txt_type" runat="server" CssClass="form-control input-sm"></asp:TextBox></div>
        <div class="col-sm-4">Description *<asp:TextBox ID="txt_desc" runat="server" CssClass="form-control input-sm"></asp:TextBox>
            <asp:RequiredFieldValidator ID="req_desc" runat="server" ControlToValidate="txt_desc" ErrorMessage="Required" ForeColor="Red" Display="Dynamic"></asp:RequiredFieldValidator></div>
    </div>
    <div class="row form-group">
        <div class="col-sm-4">From *<asp:TextBox ID="txt_date_from" runat="server" CssClass="form-control input-sm" placeholder="dd-mm-yyyy"></asp:TextBox>
            <asp:RequiredFieldValidator ID="req_date_from" runat="server" ControlToValidate="txt_date_from" ErrorMessage="Required" ForeColor="Red" Display="Dynamic"></asp:RequiredFieldValidator></div>
        <div class="col-sm-4">To<asp:TextBox ID="txt_date_to" runat="server" CssClass="form-control input-sm" placeholder="dd-mm-yyyy"></asp:TextBox></div>
        <div class="col-sm-4">Alternate Account<asp:TextBox ID="txt_altrnate_acc" runat="server" CssClass="form-control input-sm"></asp:TextBox></div>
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
