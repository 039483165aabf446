<%@ Page Title="Tax regime" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.EBTax.Tax_Regimes" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="panel panel-default">
        <div class="panel-heading"><b>Tax regime</b> <asp:Label ID="lbl_due" runat="server"></asp:Label></div>
        <div class="panel-body">
            <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
            <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
            <asp:HiddenField ID="hid_regimeid" runat="server" /><asp:HiddenField ID="hid_taxregimecode" runat="server" /><asp:HiddenField ID="hid_countryId" runat="server" /><asp:HiddenField ID="hid_parentCode" runat="server" /><asp:HiddenField ID="hid_taxcurId" runat="server" /><asp:HiddenField ID="hid_exchraId" runat="server" /><asp:HiddenField ID="hid_reptaxauthId" runat="server" /><asp:HiddenField ID="hid_ColltaxauthId" runat="server" />
            <div class="row">
                <div class="col-sm-3 form-group"><label>Tax regime code</label><asp:TextBox ID="txt_regimecode" runat="server" CssClass="form-control"></asp:TextBox><asp:RequiredFieldValidator ID="req_taxregime" runat="server" ControlToValidate="txt_regimecode" ErrorMessage="Regime code is required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label>Country</label><div class="input-group"><asp:TextBox ID="txt_Country" runat="server" CssClass="form-control"></asp:TextBox><span class="input-group-btn"><button type="button" id="btn_lov_Country" runat="server" class="btn btn-default" onserverclick="btn_lov_Country_Click" causesvalidation="false">...</button></span></div><asp:RequiredFieldValidator ID="req_Country" runat="server" ControlToValidate="txt_Country" ErrorMessage="Country is required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label>Name</label><asp:TextBox ID="txt_Name" runat="server" CssClass="form-control"></asp:TextBox><asp:RequiredFieldValidator ID="req_Name" runat="server" ControlToValidate="txt_Name" ErrorMessage="Name is required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label>Parent regime</label><div class="input-group"><asp:TextBox ID="txt_PregimeCode" runat="server" CssClass="form-control"></asp:TextBox><span class="input-group-btn"><button type="button" id="btn_lov_PregimeCode" runat="server" class="btn btn-default" onserverclick="btn_lov_PregimeCode_Click" causesvalidation="false">...</button></span></div></div>
                <div class="col-sm-3 form-group"><label>Regime level</label><asp:DropDownList ID="ddl_Rlevel" runat="server" CssClass="form-control"><asp:ListItem Value="COUNTRY">Country</asp:ListItem><asp:ListItem Value="GROUP">Group of countries</asp:ListItem></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Effective from</label><asp:TextBox ID="txt_Efrom" runat="server" CssClass="form-control" placeholder="dd-mm-yyyy"></asp:TextBox><asp:RequiredFieldValidator ID="req_Efrom" runat="server" ControlToValidate="txt_Efrom" ErrorMessage="Effective from is required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label>Effective to</label><asp:TextBox ID="txt_Eto" runat="server" CssClass="form-control" placeholder="dd-mm-yyyy"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="ContentPlaceHolder1_chkbox_Usedregime" runat="server" /> Used to group regimes</label></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="ContentPlaceHolder1_chkbox_Allrec" runat="server" /> Allow tax recovery</label></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="ContentPlaceHolder1_chkbox_allow_exemptions" runat="server" /> Allow tax exemptions</label></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="ContentPlaceHolder1_chkbox_Allow_override" runat="server" /> Allow override of tax inclusive</label></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="ContentPlaceHolder1_chkbox_Allow_Exeptions" runat="server" /> Allow tax exceptions</label></div>
                <div class="col-sm-3 form-group"><label>Tax currency</label><div class="input-group"><asp:TextBox ID="txt_taxCur" runat="server" CssClass="form-control"></asp:TextBox><span class="input-group-btn"><button type="button" id="btn_lov_taxCur" runat="server" class="btn btn-default" onserverclick="btn_lov_taxCur_Click" causesvalidation="false">...</button></span></div></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="ContentPlaceHolder1_chkbox_Rounding" runat="server" /> Allow rounding override</label></div>
                <div class="col-sm-3 form-group"><label>Minimum accountable unit</label><asp:TextBox ID="txt_minaccunit" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Exchange rate type</label><div class="input-group"><asp:TextBox ID="txt_exchratype" runat="server" CssClass="form-control"></asp:TextBox><span class="input-group-btn"><button type="button" id="btn_lov_exchratype" runat="server" class="btn btn-default" onserverclick="btn_lov_exchratype_Click" causesvalidation="false">...</button></span></div></div>
                <div class="col-sm-3 form-group"><label>Rounding rule</label><asp:DropDownList ID="ddl_RoundingRole" runat="server" CssClass="form-control"></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Reporting tax authority</label><div class="input-group"><asp:TextBox ID="txt_reptaxauth" runat="server" CssClass="form-control"></asp:TextBox><span class="input-group-btn"><button type="button" id="btn_lov_reptaxauth" runat="server" class="btn btn-default" onserverclick="btn_lov_reptaxauth_Click" causesvalidation="false">...</button></span></div></div>
                <div class="col-sm-3 form-group"><label>Tax precision</label><asp:TextBox ID="txt_taxpercision" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Collecting tax authority</label><div class="input-group"><asp:TextBox ID="txt_Colltaxauth" runat="server" CssClass="form-control"></asp:TextBox><span class="input-group-btn"><button type="button" id="btn_lov_Colltaxauth" runat="server" class="btn btn-default" onserverclick="btn_lov_Colltaxauth_Click" causesvalidation="false">...</button></span></div></div>
                <div class="col-sm-3 form-group"><label>Allow tax inclusion</label><asp:DropDownList ID="ddl_Allowtaxinclu" runat="server" CssClass="form-control"></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Default recovery settlement</label><asp:DropDownList ID="ddl_Defrecstat" runat="server" CssClass="form-control"></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="chkbox_Allow_Jurisdictions" runat="server" /> Allow multiple jurisdictions</label></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="chkbox_Registration_number" runat="server" /> Use legal registration number</label></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="chkbox_Compounding" runat="server" /> Allow cross regime compounding</label></div>
            </div>
            <asp:Button ID="btn_save" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btn_save_Click" />
            <asp:Button ID="btn_cancel" runat="server" Text="Cancel" CssClass="btn btn-default" OnClick="btn_cancel_Click" CausesValidation="false" />
            <h4>Regime usages</h4>
            <asp:GridView ID="GridView2" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="GridView2_RowCommand" OnSelectedIndexChanged="GridView2_SelectedIndexChanged">
                <Columns>
                    <asp:BoundField DataField="regime_usage_id" HeaderText="Id" />
                    <asp:TemplateField HeaderText="Legal entity"><ItemTemplate><asp:HiddenField ID="hid_Regimedtl" runat="server" Value='<%# Eval("regime_usage_id") %>' /><asp:HiddenField ID="hid_partcode" runat="server" Value='<%# Eval("first_pty_org_id") %>' /><asp:TextBox ID="txt_partname" runat="server" CssClass="form-control input-sm" Text='<%# Eval("legal_entity_name") %>' /><button type="button" id="btn_lov_partname" runat="server" class="btn btn-default btn-sm" onserverclick="btn_lov_partname_Click" causesvalidation="false">...</button></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lnk_add" runat="server" CommandName="gadd" Text="Save" CausesValidation="false" /></ItemTemplate></asp:TemplateField>
                </Columns>
            </asp:GridView>
        </div>
    </div>
</asp:Content>
