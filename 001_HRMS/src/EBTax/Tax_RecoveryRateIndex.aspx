<%@ Page Title="Tax recovery rates" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.EBTax.Tax_RecoveryRateIndex" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Tax recovery rates</h3>
    <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
    <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
    <asp:Button ID="btn_addnew" runat="server" Text="Add new" CssClass="btn btn-primary" OnClick="btn_addnew_Click" />
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="GridView1_RowCommand" EmptyDataText="No rates.">
        <Columns>
            <asp:BoundField DataField="tax_rate_code" HeaderText="Rate code" />
            <asp:BoundField DataField="tax_regime_name" HeaderText="Regime" />
            <asp:BoundField DataField="tax_name" HeaderText="Tax" />
            <asp:BoundField DataField="tax_status_name" HeaderText="Status" />
            <asp:BoundField DataField="tax_jurisdiction_name" HeaderText="Jurisdiction" />
            <asp:BoundField DataField="rate_type_code" HeaderText="Rate type" />
            <asp:BoundField DataField="percentage_rate" HeaderText="Rate %" />
            <asp:TemplateField><ItemTemplate><asp:HiddenField ID="hid_tax_RateID" runat="server" Value='<%# Eval("tax_rate_id") %>' /><asp:LinkButton ID="lnk_edit" runat="server" CommandName="gedit" Text="Edit" /></ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Content>
