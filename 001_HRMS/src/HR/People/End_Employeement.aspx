<%@ Page Title="End employment" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.End_Employeement" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>End employment</h3>
    <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
    <div class="panel panel-default"><div class="panel-body">
        <asp:HiddenField ID="hid_pr_srvc" runat="server" />
        <div class="row">
            <div class="col-sm-4 form-group"><label>Employee</label>
                <asp:TextBox ID="txt_emp_name" runat="server" CssClass="form-control" ReadOnly="true"></asp:TextBox></div>
            <div class="col-sm-2 form-group"><label>Hired</label>
                <asp:TextBox ID="txt_dt_strt" runat="server" CssClass="form-control" ReadOnly="true"></asp:TextBox></div>
            <div class="col-sm-1 form-group"><label>Service years</label>
                <asp:TextBox ID="txt_totl_year" runat="server" CssClass="form-control" ReadOnly="true"></asp:TextBox></div>
            <div class="col-sm-1 form-group"><label>Months</label>
                <asp:TextBox ID="txt_totl_mnth" runat="server" CssClass="form-control" ReadOnly="true"></asp:TextBox></div>
            <div class="col-sm-1 hidden form-group"><label>Years</label>
                <asp:TextBox ID="txt_year" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-1 hidden form-group"><label>Months</label>
                <asp:TextBox ID="txt_mnth" runat="server" CssClass="form-control"></asp:TextBox></div>
        </div>
        <div class="row">
            <div class="col-sm-6 form-group"><label>Leaving reason</label>
                <asp:TextBox ID="txt_reason" runat="server" CssClass="form-control"></asp:TextBox>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator_txt_reason" runat="server" ControlToValidate="txt_reason" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
            <div class="col-sm-3 form-group"><label>Notified (dd-mm-yyyy)</label>
                <asp:TextBox ID="txt_notf_date" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-3 form-group"><label>Projected</label>
                <asp:TextBox ID="txt_projctd" runat="server" CssClass="form-control"></asp:TextBox></div>
        </div>
        <div class="row">
            <div class="col-sm-3 form-group"><label>Actual termination</label>
                <asp:TextBox ID="txt_actual" runat="server" CssClass="form-control"></asp:TextBox>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator_txt_actual" runat="server" ControlToValidate="txt_actual" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
            <div class="col-sm-3 form-group"><label>Last standard process</label>
                <asp:TextBox ID="txt_lst_stnd_prs" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-3 form-group"><label>Final process</label>
                <asp:TextBox ID="txt_fnl_prs" runat="server" CssClass="form-control"></asp:TextBox></div>
        </div>
        <div class="row">
            <div class="col-sm-4 form-group"><label>Accepted by</label>
                <div class="input-group"><asp:TextBox ID="txt_acc_name" runat="server" CssClass="form-control"></asp:TextBox>
                <span class="input-group-btn"><asp:Button ID="btn_lov_per" runat="server" Text="..." CssClass="btn btn-default" OnClick="btn_lov_per_Click" CausesValidation="false" /></span></div>
                <asp:HiddenField ID="hid_per_id" runat="server" /></div>
            <div class="col-sm-2 form-group"><label>Number</label>
                <asp:TextBox ID="txt_acc_num" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-3 form-group"><label>Accepted on</label>
                <asp:TextBox ID="txt_acc_date" runat="server" CssClass="form-control"></asp:TextBox></div>
        </div>
        <asp:Button ID="btn_trm" runat="server" Text="Terminate" CssClass="btn btn-danger" OnClick="btn_trm_Click" />
        <asp:Button ID="btn_rvs" runat="server" Text="Ended employments" CssClass="btn btn-default" OnClick="btn_rvs_Click" CausesValidation="false" />
    </div></div>
</asp:Content>
