<%@ Page Title="Invoice distributions" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.Distributions" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="panel panel-default">
        <div class="panel-heading"><b>Invoice line distributions</b></div>
        <div class="panel-body">
            <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
            <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
            <asp:HiddenField ID="row_id" runat="server" />
            <div class="row">
                <div class="col-sm-3 form-group"><label>Line</label><asp:TextBox ID="txt_line_no" runat="server" CssClass="form-control" ReadOnly="true"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Line amount</label><asp:TextBox ID="txt_line_total" runat="server" CssClass="form-control" ReadOnly="true"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Line description</label><asp:TextBox ID="txt_line_desc" runat="server" CssClass="form-control" ReadOnly="true"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Invoice amount</label><asp:TextBox ID="txt_dist_total" runat="server" CssClass="form-control" ReadOnly="true"></asp:TextBox></div>
            </div>
            <asp:GridView ID="GridView2" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="GridView2_RowCommand" OnRowDataBound="GridView2_RowDataBound">
                <Columns>
                    <asp:TemplateField HeaderText="Type"><ItemTemplate><asp:HiddenField ID="hid_dist" runat="server" Value='<%# Eval("DISTRIBUTION_LINE_NUMBER") %>' /><asp:HiddenField ID="hid_type" runat="server" Value='<%# Eval("type") %>' /><asp:DropDownList ID="ddl_type" runat="server" CssClass="form-control input-sm"></asp:DropDownList></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Amount"><ItemTemplate><asp:TextBox ID="txt_amount" runat="server" CssClass="form-control input-sm" Text='<%# Eval("AMOUNT") %>' /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="GL date"><ItemTemplate><asp:TextBox ID="txt_gl_date" runat="server" CssClass="form-control input-sm" Text='<%# Eval("GL_DATE") %>' /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Account"><ItemTemplate><asp:HiddenField ID="hid_acc" runat="server" Value='<%# Eval("CC_ID") %>' /><asp:TextBox ID="txt_account" runat="server" CssClass="form-control input-sm" Text='<%# Eval("Account") %>' onfocus='<%# "document.querySelector(\"[id$=_row_id]\").value=" + Container.DataItemIndex %>' /><button type="button" id="btn_lov" runat="server" class="btn btn-default btn-sm" onserverclick="btn_lov_ServerClick" causesvalidation="false">...</button><button type="button" id="btn_cc" runat="server" class="btn btn-default btn-sm">+</button></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Description"><ItemTemplate><asp:TextBox ID="txt_desc" runat="server" CssClass="form-control input-sm" Text='<%# Eval("DESCRIPTION") %>' /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lnk_add" runat="server" CommandName="gadd" Text="Save" CausesValidation="false" /></ItemTemplate></asp:TemplateField>
                </Columns>
            </asp:GridView>
            <div id="acc_segments">
                <asp:Repeater ID="rpt_cost" runat="server" OnItemDataBound="rpt_cost_ItemDataBound"><ItemTemplate>
                    <div class="col-sm-2 form-group"><label><%# Eval("PROMPT") %></label><asp:HiddenField ID="hid_vs_name" runat="server" Value='<%# Eval("SEG_VALUE_SET") %>' /><asp:HiddenField ID="hid_value" runat="server" Value='<%# Eval("VALUE") %>' /><asp:DropDownList ID="ddl_r_value" runat="server" CssClass="form-control"></asp:DropDownList></div>
                </ItemTemplate></asp:Repeater>
                <asp:Button ID="btn_rpt_load" runat="server" Text="Make account" CssClass="btn btn-default" OnClick="btn_rpt_load_Click" CausesValidation="false" />
            </div>
            <asp:Button ID="btn_cancel" runat="server" Text="Back" CssClass="btn btn-default" OnClick="btn_cancel_Click" CausesValidation="false" />
        </div>
    </div>
</asp:Content>
