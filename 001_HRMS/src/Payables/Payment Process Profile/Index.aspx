<%@ Page Title="Payment process profiles" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.Payables.Payment_Process_Profile.Index" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Payment process profiles</h3>
    <div id="divMessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
    <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
    <asp:Button ID="btn_addnew" runat="server" Text="Add new" CssClass="btn btn-primary" OnClick="btn_addnew_Click" />
    <asp:GridView ID="grd" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="grd_RowCommand" EmptyDataText="No profiles.">
        <Columns>
            <asp:BoundField DataField="system_profile_id" HeaderText="Id" />
            <asp:BoundField DataField="system_profile_code" HeaderText="Code" />
            <asp:BoundField DataField="system_profile_name" HeaderText="Name" />
            <asp:BoundField DataField="processing_type_name" HeaderText="Processing type" />
            <asp:BoundField DataField="payment_format_name" HeaderText="Payment format" />
            <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lnk_edit" runat="server" CommandName="gEdit" Text="Edit" /></ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Content>
