<%@ Page Title="Key Flex Segment" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.sys_flex_segments" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Panel ID="main_pnl" runat="server">
    <h3>Key Flex Segment</h3>
    <div id="divMessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
    <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
    <asp:HiddenField ID="hid_SEG_ID" runat="server" />
    <div class="row form-group">
        <div class="col-sm-4">Code *<asp:TextBox ID="txt_SEG_CODE" runat="server" CssClass="form-control input-sm"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator_txt_SEG_CODE" runat="server" ControlToValidate="txt_SEG_CODE" ErrorMessage="Required" ForeColor="Red" Display="Dynamic" ValidationGroup="seg"></asp:RequiredFieldValidator></div>
        <div class="col-sm-4">Name *<asp:TextBox ID="txt_SEG_NAME" runat="server" CssClass="form-control input-sm"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator_txt_SEG_NAME" runat="server" ControlToValidate="txt_SEG_NAME" ErrorMessage="Required" ForeColor="Red" Display="Dynamic" ValidationGroup="seg"></asp:RequiredFieldValidator></div>
        <div class="col-sm-4">Prompt *<asp:TextBox ID="txt_SEG_PROMPT" runat="server" CssClass="form-control input-sm"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator_txt_SEG_PROMPT" runat="server" ControlToValidate="txt_SEG_PROMPT" ErrorMessage="Required" ForeColor="Red" Display="Dynamic" ValidationGroup="seg"></asp:RequiredFieldValidator></div>
    </div>
    <div class="row form-group">
        <div class="col-sm-4">Column *<asp:DropDownList ID="ddl_SEG_COLUMN" runat="server" CssClass="form-control input-sm"></asp:DropDownList>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator_ddl_SEG_COLUMN" runat="server" ControlToValidate="ddl_SEG_COLUMN" ErrorMessage="Required" ForeColor="Red" Display="Dynamic" ValidationGroup="seg"></asp:RequiredFieldValidator></div>
        <div class="col-sm-4">Value Set *<asp:DropDownList ID="ddl_SEG_VALUE_SET" runat="server" CssClass="form-control input-sm"></asp:DropDownList>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator_ddl_SEG_VALUE_SET" runat="server" ControlToValidate="ddl_SEG_VALUE_SET" ErrorMessage="Required" ForeColor="Red" Display="Dynamic" ValidationGroup="seg"></asp:RequiredFieldValidator></div>
        <div class="col-sm-4"><br /><asp:CheckBox ID="chk_enable" runat="server" Text=" Enabled" /> <asp:CheckBox ID="chk_display" runat="server" Text=" Displayed" /></div>
    </div>
    <asp:Button ID="Button1" runat="server" Text="Save" CssClass="btn btn-primary btn-sm" ValidationGroup="seg" OnClick="btnSave_Click" />
    <a id="aCancel" runat="server" href="#" class="btn btn-default btn-sm">Cancel</a>
    <a id="btn_QualVal" runat="server" href="#qualifiers" class="btn btn-default btn-sm">Qualifiers</a>
    </asp:Panel>
    <h4 id="qualifiers">Qualifiers</h4>
    <asp:GridView ID="grd_screenName" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed">
        <Columns>
            <asp:TemplateField HeaderText="Screen"><ItemTemplate>
                <asp:HiddenField ID="hid_screen" runat="server" Value='<%# Eval("SCREEN_NAME") %>' />
                <asp:CheckBox ID="chk_enable" runat="server" Checked='<%# Eval("CHECKED").ToString() == "Y" %>' Text='<%# " " + Eval("DESCRIPTION") %>' />
            </ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
    <asp:Button ID="btn_save_qual" runat="server" Text="Save Qualifiers" CssClass="btn btn-default btn-sm" CausesValidation="false" OnClick="btn_save_qual_Click" />
</asp:Content>
