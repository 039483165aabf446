<%@ Page Title="Accrual plans" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.AP_Index" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Accrual plans <a id="aNew" runat="server" href="#" class="btn btn-primary btn-sm pull-right"><i class="fa fa-plus"></i> New</a></h3>
    <div id="divMessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
    <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
    <asp:GridView ID="grd" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="grd_RowCommand" EmptyDataText="No accrual plan.">
        <Columns>
            <asp:BoundField DataField="ACCRUAL_PLAN_ID" HeaderText="Id" />
            <asp:BoundField DataField="ACCRUAL_PLAN_NAME" HeaderText="Name" />
            <asp:BoundField DataField="DESCRIPTION" HeaderText="Description" />
            <asp:BoundField DataField="ACCRUAL_START" HeaderText="Accrual start" />
            <asp:BoundField DataField="START_DATE" HeaderText="Start date" />
            <asp:TemplateField><ItemTemplate>
                <asp:LinkButton ID="lnk_edit" runat="server" CommandName="gEdit" ToolTip="Edit"><i class="fa fa-pencil"></i></asp:LinkButton>
                <asp:LinkButton ID="lnk_delete" runat="server" CommandName="gDelete" ToolTip="Delete" OnClientClick="return confirm('Delete this record?');"><i class="fa fa-trash"></i></asp:LinkButton>
            </ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Content>
