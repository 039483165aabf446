<%@ Page Title="Purchasing locations" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.Purchase.PurchaseLocationIndex" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Purchasing locations</h3>
    <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
    <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
    <asp:Button ID="btn_addnew" runat="server" Text="Add new" CssClass="btn btn-primary" OnClick="btn_addnew_Click" />
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="GridView1_RowCommand" EmptyDataText="No locations.">
        <Columns>
            <asp:BoundField DataField="Location_Code" HeaderText="Location" />
            <asp:BoundField DataField="Description" HeaderText="Description" />
            <asp:BoundField DataField="LocAddress" HeaderText="Address" />
            <asp:BoundField DataField="Country" HeaderText="Country" />
            <asp:BoundField DataField="ShiptoLoc" HeaderText="Ship-to location" />
            <asp:BoundField DataField="Inactive_Date" HeaderText="Inactive on" />
            <asp:TemplateField><ItemTemplate><asp:HiddenField ID="hid_LocationID" runat="server" Value='<%# Eval("Location_ID") %>' /><asp:LinkButton ID="lnk_edit" runat="server" CommandName="gedit" Text="Edit" /></ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Content>
