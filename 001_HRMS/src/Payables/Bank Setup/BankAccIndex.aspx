<%@ Page Title="Bank accounts" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.BankAccIndex" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Bank accounts</h3>
    <div id="divMessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
    <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
    <asp:Button ID="btn_addnew" runat="server" Text="Add new" CssClass="btn btn-primary" OnClick="btn_addnew_Click" />
    <asp:GridView ID="grd" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="grd_RowCommand" EmptyDataText="No bank accounts.">
        <Columns>
            <asp:BoundField DataField="bank_account_id" HeaderText="Id" />
            <asp:BoundField DataField="bank_account_name" HeaderText="Account name" />
            <asp:BoundField DataField="bank_name" HeaderText="Bank" />
            <asp:BoundField DataField="branch_name" HeaderText="Branch" />
            <asp:BoundField DataField="currency_code" HeaderText="Currency" />
            <asp:BoundField DataField="asset_code_combination" HeaderText="Cash account" />
            <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lnk_edit" runat="server" CommandName="gEdit" Text="Edit" /></ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Content>
