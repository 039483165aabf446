<%@ Page Title="Apply for a job" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.ApplyForJob" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="panel panel-default">
        <div class="panel-heading"><b><asp:Label ID="lbl_header" runat="server"></asp:Label></b></div>
        <div class="panel-body">
            <div id="divMessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
            <asp:HiddenField ID="hid_vac" runat="server" /><asp:HiddenField ID="hid_state" runat="server" /><asp:HiddenField ID="hid_country" runat="server" />
            <div class="row">
                <div class="col-sm-4 form-group"><label>First name</label><asp:TextBox ID="txt_frst_name" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-4 form-group"><label>Middle name</label><asp:TextBox ID="txt_mid_name" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-4 form-group"><label>Last name</label><asp:TextBox ID="txt_lst_name" runat="server" CssClass="form-control"></asp:TextBox></div>
            </div>
            <div class="row">
                <div class="col-sm-4 form-group"><label>Date of birth</label><asp:TextBox ID="txt_dob" runat="server" CssClass="form-control" placeholder="yyyy-mm-dd"></asp:TextBox></div>
                <div class="col-sm-4 form-group"><label>E-mail</label><asp:TextBox ID="txt_email" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-4 form-group"><label>Mobile</label><asp:TextBox ID="txt_mob" runat="server" CssClass="form-control"></asp:TextBox></div>
            </div>
            <div class="row">
                <div class="col-sm-3 form-group"><label>City</label><asp:DropDownList ID="ddl_city" runat="server" CssClass="form-control" AutoPostBack="true" OnSelectedIndexChanged="ddl_city_SelectedIndexChanged"></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Current salary</label><asp:TextBox ID="txt_current_sal" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Currency</label><asp:DropDownList ID="ddl_cur_currency" runat="server" CssClass="form-control"></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Salary type</label><asp:DropDownList ID="ddl_cr_sal_type" runat="server" CssClass="form-control"></asp:DropDownList></div>
            </div>
            <div class="row">
                <div class="col-sm-3 form-group"><label>Notice period (days)</label><asp:TextBox ID="txt_notice_pr" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Expected salary</label><asp:TextBox ID="txt_exp_salary" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Currency</label><asp:DropDownList ID="ddl_exp_curr" runat="server" CssClass="form-control"></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Salary type</label><asp:DropDownList ID="ddl_exp_sal_type" runat="server" CssClass="form-control"></asp:DropDownList></div>
            </div>
            <div class="form-group"><label>CV (.pdf or .docx)</label><asp:FileUpload ID="FileUpload1" runat="server" /></div>
            <asp:Button ID="btn_apply" runat="server" Text="Apply" CssClass="btn btn-primary" OnClick="btn_apply_Click" />
        </div>
    </div>
</asp:Content>
