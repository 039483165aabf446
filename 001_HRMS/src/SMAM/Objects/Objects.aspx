<%@ Page Title="Object" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.Objects" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="panel panel-default" style="max-width: 600px">
        <div class="panel-heading"><b>Object</b></div>
        <div class="panel-body">
            <div id="diverrorMessage" runat="server" visible="false" class="alert alert-info"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
            <asp:HiddenField ID="hidObjectId" runat="server" />
            <div class="form-group"><label>Object URL</label><asp:TextBox ID="txtObjectName" runat="server" CssClass="form-control"></asp:TextBox>
                <asp:RequiredFieldValidator ID="req_txtObjectName" runat="server" ControlToValidate="txtObjectName" ErrorMessage="Enter the URL" Display="Dynamic" ForeColor="Red" EnableClientScript="false"></asp:RequiredFieldValidator></div>
            <div class="form-group"><label>Application code</label><asp:TextBox ID="txtAppCode" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="form-group"><label>Module code</label><asp:TextBox ID="txtMdlCode" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="form-group"><label>Object name</label><asp:TextBox ID="txtDesc" runat="server" CssClass="form-control"></asp:TextBox>
                <asp:RequiredFieldValidator ID="Req_txtDesc" runat="server" ControlToValidate="txtDesc" ErrorMessage="Enter the name" Display="Dynamic" ForeColor="Red" EnableClientScript="false"></asp:RequiredFieldValidator></div>
            <asp:Button ID="btnSave" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btnSave_Click" CausesValidation="false" />
            <a id="aCancel" runat="server" href="#" class="btn btn-default">Back</a>
        </div>
    </div>
</asp:Content>
