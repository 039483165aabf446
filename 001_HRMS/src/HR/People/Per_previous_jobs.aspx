<%@ Page Title="Previous job" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.GL.Accounting_Calender.Per_previous_jobs" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Previous job</h3>
    <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
    <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
    <p><a id="home" runat="server" href="/HR/Dashboard/AdminDashboard.aspx">Home</a> / <a id="ppl_index" runat="server" href="#">People</a> / <a id="ppl" runat="server" href="#">Person</a> / <a id="pr_emp_url" runat="server" href="#">Previous employers</a> / Previous job</p>
    <div class="panel panel-default"><div class="panel-body">
        <asp:HiddenField ID="hid" runat="server" />
        <div class="row">
            <div class="col-sm-4 form-group"><label>Job</label>
                <asp:TextBox ID="txt_jobname" runat="server" CssClass="form-control"></asp:TextBox>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator_txt_jobname" runat="server" ControlToValidate="txt_jobname" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
            <div class="col-sm-3 form-group"><label>Employment category</label>
                <asp:TextBox ID="txt_emp_category" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-1 form-group"><label>Version</label>
                <asp:TextBox ID="txt_version_no" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-3 form-group"><label>&nbsp;</label><br /><asp:CheckBox ID="chkbox_assignment" runat="server" Text=" All assignments" /></div>
        </div>
        <div class="row">
            <div class="col-sm-2 form-group"><label>From (dd-mm-yyyy)</label>
                <asp:TextBox ID="txt_strt_date" runat="server" CssClass="form-control"></asp:TextBox>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator_txt_strt_date" runat="server" ControlToValidate="txt_strt_date" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
            <div class="col-sm-2 form-group"><label>To</label>
                <asp:TextBox ID="txt_end_date" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-1 form-group"><label>Years</label>
                <asp:TextBox ID="txt_period_year" runat="server" CssClass="form-control" ReadOnly="true"></asp:TextBox></div>
            <div class="col-sm-1 form-group"><label>Months</label>
                <asp:TextBox ID="txt_period_month" runat="server" CssClass="form-control" ReadOnly="true"></asp:TextBox></div>
            <div class="col-sm-1 form-group"><label>Days</label>
                <asp:TextBox ID="txt_period_day" runat="server" CssClass="form-control" ReadOnly="true"></asp:TextBox></div>
            <div class="col-sm-5 form-group"><label>Description</label>
                <asp:TextBox ID="txt_desc" runat="server" CssClass="form-control"></asp:TextBox></div>
        </div>
        <asp:Button ID="btn_save" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btn_save_Click" />
        <asp:Button ID="btn_cancel" runat="server" Text="Back" CssClass="btn btn-default" OnClick="btn_cancel_Click" CausesValidation="false" />
    </div></div>
</asp:Content>
