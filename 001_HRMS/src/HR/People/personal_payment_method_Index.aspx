<%@ Page Title="Personal payment methods" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.HR.People.personal_payment_method_Index" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Personal payment methods</h3>
    <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
    <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
    <p><a id="home" runat="server" href="/HR/Dashboard/AdminDashboard.aspx">Home</a> / <a id="ppl_index" runat="server" href="#">People</a> / <a id="ppl" runat="server" href="#">Person</a> / Personal payment methods</p>
    <asp:Button ID="btn_addnew" runat="server" Text="New" CssClass="btn btn-primary btn-sm" OnClick="btn_addnew_Click" />
    <a id="aback" runat="server" href="#" class="btn btn-default btn-sm">Back to assignment</a>
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="GridView1_RowCommand1">
        <Columns>
            <asp:BoundField DataField="personal_payment_method_id" HeaderText="ID" />
            <asp:BoundField DataField="org_payment_method_name" HeaderText="Name" />
            <asp:BoundField DataField="payment_type" HeaderText="Payment type" />
            <asp:BoundField DataField="bank" HeaderText="Bank" />
            <asp:BoundField DataField="branch" HeaderText="Branch" />
            <asp:BoundField DataField="account_number" HeaderText="Account" />
            <asp:BoundField DataField="priority" HeaderText="Priority" />
            <asp:BoundField DataField="effective_start_date" HeaderText="From" />
            <asp:TemplateField>
                <ItemTemplate>
                    <asp:LinkButton ID="lnk_edit" runat="server" CommandName="gedit" Text="Edit"></asp:LinkButton> |
                    <asp:LinkButton ID="lnk_delete" runat="server" CommandName="gdelete" Text="Delete" OnClientClick="return confirm('Delete this record?');"></asp:LinkButton>
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Content>
