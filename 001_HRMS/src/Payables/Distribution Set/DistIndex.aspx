<%@ Page Title="Distribution sets" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.DistIndex" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Distribution sets</h3>
    <div id="divMessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
    <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
    <asp:Button ID="btn_addnew" runat="server" Text="Add new" CssClass="btn btn-primary" OnClick="btn_addnew_Click" />
    <asp:GridView ID="grd" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="grd_RowCommand" EmptyDataText="No distribution sets.">
        <Columns>
            <asp:BoundField DataField="distribution_set_id" HeaderText="Id" />
            <asp:BoundField DataField="distribution_set_name" HeaderText="Name" />
            <asp:BoundField DataField="description" HeaderText="Description" />
            <asp:BoundField DataField="legal_entity_name" HeaderText="Legal entity" />
            <asp:BoundField DataField="total_percent_distribution" HeaderText="Total %" />
            <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lnk_edit" runat="server" CommandName="gEdit" Text="Edit" /></ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Content>
