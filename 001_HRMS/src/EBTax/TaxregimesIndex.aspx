<%@ Page Title="Tax regimes" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.EBTax.TaxregimesIndex" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Tax regimes</h3>
    <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
    <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
    <asp:Button ID="btn_addnew" runat="server" Text="Add new" CssClass="btn btn-primary" OnClick="btn_addnew_Click" />
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="GridView1_RowCommand" EmptyDataText="No tax regimes.">
        <Columns>
            <asp:BoundField DataField="regimecode" HeaderText="Regime code" />
            <asp:BoundField DataField="name" HeaderText="Name" />
            <asp:BoundField DataField="country" HeaderText="Country" />
            <asp:BoundField DataField="effectivefrom" HeaderText="Effective from" />
            <asp:BoundField DataField="curname" HeaderText="Tax currency" />
            <asp:TemplateField><ItemTemplate><asp:HiddenField ID="hid_RegimeID" runat="server" Value='<%# Eval("tax_regime_id") %>' /><asp:LinkButton ID="lnk_edit" runat="server" CommandName="gedit" Text="Edit" /></ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Content>
