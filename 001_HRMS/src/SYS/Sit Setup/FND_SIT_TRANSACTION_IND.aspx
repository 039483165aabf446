<%@ Page Title="Special Information" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.Sit_Trans_Index" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3><asp:Label ID="lbl_sit_heading" runat="server"></asp:Label> <a id="aNew" runat="server" href="#" class="btn btn-primary btn-sm">New</a></h3>
    <asp:HiddenField ID="hid_sit_id" runat="server" />
    <div id="divMessage" runat="server" visible="false" class="alert alert-success"></div>
    <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"></div>
    <asp:Label ID="lblerrorMessage" runat="server" CssClass="text-danger"></asp:Label>
    <asp:GridView ID="grd" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="grd_RowCommand">
        <Columns>
            <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lnk_edit" runat="server" CommandName="gEdit" Text="Edit"></asp:LinkButton></ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Content>
