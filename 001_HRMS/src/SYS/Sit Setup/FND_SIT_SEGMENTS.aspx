<%@ Page Title="Special Information Segment" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.FND_SIT_SEGMENTS" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Special Information Segment</h3>
    <div id="divMessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
    <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
    <div class="panel panel-default"><div class="panel-body">
        <asp:HiddenField ID="hid_SIT_ID" runat="server" />
        <asp:HiddenField ID="hid_SIT_SEQ_ID" runat="server" />
        <div class="row">
            <div class="col-sm-2 form-group"><label>Sequence</label>
                <asp:TextBox ID="txt_SEQ_NO" runat="server" CssClass="form-control"></asp:TextBox>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator_txt_SEQ_NO" runat="server" ControlToValidate="txt_SEQ_NO" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
            <div class="col-sm-3 form-group"><label>Column</label>
                <asp:DropDownList ID="ddl_SEGMENT_NAME" runat="server" CssClass="form-control"></asp:DropDownList>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator_ddl_SEGMENT_NAME" runat="server" ControlToValidate="ddl_SEGMENT_NAME" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
            <div class="col-sm-3 form-group"><label>Prompt</label>
                <asp:TextBox ID="txt_PROMPT" runat="server" CssClass="form-control"></asp:TextBox>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator_txt_PROMPT" runat="server" ControlToValidate="txt_PROMPT" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
            <div class="col-sm-2 form-group"><label>Field type</label>
                <asp:DropDownList ID="ddl_FIELD_TYPE" runat="server" CssClass="form-control"><asp:ListItem Value="">---- Select ----</asp:ListItem><asp:ListItem Value="T">Text</asp:ListItem><asp:ListItem Value="D">List (lookup)</asp:ListItem></asp:DropDownList>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator_ddl_FIELD_TYPE" runat="server" ControlToValidate="ddl_FIELD_TYPE" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
            <div class="col-sm-2 form-group"><label>Lookup type</label>
                <asp:DropDownList ID="ddl_LOOKUP_TYPE" runat="server" CssClass="form-control"></asp:DropDownList></div>
        </div>
        <div class="row">
            <div class="col-sm-3 form-group"><label>Default value (SQL expression)</label>
                <asp:TextBox ID="txt_DEFAULT_VALUE" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-3 form-group"><label>From (dd-mm-yyyy)</label>
                <asp:TextBox ID="txt_DATE_FROM" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-3 form-group"><label>To</label>
                <asp:TextBox ID="txt_DATE_TO" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-3 form-group"><label>Flags</label>
                <asp:CheckBox ID="chk_IS_REQUIRED" runat="server" Text=" Required" /> <asp:CheckBox ID="chk_IS_READONLY" runat="server" Text=" Read only" /></div>
        </div>
        <asp:Button ID="btnSave" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btnSave_Click" />
        <a id="aCancel" runat="server" href="#" class="btn btn-default">Back</a>
    </div></div>
</asp:Content>
