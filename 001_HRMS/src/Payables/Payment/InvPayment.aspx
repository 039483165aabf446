<%@ Page Title="Invoices paid" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.InvPayment" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="panel panel-default">
        <div class="panel-heading"><b>Invoices paid by the payment</b></div>
        <div class="panel-body">
            <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
            <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
            <asp:HiddenField ID="vid" runat="server" />
            <div class="row">
                <div class="col-sm-3 form-group"><label>Payment amount</label><asp:TextBox ID="txt_h_amt" runat="server" CssClass="form-control" ReadOnly="true"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Total</label><asp:TextBox ID="txt_h_total" runat="server" CssClass="form-control" ReadOnly="true"></asp:TextBox></div>
            </div>
            <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowDataBound="GridView1_RowDataBound">
                <Columns>
                    <asp:TemplateField HeaderText="Invoice"><ItemTemplate><asp:HiddenField ID="hid_line" runat="server" Value='<%# Eval("invoice_payment_id") %>' /><asp:HiddenField ID="hid_inv" runat="server" Value='<%# Eval("invoice_id") %>' /><asp:HiddenField ID="hid_inv_no" runat="server" Value='<%# Eval("invoice_id") %>' /><asp:HiddenField ID="hid_inv_amt" runat="server" Value='<%# Eval("invoice_amount") %>' /><asp:TextBox ID="txt_inv" runat="server" CssClass="form-control input-sm" Text='<%# Eval("invoice_num") %>' Visible='<%# Eval("invoice_payment_id").ToString() != "" %>' ReadOnly="true" /><asp:DropDownList ID="ddl_inv_no" runat="server" CssClass="form-control input-sm" AutoPostBack="true" OnSelectedIndexChanged="ddl_inv_no_SelectedIndexChanged"></asp:DropDownList></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Amount"><ItemTemplate><asp:TextBox ID="txt_amount" runat="server" CssClass="form-control input-sm" Text='<%# Eval("amount") %>' /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Invoice status"><ItemTemplate><asp:TextBox ID="txt_status" runat="server" CssClass="form-control input-sm" Text='<%# Eval("status") %>' ReadOnly="true" /></ItemTemplate></asp:TemplateField>
                </Columns>
            </asp:GridView>
            <asp:GridView ID="GridView2" runat="server" Visible="false"></asp:GridView>
            <asp:Button ID="btn_save" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btn_save_Click" />
            <asp:Button ID="btn_bck" runat="server" Text="Back" CssClass="btn btn-default" OnClick="btn_bck_Click" CausesValidation="false" />
        </div>
    </div>
</asp:Content>
