<%@ Page Title="User access policy" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.UserAccessPolicy" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="panel panel-default" style="max-width: 600px">
        <div class="panel-heading"><b>User access policy</b></div>
        <div class="panel-body">
            <div id="diverrorMessage" runat="server" visible="false" class="alert alert-info"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
            <asp:HiddenField ID="hidPolicyId" runat="server" />
            <div class="form-group"><label>Description</label><asp:TextBox ID="txtDesc" runat="server" CssClass="form-control"></asp:TextBox>
                <asp:RequiredFieldValidator ID="Req_txtDesc" runat="server" ControlToValidate="txtDesc" ErrorMessage="Enter the description" Display="Dynamic" ForeColor="Red" EnableClientScript="false"></asp:RequiredFieldValidator></div>
            <div class="form-group"><label>Minimum password length</label><asp:TextBox ID="txtMinPass" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="form-group"><label>Maximum password length</label><asp:TextBox ID="txtMaxPass" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="form-group"><label>Password expires after (days)</label><asp:TextBox ID="txtExpire" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="form-group"><label>Wrong password limit</label><asp:TextBox ID="txtWrong" runat="server" CssClass="form-control"></asp:TextBox></div>
            <asp:Button ID="btnSave" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btnSave_Click" CausesValidation="false" />
            <a id="aCancel" runat="server" href="#" class="btn btn-default">Back</a>
        </div>
    </div>
</asp:Content>
