<%@ Page Title="Legal Entity" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.GL_LEGAL_ENTITY.gl_legal_entity" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="scriptManager" runat="server"></asp:ScriptManager>
    <asp:UpdatePanel ID="upMain" runat="server"><ContentTemplate>
    <h3>Legal Entity</h3>
    <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
    <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
    <asp:HiddenField ID="hid_lgl_entity" runat="server" />
    <div class="row form-group">
        <div class="col-sm-4">Business Group <asp:DropDownList ID="ddl_business_grp" runat="server" CssClass="form-control input-sm"></asp:DropDownList></div>
        <div class="col-sm-4"><br /><asp:CheckBox ID="chk_flg" runat="server" Text=" Active" /></div>
    </div>
    <div class="row form-group">
        <div class="col-sm-4"><label id="Label1" runat="server">Legal Entity Name *</label>
            <asp:TextBox ID="txt_lgl_name" runat="server" CssClass="form-control input-sm"></asp:TextBox>
            <asp:RequiredFieldValidator ID="req_lgl_name" runat="server" ControlToValidate="txt_lgl_name" ErrorMessage="Legal entity name is required" ForeColor="Red" Display="Dynamic"></asp:RequiredFieldValidator></div>
        <div class="col-sm-4"><label id="Label2" runat="server">Territory</label><asp:DropDownList ID="ddl_lgl_teritory" runat="server" CssClass="form-control input-sm"></asp:DropDownList></div>
        <div class="col-sm-4"><label id="Label3" runat="server">Identifier</label><asp:TextBox ID="txt_lgl_entity_identif" runat="server" CssClass="form-control input-sm"></asp:TextBox></div>
    </div>
    <div class="row form-group">
        <div class="col-sm-4"><label id="Label4" runat="server">Legal Address</label><asp:HiddenField ID="hid_lgl_add" runat="server" />
            <div class="input-group"><asp:TextBox ID="txt_lgl_add" runat="server" CssClass="form-control input-sm"></asp:TextBox>
            <span class="input-group-btn"><button id="btn_lov_lgl_add" runat="server" type="button" class="btn btn-default btn-sm" causesvalidation="false" onserverclick="btn_lov_lgl_add_Click">...</button></span></div></div>
        <div class="col-sm-4"><label id="Label7" runat="server">Registration Code</label><asp:TextBox ID="txt_reg_code" runat="server" CssClass="form-control input-sm"></asp:TextBox></div>
        <div class="col-sm-4"><label id="Label8" runat="server">Registration Number</label><asp:TextBox ID="txt_reg_no" runat="server" CssClass="form-control input-sm"></asp:TextBox></div>
    </div>
    <div class="row form-group">
        <div class="col-sm-4"><label id="Label5" runat="server">Registration Territory</label><asp:DropDownList ID="ddl_reg_ter" runat="server" CssClass="form-control input-sm"></asp:DropDownList></div>
        <div class="col-sm-4"><label id="Label6" runat="server">Registration Address</label><asp:HiddenField ID="hid_reg_add" runat="server" />
            <div class="input-group"><asp:TextBox ID="txt_reg_add" runat="server" CssClass="form-control input-sm"></asp:TextBox>
            <span class="input-group-btn"><button id="btn_lov_reg_add" runat="server" type="button" class="btn btn-default btn-sm" causesvalidation="false" onserverclick="btn_lov_reg_add_Click">...</button></span></div></div>
    </div>
    <div class="row form-group">
        <div class="col-sm-4"><label id="Label9" runat="server">Establishment Name *</label>
            <asp:TextBox ID="txt_est_name" runat="server" CssClass="form-control input-sm"></asp:TextBox>
            <asp:RequiredFieldValidator ID="req_est_name" runat="server" ControlToValidate="txt_est_name" ErrorMessage="Establishment name is required" ForeColor="Red" Display="Dynamic"></asp:RequiredFieldValidator></div>
        <div class="col-sm-4"><label id="Label10" runat="server">Establishment Number</label><asp:TextBox ID="txt_est_no" runat="server" CssClass="form-control input-sm"></asp:TextBox></div>
        <div class="col-sm-4"><label id="Label12" runat="server">Establishment Address</label><asp:HiddenField ID="hid_est_add" runat="server" />
            <div class="input-group"><asp:TextBox ID="txt_est_add" runat="server" CssClass="form-control input-sm"></asp:TextBox>
            <span class="input-group-btn"><button id="btn_lov_est_add" runat="server" type="button" class="btn btn-default btn-sm" causesvalidation="false" onserverclick="btn_lov_est_add_Click">...</button></span></div></div>
    </div>
    <div class="row form-group">
        <div class="col-sm-4"><label id="Label11" runat="server">Start Date *</label>
            <asp:TextBox ID="txt_strt_date" runat="server" CssClass="form-control input-sm" placeholder="dd-mm-yyyy"></asp:TextBox>
            <asp:RequiredFieldValidator ID="req_strt_date" runat="server" ControlToValidate="txt_strt_date" ErrorMessage="Start date is required" ForeColor="Red" Display="Dynamic"></asp:RequiredFieldValidator></div>
        <div class="col-sm-4"><label id="Label13" runat="server">End Date</label><asp:TextBox ID="txt_end_date" runat="server" CssClass="form-control input-sm" placeholder="dd-mm-yyyy"></asp:TextBox></div>
    </div>
    <asp:Button ID="btn_save" runat="server" Text="Save" CssClass="btn btn-primary btn-sm" OnClick="btn_save_Click" />
    <asp:Button ID="btn_clear" runat="server" Text="Clear" CssClass="btn btn-default btn-sm" CausesValidation="false" OnClick="btn_clear_Click" />
    <asp:Button ID="btn_cancel" runat="server" Text="Cancel" CssClass="btn btn-default btn-sm" CausesValidation="false" OnClick="btn_cancel_Click" />
    </ContentTemplate></asp:UpdatePanel>
</asp:Content>
