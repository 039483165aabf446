<%@ Page Title="Currencies" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.GL.Accounting_Calender.Fnd_Index" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="scriptManager" runat="server"></asp:ScriptManager>
    <asp:UpdatePanel ID="upMain" runat="server"><ContentTemplate>
    <h3>Currencies</h3>
    <asp:Button ID="btn_addnew" runat="server" Text="Add New" CssClass="btn btn-primary btn-sm" OnClick="btn_addnew_Click" />
    <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
    <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="GridView1_RowCommand">
        <Columns>
            <asp:BoundField DataField="CURRENCY_CODE" HeaderText="Code" />
            <asp:BoundField DataField="Name" HeaderText="Name" />
            <asp:BoundField DataField="DESCRIPTION" HeaderText="Description" />
            <asp:BoundField DataField="ISSUING_TERRITORY_CODE" HeaderText="Territory" />
            <asp:BoundField DataField="SYMBOL" HeaderText="Symbol" />
            <asp:BoundField DataField="PRECISION" HeaderText="Precision" />
            <asp:BoundField DataField="START_DATE_ACTIVE" HeaderText="From" />
            <asp:BoundField DataField="END_DATE_ACTIVE" HeaderText="To" />
            <asp:BoundField DataField="ENABLED_FLAG" HeaderText="Enabled" />
            <asp:TemplateField><ItemTemplate>
                <asp:LinkButton ID="lnk_edit" runat="server" CommandName="gEdit" CssClass="fa fa-edit" ToolTip="Edit"></asp:LinkButton>
                <asp:LinkButton ID="lnk_delete" runat="server" CommandName="gDelete" CssClass="fa fa-trash" ToolTip="Delete" OnClientClick="return confirm('Delete this record?');"></asp:LinkButton>
            </ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
    </ContentTemplate></asp:UpdatePanel>
</asp:Content>
