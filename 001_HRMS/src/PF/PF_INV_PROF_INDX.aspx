<%@ Page Title="PF investment profit" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.PF_INV_PROF_INDX" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>PF investment profit</h3>
    <a id="aNew" runat="server" href="#" class="btn btn-primary">Add new</a>
    <div id="divMessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
    <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
    <asp:GridView ID="grd" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="grd_RowCommand">
        <Columns>
            <asp:TemplateField HeaderText="Investment"><ItemTemplate><asp:HiddenField ID="hid_inv_id" runat="server" Value='<%# Eval("INV_ID") %>' /><%# Eval("NAME") %></ItemTemplate></asp:TemplateField>
            <asp:BoundField DataField="INV_PROF_ID" HeaderText="Id" />
            <asp:BoundField DataField="AMOUNT" HeaderText="Profit" />
            <asp:BoundField DataField="DATE_FROM" HeaderText="From" />
            <asp:BoundField DataField="DATE_TO" HeaderText="To" />
            <asp:TemplateField><ItemTemplate>
                <asp:LinkButton ID="lnk_edit" runat="server" CommandName="gEdit" Text="Edit"></asp:LinkButton>
                <asp:LinkButton ID="lnk_delete" runat="server" CommandName="gDelete" Text="Delete" OnClientClick="return confirm('Delete this profit?');"></asp:LinkButton>
            </ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Content>
