<%@ Page Title="Absence type" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.PER_ABS_ATTENDANCE_TYPES" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Panel ID="main_pnl" runat="server">
        <h3>Absence type</h3>
        <div id="divMessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
        <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
        <asp:HiddenField ID="hid_ABSENCE_ATTENDANCE_TYPE_ID" runat="server" />
        <div class="row">
            <div class="col-md-4 form-group"><label>Business group</label>
                <asp:DropDownList ID="ddl_BUSINESS_GROUP_ID" runat="server" CssClass="form-control"></asp:DropDownList>
                <asp:RequiredFieldValidator ID="req_ddl_BUSINESS_GROUP_ID" runat="server" ControlToValidate="ddl_BUSINESS_GROUP_ID" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
            <div class="col-md-4 form-group"><label>Name</label>
                <asp:TextBox ID="txt_NAME" runat="server" CssClass="form-control"></asp:TextBox>
                <asp:RequiredFieldValidator ID="Req_txt_NAME" runat="server" ControlToValidate="txt_NAME" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
            <div class="col-md-4 form-group"><label>Category</label>
                <asp:DropDownList ID="ddl_ABSENCE_CATEGORY" runat="server" CssClass="form-control"></asp:DropDownList></div>
        </div>
        <div class="row">
            <div class="col-md-4 form-group"><label>Element</label>
                <asp:DropDownList ID="ddl_ELEMENT_TYPE_ID" runat="server" CssClass="form-control" AutoPostBack="true" OnSelectedIndexChanged="ddl_ELEMENT_TYPE_ID_SelectedIndexChanged"></asp:DropDownList></div>
            <div class="col-md-4 form-group"><label>Input value</label>
                <asp:DropDownList ID="ddl_INPUT_VALUE_ID" runat="server" CssClass="form-control"></asp:DropDownList></div>
            <div class="col-md-4 form-group"><label>Allow overlapping absences</label><br />
                <asp:RadioButton ID="rdo_allow_absence_yes" runat="server" GroupName="overlap" Text="Yes" />
                <asp:RadioButton ID="rdo_allow_absence_no" runat="server" GroupName="overlap" Text="No" Checked="true" /></div>
        </div>
        <div class="row">
            <div class="col-md-4 form-group"><label>Units</label>
                <asp:RadioButtonList ID="rdo_uom" runat="server" RepeatDirection="Horizontal"></asp:RadioButtonList></div>
            <div class="col-md-4 form-group"><label>Balance</label>
                <asp:RadioButtonList ID="rdo_balance" runat="server" RepeatDirection="Horizontal"></asp:RadioButtonList></div>
        </div>
        <div class="row">
            <div class="col-md-4 form-group"><label>Start date (dd-mm-yyyy)</label>
                <asp:TextBox ID="txt_EFFECTIVE_START_DATE" runat="server" CssClass="form-control"></asp:TextBox>
                <asp:RequiredFieldValidator ID="Req_txt_EFFECTIVE_START_DATE" runat="server" ControlToValidate="txt_EFFECTIVE_START_DATE" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
            <div class="col-md-4 form-group"><label>End date (dd-mm-yyyy)</label>
                <asp:TextBox ID="txt_EFFECTIVE_END_DATE" runat="server" CssClass="form-control"></asp:TextBox></div>
        </div>
        <asp:Repeater ID="add_info" runat="server"><ItemTemplate>
            <div class="form-group"><label><%# Eval("COL_NAME") %></label>
                <asp:HiddenField ID="hid_field_name" runat="server" Value='<%# Eval("COL_NAME") %>' />
                <asp:TextBox ID="txt_r_value" runat="server" CssClass="form-control" Text='<%# Eval("value") %>'></asp:TextBox></div>
        </ItemTemplate></asp:Repeater>
        <asp:Button ID="btnSave" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btnSave_Click" />
        <a id="aCancel" runat="server" href="#" class="btn btn-default">Back</a>
    </asp:Panel>
</asp:Content>
