<%@ Page Title="Invoice" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.Invoices" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="scriptManager" runat="server" />
    <div class="panel panel-default">
        <div class="panel-heading"><b>Invoice</b></div>
        <div class="panel-body">
            <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
            <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
            <asp:HiddenField ID="hid_inv_id" runat="server" /><asp:HiddenField ID="row_id" runat="server" />
            <div class="row">
                <div class="col-sm-3 form-group"><label>Operating unit</label><asp:DropDownList ID="ddl_ou" runat="server" CssClass="form-control"></asp:DropDownList><asp:RequiredFieldValidator ID="Reqadd" runat="server" ControlToValidate="ddl_ou" ErrorMessage="Operating unit is required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label>Taxpayer id</label><asp:DropDownList ID="ddl_cust_tax_pay_id" runat="server" CssClass="form-control"></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Type</label><asp:DropDownList ID="ddl_type" runat="server" CssClass="form-control"></asp:DropDownList><asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="ddl_type" ErrorMessage="Type is required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label>Purchase order</label><asp:DropDownList ID="ddl_po" runat="server" CssClass="form-control"></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Supplier</label><asp:DropDownList ID="ddl_supplier" runat="server" CssClass="form-control" AutoPostBack="true" OnSelectedIndexChanged="ddl_supplier_SelectedIndexChanged"></asp:DropDownList><asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="ddl_supplier" ErrorMessage="Supplier is required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label>Supplier site</label><asp:DropDownList ID="ddl_sup_site" runat="server" CssClass="form-control"></asp:DropDownList><asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="ddl_sup_site" ErrorMessage="Site is required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label>Invoice date</label><asp:TextBox ID="txt_date" runat="server" CssClass="form-control" placeholder="dd-mm-yyyy"></asp:TextBox><asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="txt_date" ErrorMessage="Invoice date is required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label>Invoice no.</label><asp:TextBox ID="txt_inv_no" runat="server" CssClass="form-control"></asp:TextBox><asp:RequiredFieldValidator ID="RequiredFieldValidator5" runat="server" ControlToValidate="txt_inv_no" ErrorMessage="Invoice number is required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label>Invoice currency</label><asp:DropDownList ID="ddl_inv_curr" runat="server" CssClass="form-control"></asp:DropDownList><asp:RequiredFieldValidator ID="RequiredFieldValidator6" runat="server" ControlToValidate="ddl_inv_curr" ErrorMessage="Invoice currency is required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label>Amount</label><asp:TextBox ID="txt_inv_amt" runat="server" CssClass="form-control" OnTextChanged="txt_inv_amt_TextChanged"></asp:TextBox><asp:RequiredFieldValidator ID="RequiredFieldValidator7" runat="server" ControlToValidate="txt_inv_amt" ErrorMessage="Amount is required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label>GL date</label><asp:TextBox ID="txt_gl_date" runat="server" CssClass="form-control" placeholder="dd-mm-yyyy"></asp:TextBox><asp:RequiredFieldValidator ID="RequiredFieldValidator8" runat="server" ControlToValidate="txt_gl_date" ErrorMessage="GL date is required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label>Payment rate date</label><asp:TextBox ID="txt_pay_rate_date" runat="server" CssClass="form-control" placeholder="dd-mm-yyyy"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Payment currency</label><asp:DropDownList ID="ddl_pay_curr" runat="server" CssClass="form-control"></asp:DropDownList><asp:RequiredFieldValidator ID="RequiredFieldValidator9" runat="server" ControlToValidate="ddl_pay_curr" ErrorMessage="Payment currency is required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label>Terms date</label><asp:TextBox ID="txt_term_date" runat="server" CssClass="form-control" placeholder="dd-mm-yyyy"></asp:TextBox><asp:RequiredFieldValidator ID="RequiredFieldValidator10" runat="server" ControlToValidate="txt_term_date" ErrorMessage="Terms date is required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label>Terms</label><asp:DropDownList ID="ddl_terms" runat="server" CssClass="form-control"></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Payment method</label><asp:DropDownList ID="ddl_pay_method" runat="server" CssClass="form-control"></asp:DropDownList><asp:RequiredFieldValidator ID="RequiredFieldValidator11" runat="server" ControlToValidate="ddl_pay_method" ErrorMessage="Payment method is required" CssClass="text-danger" Display="Dynamic" /></div>
            </div>
            <asp:Button ID="btn_save" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btn_save_Click" />
            <asp:Button ID="btn_validate" runat="server" Text="Validate" CssClass="btn btn-default" OnClick="btn_validate_Click" CausesValidation="false" />
            <asp:Button ID="btn_post" runat="server" Text="Post" CssClass="btn btn-default" OnClick="btn_post_Click" CausesValidation="false" />
            <asp:Button ID="btn_app" runat="server" Text="Prepayments" CssClass="btn btn-default" OnClick="btn_app_Click" CausesValidation="false" />
            <asp:Button ID="btn_cancel" runat="server" Text="Cancel" CssClass="btn btn-default" OnClick="btn_cancel_Click" CausesValidation="false" />
            <h4>Lines</h4>
            <asp:GridView ID="GridView2" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="GridView2_RowCommand" OnRowDataBound="GridView2_RowDataBound">
                <Columns>
                    <asp:TemplateField HeaderText="Type"><ItemTemplate><asp:HiddenField ID="hid_line" runat="server" Value='<%# Eval("line_number") %>' /><asp:HiddenField ID="hid_type" runat="server" Value='<%# Eval("line_type_lookup_code") %>' /><asp:DropDownList ID="ddl_type" runat="server" CssClass="form-control input-sm"></asp:DropDownList></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Amount"><ItemTemplate><asp:TextBox ID="txt_amount" runat="server" CssClass="form-control input-sm" Text='<%# Eval("amount") %>' OnTextChanged="txt_amount_TextChanged" /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Account"><ItemTemplate><asp:HiddenField ID="hid_acc" runat="server" Value='<%# Eval("default_dist_ccid") %>' /><asp:TextBox ID="txt_acc" runat="server" CssClass="form-control input-sm" Text='<%# Eval("account_id") %>' /><button type="button" id="btn_lov" runat="server" class="btn btn-default btn-sm" onserverclick="btn_lov_ServerClick" causesvalidation="false">...</button><asp:TextBox ID="txt_acc_desc" runat="server" CssClass="form-control input-sm" Text='<%# Eval("account_desc") %>' /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Quantity"><ItemTemplate><asp:TextBox ID="txt_qty_inv" runat="server" CssClass="form-control input-sm" Text='<%# Eval("quantity_invoiced") %>' /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Unit"><ItemTemplate><asp:HiddenField ID="hid_uom" runat="server" Value='<%# Eval("unit_meas_lookup_code") %>' /><asp:DropDownList ID="ddl_uom" runat="server" CssClass="form-control input-sm"></asp:DropDownList></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Unit price"><ItemTemplate><asp:TextBox ID="txt_u_price" runat="server" CssClass="form-control input-sm" Text='<%# Eval("unit_price") %>' /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Description"><ItemTemplate><asp:TextBox ID="txt_desc" runat="server" CssClass="form-control input-sm" Text='<%# Eval("description") %>' /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lnk_add" runat="server" CommandName="gadd" Text="Save" CausesValidation="false" /> <asp:LinkButton ID="lnk_edit" runat="server" CommandName="gEdit" Text="Edit" CausesValidation="false" /> <asp:LinkButton ID="lnk_dist" runat="server" Text="Distributions" OnClick="lnk_dist_Click" CommandArgument='<%# Eval("line_number") %>' CausesValidation="false" Visible='<%# Eval("line_number").ToString() != "" %>' /></ItemTemplate></asp:TemplateField>
                </Columns>
            </asp:GridView>
            <h4>Holds</h4>
            <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowDataBound="GridView1_RowDataBound">
                <Columns>
                    <asp:TemplateField HeaderText="Hold"><ItemTemplate><asp:HiddenField ID="hid_hold" runat="server" Value='<%# Eval("hold_lookup_code") %>' /><asp:DropDownList ID="ddl_hold_name" runat="server" CssClass="form-control input-sm"></asp:DropDownList></ItemTemplate></asp:TemplateField>
                    <asp:BoundField DataField="hold_date" HeaderText="Held on" />
                    <asp:BoundField DataField="hold_reason" HeaderText="Reason" />
                </Columns>
            </asp:GridView>
            <h4>Payments</h4>
            <asp:GridView ID="GridView3" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed">
                <Columns>
                    <asp:BoundField DataField="check_number" HeaderText="Cheque no." />
                    <asp:BoundField DataField="check_date" HeaderText="Date" />
                    <asp:BoundField DataField="bank_account_name" HeaderText="Bank account" />
                    <asp:BoundField DataField="amount" HeaderText="Amount" />
                </Columns>
            </asp:GridView>
            <div id="acc_segments">
                <asp:Repeater ID="rpt_cost" runat="server" OnItemDataBound="rpt_cost_OnItemDataBound"><ItemTemplate>
                    <div class="col-sm-2 form-group"><label><%# Eval("PROMPT") %></label><asp:HiddenField ID="hid_vs_name" runat="server" Value='<%# Eval("SEG_VALUE_SET") %>' /><asp:HiddenField ID="hid_value" runat="server" Value='<%# Eval("VALUE") %>' /><asp:DropDownList ID="ddl_r_value" runat="server" CssClass="form-control"></asp:DropDownList></div>
                </ItemTemplate></asp:Repeater>
                <asp:Button ID="btn_rpt_load" runat="server" Text="Make account" CssClass="btn btn-default" OnClick="btn_rpt_load_Click" CausesValidation="false" />
            </div>
        </div>
    </div>
</asp:Content>
