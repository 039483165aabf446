<%@ Page Title="Payments" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.PaymentIndex" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Payments</h3>
    <div id="divMessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
    <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
    <asp:Button ID="btn_addnew" runat="server" Text="Add new" CssClass="btn btn-primary" OnClick="btn_addnew_Click" />
    <asp:GridView ID="grd" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="grd_RowCommand" EmptyDataText="No payments.">
        <Columns>
            <asp:BoundField DataField="check_id" HeaderText="Id" />
            <asp:BoundField DataField="check_number" HeaderText="Cheque no." />
            <asp:BoundField DataField="vendor_name" HeaderText="Supplier" />
            <asp:BoundField DataField="check_date" HeaderText="Date" />
            <asp:BoundField DataField="bank_account_name" HeaderText="Bank account" />
            <asp:BoundField DataField="amount" HeaderText="Amount" />
            <asp:BoundField DataField="applied" HeaderText="Applied to invoices" />
            <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lnk_edit" runat="server" CommandName="gEdit" Text="Edit" /></ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Content>
