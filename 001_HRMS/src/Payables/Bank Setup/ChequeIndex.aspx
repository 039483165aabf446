<%@ Page Title="Cheque books" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.ChequeIndex" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Cheque books</h3>
    <div id="divMessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
    <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
    <asp:Button ID="btn_addnew" runat="server" Text="Add new" CssClass="btn btn-primary" OnClick="btn_addnew_Click" />
    <asp:GridView ID="grd" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="grd_RowCommand" EmptyDataText="No cheque books.">
        <Columns>
            <asp:BoundField DataField="payment_document_id" HeaderText="Id" />
            <asp:BoundField DataField="payment_document_name" HeaderText="Cheque book" />
            <asp:BoundField DataField="bank_account_name" HeaderText="Bank account" />
            <asp:BoundField DataField="format_type" HeaderText="Format" />
            <asp:BoundField DataField="first_available_document_num" HeaderText="First no." />
            <asp:BoundField DataField="last_available_document_number" HeaderText="Last no." />
            <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lnk_edit" runat="server" CommandName="gEdit" Text="Edit" /></ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Content>
