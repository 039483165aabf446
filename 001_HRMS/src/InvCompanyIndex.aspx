<%@ Page Title="Investment companies" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.InvCompanyIndex" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Investment companies</h3>
    <asp:Button ID="btn_addnew" runat="server" Text="Add new" CssClass="btn btn-primary" OnClick="btn_addnew_Click" />
    <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
    <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="GridView1_RowCommand">
        <Columns>
            <asp:BoundField DataField="COMPANY_ID" HeaderText="Id" />
            <asp:BoundField DataField="COMPANY_NAME" HeaderText="Company" />
            <asp:BoundField DataField="EFFECTIVE_START_DATE" HeaderText="From" />
            <asp:BoundField DataField="EFFECTIVE_END_DATE" HeaderText="To" />
            <asp:BoundField DataField="STATUS_DESC" HeaderText="Status" />
            <asp:BoundField DataField="ADDRESS" HeaderText="Address" />
            <asp:BoundField DataField="EMAIL" HeaderText="E-mail" />
            <asp:BoundField DataField="PHONE_NO" HeaderText="Phone" />
            <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lnk_edit" runat="server" CommandName="iedit" Text="Edit"></asp:LinkButton></ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Content>
