<%@ Page Title="Invoices" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="FENTENIX.InvoiceIndex" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Invoices</h3>
    <div id="divMessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
    <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
    <asp:Button ID="btn_addnew" runat="server" Text="Add new" CssClass="btn btn-primary" OnClick="btn_addnew_Click" />
    <asp:GridView ID="grd" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="grd_RowCommand" EmptyDataText="No invoices.">
        <Columns>
            <asp:BoundField DataField="invoice_id" HeaderText="Id" />
            <asp:BoundField DataField="invoice_num" HeaderText="Invoice" />
            <asp:BoundField DataField="vendor_name" HeaderText="Supplier" />
            <asp:BoundField DataField="invoice_date" HeaderText="Date" />
            <asp:BoundField DataField="invoice_amount" HeaderText="Amount" />
            <asp:BoundField DataField="withheld" HeaderText="Withheld" />
            <asp:BoundField DataField="paid" HeaderText="Paid" />
            <asp:BoundField DataField="amount_remaining" HeaderText="Remaining" />
            <asp:BoundField DataField="status" HeaderText="Status" />
            <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lnk_edit" runat="server" CommandName="gEdit" Text="Edit" /></ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Content>
