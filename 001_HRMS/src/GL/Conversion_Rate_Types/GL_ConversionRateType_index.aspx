<%@ Page Title="Conversion Rate Types" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.GL.Conversion_Rate_Types.GL_ConversionRateType_index" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="scriptManager" runat="server"></asp:ScriptManager>
    <asp:UpdatePanel ID="upMain" runat="server"><ContentTemplate>
    <h3>Conversion Rate Types</h3>
    <asp:Button ID="btn_save" runat="server" Text="Add New" CssClass="btn btn-primary btn-sm" />
    <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
    <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="GridView1_RowCommand">
        <Columns>
            <asp:BoundField DataField="CONVERSION_TYPE" HeaderText="Type" />
            <asp:BoundField DataField="USER_CONVERSION_TYPE" HeaderText="Name" />
            <asp:BoundField DataField="description" HeaderText="Description" />
            <asp:BoundField DataField="security_flag" HeaderText="Security" />
            <asp:TemplateField><ItemTemplate>
                <asp:LinkButton ID="lnk_edit" runat="server" CommandName="edit" CssClass="fa fa-edit" ToolTip="Edit"></asp:LinkButton>
                <asp:LinkButton ID="lnk_delete" runat="server" CommandName="idelete" CssClass="fa fa-trash" ToolTip="Delete" OnClientClick="return confirm('Delete this record?');"></asp:LinkButton>
            </ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
    </ContentTemplate></asp:UpdatePanel>
</asp:Content>
