<%@ Page Title="Approval line" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.Work_Flow.WF_" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Approval line</h3>
    <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
    <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
    <asp:HiddenField ID="hid_line_id" runat="server" />
    <div class="row">
        <div class="col-md-3 form-group"><label>Sequence</label><asp:TextBox ID="txtsequence" runat="server" CssClass="form-control"></asp:TextBox>
            <asp:RequiredFieldValidator ID="req_txtsequence" runat="server" ControlToValidate="txtsequence" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
        <div class="col-md-3 form-group"><label>Activity</label><asp:DropDownList ID="ddlactivity_type" runat="server" CssClass="form-control">
            <asp:ListItem Value="APPROVAL">Approval</asp:ListItem><asp:ListItem Value="NOTIFICATION">Notification</asp:ListItem></asp:DropDownList></div>
        <div class="col-md-3 form-group"><label>Approver (none: the supervisor)</label><asp:DropDownList ID="ddluser" runat="server" CssClass="form-control"></asp:DropDownList></div>
        <div class="col-md-3 form-group"><label>Active</label><asp:DropDownList ID="ddlactive" runat="server" CssClass="form-control">
            <asp:ListItem Value="Y">Y</asp:ListItem><asp:ListItem Value="N">N</asp:ListItem></asp:DropDownList></div>
    </div>
    <div class="row">
        <div class="col-md-6 form-group"><label>Page (URL)</label><asp:TextBox ID="txturl" runat="server" CssClass="form-control"></asp:TextBox>
            <asp:RequiredFieldValidator ID="Req_txturl" runat="server" ControlToValidate="txturl" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
        <div class="col-md-3 form-group"><label>Procedure</label><asp:TextBox ID="txtprocedure_name" runat="server" CssClass="form-control"></asp:TextBox></div>
        <div class="col-md-3 form-group"><label>Attachment</label><asp:TextBox ID="txtattachements" runat="server" CssClass="form-control"></asp:TextBox></div>
    </div>
    <div class="row">
        <div class="col-md-3 form-group"><label>Process type</label><asp:DropDownList ID="ddlprocess_type" runat="server" CssClass="form-control">
            <asp:ListItem Value="A">Approval</asp:ListItem><asp:ListItem Value="H">Head of department</asp:ListItem></asp:DropDownList></div>
        <div class="col-md-3 form-group"><label>Department</label><asp:DropDownList ID="ddldepartment" runat="server" CssClass="form-control"></asp:DropDownList></div>
    </div>
    <asp:Button ID="Btnsave" runat="server" Text="Save" CssClass="btn btn-primary" />
    <asp:Button ID="btn_cancel" runat="server" Text="Back" CssClass="btn btn-default" CausesValidation="false" OnClick="btn_cancel_Click" />
</asp:Content>
