<%@ Page Title="Withholding tax code" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.TaxCode" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server"></asp:ScriptManager>
    <div class="panel panel-default">
        <div class="panel-heading"><b>Withholding tax code</b></div>
        <div class="panel-body">
            <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
            <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
            <asp:HiddenField ID="hid_taxcode" runat="server" /><asp:HiddenField ID="hid_account" runat="server" />
            <div class="row">
                <div class="col-sm-3 form-group"><label>Operating unit</label><asp:DropDownList ID="ddl_ou" runat="server" CssClass="form-control"></asp:DropDownList><asp:RequiredFieldValidator ID="rq4" runat="server" ControlToValidate="ddl_ou" ErrorMessage="Operating unit is required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label>Supplier</label><asp:DropDownList ID="ddl_vendor" runat="server" CssClass="form-control" AutoPostBack="true" OnSelectedIndexChanged="ddl_vendor_SelectedIndexChanged"></asp:DropDownList><asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="ddl_vendor" ErrorMessage="Supplier is required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label>Tax code</label><asp:TextBox ID="txt_taxcode" runat="server" CssClass="form-control"></asp:TextBox><asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txt_taxcode" ErrorMessage="Tax code is required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label>Supplier site</label><asp:DropDownList ID="ddl_site" runat="server" CssClass="form-control"></asp:DropDownList><asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="ddl_site" ErrorMessage="Site is required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label>Description</label><asp:TextBox ID="txt_desc" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Currency</label><asp:TextBox ID="txt_curr" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Tax account</label><div class="input-group"><asp:TextBox ID="txt_account" runat="server" CssClass="form-control"></asp:TextBox><span class="input-group-btn"><button type="button" id="btn_lov_lgl_add" runat="server" class="btn btn-default" onserverclick="btn_lov_lgl_add_ServerClick" causesvalidation="false">...</button></span></div></div>
                <div class="col-sm-3 form-group"><label>Rate basis</label><br /><asp:RadioButton ID="rd_lmt" runat="server" GroupName="basis" Checked="true" Text=" Period limit" /> <asp:RadioButton ID="rd_flat" runat="server" GroupName="basis" Text=" Flat" /> <asp:RadioButton ID="rd_amt" runat="server" GroupName="basis" Text=" Amount" /></div>
                <div class="col-sm-3 form-group"><label>Period basis</label><asp:TextBox ID="txt_pr_basis" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Amount basis</label><asp:TextBox ID="txt_amt_basis" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Calendar</label><asp:DropDownList ID="ddl_calender" runat="server" CssClass="form-control"></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Period limit</label><asp:TextBox ID="txt_pr_limit" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label><asp:CheckBox ID="chk_cr_zero" runat="server" /> Create zero amount lines</label> <label><asp:CheckBox ID="chk_tax_grp" runat="server" /> In a tax group</label></div>
            </div>
            <asp:Button ID="btn_save" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btn_save_Click" />
            <asp:Button ID="btn_cancel" runat="server" Text="Cancel" CssClass="btn btn-default" OnClick="btn_cancel_Click" CausesValidation="false" />
            <h4>Rates</h4>
            <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" Visible="false" OnRowCommand="GridView1_RowCommand" OnRowDataBound="GridView1_RowDataBound">
                <Columns>
                    <asp:TemplateField HeaderText="Type"><ItemTemplate><asp:HiddenField ID="hid_tax_dtl" runat="server" Value='<%# Eval("tax_rate_id") %>' /><asp:HiddenField ID="hid_type" runat="server" Value='<%# Eval("rate_type") %>' /><asp:DropDownList ID="ddl_type" runat="server" CssClass="form-control input-sm"></asp:DropDownList></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="From"><ItemTemplate><asp:TextBox ID="txt_frm_date" runat="server" CssClass="form-control input-sm" Text='<%# Eval("start_date") %>' /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="To"><ItemTemplate><asp:TextBox ID="txt_to_date" runat="server" CssClass="form-control input-sm" Text='<%# Eval("end_date") %>' /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Amount from"><ItemTemplate><asp:TextBox ID="txt_amt_rng_frm" runat="server" CssClass="form-control input-sm" Text='<%# Eval("start_amount") %>' /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Amount to"><ItemTemplate><asp:TextBox ID="txt_amt_rng_to" runat="server" CssClass="form-control input-sm" Text='<%# Eval("end_amount") %>' /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Rate %"><ItemTemplate><asp:TextBox ID="txt_rate" runat="server" CssClass="form-control input-sm" Text='<%# Eval("tax_rate") %>' /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Comments"><ItemTemplate><asp:TextBox ID="txt_cmnt" runat="server" CssClass="form-control input-sm" Text='<%# Eval("comments") %>' /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lnk_add" runat="server" CommandName="gAdd" Text="Save" CausesValidation="false" /></ItemTemplate></asp:TemplateField>
                </Columns>
            </asp:GridView>
        </div>
    </div>
</asp:Content>
