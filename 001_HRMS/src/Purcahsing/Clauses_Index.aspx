<%@ Page Title="Clauses" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.Purcahsing.Clauses_Index" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Clauses</h3>
    <asp:Button ID="btn_addnew" runat="server" Text="Add new" CssClass="btn btn-primary" OnClick="btn_addnew_Click" />
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="GridView1_RowCommand" EmptyDataText="No clauses.">
        <Columns>
            <asp:BoundField DataField="article_number" HeaderText="Number" />
            <asp:BoundField DataField="article_title" HeaderText="Title" />
            <asp:BoundField DataField="display_name" HeaderText="Display name" />
            <asp:BoundField DataField="SECTION" HeaderText="Section" />
            <asp:BoundField DataField="article_version_number" HeaderText="Version" />
            <asp:BoundField DataField="start_date" HeaderText="From" />
            <asp:TemplateField><ItemTemplate><asp:HiddenField ID="hid_article_version_id" runat="server" Value='<%# Eval("article_version_id") %>' /><asp:LinkButton ID="lnk_edit" runat="server" CommandName="gedit" Text="Edit" /></ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Content>
