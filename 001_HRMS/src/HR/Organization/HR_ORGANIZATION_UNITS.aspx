<%@ Page Title="Organization" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.HR_ORGANIZATION_UNITS" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Organization</h3>
    <div id="divMessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
    <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
    <asp:Panel ID="main_pnl" runat="server" CssClass="panel panel-default"><div class="panel-body">
        <asp:HiddenField ID="hid_ORGANIZATION_ID" runat="server" />
        <asp:HiddenField ID="hid_cost" runat="server" />
        <asp:HiddenField ID="hid_location_id" runat="server" />
        <div class="row">
            <div class="col-sm-4 form-group"><label>Business group</label>
                <asp:DropDownList ID="ddl_BUSINESS_GROUP_ID" runat="server" CssClass="form-control"></asp:DropDownList>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator_ddl_BUSINESS_GROUP_ID" runat="server" ControlToValidate="ddl_BUSINESS_GROUP_ID" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
            <div class="col-sm-4 form-group"><label>Name</label>
                <asp:TextBox ID="txt_NAME" runat="server" CssClass="form-control"></asp:TextBox>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator_txt_NAME" runat="server" ControlToValidate="txt_NAME" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
            <div class="col-sm-4 form-group"><label>Type</label>
                <asp:DropDownList ID="ddl_TYPE" runat="server" CssClass="form-control"></asp:DropDownList>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator_ddl_TYPE" runat="server" ControlToValidate="ddl_TYPE" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
        </div>
        <div class="row">
            <div class="col-sm-4 form-group"><label>Location</label>
                <div class="input-group"><asp:TextBox ID="txt_locationCode" runat="server" CssClass="form-control"></asp:TextBox>
                <span class="input-group-btn"><button id="btn_lov_loc" runat="server" type="button" class="btn btn-default" onserverclick="btn_lov_loc_Click" causesvalidation="false">...</button></span></div></div>
            <div class="col-sm-4 form-group"><label>Location address</label>
                <asp:TextBox ID="txt_locationAddress" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-4 form-group"><label>Internal / external</label>
                <asp:DropDownList ID="ddl_INTERNAL_EXTERNAL_FLAG" runat="server" CssClass="form-control">
                    <asp:ListItem Value="">---- Select ----</asp:ListItem><asp:ListItem Value="INT">Internal</asp:ListItem><asp:ListItem Value="EXT">External</asp:ListItem>
                </asp:DropDownList>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator_ddl_INTERNAL_EXTERNAL_FLAG" runat="server" ControlToValidate="ddl_INTERNAL_EXTERNAL_FLAG" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
        </div>
        <div class="row">
            <div class="col-sm-4 form-group"><label>Internal address</label>
                <asp:TextBox ID="txt_INTERNAL_ADDRESS_LINE" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-2 form-group"><label>From (dd-mm-yyyy)</label>
                <asp:TextBox ID="Txtfdate" runat="server" CssClass="form-control"></asp:TextBox>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator_Txtfdate" runat="server" ControlToValidate="Txtfdate" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
            <div class="col-sm-2 form-group"><label>To</label>
                <asp:TextBox ID="Txttdate" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-4 form-group"><label>Group</label>
                <asp:DropDownList ID="ddl_grp" runat="server" CssClass="form-control"></asp:DropDownList></div>
        </div>
        <div class="form-group"><label>Comments</label>
            <asp:TextBox ID="txt_COMMENTS" runat="server" CssClass="form-control" TextMode="MultiLine" Rows="2"></asp:TextBox></div>
        <ul class="nav nav-tabs"><li class="active"><a id="A1" runat="server" href="#tab_cost" data-toggle="tab">Costing</a></li>
            <li><a id="A3" runat="server" href="#tab_add" data-toggle="tab">Additional information</a></li></ul>
        <div class="tab-content" style="padding-top: 8px">
            <div class="tab-pane active" id="tab_cost"><div class="row">
                <asp:Repeater ID="rpt_cost" runat="server" OnItemDataBound="rpt_cost_OnItemDataBound"><ItemTemplate>
                    <div class="col-sm-3 form-group"><label><%# Eval("PROMPT") %></label>
                        <asp:HiddenField ID="hid_field_name" runat="server" Value='<%# Eval("COL_NAME") %>' />
                        <asp:HiddenField ID="hid_vs_name" runat="server" Value='<%# Eval("SEG_VALUE_SET") %>' />
                        <asp:HiddenField ID="hid_value" runat="server" Value='<%# Eval("value") %>' />
                        <asp:DropDownList ID="ddl_r_value" runat="server" CssClass="form-control"></asp:DropDownList></div>
                </ItemTemplate></asp:Repeater></div>
                <div class="row">
                <asp:Repeater ID="rpt_bal" runat="server" OnItemDataBound="rpt_bal_OnItemDataBound"><ItemTemplate>
                    <div class="col-sm-3 form-group"><label>Balance <%# Eval("PROMPT") %></label>
                        <asp:HiddenField ID="hid_b_field_name" runat="server" Value='<%# Eval("COL_NAMEE") %>' />
                        <asp:HiddenField ID="hid_b_vs_name" runat="server" Value='<%# Eval("SEG_VALUE_SETT") %>' />
                        <asp:HiddenField ID="hid_b_value" runat="server" Value='<%# Eval("valuee") %>' />
                        <asp:DropDownList ID="ddl_br_value" runat="server" CssClass="form-control"></asp:DropDownList></div>
                </ItemTemplate></asp:Repeater></div></div>
            <div class="tab-pane" id="tab_add"><div class="row">
                <asp:Repeater ID="add_info" runat="server"><ItemTemplate>
                    <div class="col-sm-3 form-group"><label><%# Eval("PROMPT") %></label>
                        <asp:HiddenField ID="hid_field_name" runat="server" Value='<%# Eval("COL_NAME") %>' />
                        <asp:TextBox ID="txt_r_value" runat="server" CssClass="form-control" Text='<%# Eval("value") %>'></asp:TextBox></div>
                </ItemTemplate></asp:Repeater></div></div>
        </div>
        <asp:Button ID="btnSave" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btnSave_Click" />
        <a id="aCancel" runat="server" href="#" class="btn btn-default">Back</a>
    </div></asp:Panel>
</asp:Content>
