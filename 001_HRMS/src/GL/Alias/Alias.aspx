<%@ Page Title="Account Alias" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.GL.Alias.Alias" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Account Alias</h3>
    <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
    <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
    <asp:HiddenField ID="hid_app_id" runat="server" />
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
    <div class="row form-group">
        <div class="col-sm-4">Alias<asp:TextBox ID="txt_alias" runat="server" CssClass="form-control input-sm"></asp:TextBox></div>
        <div class="col-sm-4">Account<div class="input-group"><asp:TextBox ID="txt_temp" runat="server" CssClass="form-control input-sm"></asp:TextBox>
            <span class="input-group-btn"><button id="btn_lov_loc" runat="server" type="button" class="btn btn-default btn-sm">...</button></span></div></div>
        <div class="col-sm-4">Description<asp:TextBox ID="txt_desc" runat="server" CssClass="form-control input-sm"></asp:TextBox></div>
    </div>
    <asp:Button ID="btn_save" runat="server" Text="Save" CssClass="btn btn-primary btn-sm" OnClick="btn_save_Click" />
    <asp:Button ID="btn_cancel" runat="server" Text="Cancel" CssClass="btn btn-default btn-sm" CausesValidation="false" OnClick="btn_cancel_Click" />
</asp:Content>
