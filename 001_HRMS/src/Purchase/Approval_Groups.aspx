<%@ Page Title="Approval group" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.Purchase.Approval_Groups" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="panel panel-default">
        <div class="panel-heading"><b>Approval group</b></div>
        <div class="panel-body">
            <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
            <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
            <asp:HiddenField ID="hid_controlgroupid" runat="server" /><asp:HiddenField ID="hid_operatingunit" runat="server" /><asp:HiddenField ID="hid_low_acc" runat="server" /><asp:HiddenField ID="hid_cash_acc" runat="server" />
            <div class="row">
                <div class="col-sm-3 form-group"><label>Operating unit</label><div class="input-group"><asp:TextBox ID="txt_operatingunit" runat="server" CssClass="form-control"></asp:TextBox><span class="input-group-btn"><button type="button" id="btn_lov_operatingunit" runat="server" class="btn btn-default" onserverclick="btn_lov_operatingunit_Click" causesvalidation="false">...</button></span></div><asp:RequiredFieldValidator ID="req_operatingunit" runat="server" ControlToValidate="txt_operatingunit" ErrorMessage="Required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label>Name</label><asp:TextBox ID="txt_name" runat="server" CssClass="form-control"></asp:TextBox><asp:RequiredFieldValidator ID="req_name" runat="server" ControlToValidate="txt_name" ErrorMessage="Required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="chkbox_enabled" runat="server" /> Enabled</label></div>
                <div class="col-sm-3 form-group"><label>Description</label><asp:TextBox ID="txt_description" runat="server" CssClass="form-control"></asp:TextBox><asp:RequiredFieldValidator ID="req_description" runat="server" ControlToValidate="txt_description" ErrorMessage="Required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><asp:Label ID="lbl_due" runat="server"></asp:Label></div>
            </div>
            <div class="row">
                <asp:Repeater ID="rpt_cost" runat="server" OnItemDataBound="rpt_cost_OnItemDataBound">
                    <ItemTemplate><div class="col-sm-2 form-group"><label><%# Eval("PROMPT") %></label><asp:HiddenField ID="hid_vs_name" runat="server" Value='<%# Eval("SEG_VALUE_SET") %>' /><asp:HiddenField ID="hid_value" runat="server" Value='<%# Eval("VALUE") %>' /><asp:DropDownList ID="ddl_r_value" runat="server" CssClass="form-control"></asp:DropDownList></div></ItemTemplate>
                </asp:Repeater>
            </div>
            <asp:Button ID="btn_save" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btn_save_Click" />
            <asp:Button ID="btn_cancel" runat="server" Text="Cancel" CssClass="btn btn-default" OnClick="btn_cancel_Click" CausesValidation="false" />
            <asp:Button ID="btn_rpt_load" runat="server" Text="Load account" CssClass="btn btn-default" OnClick="btn_rpt_load_Click" CausesValidation="false" />
            <h4>Control rules</h4>
            <asp:GridView ID="GridView2" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="GridView2_RowCommand" OnRowDataBound="GridView2_RowDataBound">
                <Columns>
                    <asp:TemplateField HeaderText="Object"><ItemTemplate><asp:HiddenField ID="hid_CONTROL_RULE_ID" runat="server" Value='<%# Eval("CONTROL_RULE_ID") %>' /><asp:HiddenField ID="hid_object" runat="server" Value='<%# Eval("OBJECT_CODE") %>' /><asp:TextBox ID="txt_object" runat="server" CssClass="form-control input-sm" Text='<%# Eval("OBJECT_NAME") %>' /><button type="button" id="btn_lov_object" runat="server" class="btn btn-default btn-sm" onserverclick="btn_lov_object_Click" causesvalidation="false">...</button></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Type"><ItemTemplate><asp:HiddenField ID="hid_ruletypecode" runat="server" Value='<%# Eval("RULE_TYPE_CODE") %>' /><asp:DropDownList ID="ddl_type" runat="server" CssClass="form-control input-sm"></asp:DropDownList></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Amount limit"><ItemTemplate><asp:TextBox ID="txt_amountlimit" runat="server" CssClass="form-control input-sm" Text='<%# Eval("AMOUNT_LIMIT") %>' /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Account low"><ItemTemplate><asp:HiddenField ID="hid_lowvalue" runat="server" Value='<%# Eval("SEGMENT1_LOW") %>' /><asp:TextBox ID="txt_lowvalue" runat="server" CssClass="form-control input-sm" Text='<%# Eval("LOW_ACCOUNT") %>' /><button type="button" id="btn_lov_lowvalue" runat="server" class="btn btn-default btn-sm" onserverclick="btn_lov_lowvalue_Click" causesvalidation="false">...</button><button type="button" id="btn_add_low" runat="server" class="btn btn-default btn-sm" onserverclick="btn_add_low_Click" causesvalidation="false">From segments</button></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Account high"><ItemTemplate><asp:HiddenField ID="hid_highvalue" runat="server" Value='<%# Eval("SEGMENT1_HIGH") %>' /><asp:TextBox ID="txt_highvalue" runat="server" CssClass="form-control input-sm" Text='<%# Eval("HIGH_ACCOUNT") %>' /><button type="button" id="btn_lov_highvalue" runat="server" class="btn btn-default btn-sm" onserverclick="btn_lov_highvalue_Click" causesvalidation="false">...</button></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Inactive on"><ItemTemplate><asp:TextBox ID="txt_inactivedate" runat="server" CssClass="form-control input-sm" placeholder="dd-mm-yyyy" Text='<%# Eval("INACTIVE_DATE") %>' /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lnk_add" runat="server" CommandName="gadd" Text="Save" /></ItemTemplate></asp:TemplateField>
                </Columns>
            </asp:GridView>
        </div>
    </div>
</asp:Content>
