<%@ Page Title="Position hierarchies" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.Purcahsing.PositionHiearchy_Index" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Position hierarchies</h3>
    <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
    <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
    <asp:Button ID="btn_add" runat="server" Text="Add new" CssClass="btn btn-primary" OnClick="btn_add_Click" />
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="GridView1_RowCommand" EmptyDataText="No position hierarchies.">
        <Columns>
            <asp:BoundField DataField="POSITION_STRUCTURE_ID" HeaderText="Id" />
            <asp:BoundField DataField="NAME" HeaderText="Name" />
            <asp:BoundField DataField="BUSINESS_GROUP_NAME" HeaderText="Business group" />
            <asp:BoundField DataField="version_number" HeaderText="Version" />
            <asp:BoundField DataField="date_from" HeaderText="From" />
            <asp:BoundField DataField="date_to" HeaderText="To" />
            <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lnk_edit" runat="server" CommandName="gedit" Text="Edit" /></ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Content>
