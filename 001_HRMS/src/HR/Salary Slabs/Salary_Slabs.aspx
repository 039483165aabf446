<%@ Page Title="Salary Slab" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.Salary_Slabs" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Salary Slab</h3>
    <div id="divMessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
    <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
    <div class="panel panel-default"><div class="panel-body">
        <asp:HiddenField ID="hid_slab" runat="server" />
        <div class="row">
            <div class="col-sm-4 form-group"><label>Business group</label>
                <asp:DropDownList ID="ddl_bg" runat="server" CssClass="form-control"></asp:DropDownList>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator_ddl_bg" runat="server" ControlToValidate="ddl_bg" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
            <div class="col-sm-4 form-group"><label>Grade</label>
                <asp:DropDownList ID="ddl_grd" runat="server" CssClass="form-control"></asp:DropDownList>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator_ddl_grd" runat="server" ControlToValidate="ddl_grd" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
            <div class="col-sm-4 form-group"><label>Increment</label>
                <asp:TextBox ID="txt_inc" runat="server" CssClass="form-control"></asp:TextBox></div>
        </div>
        <div class="row">
            <div class="col-sm-3 form-group"><label>Range from</label>
                <asp:TextBox ID="txt_rng_frm" runat="server" CssClass="form-control"></asp:TextBox>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator_txt_rng_frm" runat="server" ControlToValidate="txt_rng_frm" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
            <div class="col-sm-3 form-group"><label>Range to</label>
                <asp:TextBox ID="txt_rng_to" runat="server" CssClass="form-control"></asp:TextBox>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator_txt_rng_to" runat="server" ControlToValidate="txt_rng_to" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
            <div class="col-sm-3 form-group"><label>From (dd-mm-yyyy)</label>
                <asp:TextBox ID="txt_date_frm" runat="server" CssClass="form-control"></asp:TextBox>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator_txt_date_frm" runat="server" ControlToValidate="txt_date_frm" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
            <div class="col-sm-3 form-group"><label>To</label>
                <asp:TextBox ID="txt_date_to" runat="server" CssClass="form-control"></asp:TextBox></div>
        </div>
        <asp:Button ID="btn_save" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btn_save_Click" />
        <a id="btn_modal_popup" runat="server" href="#slab_modal" data-toggle="modal" class="btn btn-primary">Save</a>
        <asp:Button ID="btn_bck" runat="server" Text="Back" CssClass="btn btn-default" OnClick="btn_bck_Click" CausesValidation="false" />
    </div></div>
    <div id="slab_modal" class="modal fade" role="dialog"><div class="modal-dialog modal-sm"><div class="modal-content">
        <div class="modal-body">Keep the slab's history (Update, from tomorrow) or change it as it stands (Correct)?</div>
        <div class="modal-footer">
            <asp:Button ID="btn_update" runat="server" Text="Update" CssClass="btn btn-primary" OnClick="btn_update_Click" />
            <asp:Button ID="btn_correct" runat="server" Text="Correct" CssClass="btn btn-default" OnClick="btn_save_Click" />
        </div>
    </div></div></div>
</asp:Content>
