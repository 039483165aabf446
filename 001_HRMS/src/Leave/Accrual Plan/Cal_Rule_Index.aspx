<%@ Page Title="Net calculation rules" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.Cal_Rule_Index" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Net calculation rules <span class="pull-right"><a id="aback_ap" runat="server" href="#" class="btn btn-default btn-sm">Accrual plan</a>
        <a id="aNew" runat="server" href="#" class="btn btn-primary btn-sm"><i class="fa fa-plus"></i> New</a></span></h3>
    <div id="divMessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
    <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
    <asp:GridView ID="grd" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="grd_RowCommand" EmptyDataText="No record.">
        <Columns>
            <asp:BoundField DataField="NET_CALCULATION_RULE_ID" HeaderText="Id" />
            <asp:BoundField DataField="ELEMENT_NAME" HeaderText="Element" />
            <asp:BoundField DataField="ADD_OR_SUBTRACT" HeaderText="Add or subtract" />
            <asp:TemplateField><ItemTemplate>
                <asp:LinkButton ID="lnk_edit" runat="server" CommandName="gEdit" ToolTip="Edit"><i class="fa fa-pencil"></i></asp:LinkButton>
                <asp:LinkButton ID="lnk_delete" runat="server" CommandName="gDelete" ToolTip="Delete" OnClientClick="return confirm('Delete this record?');"><i class="fa fa-trash"></i></asp:LinkButton>
            </ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Content>
