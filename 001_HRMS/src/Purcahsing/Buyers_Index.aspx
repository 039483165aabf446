<%@ Page Title="Buyers" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.Purcahsing.Buyers_Index" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Buyers</h3>
    <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
    <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
    <asp:Button ID="btn_addnew" runat="server" Text="Add new" CssClass="btn btn-primary" OnClick="btn_addnew_Click" />
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="GridView1_RowCommand" EmptyDataText="No buyers.">
        <Columns>
            <asp:BoundField DataField="AgentName" HeaderText="Buyer" />
            <asp:BoundField DataField="Category" HeaderText="Category" />
            <asp:BoundField DataField="LocationName" HeaderText="Ship-to location" />
            <asp:BoundField DataField="Start_date_active" HeaderText="From" />
            <asp:BoundField DataField="end_date_active" HeaderText="To" />
            <asp:TemplateField><ItemTemplate><asp:HiddenField ID="hid_Hid_Agent" runat="server" Value='<%# Eval("po_agent_id") %>' /><asp:LinkButton ID="lnk_edit" runat="server" CommandName="gedit" Text="Edit" /></ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Content>
