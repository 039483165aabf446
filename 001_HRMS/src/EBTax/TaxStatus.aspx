<%@ Page Title="Tax status" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.EBTax.TaxStatus" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="panel panel-default">
        <div class="panel-heading"><b>Tax status</b> <asp:Label ID="lbl_due" runat="server"></asp:Label></div>
        <div class="panel-body">
            <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
            <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
            <asp:HiddenField ID="hid_TAX_STATUS_ID" runat="server" /><asp:HiddenField ID="hid_tax_regime_code" runat="server" /><asp:HiddenField ID="hid_tax_regimeid" runat="server" /><asp:HiddenField ID="hid_content_owner_id" runat="server" /><asp:HiddenField ID="hid_tax" runat="server" /><asp:HiddenField ID="hid_tax_Title" runat="server" /><asp:HiddenField ID="hid_taxcurId" runat="server" />
            <div class="row">
                <div class="col-sm-3 form-group"><label>Tax regime</label><div class="input-group"><asp:TextBox ID="txt_regimecode" runat="server" CssClass="form-control"></asp:TextBox><span class="input-group-btn"><button type="button" id="btn_lov_regimecode" runat="server" class="btn btn-default" onserverclick="btn_lov_regimecode_Click" causesvalidation="false">...</button></span></div><asp:RequiredFieldValidator ID="req_taxregime" runat="server" ControlToValidate="txt_regimecode" ErrorMessage="Tax regime is required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label>Effective from</label><asp:TextBox ID="txt_Efrom" runat="server" CssClass="form-control" placeholder="dd-mm-yyyy"></asp:TextBox><asp:RequiredFieldValidator ID="reqtxt_Efrom" runat="server" ControlToValidate="txt_Efrom" ErrorMessage="Effective from is required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label>Configuration owner</label><div class="input-group"><asp:TextBox ID="txt_ConfigOwner" runat="server" CssClass="form-control"></asp:TextBox><span class="input-group-btn"><button type="button" id="btn_lov_ConfigOwner" runat="server" class="btn btn-default" onserverclick="btn_lov_ConfigOwner_Click" causesvalidation="false">...</button></span></div><asp:RequiredFieldValidator ID="req_txt_ConfigOwner" runat="server" ControlToValidate="txt_ConfigOwner" ErrorMessage="Configuration owner is required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label>Effective to</label><asp:TextBox ID="txt_Eto" runat="server" CssClass="form-control" placeholder="dd-mm-yyyy"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Tax</label><div class="input-group"><asp:TextBox ID="txt_tax" runat="server" CssClass="form-control"></asp:TextBox><span class="input-group-btn"><button type="button" id="btn_lov_tax" runat="server" class="btn btn-default" onserverclick="btn_lov_tax_Click" causesvalidation="false">...</button></span></div><asp:RequiredFieldValidator ID="req_txt_tax" runat="server" ControlToValidate="txt_tax" ErrorMessage="Tax is required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="chk_setas" runat="server" /> Set as default tax status</label></div>
                <div class="col-sm-3 form-group"><label>Tax status code</label><asp:TextBox ID="txt_taxstatus" runat="server" CssClass="form-control"></asp:TextBox><asp:RequiredFieldValidator ID="req_txt_taxstatus" runat="server" ControlToValidate="txt_taxstatus" ErrorMessage="Tax status is required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label>Default from</label><asp:TextBox ID="txt_defaultefffrom" runat="server" CssClass="form-control" placeholder="dd-mm-yyyy"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Name</label><asp:TextBox ID="txt_Name" runat="server" CssClass="form-control"></asp:TextBox><asp:RequiredFieldValidator ID="reqtxt_Name" runat="server" ControlToValidate="txt_Name" ErrorMessage="Name is required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label>Default to</label><asp:TextBox ID="txt_defaultssefto" runat="server" CssClass="form-control" placeholder="dd-mm-yyyy"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Default recovery settlement</label><asp:DropDownList ID="ddl_defrecsat" runat="server" CssClass="form-control"></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="chk_AllowTaxExemptions" runat="server" /> Allow tax exemptions</label></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="chk_AllowTaxExceptions" runat="server" /> Allow tax exceptions</label></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="chk_Allow_taxrate" runat="server" /> Allow tax rate override</label></div>
            </div>
            <asp:Button ID="btn_save" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btn_save_Click" />
            <asp:Button ID="btn_cancel" runat="server" Text="Cancel" CssClass="btn btn-default" OnClick="btn_cancel_Click" CausesValidation="false" />
        </div>
    </div>
</asp:Content>
