<%@ Page Title="Account Aliases" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.GL.Alias.Aliases_Index" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Account Aliases</h3>
    <asp:Button ID="btn_addnew" runat="server" Text="Add New" CssClass="btn btn-primary btn-sm" OnClick="btn_addnew_Click" />
    <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
    <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="GridView1_RowCommand">
        <Columns>
            <asp:BoundField DataField="allias_id" HeaderText="Id" />
            <asp:BoundField DataField="alias_name" HeaderText="Alias" />
            <asp:BoundField DataField="concatenated_segments" HeaderText="Account" />
            <asp:BoundField DataField="description" HeaderText="Description" />
            <asp:TemplateField><ItemTemplate>
                <asp:LinkButton ID="lnk_edit" runat="server" CommandName="iedit" CssClass="fa fa-edit" ToolTip="Edit"></asp:LinkButton>
                <asp:LinkButton ID="lnk_delete" runat="server" CommandName="idelete" CssClass="fa fa-trash" ToolTip="Delete" OnClientClick="return confirm('Delete this record?');"></asp:LinkButton>
            </ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Content>
