<%@ Page Title="Units of measure" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.Purcahsing.UOM_Index" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Units of measure</h3>
    <asp:Button ID="btn_addnew" runat="server" Text="Add new" CssClass="btn btn-primary" OnClick="btn_addnew_Click" />
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="GridView1_RowCommand" EmptyDataText="No units.">
        <Columns>
            <asp:BoundField DataField="uom_id" HeaderText="Id" />
            <asp:BoundField DataField="uom_code" HeaderText="Code" />
            <asp:BoundField DataField="unit_of_measure_tl" HeaderText="Unit" />
            <asp:BoundField DataField="description" HeaderText="Description" />
            <asp:BoundField DataField="class" HeaderText="Class" />
            <asp:BoundField DataField="base_uom_flag" HeaderText="Base" />
            <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lnk_edit" runat="server" CommandName="gedit" Text="Edit" /></ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Content>
