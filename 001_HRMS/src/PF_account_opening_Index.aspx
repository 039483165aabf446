<%@ Page Title="PF accounts" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.PF_account_opening_Index" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>PF accounts</h3>
    <asp:Button ID="btn_addnew" runat="server" Text="Add new" CssClass="btn btn-primary" OnClick="btn_addnew_Click" />
    <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
    <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="GridView1_RowCommand">
        <Columns>
            <asp:BoundField DataField="ACCOUNT_ID" HeaderText="Id" />
            <asp:BoundField DataField="ACCOUNT_CODE" HeaderText="Account code" />
            <asp:BoundField DataField="EMPLOYEE_NAME" HeaderText="Employee" />
            <asp:BoundField DataField="employee_contribution" HeaderText="Employee contribution" />
            <asp:BoundField DataField="employeer_contribution" HeaderText="Employer contribution" />
            <asp:BoundField DataField="Effective_from_date" HeaderText="From" />
            <asp:BoundField DataField="Effective_to_date" HeaderText="To" />
            <asp:TemplateField>
                <ItemTemplate>
                    <asp:LinkButton ID="lnk_edit" runat="server" CommandName="g_edit" Text="Edit"></asp:LinkButton>
                    <asp:LinkButton ID="lnk_delete" runat="server" CommandName="g_delete" Text="Delete" OnClientClick="return confirm('Delete this account?');"></asp:LinkButton>
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Content>
