<%@ Page Title="Daily Conversion Rates" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.GL.Conversion_Rate.Conversion_Rate" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="scriptManager" runat="server"></asp:ScriptManager>
    <asp:UpdatePanel ID="upMain" runat="server"><ContentTemplate>
    <h3>Daily Conversion Rates</h3>
    <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
    <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
    <asp:Button ID="btn_addnew" runat="server" Text="Add New" CssClass="btn btn-primary btn-sm" OnClick="btn_addnew_Click" />
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="GridView1_RowCommand">
        <Columns>
            <asp:BoundField DataField="Conversion_rate_id" HeaderText="Id" />
            <asp:BoundField DataField="FROM_CURRENCY" HeaderText="From" />
            <asp:BoundField DataField="TO_CURRENCY" HeaderText="To" />
            <asp:BoundField DataField="CONVERSION_DATE" HeaderText="Date" />
            <asp:BoundField DataField="CONVERSION_TYPE" HeaderText="Type" />
            <asp:BoundField DataField="USER_CONVERSION_TYPE" HeaderText="Type Name" />
            <asp:BoundField DataField="show_conversion_rate" HeaderText="Inverse Rate" />
            <asp:BoundField DataField="show_inverse_conversion_rate" HeaderText="Rate" />
            <asp:TemplateField><ItemTemplate>
                <asp:LinkButton ID="lnk_edit" runat="server" CommandName="gEdit" CssClass="fa fa-edit" ToolTip="Edit" CausesValidation="false"></asp:LinkButton>
                <asp:LinkButton ID="lnk_delete" runat="server" CommandName="gDelete" CssClass="fa fa-trash" ToolTip="Delete" CausesValidation="false" OnClientClick="return confirm('Delete this rate?');"></asp:LinkButton>
            </ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
    </ContentTemplate></asp:UpdatePanel>
</asp:Content>
