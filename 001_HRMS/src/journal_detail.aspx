<%@ Page Title="Journal Line" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.GL.Voucher.journal_detail" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Journal Line</h3>
    <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
    <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
    <asp:HiddenField ID="hid_detail" runat="server" /><asp:HiddenField ID="hid_allias" runat="server" />
    <div class="row form-group">
        <div class="col-sm-3">Account<div class="input-group"><asp:TextBox ID="txt_account" runat="server" CssClass="form-control input-sm"></asp:TextBox>
            <span class="input-group-btn"><button id="btn_lov" runat="server" type="button" class="btn btn-default btn-sm" onserverclick="btn_lov_Click">...</button></span></div></div>
        <div class="col-sm-3">Debit<asp:TextBox ID="txt_debit" runat="server" CssClass="form-control input-sm"></asp:TextBox></div>
        <div class="col-sm-3">Credit<asp:TextBox ID="txt_credit" runat="server" CssClass="form-control input-sm"></asp:TextBox></div>
        <div class="col-sm-3">Description<asp:TextBox ID="txt_dtl_desc" runat="server" CssClass="form-control input-sm"></asp:TextBox></div>
    </div>
    <asp:Button ID="btn_save" runat="server" Text="Save" CssClass="btn btn-primary btn-sm" OnClick="btn_save_Click" />
    <asp:Button ID="btn_bck" runat="server" Text="Back" CssClass="btn btn-default btn-sm" OnClick="btn_bck_Click" />
</asp:Content>
