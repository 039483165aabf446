<%@ Page Title="Special Information Types" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.Sit_Index" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Special Information Types <a id="aNew" runat="server" href="#" class="btn btn-primary btn-sm">New</a></h3>
    <div id="divMessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
    <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
    <asp:GridView ID="grd" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="grd_RowCommand">
        <Columns>
            <asp:BoundField DataField="SIT_ID" HeaderText="ID" />
            <asp:BoundField DataField="SIT_NAME" HeaderText="Name" />
            <asp:BoundField DataField="WORKFLOW_NAME" HeaderText="Workflow" />
            <asp:BoundField DataField="DATE_FROM" HeaderText="From" />
            <asp:BoundField DataField="DATE_TO" HeaderText="To" />
            <asp:BoundField DataField="COMMENTS" HeaderText="Comments" />
            <asp:TemplateField>
                <ItemTemplate>
                    <asp:LinkButton ID="lnk_edit" runat="server" CommandName="gEdit" Text="Edit"></asp:LinkButton> |
                    <asp:LinkButton ID="lnk_delete" runat="server" CommandName="gDelete" Text="Delete" OnClientClick="return confirm('Delete this record?');"></asp:LinkButton>
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Content>
