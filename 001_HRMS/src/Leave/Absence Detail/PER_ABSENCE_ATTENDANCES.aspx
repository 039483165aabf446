<%@ Page Title="Absence" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.PER_ABSENCE_ATTENDANCES" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Absence</h3>
    <div id="divMessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
    <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
    <asp:HiddenField ID="hid_ABSENCE_ATTENDANCE_ID" runat="server" /><asp:HiddenField ID="hid_ABSENCE_ATTENDANCE_TYPE_ID" runat="server" />
    <asp:HiddenField ID="hid_ELEMENT_ENTRY_ID" runat="server" /><asp:HiddenField ID="hid_ELEMENT_LINK_ID" runat="server" />
    <asp:HiddenField ID="hid_ELEMENT_TYPE_ID" runat="server" /><asp:HiddenField ID="hid_assign" runat="server" />
    <div class="row">
        <div class="col-md-4 form-group"><label>Employee</label>
            <div class="input-group"><asp:TextBox ID="txt_PERSON_Name" runat="server" CssClass="form-control"></asp:TextBox>
                <span class="input-group-btn"><asp:Button ID="btn_lov_PERSON_ID" runat="server" Text="..." CssClass="btn btn-default" CausesValidation="false" OnClick="btn_lov_PERSON_ID_click" /></span></div>
            <asp:TextBox ID="txt_PERSON_ID" runat="server" CssClass="form-control input-sm" placeholder="Person id"></asp:TextBox></div>
        <div class="col-md-4 form-group"><label>Absence type</label>
            <div class="input-group"><asp:TextBox ID="txt_ABSENCE_ATTENDANCE_TYPE_ID" runat="server" CssClass="form-control"></asp:TextBox>
                <span class="input-group-btn"><asp:Button ID="btn_lov_ABSENCE_ATTENDANCE_TYPE_ID" runat="server" Text="..." CssClass="btn btn-default" CausesValidation="false" OnClick="btn_lov_ABSENCE_ATTENDANCE_TYPE_ID_click" /></span></div></div>
        <div class="col-md-4 form-group"><label>Category</label>
            <asp:TextBox ID="txt_ABSENCE_ATTENDANCE_TYPE_CATEGORY" runat="server" CssClass="form-control"></asp:TextBox></div>
    </div>
    <div class="row">
        <div class="col-md-3 form-group"><label>Start date (dd-mm-yyyy)</label><asp:TextBox ID="txt_EFFECTIVE_START_DATE" runat="server" CssClass="form-control"></asp:TextBox></div>
        <div class="col-md-3 form-group"><label>End date (dd-mm-yyyy)</label><asp:TextBox ID="txt_EFFECTIVE_END_DATE" runat="server" CssClass="form-control"></asp:TextBox></div>
        <div class="col-md-3 form-group"><label>Start time</label><asp:TextBox ID="txt_TIME_START" runat="server" CssClass="form-control"></asp:TextBox></div>
        <div class="col-md-3 form-group"><label>End time</label><asp:TextBox ID="txt_TIME_END" runat="server" CssClass="form-control"></asp:TextBox></div>
    </div>
    <div class="row">
        <div class="col-md-3 form-group"><label>Days</label><asp:TextBox ID="txt_ABSENCE_DAYS" runat="server" CssClass="form-control"></asp:TextBox></div>
        <div class="col-md-3 form-group"><label>Hours</label><asp:TextBox ID="txt_ABSENCE_HOURS" runat="server" CssClass="form-control"></asp:TextBox></div>
        <div class="col-md-3 form-group"><label>Notified on (dd-mm-yyyy)</label><asp:TextBox ID="txt_DATE_NOTIFICATION" runat="server" CssClass="form-control"></asp:TextBox></div>
        <div class="col-md-3 form-group"><label>Units</label><asp:RadioButtonList ID="rdo_uom" runat="server" RepeatDirection="Horizontal"></asp:RadioButtonList></div>
    </div>
    <div class="row">
        <div class="col-md-4 form-group"><label>Authorised by</label>
            <div class="input-group"><asp:TextBox ID="txt_AUTHORISING_PERSON_NAME" runat="server" CssClass="form-control"></asp:TextBox>
                <span class="input-group-btn"><asp:Button ID="btn_lov_AUTHORISING_PERSON_ID" runat="server" Text="..." CssClass="btn btn-default" CausesValidation="false" OnClick="btn_lov_AUTHORISING_PERSON_ID_click" /></span></div>
            <asp:TextBox ID="txt_AUTHORISING_PERSON_ID" runat="server" CssClass="form-control input-sm" placeholder="Person id"></asp:TextBox></div>
        <div class="col-md-4 form-group"><label>Replaced by</label>
            <div class="input-group"><asp:TextBox ID="txt_REPLACEMENT_PERSON_NAME" runat="server" CssClass="form-control"></asp:TextBox>
                <span class="input-group-btn"><asp:Button ID="btn_lov_REPLACEMENT_PERSON_ID" runat="server" Text="..." CssClass="btn btn-default" CausesValidation="false" OnClick="btn_lov_REPLACEMENT_PERSON_ID_click" /></span></div>
            <asp:TextBox ID="txt_REPLACEMENT_PERSON_ID" runat="server" CssClass="form-control input-sm" placeholder="Person id"></asp:TextBox></div>
        <div class="col-md-4 form-group"><label>Comments</label><asp:TextBox ID="txt_COMMENTS" runat="server" CssClass="form-control" TextMode="MultiLine"></asp:TextBox></div>
    </div>
    <asp:Repeater ID="add_info" runat="server"><ItemTemplate>
        <div class="form-group"><label><%# Eval("COL_NAME") %></label>
            <asp:HiddenField ID="hid_field_name" runat="server" Value='<%# Eval("COL_NAME") %>' />
            <asp:TextBox ID="txt_r_value" runat="server" CssClass="form-control" Text='<%# Eval("value") %>'></asp:TextBox></div>
    </ItemTemplate></asp:Repeater>
    <asp:Button ID="btnSave" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btnSave_Click" />
    <a id="aCancel" runat="server" href="#" class="btn btn-default">Back</a>
</asp:Content>
