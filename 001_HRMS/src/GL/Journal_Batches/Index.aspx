<%@ Page Title="Journal Batches" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.GL.Journal_Batches.Index" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Journal Batches</h3>
    <a href="JournalBatch.aspx" class="btn btn-primary btn-sm">Add New</a>
    <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
    <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="GridView1_RowCommand">
        <Columns>
            <asp:BoundField DataField="JE_BATCH_ID" HeaderText="Id" />
            <asp:BoundField DataField="NAME" HeaderText="Batch" />
            <asp:BoundField DataField="DESCRIPTION" HeaderText="Description" />
            <asp:BoundField DataField="DEFAULT_PERIOD_NAME" HeaderText="Period" />
            <asp:BoundField DataField="DATE_CREATED" HeaderText="Created" />
            <asp:BoundField DataField="POSTED_DATE" HeaderText="Posted" />
            <asp:TemplateField><ItemTemplate>
                <asp:LinkButton ID="lnk_edit" runat="server" CommandName="gEdit" CssClass="fa fa-edit" ToolTip="Edit"></asp:LinkButton>
            </ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Content>
