<%@ Page Title="Salary Slabs" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.HR.Salary_Slabs.SlabIndex" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Salary Slabs <asp:Button ID="btn_new" runat="server" Text="New" CssClass="btn btn-primary btn-sm" OnClick="btn_new_Click" /></h3>
    <div id="divMessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
    <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
    <asp:GridView ID="grd" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="grd_RowCommand">
        <Columns>
            <asp:BoundField DataField="SALARY_SLAB_ID" HeaderText="ID" />
            <asp:BoundField DataField="GRADE_NAME" HeaderText="Grade" />
            <asp:BoundField DataField="BUSINESS_GROUP_NAME" HeaderText="Business group" />
            <asp:BoundField DataField="SALARY_RANGE_START" HeaderText="Range from" />
            <asp:BoundField DataField="SALARY_RANGE_END" HeaderText="Range to" />
            <asp:BoundField DataField="INCREMENT" HeaderText="Increment" />
            <asp:BoundField DataField="DATE_FROM" HeaderText="From" />
            <asp:BoundField DataField="DATE_TO" HeaderText="To" />
            <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lnk_edit" runat="server" CommandName="gEdit" Text="Edit"></asp:LinkButton></ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Content>
