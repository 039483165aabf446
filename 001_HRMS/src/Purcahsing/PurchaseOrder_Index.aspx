<%@ Page Title="Purchase orders" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.Purcahsing.PurchaseOrder_Index" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Purchase orders</h3>
    <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
    <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
    <asp:Button ID="btn_addnew" runat="server" Text="Add new" CssClass="btn btn-primary" OnClick="btn_addnew_Click" />
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="GridView1_RowCommand" EmptyDataText="No purchase orders.">
        <Columns>
            <asp:BoundField DataField="SEGMENT1" HeaderText="PO number" />
            <asp:BoundField DataField="creation_date" HeaderText="Created on" />
            <asp:BoundField DataField="OrganizationName" HeaderText="Operating unit" />
            <asp:BoundField DataField="VendorName" HeaderText="Supplier" />
            <asp:BoundField DataField="Comments" HeaderText="Description" />
            <asp:BoundField DataField="currency_code" HeaderText="Currency" />
            <asp:BoundField DataField="authorization_status" HeaderText="Status" />
            <asp:TemplateField><ItemTemplate><asp:HiddenField ID="hid_POID" runat="server" Value='<%# Eval("po_header_id") %>' /><asp:LinkButton ID="lnk_edit" runat="server" CommandName="gedit" Text="Edit" /></ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Content>
