<%@ Page Title="Tax recovery rate" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.EBTax.Tax_Recovery_Rates" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="panel panel-default">
        <div class="panel-heading"><b>Tax recovery rate</b> <asp:Label ID="lbl_due" runat="server"></asp:Label></div>
        <div class="panel-body">
            <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
            <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
            <asp:HiddenField ID="hid_tax_rate_id" runat="server" /><asp:HiddenField ID="hid_tax_regime_code" runat="server" /><asp:HiddenField ID="hid_configowner" runat="server" /><asp:HiddenField ID="content_owner_id" runat="server" /><asp:HiddenField ID="hid_tax" runat="server" />
            <div class="row">
                <div class="col-sm-3 form-group"><label>Tax regime</label><div class="input-group"><asp:TextBox ID="txt_regimecode" runat="server" CssClass="form-control"></asp:TextBox><span class="input-group-btn"><button type="button" id="btn_lov_regimecode" runat="server" class="btn btn-default" onserverclick="btn_lov_regimecode_Click" causesvalidation="false">...</button></span></div><asp:RequiredFieldValidator ID="req_taxregime" runat="server" ControlToValidate="txt_regimecode" ErrorMessage="Tax regime is required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label>Regime name</label><asp:TextBox ID="txt_RegimeName" runat="server" CssClass="form-control" ReadOnly="true"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Configuration owner</label><div class="input-group"><asp:TextBox ID="txt_Configowner" runat="server" CssClass="form-control"></asp:TextBox><span class="input-group-btn"><button type="button" id="btn_lov_Configowner" runat="server" class="btn btn-default" onserverclick="btn_lov_Configowner_Click" causesvalidation="false">...</button></span></div><asp:RequiredFieldValidator ID="req_txt_Configowner" runat="server" ControlToValidate="txt_Configowner" ErrorMessage="Configuration owner is required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label>Rate type</label><asp:DropDownList ID="ddl_Ratetype" runat="server" CssClass="form-control"><asp:ListItem Value="PERCENTAGE">Percentage</asp:ListItem><asp:ListItem Value="QUANTITY">Quantity</asp:ListItem></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Tax</label><div class="input-group"><asp:TextBox ID="txt_tax" runat="server" CssClass="form-control"></asp:TextBox><span class="input-group-btn"><button type="button" id="btn_lov_tax" runat="server" class="btn btn-default" onserverclick="btn_lov_tax_Click" causesvalidation="false">...</button></span></div><asp:RequiredFieldValidator ID="req_txt_tax" runat="server" ControlToValidate="txt_tax" ErrorMessage="Tax is required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label>Tax name</label><asp:TextBox ID="txt_TaxName" runat="server" CssClass="form-control" ReadOnly="true"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Recovery rate code</label><asp:TextBox ID="txt_taxRatecode" runat="server" CssClass="form-control"></asp:TextBox><asp:RequiredFieldValidator ID="req_txt_taxRatecode" runat="server" ControlToValidate="txt_taxRatecode" ErrorMessage="Rate code is required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label>Recovery type</label><asp:DropDownList ID="ddl_recoverytype" runat="server" CssClass="form-control"><asp:ListItem Value="STANDARD">Standard</asp:ListItem></asp:DropDownList></div>
            </div>
            <asp:Button ID="btn_save" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btn_save_Click" />
            <asp:Button ID="btn_cancel" runat="server" Text="Cancel" CssClass="btn btn-default" OnClick="btn_cancel_Click" CausesValidation="false" />
            <h4>Rate periods</h4>
            <asp:GridView ID="GridView2" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="GridView2_RowCommand">
                <Columns>
                    <asp:TemplateField HeaderText="Recovery %"><ItemTemplate><asp:TextBox ID="txt_perrecovery" runat="server" CssClass="form-control input-sm" Text='<%# Eval("percentage_rate") %>' /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="From"><ItemTemplate><asp:TextBox ID="txt_efffrom" runat="server" CssClass="form-control input-sm" Text='<%# Eval("effective_from") %>' /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="To"><ItemTemplate><asp:TextBox ID="txt_effto" runat="server" CssClass="form-control input-sm" Text='<%# Eval("effective_to") %>' /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Default from"><ItemTemplate><asp:TextBox ID="txt_defaultefffrom" runat="server" CssClass="form-control input-sm" Text='<%# Eval("default_flg_effective_from") %>' /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Default to"><ItemTemplate><asp:TextBox ID="txt_defaultefffrto" runat="server" CssClass="form-control input-sm" Text='<%# Eval("default_flg_effective_to") %>' /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lnk_add" runat="server" CommandName="gadd" Text="Save" CausesValidation="false" /></ItemTemplate></asp:TemplateField>
                </Columns>
            </asp:GridView>
        </div>
    </div>
</asp:Content>
