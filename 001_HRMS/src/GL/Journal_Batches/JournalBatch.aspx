<%@ Page Title="Journal Batch" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.GL.Journal_Batches.JournalBatch" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Journal Batch</h3>
    <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
    <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
    <asp:HiddenField ID="hid_batch" runat="server" />
    <div class="row form-group">
        <div class="col-sm-4">Batch<asp:TextBox ID="txt_btch" runat="server" CssClass="form-control input-sm"></asp:TextBox></div>
        <div class="col-sm-4">Period<asp:DropDownList ID="ddl_pr" runat="server" CssClass="form-control input-sm"></asp:DropDownList></div>
        <div class="col-sm-4">Balance Type<asp:TextBox ID="txt_blnc_type" runat="server" CssClass="form-control input-sm"></asp:TextBox></div>
    </div>
    <div class="row form-group">
        <div class="col-sm-4">Description<asp:TextBox ID="txt_desc" runat="server" CssClass="form-control input-sm"></asp:TextBox></div>
        <div class="col-sm-4">Control Total<asp:TextBox ID="txt_ctrl_txt" runat="server" CssClass="form-control input-sm"></asp:TextBox></div>
        <div class="col-sm-4">Journal Type<asp:DropDownList ID="ddl_jtype" runat="server" CssClass="form-control input-sm"></asp:DropDownList></div>
    </div>
    <div class="row form-group">
        <div class="col-sm-4">Posting Status<asp:DropDownList ID="ddl_posting" runat="server" CssClass="form-control input-sm"></asp:DropDownList></div>
        <div class="col-sm-4">Funds Status<asp:DropDownList ID="ddl_fnd" runat="server" CssClass="form-control input-sm"></asp:DropDownList></div>
        <div class="col-sm-4">Approval Status<asp:DropDownList ID="ddl_app" runat="server" CssClass="form-control input-sm"></asp:DropDownList></div>
    </div>
    <div class="row form-group">
        <div class="col-sm-4">Created (dd-mm-yyyy)<asp:TextBox ID="txt_created_dt" runat="server" CssClass="form-control input-sm"></asp:TextBox></div>
        <div class="col-sm-4">Posted (dd-mm-yyyy)<asp:TextBox ID="txt_posted_dt" runat="server" CssClass="form-control input-sm"></asp:TextBox></div>
        <div class="col-sm-4">Posted By<asp:TextBox ID="txt_posted_by" runat="server" CssClass="form-control input-sm"></asp:TextBox></div>
    </div>
    <asp:Button ID="btn_sv" runat="server" Text="Save" CssClass="btn btn-primary btn-sm" OnClick="btn_sv_Click" />
    <asp:Button ID="btn_bck" runat="server" Text="Back" CssClass="btn btn-default btn-sm" CausesValidation="false" OnClick="btn_bck_Click" />
</asp:Content>
