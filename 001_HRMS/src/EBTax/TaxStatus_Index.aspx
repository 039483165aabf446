<%@ Page Title="Tax statuses" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.EBTax.TaxStatus_Index" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Tax statuses</h3>
    <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
    <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
    <asp:Button ID="btn_addnew" runat="server" Text="Add new" CssClass="btn btn-primary" OnClick="btn_addnew_Click" />
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="GridView1_RowCommand" EmptyDataText="No tax statuses.">
        <Columns>
            <asp:BoundField DataField="statuscode" HeaderText="Status" />
            <asp:BoundField DataField="name" HeaderText="Name" />
            <asp:BoundField DataField="regimecode" HeaderText="Regime" />
            <asp:BoundField DataField="taxname" HeaderText="Tax" />
            <asp:BoundField DataField="effectivefrom" HeaderText="Effective from" />
            <asp:TemplateField><ItemTemplate><asp:HiddenField ID="hid_tax_Status" runat="server" Value='<%# Eval("tax_status_id") %>' /><asp:LinkButton ID="lnk_edit" runat="server" CommandName="gedit" Text="Edit" /></ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Content>
