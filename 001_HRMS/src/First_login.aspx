<%@ Page Language="C#" AutoEventWireup="true" Inherits="HRMS.First_login" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>HRMS - First login</title>
    <link rel="stylesheet" href="/node_modules/bootstrap/dist/css/bootstrap.min.css" />
    <style> body { background: #f2f2f2; } .box { max-width: 720px; margin: 40px auto; background: #fff; padding: 25px; border-radius: 4px; } </style>
</head>
<body>
<form id="form1" runat="server">
    <div class="box">
        <h3>First login: change your password</h3>
        <div id="divMessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
        <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
        <div class="panel panel-default">
            <div class="panel-heading">Password policy: <asp:Label ID="lbl_pname" runat="server"></asp:Label></div>
            <div class="panel-body">
                Minimum length: <asp:Label ID="lbl_plmn" runat="server"></asp:Label>,
                maximum length: <asp:Label ID="lbl_plmx" runat="server"></asp:Label>,
                wrong password limit: <asp:Label ID="lbl_wpl" runat="server"></asp:Label><br />
                <asp:Label ID="lbl_pwsExpireDays" runat="server" CssClass="text-muted"></asp:Label>
            </div>
        </div>
        <div class="row">
            <div class="col-sm-4 form-group">
                <label>Current password</label>
                <asp:TextBox ID="txt_CurrentPass" runat="server" TextMode="Password" CssClass="form-control"></asp:TextBox>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator_txt_CurrentPass" runat="server" ControlToValidate="txt_CurrentPass" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator>
            </div>
            <div class="col-sm-4 form-group">
                <label>New password</label>
                <asp:TextBox ID="txt_new_pass" runat="server" TextMode="Password" CssClass="form-control"></asp:TextBox>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator_txt_new_pass" runat="server" ControlToValidate="txt_new_pass" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator>
                <asp:RegularExpressionValidator ID="RegularExpressionValidator_txt_new_pass" runat="server" ControlToValidate="txt_new_pass" ErrorMessage="Length does not meet the policy" Display="Dynamic" ForeColor="Red"></asp:RegularExpressionValidator>
            </div>
            <div class="col-sm-4 form-group">
                <label>Confirm password</label>
                <asp:TextBox ID="txt_confirm_pass" runat="server" TextMode="Password" CssClass="form-control"></asp:TextBox>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator_txt_confirm_pass" runat="server" ControlToValidate="txt_confirm_pass" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator>
                <asp:CompareValidator ID="CompareValidator_txt_confirm_pass" runat="server" ControlToValidate="txt_confirm_pass" ControlToCompare="txt_new_pass" ErrorMessage="Passwords do not match" Display="Dynamic" ForeColor="Red"></asp:CompareValidator>
            </div>
        </div>
        <div class="row">
            <div class="col-sm-6 form-group">
                <label>Security question 1</label>
                <asp:DropDownList ID="ddl_f_question" runat="server" CssClass="form-control"></asp:DropDownList>
                <asp:TextBox ID="txt_f_answer" runat="server" CssClass="form-control" placeholder="Answer"></asp:TextBox>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator_txt_f_answer" runat="server" ControlToValidate="txt_f_answer" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator>
            </div>
            <div class="col-sm-6 form-group">
                <label>Security question 2</label>
                <asp:DropDownList ID="ddl_s_question" runat="server" CssClass="form-control"></asp:DropDownList>
                <asp:TextBox ID="txt_s_answer" runat="server" CssClass="form-control" placeholder="Answer"></asp:TextBox>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator_txt_s_answer" runat="server" ControlToValidate="txt_s_answer" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator>
            </div>
        </div>
        <asp:Button ID="btnSave" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btnSave_Click" />
        <a id="aCancel" runat="server" href="#" class="btn btn-default">Cancel</a>
    </div>
</form>
</body>
</html>
