<%@ Page Title="Period Types" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.GL.Accounting_Calender.GL_Period_Types" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="scriptManager" runat="server"></asp:ScriptManager>
    <asp:UpdatePanel ID="upMain" runat="server"><ContentTemplate>
    <h3>Period Types</h3>
    <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
    <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
    <asp:HiddenField ID="hid_period_type" runat="server" />
    <label id="Label1" runat="server" visible="false"></label><asp:TextBox ID="txt_period_type" runat="server" Visible="false"></asp:TextBox>
    <label id="Label2" runat="server" visible="false"></label><asp:TextBox ID="txt_period_per_year" runat="server" Visible="false"></asp:TextBox>
    <label id="Label3" runat="server" visible="false"></label><asp:DropDownList ID="drop_year_type" runat="server" Visible="false"></asp:DropDownList>
    <asp:TextBox ID="txt_desc" runat="server" Visible="false"></asp:TextBox>
    <asp:GridView ID="GridView2" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="GridView2_RowCommand" OnRowDataBound="GridView2_RowDataBound">
        <Columns>
            <asp:TemplateField HeaderText="Period Type"><ItemTemplate>
                <asp:HiddenField ID="hid_per_type" runat="server" Value='<%# Eval("PERIOD_TYPE_ID") %>' />
                <asp:TextBox ID="txt_pr_type" runat="server" CssClass="form-control input-sm" Text='<%# Eval("PERIOD_TYPE") %>' Enabled='<%# Eval("PERIOD_TYPE_ID").ToString() == "" %>'></asp:TextBox>
            </ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="Periods per Year"><ItemTemplate>
                <asp:TextBox ID="txt_pr_year" runat="server" CssClass="form-control input-sm" Text='<%# Eval("NUMBER_PER_FISCAL_YEAR") %>' Enabled='<%# Eval("PERIOD_TYPE_ID").ToString() == "" %>'></asp:TextBox>
            </ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="Year Type"><ItemTemplate>
                <asp:HiddenField ID="hid_type" runat="server" Value='<%# Eval("YEAR_TYPE_IN_NAME") %>' />
                <asp:DropDownList ID="ddl_type" runat="server" CssClass="form-control input-sm"></asp:DropDownList>
            </ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="Description"><ItemTemplate>
                <asp:TextBox ID="txt_desc" runat="server" CssClass="form-control input-sm" Text='<%# Eval("DESCRIPTION") %>' Enabled='<%# Eval("PERIOD_TYPE_ID").ToString() == "" %>'></asp:TextBox>
            </ItemTemplate></asp:TemplateField>
            <asp:TemplateField><ItemTemplate>
                <asp:LinkButton ID="lnk_edit" runat="server" CommandName="gEdit" CssClass="fa fa-edit" ToolTip="Edit" Visible='<%# Eval("PERIOD_TYPE_ID").ToString() != "" %>'></asp:LinkButton>
                <asp:LinkButton ID="lnk_delete" runat="server" CommandName="gDelete" CssClass="fa fa-trash" ToolTip="Delete" Visible='<%# Eval("PERIOD_TYPE_ID").ToString() != "" %>' OnClientClick="return confirm('Delete this record?');"></asp:LinkButton>
            </ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
    <asp:Button ID="btn_save" runat="server" Text="Save" CssClass="btn btn-primary btn-sm" OnClick="btn_save_Click" />
    <asp:Button ID="btn_cancel" runat="server" Text="Cancel" CssClass="btn btn-default btn-sm" CausesValidation="false" OnClick="btn_cancel_Click" />
    </ContentTemplate></asp:UpdatePanel>
</asp:Content>
