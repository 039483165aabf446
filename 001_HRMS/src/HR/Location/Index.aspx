<%@ Page Title="Locations" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.HR_Location_Index" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Locations <a id="aNew" runat="server" href="#" class="btn btn-primary btn-sm">New</a></h3>
    <div id="divMessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
    <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
    <asp:GridView ID="grd_location" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="grd_location_RowCommand">
        <Columns>
            <asp:BoundField DataField="LOCATION_ID" HeaderText="ID" />
            <asp:BoundField DataField="LOCATION_CODE" HeaderText="Code" />
            <asp:BoundField DataField="DESCRIPTION" HeaderText="Description" />
            <asp:BoundField DataField="CITY_NAME" HeaderText="City" />
            <asp:BoundField DataField="COUNTRY_NAME" HeaderText="Country" />
            <asp:BoundField DataField="INACTIVE_DATE" HeaderText="Inactive from" />
            <asp:TemplateField>
                <ItemTemplate>
                    <asp:LinkButton ID="lnk_edit" runat="server" CommandName="gEdit" Text="Edit"></asp:LinkButton> |
                    <asp:LinkButton ID="lnk_delete" runat="server" CommandName="gDelete" Text="Delete" OnClientClick="return confirm('Delete this record?');"></asp:LinkButton>
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Content>
