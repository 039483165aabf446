<%@ Page Title="End of Service Elements" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.EndSett_Index" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>End of service settlement elements <asp:Button ID="btn_addnew" runat="server" Text="New" CssClass="btn btn-primary btn-sm" OnClick="btn_addnew_Click" /></h3>
    <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
    <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="GridView1_RowCommand">
        <Columns>
            <asp:BoundField DataField="END_SET_ELEMENT_HEADER_ID" HeaderText="Id" />
            <asp:BoundField DataField="NAME" HeaderText="Name" />
            <asp:BoundField DataField="ELEMENT_NAME" HeaderText="Element" />
            <asp:BoundField DataField="MIN_VAL" HeaderText="Half Pay (years)" />
            <asp:BoundField DataField="MAX_VAL" HeaderText="Full Pay (years)" />
            <asp:BoundField DataField="DATE_FROM" HeaderText="From" />
            <asp:BoundField DataField="DATE_TO" HeaderText="To" />
            <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lnkEdit" runat="server" CommandName="gedit" Text="Edit" /></ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Content>
