<%@ Page Title="Additional field" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.FlexFieldDetail" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Panel ID="main_pnl" runat="server" CssClass="panel panel-default">
        <div class="panel-heading"><b>Additional field</b></div>
        <div class="panel-body">
            <div id="divMessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
            <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
            <asp:HiddenField ID="hidSatCId" runat="server" /><asp:HiddenField ID="hidSatId" runat="server" /><asp:HiddenField ID="hid_tname" runat="server" />
            <div class="row">
                <div class="col-sm-4 form-group"><label>Column</label><asp:DropDownList ID="ddl_cname" runat="server" CssClass="form-control"></asp:DropDownList>
                    <asp:RequiredFieldValidator ID="RequiredFieldValidator_ddl_cname" runat="server" ControlToValidate="ddl_cname" ErrorMessage="Choose the column" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
                <div class="col-sm-4 form-group"><label>Prompt</label><asp:TextBox ID="txtPrompt" runat="server" CssClass="form-control"></asp:TextBox>
                    <asp:RequiredFieldValidator ID="RequiredFieldValidator_txtPrompt" runat="server" ControlToValidate="txtPrompt" ErrorMessage="Enter the prompt" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
                <div class="col-sm-2 form-group"><label>Length</label><asp:TextBox ID="txtLength" runat="server" CssClass="form-control"></asp:TextBox>
                    <asp:RequiredFieldValidator ID="RequiredFieldValidator_txtLength" runat="server" ControlToValidate="txtLength" ErrorMessage="Enter the length" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
                <div class="col-sm-2 form-group"><label>Sequence</label><asp:TextBox ID="txtSequence" runat="server" CssClass="form-control"></asp:TextBox>
                    <asp:RequiredFieldValidator ID="RequiredFieldValidator_txtSequence" runat="server" ControlToValidate="txtSequence" ErrorMessage="Enter the sequence" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
                <div class="col-sm-4 form-group"><label>Description</label><asp:TextBox ID="txtdesc" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-4 form-group"><label>Date from (dd-mm-yyyy)</label><asp:TextBox ID="Txtfdate" runat="server" CssClass="form-control"></asp:TextBox>
                    <asp:RequiredFieldValidator ID="RequiredFieldValidator_Txtfdate" runat="server" ControlToValidate="Txtfdate" ErrorMessage="Enter the date from" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
                <div class="col-sm-4 form-group"><label>Date to (dd-mm-yyyy)</label><asp:TextBox ID="Txttdate" runat="server" CssClass="form-control"></asp:TextBox></div>
            </div>
            <asp:Button ID="btnSave" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btnSave_Click" />
            <a id="aCancel" runat="server" href="#" class="btn btn-default">Back</a>
        </div>
    </asp:Panel>
</asp:Content>
