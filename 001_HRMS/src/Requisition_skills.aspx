<%@ Page Title="Requisition skills" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.Requisition_skills" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="panel panel-default">
        <div class="panel-heading"><b>Requisition skills</b></div>
        <div class="panel-body">
            <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
            <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
            <asp:HiddenField ID="hid_requisition" runat="server" /><asp:HiddenField ID="hid_req_line_id" runat="server" /><asp:HiddenField ID="hid_bg_grp" runat="server" /><asp:HiddenField ID="hid_position" runat="server" />
            <asp:GridView ID="GridView2" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowDataBound="GridView2_RowDataBound" OnRowCommand="GridView2_RowCommand">
                <Columns>
                    <asp:TemplateField HeaderText="Position"><ItemTemplate><asp:HiddenField ID="hid_skill" runat="server" Value='<%# Eval("REQUEST_SKILL_LINE_ID") %>' /><asp:TextBox ID="txt_pos_name" runat="server" CssClass="form-control" ReadOnly="true"></asp:TextBox></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Type"><ItemTemplate><asp:HiddenField ID="hid_request" runat="server" Value='<%# Eval("REQUEST_TYPE") %>' /><asp:DropDownList ID="ddl_request" runat="server" CssClass="form-control"></asp:DropDownList></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Description"><ItemTemplate><asp:TextBox ID="txt_desc" runat="server" CssClass="form-control" Text='<%# Eval("DESCRIPTION") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Total score"><ItemTemplate><asp:TextBox ID="txt_totalscore" runat="server" CssClass="form-control" Text='<%# Eval("TOTAL_SCORE") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Min. score"><ItemTemplate><asp:TextBox ID="txt_minscore" runat="server" CssClass="form-control" Text='<%# Eval("MIN_SCORE") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Sequence"><ItemTemplate><asp:TextBox ID="txt_sequence" runat="server" CssClass="form-control" Text='<%# Eval("SEQUENCE") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Publish"><ItemTemplate><asp:CheckBox ID="chk_publish" runat="server" Checked='<%# Eval("PUBLISH") as bool? == true %>' /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lnk_add" runat="server" CommandName="gadd" Text="Save" /></ItemTemplate></asp:TemplateField>
                </Columns>
            </asp:GridView>
            <asp:Button ID="btn_cancel" runat="server" Text="Back" CssClass="btn btn-default" OnClick="btn_cancel_Click" />
        </div>
    </div>
</asp:Content>
