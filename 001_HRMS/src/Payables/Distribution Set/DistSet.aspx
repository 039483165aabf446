<%@ Page Title="Distribution set" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.DistSet" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="panel panel-default">
        <div class="panel-heading"><b>Distribution set</b></div>
        <div class="panel-body">
            <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
            <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
            <asp:HiddenField ID="hid_dist_set" runat="server" /><asp:HiddenField ID="row_id" runat="server" />
            <div class="row">
                <div class="col-sm-3 form-group"><label>Legal entity</label><asp:DropDownList ID="ddl_legal_entity" runat="server" CssClass="form-control"></asp:DropDownList><asp:RequiredFieldValidator ID="Reqadd" runat="server" ControlToValidate="ddl_legal_entity" ErrorMessage="Legal entity is required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label>Name</label><asp:TextBox ID="txt_name" runat="server" CssClass="form-control"></asp:TextBox><asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txt_name" ErrorMessage="Name is required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label>Description</label><asp:TextBox ID="txt_desc" runat="server" CssClass="form-control"></asp:TextBox><asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txt_desc" ErrorMessage="Description is required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label>Type</label><asp:TextBox ID="txt_type" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Inactive date</label><asp:TextBox ID="txt_date" runat="server" CssClass="form-control" placeholder="dd-mm-yyyy"></asp:TextBox></div>
            </div>
            <asp:Button ID="btn_save" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btn_save_Click" />
            <asp:Button ID="btn_cancel" runat="server" Text="Cancel" CssClass="btn btn-default" OnClick="btn_cancel_Click" CausesValidation="false" />
            <h4>Lines</h4>
            <asp:GridView ID="GridView2" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="GridView2_RowCommand" OnRowDataBound="GridView2_RowDataBound">
                <Columns>
                    <asp:TemplateField HeaderText="Percent"><ItemTemplate><asp:HiddenField ID="hid_line" runat="server" Value='<%# Eval("distribution_set_line_number") %>' /><asp:TextBox ID="txt_per" runat="server" CssClass="form-control input-sm" Text='<%# Eval("percent_distribution") %>' /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Account"><ItemTemplate><asp:HiddenField ID="hid_acc" runat="server" Value='<%# Eval("dist_code_combination_id") %>' /><asp:TextBox ID="txt_acc" runat="server" CssClass="form-control input-sm" Text='<%# Eval("account_id") %>' onfocus='<%# "document.querySelector(\"[id$=_row_id]\").value=" + Container.DataItemIndex %>' /><button type="button" id="btn_lov" runat="server" class="btn btn-default btn-sm" onserverclick="btn_lov_ServerClick" causesvalidation="false">...</button></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Description"><ItemTemplate><asp:TextBox ID="txt_desc" runat="server" CssClass="form-control input-sm" Text='<%# Eval("description") %>' /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lnk_add" runat="server" CommandName="gadd" Text="Add" CausesValidation="false" Visible='<%# Eval("distribution_set_line_number").ToString() == "" %>' /></ItemTemplate></asp:TemplateField>
                </Columns>
            </asp:GridView>
            <div id="acc_segments">
                <asp:Repeater ID="rpt_cost" runat="server" OnItemDataBound="rpt_cost_OnItemDataBound"><ItemTemplate>
                    <div class="col-sm-2 form-group"><label><%# Eval("PROMPT") %></label><asp:HiddenField ID="hid_vs_name" runat="server" Value='<%# Eval("SEG_VALUE_SET") %>' /><asp:HiddenField ID="hid_value" runat="server" Value='<%# Eval("VALUE") %>' /><asp:DropDownList ID="ddl_r_value" runat="server" CssClass="form-control"></asp:DropDownList></div>
                </ItemTemplate></asp:Repeater>
                <asp:Button ID="btn_rpt_load" runat="server" Text="Make account" CssClass="btn btn-default" OnClick="btn_rpt_load_Click" CausesValidation="false" />
            </div>
        </div>
    </div>
</asp:Content>
