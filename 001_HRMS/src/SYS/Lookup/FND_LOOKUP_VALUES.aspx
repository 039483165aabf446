<%@ Page Title="Lookup value" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.FND_LOOKUP_VALUES" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="panel panel-default">
        <div class="panel-heading"><b>Lookup value</b></div>
        <div class="panel-body">
            <div id="divMessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
            <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
            <asp:HiddenField ID="hid_LOOKUP_TYPE" runat="server" />
            <div class="row">
                <div class="col-sm-4 form-group"><label>Code</label><asp:TextBox ID="txt_LOOKUP_CODE" runat="server" CssClass="form-control"></asp:TextBox>
                    <asp:RequiredFieldValidator ID="Req_txt_LOOKUP_CODE" runat="server" ControlToValidate="txt_LOOKUP_CODE" ErrorMessage="Enter the code" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
                <div class="col-sm-4 form-group"><label>Meaning</label><asp:TextBox ID="txt_MEANING" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-4 form-group"><label>Description</label><asp:TextBox ID="txt_DESCRIPTION" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-4 form-group"><label>Tag</label><asp:TextBox ID="txt_TAG" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-4 form-group"><label>Active from (dd-mm-yyyy)</label><asp:TextBox ID="txt_START_DATE_ACTIVE" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-4 form-group"><label>Active to (dd-mm-yyyy)</label><asp:TextBox ID="txt_END_DATE_ACTIVE" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-4 form-group"><asp:CheckBox ID="chk_enable" runat="server" Text=" Enabled" Checked="true" /></div>
            <asp:Repeater ID="add_info" runat="server"><ItemTemplate>
                <div class="col-sm-4 form-group"><asp:HiddenField ID="hid_field_name" runat="server" Value='<%# Eval("COL_NAME") %>' /><label><%# Eval("PROMPT") %></label><asp:TextBox ID="txt_r_value" runat="server" CssClass="form-control" Text='<%# Eval("value") %>'></asp:TextBox></div>
            </ItemTemplate></asp:Repeater>
            </div>
            <asp:Button ID="btnSave" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btnSave_Click" />
            <a id="aCancel" runat="server" href="#" class="btn btn-default">Back</a>
        </div>
    </div>
</asp:Content>
