<%@ Page Title="Element Entries" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.Index_Element_Entry" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <p><a id="home" runat="server" href="/HR/Dashboard/AdminDashboard.aspx">Home</a> / <a id="ppl_index" runat="server" href="#">People</a> /
        <a id="ppl" runat="server" href="#">Person</a> / <a id="aback_asg" runat="server" href="#">Assignment</a></p>
    <h3>Element entries <a id="aNew" runat="server" href="#" class="btn btn-primary btn-sm">New</a></h3>
    <div id="divMessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
    <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
    <asp:GridView ID="grd" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="grd_RowCommand">
        <Columns>
            <asp:BoundField DataField="ELEMENT_ENTRY_ID" HeaderText="Id" />
            <asp:BoundField DataField="ELEMENT_TYPE_NAME" HeaderText="Element" />
            <asp:BoundField DataField="PROCESSING_TYPE" HeaderText="Type" />
            <asp:BoundField DataField="EFFECTIVE_START_DATE" HeaderText="Effective From" />
            <asp:BoundField DataField="EFFECTIVE_END_DATE" HeaderText="Effective To" />
            <asp:TemplateField><ItemTemplate>
                <asp:LinkButton ID="lnkEdit" runat="server" CommandName="gEdit" Text="Edit" />
                <asp:LinkButton ID="lnkDelete" runat="server" CommandName="gDelete" Text="Delete" OnClientClick="return confirm('Delete this record?');" />
            </ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Content>
