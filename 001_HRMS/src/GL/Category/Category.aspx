<%@ Page Title="Journal Categories" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.GL.Category.Category" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Journal Categories</h3>
    <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
    <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="GridView1_RowCommand">
        <Columns>
            <asp:TemplateField HeaderText="Category"><ItemTemplate><asp:HiddenField ID="hid_cat" runat="server" Value='<%# Eval("JE_CATEGORY_ID") %>' /><asp:TextBox ID="txt_cat" runat="server" CssClass="form-control input-sm" Text='<%# Eval("USER_JE_CATEGORY_NAME") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="Category Key"><ItemTemplate><asp:TextBox ID="txt_cat_key" runat="server" CssClass="form-control input-sm" Text='<%# Eval("JE_CATEGORY_KEY") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="Description"><ItemTemplate><asp:TextBox ID="txt_desc" runat="server" CssClass="form-control input-sm" Text='<%# Eval("DESCRIPTION") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
            <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lnk_add" runat="server" CommandName="gadd" CssClass="fa fa-save" ToolTip="Save"></asp:LinkButton></ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Content>
