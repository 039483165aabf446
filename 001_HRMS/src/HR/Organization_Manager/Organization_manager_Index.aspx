<%@ Page Title="Organization Managers" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.HR.Organization_Manager.Organization_manager_Index" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Organization Managers <asp:Button ID="btn_addnew" runat="server" Text="New" CssClass="btn btn-primary btn-sm" OnClick="btn_addnew_Click" /></h3>
    <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
    <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="GridView1_RowCommand">
        <Columns>
            <asp:BoundField DataField="ORRGANIZATION_MANAGER_ID" HeaderText="ID" />
            <asp:BoundField DataField="Organization" HeaderText="Organization" />
            <asp:BoundField DataField="Manager" HeaderText="Manager" />
            <asp:BoundField DataField="start_date" HeaderText="From" />
            <asp:BoundField DataField="end_date" HeaderText="To" />
            <asp:TemplateField>
                <ItemTemplate>
                    <asp:LinkButton ID="lnk_edit" runat="server" CommandName="gedit" Text="Edit"></asp:LinkButton> |
                    <asp:LinkButton ID="lnk_delete" runat="server" CommandName="gdelete" Text="Delete" OnClientClick="return confirm('Delete this record?');"></asp:LinkButton>
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Content>
