<%@ Page Title="Contacts" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.HR.People.contactIndex" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Contacts</h3>
    <asp:Button ID="btn_addnew" runat="server" Text="New" CssClass="btn btn-primary btn-sm" OnClick="btn_addnew_Click" />
    <asp:Button ID="btn_bck_to_person" runat="server" Text="Back to person" CssClass="btn btn-default btn-sm" OnClick="btn_bck_to_person_Click" />
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="GridView1_RowCommand">
        <Columns>
            <asp:BoundField DataField="CONTACT_RELATIONSHIP_ID" HeaderText="ID" />
            <asp:BoundField DataField="EMPLOYEE_NAME" HeaderText="Employee" />
            <asp:BoundField DataField="CONTACT_NAME" HeaderText="Contact" />
            <asp:BoundField DataField="RELATIONSHIP" HeaderText="Relationship" />
            <asp:BoundField DataField="CONTACT_TYPE_NAME" HeaderText="Type" />
            <asp:BoundField DataField="MOBILE_NO" HeaderText="Mobile" />
            <asp:BoundField DataField="AGE" HeaderText="Age" />
            <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lnk_edit" runat="server" CommandName="gEdit" Text="Edit"></asp:LinkButton></ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Content>
