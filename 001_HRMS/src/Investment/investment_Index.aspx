<%@ Page Title="PF investments" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.Investment.investment_Index" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>PF investments</h3>
    <asp:Button ID="btn_addnew" runat="server" Text="Add new" CssClass="btn btn-primary" OnClick="btn_addnew_Click" />
    <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
    <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="GridView1_RowCommand">
        <Columns>
            <asp:BoundField DataField="INV_ID" HeaderText="Id" />
            <asp:BoundField DataField="NAME" HeaderText="Company" />
            <asp:BoundField DataField="amount" HeaderText="Amount" />
            <asp:BoundField DataField="date_from" HeaderText="From" />
            <asp:BoundField DataField="date_to" HeaderText="To" />
            <asp:BoundField DataField="AVAILABLE_BALANCE" HeaderText="Available" />
            <asp:BoundField DataField="REMAINING_BALANCE" HeaderText="Remaining" />
            <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lnk_edit" runat="server" CommandName="g_edit" Text="Edit"></asp:LinkButton></ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Content>
