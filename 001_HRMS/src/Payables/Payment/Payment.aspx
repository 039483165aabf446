<%@ Page Title="Payment" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.Payment" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="panel panel-default">
        <div class="panel-heading"><b>Payment</b></div>
        <div class="panel-body">
            <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
            <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
            <asp:HiddenField ID="hid_check" runat="server" />
            <div class="row">
                <div class="col-sm-3 form-group"><label>Payment type</label><asp:DropDownList ID="ddl_type" runat="server" CssClass="form-control"></asp:DropDownList><asp:RequiredFieldValidator ID="Reqadd" runat="server" ControlToValidate="ddl_type" ErrorMessage="Payment type is required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label>Operating unit</label><asp:DropDownList ID="ddl_ou" runat="server" CssClass="form-control"></asp:DropDownList><asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="ddl_ou" ErrorMessage="Operating unit is required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label>Supplier</label><asp:DropDownList ID="ddl_partner" runat="server" CssClass="form-control" AutoPostBack="true" OnSelectedIndexChanged="ddl_partner_SelectedIndexChanged"></asp:DropDownList><asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="ddl_partner" ErrorMessage="Supplier is required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label>Supplier site</label><asp:DropDownList ID="ddl_supplier_site" runat="server" CssClass="form-control"></asp:DropDownList><asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="ddl_supplier_site" ErrorMessage="Site is required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label>Payment date</label><asp:TextBox ID="txt_pay_date" runat="server" CssClass="form-control" placeholder="dd-mm-yyyy"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Bank account</label><asp:DropDownList ID="ddl_bank_acc" runat="server" CssClass="form-control"></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Amount</label><asp:TextBox ID="txt_pay_amt" runat="server" CssClass="form-control" OnTextChanged="txt_pay_amt_TextChanged"></asp:TextBox><asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="txt_pay_amt" ErrorMessage="Amount is required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label>Payment process profile</label><asp:DropDownList ID="ddl_pay_proc_prof" runat="server" CssClass="form-control" AutoPostBack="true" OnSelectedIndexChanged="ddl_pay_proc_prof_SelectedIndexChanged"></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Currency</label><asp:DropDownList ID="ddl_pay_curr" runat="server" CssClass="form-control"></asp:DropDownList><asp:RequiredFieldValidator ID="RequiredFieldValidator5" runat="server" ControlToValidate="ddl_pay_curr" ErrorMessage="Currency is required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label>Payment method</label><asp:DropDownList ID="ddl_pay_method" runat="server" CssClass="form-control"></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Payment document</label><asp:TextBox ID="txt_pay_doc" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Cheque no.</label><asp:TextBox ID="txt_doc_co" runat="server" CssClass="form-control"></asp:TextBox><asp:RequiredFieldValidator ID="RequiredFieldValidator6" runat="server" ControlToValidate="txt_doc_co" ErrorMessage="Cheque number is required" CssClass="text-danger" Display="Dynamic" /></div>
            </div>
            <asp:Button ID="btn_save" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btn_save_Click" />
            <asp:Button ID="btn_inv_payment" runat="server" Text="Pay invoices" CssClass="btn btn-default" OnClick="btn_inv_payment_Click" CausesValidation="false" Visible="false" />
            <asp:Button ID="btn_cancel" runat="server" Text="Cancel" CssClass="btn btn-default" OnClick="btn_cancel_Click" CausesValidation="false" />
        </div>
    </div>
</asp:Content>
