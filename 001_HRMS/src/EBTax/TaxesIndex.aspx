<%@ Page Title="Taxes" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.EBTax.TaxesIndex" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Taxes</h3>
    <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
    <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
    <asp:Button ID="btn_addnew" runat="server" Text="Add new" CssClass="btn btn-primary" OnClick="btn_addnew_Click" />
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="GridView1_RowCommand" EmptyDataText="No taxes.">
        <Columns>
            <asp:BoundField DataField="tax" HeaderText="Tax" />
            <asp:BoundField DataField="tax_name" HeaderText="Name" />
            <asp:BoundField DataField="regimename" HeaderText="Regime" />
            <asp:BoundField DataField="effective_from" HeaderText="Effective from" />
            <asp:BoundField DataField="currencyname" HeaderText="Currency" />
            <asp:TemplateField><ItemTemplate><asp:HiddenField ID="hid_tax_id" runat="server" Value='<%# Eval("tax_id") %>' /><asp:LinkButton ID="lnk_edit" runat="server" CommandName="gedit" Text="Edit" /> <asp:LinkButton ID="lnk_delete" runat="server" CommandName="gdlt" Text="Delete" OnClientClick="return confirm('Delete this tax?');" /></ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Content>
