<%@ Page Title="Contact" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.EmployeeContact" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Contact</h3>
    <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
    <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
    <div class="panel panel-default"><div class="panel-body">
        <asp:HiddenField ID="hid_contact" runat="server" />
        <div class="row">
            <div class="col-sm-4 form-group"><label>Employee</label>
                <asp:TextBox ID="emp_name" runat="server" CssClass="form-control" ReadOnly="true"></asp:TextBox></div>
            <div class="col-sm-3 form-group"><label>Relationship</label>
                <asp:DropDownList ID="ddl_rel" runat="server" CssClass="form-control"></asp:DropDownList>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="ddl_rel" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
            <div class="col-sm-3 form-group"><label>Contact type</label>
                <asp:DropDownList ID="ddl_type" runat="server" CssClass="form-control"></asp:DropDownList></div>
        </div>
        <div class="row">
            <div class="col-sm-2 form-group"><label>Title</label>
                <asp:DropDownList ID="ddl_title" runat="server" CssClass="form-control"></asp:DropDownList>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="ddl_title" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
            <div class="col-sm-3 form-group"><label>First name</label>
                <asp:TextBox ID="txt_first_name" runat="server" CssClass="form-control"></asp:TextBox>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="txt_first_name" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
            <div class="col-sm-2 form-group"><label>Middle name</label>
                <asp:TextBox ID="txt_mid_name" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-3 form-group"><label>Last name</label>
                <asp:TextBox ID="txt_lst_name" runat="server" CssClass="form-control"></asp:TextBox>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator5" runat="server" ControlToValidate="txt_lst_name" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
            <div class="col-sm-2 form-group"><label>Gender</label>
                <asp:DropDownList ID="ddl_gender" runat="server" CssClass="form-control"></asp:DropDownList>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator6" runat="server" ControlToValidate="ddl_gender" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
        </div>
        <div class="row">
            <div class="col-sm-3 form-group"><label>Date of birth</label>
                <asp:TextBox ID="txt_dob" runat="server" CssClass="form-control"></asp:TextBox>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="txt_dob" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
            <div class="col-sm-1 form-group"><label>Age</label>
                <asp:TextBox ID="txt_age" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-3 form-group"><label>Mobile</label>
                <asp:TextBox ID="txt_mob" runat="server" CssClass="form-control"></asp:TextBox>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator8" runat="server" ControlToValidate="txt_mob" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
            <div class="col-sm-2 form-group"><label>From</label>
                <asp:TextBox ID="txt_strt_date" runat="server" CssClass="form-control"></asp:TextBox>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator7" runat="server" ControlToValidate="txt_strt_date" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
            <div class="col-sm-2 form-group"><label>To</label>
                <asp:TextBox ID="txt_end_date" runat="server" CssClass="form-control"></asp:TextBox></div>
        </div>
        <div class="row">
            <div class="col-sm-3 form-group"><label>Start reason</label>
                <asp:TextBox ID="txt_strt_reason" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-3 form-group"><label>End reason</label>
                <asp:TextBox ID="txt_end_reason" runat="server" CssClass="form-control"></asp:TextBox></div>
        </div>
        <div class="row">
            <div class="col-sm-2 form-group"><label>&nbsp;</label><br /><asp:CheckBox ID="chk_prim_cont" runat="server" Text=" Primary contact" /></div>
            <div class="col-sm-2 form-group"><label>&nbsp;</label><br /><asp:CheckBox ID="chk_pay_rcp" runat="server" Text=" Payments recipient" /></div>
            <div class="col-sm-2 form-group"><label>&nbsp;</label><br /><asp:CheckBox ID="chk_shared_resd" runat="server" Text=" Shares residence" /></div>
            <div class="col-sm-2 form-group"><label>&nbsp;</label><br /><asp:CheckBox ID="chk_pr" runat="server" Text=" Personal" /></div>
            <div class="col-sm-2 form-group"><label>&nbsp;</label><br /><asp:CheckBox ID="chk_benf" runat="server" Text=" Beneficiary" /></div>
            <div class="col-sm-2 form-group"><label>&nbsp;</label><br /><asp:CheckBox ID="chk_dep" runat="server" Text=" Dependent" /></div>
        </div>
        <asp:Button ID="btn_save" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btn_save_Click" />
        <asp:Button ID="btn_bck" runat="server" Text="Back" CssClass="btn btn-default" OnClick="btn_bck_Click" CausesValidation="false" />
    </div></div>
</asp:Content>
