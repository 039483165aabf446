<%@ Page Title="Position" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.PER_POSITIONS" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Position</h3>
    <div id="divMessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
    <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
    <asp:Panel ID="main_pnl" runat="server" CssClass="panel panel-default"><div class="panel-body">
        <asp:HiddenField ID="hid_POSITION_ID" runat="server" />
        <div class="row">
            <div class="col-sm-4 form-group"><label>Name</label>
                <asp:TextBox ID="txt_NAME" runat="server" CssClass="form-control"></asp:TextBox>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator_txt_NAME" runat="server" ControlToValidate="txt_NAME" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
            <div class="col-sm-4 form-group"><label>Successor</label>
                <asp:DropDownList ID="ddl_SUCCESSOR_POSITION_ID" runat="server" CssClass="form-control"></asp:DropDownList></div>
            <div class="col-sm-4 form-group"><label>Status</label>
                <asp:DropDownList ID="ddl_status" runat="server" CssClass="form-control"></asp:DropDownList></div>
        </div>
        <asp:Panel ID="pnl_org_dept" runat="server" CssClass="row">
            <div class="col-sm-3 form-group"><label>Business group</label>
                <asp:DropDownList ID="ddl_BUSINESS_GROUP_ID" runat="server" CssClass="form-control"></asp:DropDownList>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator_ddl_BUSINESS_GROUP_ID" runat="server" ControlToValidate="ddl_BUSINESS_GROUP_ID" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
            <div class="col-sm-3 form-group"><label>Organization</label>
                <asp:DropDownList ID="ddl_ORGANIZATION_ID" runat="server" CssClass="form-control"></asp:DropDownList>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator_ddl_ORGANIZATION_ID" runat="server" ControlToValidate="ddl_ORGANIZATION_ID" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
            <div class="col-sm-3 form-group"><label>Location</label>
                <asp:DropDownList ID="ddl_LOCATION_ID" runat="server" CssClass="form-control"></asp:DropDownList>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator_ddl_LOCATION_ID" runat="server" ControlToValidate="ddl_LOCATION_ID" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
            <div class="col-sm-3 form-group"><label>Job</label>
                <asp:DropDownList ID="ddl_JOB_ID" runat="server" CssClass="form-control"></asp:DropDownList>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator_ddl_JOB_ID" runat="server" ControlToValidate="ddl_JOB_ID" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
        </asp:Panel>
        <div class="row">
            <div class="col-sm-2 form-group"><label>Probation period</label>
                <asp:TextBox ID="txt_PROBATION_PERIOD" runat="server" CssClass="form-control"></asp:TextBox>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator_txt_PROBATION_PERIOD" runat="server" ControlToValidate="txt_PROBATION_PERIOD" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
            <div class="col-sm-2 form-group"><label>Unit</label>
                <asp:DropDownList ID="ddl_probation_uom" runat="server" CssClass="form-control"></asp:DropDownList>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator_ddl_probation_uom" runat="server" ControlToValidate="ddl_probation_uom" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
            <div class="col-sm-2 form-group"><label>Permanent</label>
                <asp:CheckBox ID="chk_permanent" runat="server" Text=" Permanent" /></div>
            <div class="col-sm-2 form-group"><label>Start time</label>
                <asp:TextBox ID="txt_TIME_NORMAL_START" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-2 form-group"><label>Finish time</label>
                <asp:TextBox ID="txt_TIME_NORMAL_FINISH" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-2 form-group"><label>Working hours</label>
                <asp:TextBox ID="txt_WORKING_HOURS" runat="server" CssClass="form-control"></asp:TextBox></div>
        </div>
        <div class="row">
            <div class="col-sm-3 form-group"><label>Effective from (dd-mm-yyyy)</label>
                <asp:TextBox ID="txt_DATE_EFFECTIVE" runat="server" CssClass="form-control"></asp:TextBox>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator_txt_DATE_EFFECTIVE" runat="server" ControlToValidate="txt_DATE_EFFECTIVE" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
            <div class="col-sm-3 form-group"><label>Effective to</label>
                <asp:TextBox ID="txt_DATE_END" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-6 form-group"><label>Comments</label>
                <asp:TextBox ID="txt_COMMENTS" runat="server" CssClass="form-control"></asp:TextBox></div>
        </div>
        <asp:Panel ID="pnl_hidden" runat="server">
        <div class="row">
            <asp:Repeater ID="add_info" runat="server"><ItemTemplate>
                <div class="col-sm-3 form-group"><label><%# Eval("PROMPT") %></label>
                    <asp:HiddenField ID="hid_field_name" runat="server" Value='<%# Eval("COL_NAME") %>' />
                    <asp:TextBox ID="txt_r_value" runat="server" CssClass="form-control" Text='<%# Eval("value") %>'></asp:TextBox></div>
            </ItemTemplate></asp:Repeater>
        </div>
        </asp:Panel>
        <asp:Button ID="btnSave" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btnSave_Click" />
        <a id="aCancel" runat="server" href="#" class="btn btn-default">Back</a>
    </div></asp:Panel>
</asp:Content>
