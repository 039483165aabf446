<%@ Page Title="Key flex segments" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.Index" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Key flex segments <a id="aNew" runat="server" href="#" class="btn btn-primary btn-sm">New</a></h3>
            <div id="divMessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
            <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
    <asp:GridView ID="grd" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="grd_RowCommand">
        <Columns>
            <asp:BoundField DataField="SEG_ID" HeaderText="Id" />
            <asp:BoundField DataField="SEG_CODE" HeaderText="Code" />
            <asp:BoundField DataField="SEG_NAME" HeaderText="Name" />
            <asp:BoundField DataField="SEG_PROMPT" HeaderText="Prompt" />
            <asp:BoundField DataField="SEG_COLUMN" HeaderText="Column" />
            <asp:BoundField DataField="SEG_VALUE_SET" HeaderText="Value set" />
            <asp:BoundField DataField="IS_ENABLE" HeaderText="Enabled" />
            <asp:BoundField DataField="IS_VISIBLE" HeaderText="Displayed" />
            <asp:TemplateField><ItemTemplate>
                <asp:LinkButton ID="lnkEdit" runat="server" CommandName="gEdit" Text="Edit"></asp:LinkButton>
                <asp:LinkButton ID="lnkDelete" runat="server" CommandName="gDelete" Text="Delete" OnClientClick="return confirm('Delete this record?');"></asp:LinkButton>
            </ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Content>
