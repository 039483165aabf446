<%@ Page Title="Accrual bands" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.Accural_band_Index" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Accrual bands <span class="pull-right"><a id="aback_ap" runat="server" href="#" class="btn btn-default btn-sm">Accrual plan</a>
        <a id="aNew" runat="server" href="#" class="btn btn-primary btn-sm"><i class="fa fa-plus"></i> New</a></span></h3>
    <div id="divMessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
    <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
    <asp:GridView ID="grd" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="grd_RowCommand" EmptyDataText="No record.">
        <Columns>
            <asp:BoundField DataField="ACCRUAL_BAND_ID" HeaderText="Id" />
            <asp:BoundField DataField="LOWER_LIMIT" HeaderText="From year" />
            <asp:BoundField DataField="UPPER_LIMIT" HeaderText="To year" />
            <asp:BoundField DataField="ANNUAL_RATE" HeaderText="Annual rate" />
            <asp:BoundField DataField="CEILING" HeaderText="Ceiling" />
            <asp:BoundField DataField="MAX_CARRY_OVER" HeaderText="Max carry over" />
            <asp:BoundField DataField="GRADE" HeaderText="Grade" />
            <asp:TemplateField><ItemTemplate>
                <asp:LinkButton ID="lnk_edit" runat="server" CommandName="gEdit" ToolTip="Edit"><i class="fa fa-pencil"></i></asp:LinkButton>
                <asp:LinkButton ID="lnk_delete" runat="server" CommandName="gDelete" ToolTip="Delete" OnClientClick="return confirm('Delete this record?');"><i class="fa fa-trash"></i></asp:LinkButton>
            </ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Content>
