<%@ Page Title="Chart of Accounts Structures" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.GL.ChartOfAccount.FND_FLEX_VALUES_Index" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="scriptManager" runat="server"></asp:ScriptManager>
    <asp:UpdatePanel ID="upMain" runat="server"><ContentTemplate>
    <h3>Chart of Accounts Structures</h3>
    <asp:Button ID="btn_addnew" runat="server" Text="Add New" CssClass="btn btn-primary btn-sm" OnClick="btn_addnew_Click" />
    <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
    <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="GridView1_RowCommand">
        <Columns>
            <asp:BoundField DataField="STRUCTURE_ID" HeaderText="Id" />
            <asp:BoundField DataField="STRUCTURE_CODE" HeaderText="Code" />
            <asp:BoundField DataField="STRUCTURE_TITLE" HeaderText="Title" />
            <asp:BoundField DataField="DESCRIPTION" HeaderText="Description" />
            <asp:BoundField DataField="STATUS_NAME" HeaderText="Status" />
            <asp:BoundField DataField="EFFECTIVE_START_DATE" HeaderText="Start Date" />
            <asp:TemplateField><ItemTemplate>
                <asp:LinkButton ID="lnk_edit" runat="server" CommandName="iedit" CssClass="fa fa-edit" ToolTip="Edit"></asp:LinkButton>
                <asp:LinkButton ID="lnk_delete" runat="server" CommandName="idelete" CssClass="fa fa-trash" ToolTip="Delete" OnClientClick="return confirm('Delete this record?');"></asp:LinkButton>
            </ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
    </ContentTemplate></asp:UpdatePanel>
</asp:Content>
