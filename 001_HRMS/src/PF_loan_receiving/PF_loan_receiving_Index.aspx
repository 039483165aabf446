<%@ Page Title="PF loan receiving" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.PF_loan_receiving.PF_loan_receiving_Index" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>PF loan receiving</h3>
    <asp:Button ID="btn_add_new" runat="server" Text="Add new" CssClass="btn btn-primary" OnClick="btn_add_new_Click" />
    <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
    <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="GridView1_RowCommand">
        <Columns>
            <asp:BoundField DataField="RECEIVING_ID" HeaderText="Id" />
            <asp:BoundField DataField="Name" HeaderText="Employee" />
            <asp:BoundField DataField="receiving_date" HeaderText="Date" />
            <asp:BoundField DataField="amount" HeaderText="Amount" />
            <asp:BoundField DataField="remarks" HeaderText="Remarks" />
            <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lnk_edit" runat="server" CommandName="g_edit" Text="Edit"></asp:LinkButton></ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Content>
