<%@ Page Title="Purchasing options" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.Purcahsing.PurchasingOption_Index" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Purchasing options</h3>
    <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
    <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
    <asp:Button ID="btn_addnew" runat="server" Text="Add new" CssClass="btn btn-primary" OnClick="btn_addnew_Click" />
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="GridView1_RowCommand" EmptyDataText="No purchasing options.">
        <Columns>
            <asp:BoundField DataField="Organization" HeaderText="Organization" />
            <asp:BoundField DataField="price_change_allowance" HeaderText="Price tolerance %" />
            <asp:BoundField DataField="Line_Type" HeaderText="Line type" />
            <asp:TemplateField><ItemTemplate><asp:HiddenField ID="Hid_purchasingoption" runat="server" Value='<%# Eval("Purchasing_Option_ID") %>' /><asp:LinkButton ID="lnk_edit" runat="server" CommandName="gedit" Text="Edit" /></ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Content>
