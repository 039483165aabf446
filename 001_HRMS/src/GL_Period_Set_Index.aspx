<%@ Page Title="Accounting Calendars" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.GL_Period_Set_Index" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="scriptManager" runat="server"></asp:ScriptManager>
    <asp:UpdatePanel ID="upMain" runat="server"><ContentTemplate>
    <h3>Accounting Calendars</h3>
    <asp:Button ID="btn_addnew" runat="server" Text="Add New" CssClass="btn btn-primary btn-sm" OnClick="btn_addnew_Click" />
    <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
    <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="GridView1_RowCommand">
        <Columns>
            <asp:BoundField DataField="PERIOD_SET_ID" HeaderText="Id" />
            <asp:BoundField DataField="PERIOD_SET_NAME" HeaderText="Calendar" />
            <asp:BoundField DataField="DESCRIPTION" HeaderText="Description" />
            <asp:BoundField DataField="SECURITY_FLAG" HeaderText="Security" />
            <asp:TemplateField><ItemTemplate>
                <asp:LinkButton ID="lnk_edit" runat="server" CommandName="gEdit" CssClass="fa fa-edit" ToolTip="Edit"></asp:LinkButton>
                <asp:LinkButton ID="lnk_delete" runat="server" CommandName="gDelete" CssClass="fa fa-trash" ToolTip="Delete" OnClientClick="return confirm('Delete this record?');"></asp:LinkButton>
            </ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
    </ContentTemplate></asp:UpdatePanel>
</asp:Content>
