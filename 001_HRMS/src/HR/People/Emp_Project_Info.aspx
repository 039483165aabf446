<%@ Page Title="Projects" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.Emp_Project_Info" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Projects</h3>
    <div id="divMessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
    <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
    <p><a id="ppl_index" runat="server" href="#">People</a> / <a id="ppl" runat="server" href="#">Person</a> / Projects</p>
    <h4><asp:Label ID="lbl_emp" runat="server"></asp:Label></h4>
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="GridView1_RowCommand">
        <Columns>
            <asp:TemplateField HeaderText="Project"><ItemTemplate>
                <asp:HiddenField ID="hid_emp_assign" runat="server" Value='<%# Eval("EMP_PROJECT_ASSIGN_ID") %>' /><asp:HiddenField ID="hid_projct_id" runat="server" />
                <asp:TextBox ID="txt_pro" runat="server" CssClass="form-control" Text='<%# Eval("PROJECT_ID") %>'></asp:TextBox>
                <asp:LinkButton ID="btn_lov" runat="server" Text="..." CssClass="btn btn-default btn-sm" OnClick="btn_lov_Click"></asp:LinkButton></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="To"><ItemTemplate><asp:TextBox ID="txt_date_to" runat="server" CssClass="form-control" Text='<%# Eval("DATE_TO") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="Percentage"><ItemTemplate><asp:TextBox ID="txt_per" runat="server" CssClass="form-control" Text='<%# Eval("PERSENTAGE") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="From"><ItemTemplate><asp:TextBox ID="txt_date_frm" runat="server" CssClass="form-control" Text='<%# Eval("DATE_FROM") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
            <asp:TemplateField><ItemTemplate>
                <asp:LinkButton ID="lnk_add" runat="server" CommandName="g_add" Text="Add row"></asp:LinkButton> |
                <asp:LinkButton ID="lnk_cal" runat="server" CommandName="g_cal" Text="Days"></asp:LinkButton></ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
    <asp:Button ID="btnSave" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btnSave_Click" />
</asp:Content>
