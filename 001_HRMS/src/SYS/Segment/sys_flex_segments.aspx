<%@ Page Title="Key flex segment" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.sys_flex_segments" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Panel ID="main_pnl" runat="server" CssClass="panel panel-default">
        <div class="panel-heading"><b>Key flex segment</b> <asp:Button ID="Button1" runat="server" Visible="false" /></div>
        <div class="panel-body">
            <div id="divMessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
            <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
            <asp:HiddenField ID="hid_SEG_ID" runat="server" />
            <div class="row">
                <div class="col-sm-2 form-group"><label>Code</label><asp:TextBox ID="txt_SEG_CODE" runat="server" CssClass="form-control"></asp:TextBox>
                    <asp:RequiredFieldValidator ID="RequiredFieldValidator_txt_SEG_CODE" runat="server" ControlToValidate="txt_SEG_CODE" ErrorMessage="Enter the code" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
                <div class="col-sm-5 form-group"><label>Name</label><asp:TextBox ID="txt_SEG_NAME" runat="server" CssClass="form-control"></asp:TextBox>
                    <asp:RequiredFieldValidator ID="RequiredFieldValidator_txt_SEG_NAME" runat="server" ControlToValidate="txt_SEG_NAME" ErrorMessage="Enter the name" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
                <div class="col-sm-5 form-group"><label>Prompt</label><asp:TextBox ID="txt_SEG_PROMPT" runat="server" CssClass="form-control"></asp:TextBox>
                    <asp:RequiredFieldValidator ID="RequiredFieldValidator_txt_SEG_PROMPT" runat="server" ControlToValidate="txt_SEG_PROMPT" ErrorMessage="Enter the prompt" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
                <div class="col-sm-4 form-group"><label>Column</label><asp:DropDownList ID="ddl_SEG_COLUMN" runat="server" CssClass="form-control"></asp:DropDownList>
                    <asp:RequiredFieldValidator ID="RequiredFieldValidator_ddl_SEG_COLUMN" runat="server" ControlToValidate="ddl_SEG_COLUMN" ErrorMessage="Choose the column" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
                <div class="col-sm-4 form-group"><label>Value set</label><asp:DropDownList ID="ddl_SEG_VALUE_SET" runat="server" CssClass="form-control"><asp:ListItem Value="" Text="---- Select ----"></asp:ListItem></asp:DropDownList>
                    <asp:RequiredFieldValidator ID="RequiredFieldValidator_ddl_SEG_VALUE_SET" runat="server" ControlToValidate="ddl_SEG_VALUE_SET" ErrorMessage="Choose the value set" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
                <div class="col-sm-4 form-group"><asp:CheckBox ID="chk_enable" runat="server" Text=" Enabled" /> <asp:CheckBox ID="chk_display" runat="server" Text=" Displayed" /></div>
            </div>
            <asp:Button ID="btnSave" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btnSave_Click" />
            <a id="aCancel" runat="server" href="#" class="btn btn-default">Back</a>
            <a id="btn_QualVal" runat="server" href="#qualifiers" class="btn btn-default">Screens</a>
        </div>
    </asp:Panel>
    <div id="qualifiers">
        <asp:GridView ID="grd_screenName" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed">
            <Columns>
                <asp:TemplateField HeaderText="Used on"><ItemTemplate><asp:HiddenField ID="hid_screen" runat="server" Value='<%# Eval("SCREEN_NAME") %>' /><asp:CheckBox ID="chk_enable" runat="server" Checked='<%# Eval("CHECKED").ToString() == "Y" %>' /></ItemTemplate></asp:TemplateField>
                <asp:BoundField DataField="DESCRIPTION" HeaderText="Screen" />
            </Columns>
        </asp:GridView>
        <asp:Button ID="btn_save_qual" runat="server" Text="Save screens" CssClass="btn btn-default" OnClick="btn_save_qual_Click" CausesValidation="false" />
    </div>
</asp:Content>
