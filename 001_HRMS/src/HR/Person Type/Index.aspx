<%@ Page Title="Person Types" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.HR_Per_Type_Index" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Person Types <a id="aNew" runat="server" href="#" class="btn btn-primary btn-sm">New</a></h3>
    <div id="divMessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
    <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
    <asp:GridView ID="grd" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="grd_RowCommand">
        <Columns>
            <asp:BoundField DataField="PERSON_TYPE_ID" HeaderText="ID" />
            <asp:BoundField DataField="USER_PERSON_TYPE" HeaderText="User type" />
            <asp:BoundField DataField="SYSTEM_TYPE_NAME" HeaderText="System type" />
            <asp:BoundField DataField="BUSINESS_GROUP_NAME" HeaderText="Business group" />
            <asp:BoundField DataField="ACTIVE_FLAG" HeaderText="Active" />
            <asp:BoundField DataField="DEFAULT_FLAG" HeaderText="Default" />
            <asp:TemplateField>
                <ItemTemplate>
                    <asp:LinkButton ID="lnk_edit" runat="server" CommandName="gEdit" Text="Edit"></asp:LinkButton> |
                    <asp:LinkButton ID="lnk_delete" runat="server" CommandName="gDelete" Text="Delete" OnClientClick="return confirm('Delete this record?');"></asp:LinkButton>
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Content>
