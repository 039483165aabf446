<%@ Page Title="Journal Sources" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.GL.Source.Source" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Journal Sources</h3>
    <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
    <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="GridView1_RowCommand">
        <Columns>
            <asp:TemplateField HeaderText="Source"><ItemTemplate><asp:HiddenField ID="hid_source" runat="server" Value='<%# Eval("JE_SOURCE_ID") %>' /><asp:TextBox ID="txt_source" runat="server" CssClass="form-control input-sm" Text='<%# Eval("USER_JE_SOURCE_NAME") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="Source Key"><ItemTemplate><asp:TextBox ID="txt_src_key" runat="server" CssClass="form-control input-sm" Text='<%# Eval("JE_SOURCE_KEY") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="Description"><ItemTemplate><asp:TextBox ID="txt_desc" runat="server" CssClass="form-control input-sm" Text='<%# Eval("DESCRIPTION") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="Import Journal References"><ItemTemplate><asp:CheckBox ID="chk_imp_journal_ref" runat="server" Checked='<%# Eval("JOURNAL_REFERENCE_FLAG").ToString() == "Y" %>' /></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="Require Journal Approval"><ItemTemplate><asp:CheckBox ID="chk_req_journal_app" runat="server" Checked='<%# Eval("JOURNAL_APPROVAL_FLAG").ToString() == "Y" %>' /></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="Import Using Key"><ItemTemplate><asp:CheckBox ID="chk_imp_using_key" runat="server" Checked='<%# Eval("IMPORT_USING_KEY_FLAG").ToString() == "Y" %>' /></ItemTemplate></asp:TemplateField>
            <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lnk_add" runat="server" CommandName="gadd" CssClass="fa fa-save" ToolTip="Save"></asp:LinkButton></ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Content>
