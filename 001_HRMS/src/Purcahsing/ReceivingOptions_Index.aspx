<%@ Page Title="Receiving options" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.Purcahsing.Receiving_Options_Index" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Receiving options</h3>
    <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
    <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
    <asp:Button ID="btn_addnew" runat="server" Text="Add new" CssClass="btn btn-primary" OnClick="btn_addnew_Click" />
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="GridView1_RowCommand" EmptyDataText="No receiving options.">
        <Columns>
            <asp:BoundField DataField="ReceivingOption_ID" HeaderText="Id" />
            <asp:BoundField DataField="Organization" HeaderText="Organization" />
            <asp:BoundField DataField="days_early_receipt_allowed" HeaderText="Days early" />
            <asp:BoundField DataField="days_late_receipt_allowed" HeaderText="Days late" />
            <asp:BoundField DataField="QTY_RCV_TOLERANCE" HeaderText="Over-receipt %" />
            <asp:BoundField DataField="RceivingAccount" HeaderText="Receiving account" />
            <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lnk_edit" runat="server" CommandName="gedit" Text="Edit" /></ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Content>
