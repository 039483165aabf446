<%@ Page Title="Input Value" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.PAY_INPUT_VALUES" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Input value</h3>
    <div id="divMessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
    <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
    <asp:Panel ID="main_pnl" runat="server">
        <asp:HiddenField ID="hid_INPUT_VALUE_ID" runat="server" /><asp:HiddenField ID="hid_ELEMENT_TYPE_ID" runat="server" />
        <div class="row">
            <div class="col-md-3">Name <asp:TextBox ID="txt_NAME" runat="server" CssClass="form-control" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidator_txt_NAME" runat="server" ControlToValidate="txt_NAME" ErrorMessage="Required" ForeColor="Red" /></div>
            <div class="col-md-3">Units <asp:DropDownList ID="ddl_UOM" runat="server" CssClass="form-control" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidator_ddl_UOM" runat="server" ControlToValidate="ddl_UOM" ErrorMessage="Required" ForeColor="Red" /></div>
            <div class="col-md-2">Sequence <asp:TextBox ID="txt_DISPLAY_SEQUENCE" runat="server" CssClass="form-control" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidator_txt_DISPLAY_SEQUENCE" runat="server" ControlToValidate="txt_DISPLAY_SEQUENCE" ErrorMessage="Required" ForeColor="Red" /></div>
            <div class="col-md-2">Effective Start Date <asp:TextBox ID="txt_EFFECTIVE_START_DATE" runat="server" CssClass="form-control" placeholder="dd-mm-yyyy" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidator_txt_EFFECTIVE_START_DATE" runat="server" ControlToValidate="txt_EFFECTIVE_START_DATE" ErrorMessage="Required" ForeColor="Red" /></div>
            <div class="col-md-2">Effective End Date <asp:TextBox ID="txt_EFFECTIVE_END_DATE" runat="server" CssClass="form-control" placeholder="dd-mm-yyyy" /></div>
        </div>
        <asp:Repeater ID="add_info" runat="server"><ItemTemplate>
            <div class="col-md-3"><asp:HiddenField ID="hid_field_name" runat="server" Value='<%# Eval("COL_NAME") %>' /><%# Eval("COL_NAME") %>
                <asp:TextBox ID="txt_r_value" runat="server" CssClass="form-control" Text='<%# Eval("value") %>' /></div>
        </ItemTemplate></asp:Repeater>
    </asp:Panel>
    <p><asp:Button ID="btnSave" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btnSave_Click" />
        <a id="aCancel" runat="server" href="#" class="btn btn-default">Back</a></p>
</asp:Content>
