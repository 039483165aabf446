<%@ Page Title="Payrolls" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.Payroll_Index" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Payrolls <a id="aNew" runat="server" href="#" class="btn btn-primary btn-sm">New</a></h3>
    <div id="divMessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
    <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
    <asp:GridView ID="grd" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="grd_RowCommand">
        <Columns>
            <asp:BoundField DataField="PAYROLL_ID" HeaderText="Id" />
            <asp:BoundField DataField="PAYROLL_NAME" HeaderText="Payroll" />
            <asp:BoundField DataField="PERIOD_TYPE" HeaderText="Period Type" />
            <asp:BoundField DataField="CONSOLIDATION_SET_NAME" HeaderText="Consolidation Set" />
            <asp:BoundField DataField="EFFECTIVE_START_DATE" HeaderText="Effective From" />
            <asp:TemplateField><ItemTemplate>
                <asp:LinkButton ID="lnkEdit" runat="server" CommandName="gEdit" Text="Edit" />
                <asp:LinkButton ID="lnkDelete" runat="server" CommandName="gDelete" Text="Delete" OnClientClick="return confirm('Delete this record?');" />
            </ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Content>
