<%@ Page Title="Attachment" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.HR.People.attachment" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Attachment</h3>
    <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
    <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
    <p><a id="home" runat="server" href="/HR/Dashboard/AdminDashboard.aspx">Home</a> / <a id="ppl_index" runat="server" href="#">People</a> / <a id="ppl" runat="server" href="#">Person</a> / Attachment</p>
    <div class="panel panel-default"><div class="panel-body">
        <asp:HiddenField ID="hid_att" runat="server" />
        <div class="row">
            <div class="col-sm-3 form-group"><label>Type</label>
                <asp:TextBox ID="att_type" runat="server" CssClass="form-control"></asp:TextBox>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator_att_type" runat="server" ControlToValidate="att_type" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
            <div class="col-sm-5 form-group"><label>Name</label>
                <asp:TextBox ID="att_name" runat="server" CssClass="form-control"></asp:TextBox>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator_att_name" runat="server" ControlToValidate="att_name" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
            <div class="col-sm-3 form-group"><label>Tag</label>
                <asp:TextBox ID="att_tag" runat="server" CssClass="form-control" ReadOnly="true"></asp:TextBox></div>
        </div>
        <asp:Button ID="btn_save" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btn_save_Click" />
        <asp:Button ID="btn_cancel" runat="server" Text="Back" CssClass="btn btn-default" OnClick="btn_cancel_Click" CausesValidation="false" />
    </div></div>
</asp:Content>
