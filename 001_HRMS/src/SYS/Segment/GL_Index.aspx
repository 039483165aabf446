<%@ Page Title="Chart of Accounts Segments" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.SYS.Segment.GL_Index" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Chart of Accounts Segments</h3>
    <a id="aNew" runat="server" href="#" class="btn btn-primary btn-sm">Add New</a>
    <asp:Button ID="btn_bck_seg" runat="server" Text="Back" CssClass="btn btn-default btn-sm" OnClick="btn_bck_seg_Click" />
    <div id="divMessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
    <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
    <asp:GridView ID="grd" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="grd_RowCommand">
        <Columns>
            <asp:BoundField DataField="SEG_ID" HeaderText="Id" />
            <asp:BoundField DataField="SEG_CODE" HeaderText="Code" />
            <asp:BoundField DataField="SEG_NAME" HeaderText="Segment" />
            <asp:BoundField DataField="SEG_PROMPT" HeaderText="Prompt" />
            <asp:BoundField DataField="SEG_COLUMN" HeaderText="Column" />
            <asp:BoundField DataField="SEG_VALUE_SET" HeaderText="Value Set" />
            <asp:BoundField DataField="IS_ENABLE" HeaderText="Enabled" />
            <asp:BoundField DataField="IS_VISIBLE" HeaderText="Displayed" />
            <asp:TemplateField><ItemTemplate>
                <asp:LinkButton ID="lnk_edit" runat="server" CommandName="gEdit" CssClass="fa fa-edit" ToolTip="Edit"></asp:LinkButton>
                <asp:LinkButton ID="lnk_delete" runat="server" CommandName="gDelete" CssClass="fa fa-trash" ToolTip="Delete" OnClientClick="return confirm('Delete this segment?');"></asp:LinkButton>
            </ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Content>
