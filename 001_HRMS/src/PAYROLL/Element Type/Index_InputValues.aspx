<%@ Page Title="Input Values" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.Index_InputValues" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Input values <a id="aNew" runat="server" href="#" class="btn btn-primary btn-sm">New</a>
        <a id="aback_el" runat="server" href="#" class="btn btn-default btn-sm">Element Type</a></h3>
    <div id="divMessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
    <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
    <asp:GridView ID="grd" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="grd_RowCommand">
        <Columns>
            <asp:BoundField DataField="INPUT_VALUE_ID" HeaderText="Id" />
            <asp:BoundField DataField="NAME" HeaderText="Name" />
            <asp:BoundField DataField="UOM" HeaderText="Units" />
            <asp:BoundField DataField="DISPLAY_SEQUENCE" HeaderText="Sequence" />
            <asp:BoundField DataField="EFFECTIVE_START_DATE" HeaderText="Effective From" />
            <asp:BoundField DataField="EFFECTIVE_END_DATE" HeaderText="Effective To" />
            <asp:TemplateField><ItemTemplate>
                <asp:LinkButton ID="lnkEdit" runat="server" CommandName="gEdit" Text="Edit" />
                <asp:LinkButton ID="lnkDelete" runat="server" CommandName="gDelete" Text="Delete" OnClientClick="return confirm('Delete this record?');" />
            </ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Content>
