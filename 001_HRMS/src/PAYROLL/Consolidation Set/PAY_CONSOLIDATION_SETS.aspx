<%@ Page Title="Consolidation Set" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.PAY_CONSOLIDATION_SETS" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Consolidation set</h3>
    <div id="divMessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
    <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
    <asp:HiddenField ID="hid_CONSOLIDATION_SET_ID" runat="server" />
    <div class="row">
        <div class="col-md-4">Business Group <asp:DropDownList ID="ddl_BUSINESS_GROUP_ID" runat="server" CssClass="form-control" /></div>
        <div class="col-md-4">Name <asp:TextBox ID="txt_CONSOLIDATION_SET_NAME" runat="server" CssClass="form-control" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator_txt_CONSOLIDATION_SET_NAME" runat="server" ControlToValidate="txt_CONSOLIDATION_SET_NAME" ErrorMessage="Required" ForeColor="Red" /></div>
        <div class="col-md-4">Comments <asp:TextBox ID="txt_COMMENTS" runat="server" CssClass="form-control" /></div>
    </div>
    <p><asp:Button ID="btnSave" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btnSave_Click" />
        <a id="aCancel" runat="server" href="#" class="btn btn-default">Back</a></p>
</asp:Content>
