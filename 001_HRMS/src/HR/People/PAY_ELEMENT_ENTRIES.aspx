<%@ Page Title="Element Entry" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.PAY_ELEMENT_ENTRIES" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <p><a id="home" runat="server" href="/HR/Dashboard/AdminDashboard.aspx">Home</a> / <a id="ppl_index" runat="server" href="#">People</a> /
        <a id="ppl" runat="server" href="#">Person</a> / <a id="assgn_url" runat="server" href="#">Assignment</a></p>
    <h3>Element entry</h3>
    <div id="divMessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
    <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
    <asp:Panel ID="main_pnl" runat="server">
        <asp:HiddenField ID="hid_period_id" runat="server" /><asp:HiddenField ID="hid_ELEMENT_ENTRY_ID" runat="server" />
        <asp:HiddenField ID="hid_ELEMENT_TYPE_ID" runat="server" /><asp:HiddenField ID="hid_ELEMENT_LINK_ID" runat="server" />
        <div class="row">
            <div class="col-md-3">Period <asp:TextBox ID="txt_period_name" runat="server" CssClass="form-control" ReadOnly="true" /></div>
            <div class="col-md-3">Element <div class="input-group"><asp:TextBox ID="txt_ELEMENT_TYPE_Name" runat="server" CssClass="form-control" />
                <span class="input-group-btn"><button id="btn_lov_Element_Type" runat="server" class="btn btn-default" causesvalidation="false" onserverclick="btn_lov_Element_Type_Click">...</button></span></div>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator_txt_ELEMENT_TYPE_Name" runat="server" ControlToValidate="txt_ELEMENT_TYPE_Name" ErrorMessage="Required" ForeColor="Red" /></div>
            <div class="col-md-3">Processing Type <asp:TextBox ID="txt_processing_type" runat="server" CssClass="form-control" /></div>
            <div class="col-md-3"><br /><asp:CheckBox ID="chk_process" runat="server" Text="Processed" Enabled="false" /> <asp:CheckBox ID="chk_retroactive" runat="server" Text="Retroactive" Enabled="false" /></div>
        </div>
        <div class="row">
            <div class="col-md-3">Effective Start Date <asp:TextBox ID="txt_EFFECTIVE_START_DATE" runat="server" CssClass="form-control" placeholder="dd-mm-yyyy" />
                <asp:RequiredFieldValidator ID="Req_txt_EFFECTIVE_START_DATE" runat="server" ControlToValidate="txt_EFFECTIVE_START_DATE" ErrorMessage="Required" ForeColor="Red" /></div>
            <div class="col-md-3">Effective End Date <asp:TextBox ID="txt_EFFECTIVE_END_DATE" runat="server" CssClass="form-control" placeholder="dd-mm-yyyy" /></div>
            <div class="col-md-3"><asp:Label ID="Label1" runat="server" Text="Balance Account" /> <asp:DropDownList ID="ddl_bal_account" runat="server" CssClass="form-control" /></div>
            <div class="col-md-3"><br /><a id="btn_input_value" runat="server" href="#entry_values" class="btn btn-info">Input Values</a>
                <a id="btn_CostVal" runat="server" href="#costing">Costing</a></div>
        </div>
        <div id="costing"><asp:Repeater ID="rpt_cost" runat="server" OnItemDataBound="rpt_cost_OnItemDataBound"><ItemTemplate>
            <div class="col-md-3"><asp:HiddenField ID="hid_field_name" runat="server" Value='<%# Eval("COL_NAME") %>' />
                <asp:HiddenField ID="hid_vs_name" runat="server" Value='<%# Eval("SEG_VALUE_SET") %>' /><asp:HiddenField ID="hid_value" runat="server" Value='<%# Eval("value") %>' />
                <%# Eval("COL_NAME") %> <asp:DropDownList ID="ddl_r_value" runat="server" CssClass="form-control" /></div>
        </ItemTemplate></asp:Repeater></div>
        <asp:Repeater ID="add_info" runat="server"><ItemTemplate>
            <div class="col-md-3"><asp:HiddenField ID="hid_field_name" runat="server" Value='<%# Eval("COL_NAME") %>' /><%# Eval("COL_NAME") %>
                <asp:TextBox ID="txt_r_value" runat="server" CssClass="form-control" Text='<%# Eval("value") %>' /></div>
        </ItemTemplate></asp:Repeater>
        <div id="entry_values" class="row" style="clear: both"><h4 class="col-md-12">Entry values
            <a id="btn_modal_popup" runat="server" href="#entry_values" class="btn btn-default btn-sm">Values</a></h4>
        <asp:Repeater ID="rpt_inputEntries" runat="server"><ItemTemplate>
            <div class="col-md-3"><asp:HiddenField ID="hid_ELEMENT_ENTRY_VALUE_ID" runat="server" Value='<%# Eval("ELEMENT_ENTRY_VALUE_ID") %>' />
                <asp:HiddenField ID="hid_INPUT_VALUE_ID" runat="server" Value='<%# Eval("INPUT_VALUE_ID") %>' /><%# Eval("NAME") %>
                <asp:TextBox ID="txt_SCREEN_ENTRY_VALUE" runat="server" CssClass="form-control" Text='<%# Eval("value") %>' /></div>
        </ItemTemplate></asp:Repeater>
        </div>
        <p><asp:Button ID="btn_save_inputvalues" runat="server" Text="Save Values" CssClass="btn btn-info" OnClick="btn_save_inputvalues_Click" />
            <asp:Button ID="btn_update" runat="server" Text="Update" CssClass="btn btn-info" OnClick="btn_update_Click" />
            <asp:Button ID="btn_correct" runat="server" Text="Correct" CssClass="btn btn-info" OnClick="btn_save_inputvalues_Click" /></p>
    </asp:Panel>
    <p><asp:Button ID="btnSave" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btnSave_Click" />
        <a id="aCancel" runat="server" href="#" class="btn btn-default">Back</a></p>
</asp:Content>
