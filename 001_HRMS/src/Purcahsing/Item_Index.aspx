<%@ Page Title="Items" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.Purcahsing.Item_Index" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Items</h3>
    <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
    <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
    <asp:Button ID="btn_addnew" runat="server" Text="Add new" CssClass="btn btn-primary" OnClick="btn_addnew_Click" />
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="GridView1_RowCommand" EmptyDataText="No items.">
        <Columns>
            <asp:BoundField DataField="segment1" HeaderText="Item" />
            <asp:BoundField DataField="description" HeaderText="Description" />
            <asp:BoundField DataField="uom" HeaderText="Primary UOM" />
            <asp:BoundField DataField="orgname" HeaderText="Organization" />
            <asp:TemplateField><ItemTemplate><asp:HiddenField ID="hid_inventory_item_id" runat="server" Value='<%# Eval("inventory_item_id") %>' /><asp:LinkButton ID="lnk_edit" runat="server" CommandName="gedit" Text="Edit" /></ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Content>
