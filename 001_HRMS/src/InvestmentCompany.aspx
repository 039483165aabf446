<%@ Page Title="Investment company" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.InvestmentCompany" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="panel panel-default" style="max-width: 800px">
        <div class="panel-heading"><b>Investment company</b></div>
        <div class="panel-body">
            <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
            <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
            <asp:HiddenField ID="hid_company" runat="server" />
            <div class="row">
                <div class="form-group col-md-6"><label>Company name</label><asp:TextBox ID="txt_company_name" runat="server" CssClass="form-control"></asp:TextBox>
                    <asp:RequiredFieldValidator ID="req_company_name" runat="server" ControlToValidate="txt_company_name" ErrorMessage="Enter the company name" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
                <div class="form-group col-md-6"><label>Status</label><asp:DropDownList ID="ddl_status" runat="server" CssClass="form-control"></asp:DropDownList></div>
            </div>
            <div class="row">
                <div class="form-group col-md-6"><label>E-mail</label><asp:TextBox ID="txt_email" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="form-group col-md-6"><label>Phone</label><asp:TextBox ID="txt_phone" runat="server" CssClass="form-control"></asp:TextBox></div>
            </div>
            <div class="form-group"><label>Address</label><asp:TextBox ID="txt_adress" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="row">
                <div class="form-group col-md-6"><label>Effective from (dd-mm-yyyy)</label><asp:TextBox ID="txt_strt_date" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="form-group col-md-6"><label>Effective to (dd-mm-yyyy)</label><asp:TextBox ID="txt_end_date" runat="server" CssClass="form-control"></asp:TextBox></div>
            </div>
            <asp:Button ID="btn_save" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btn_save_Click" />
            <asp:Button ID="btn_cncl" runat="server" Text="Back" CssClass="btn btn-default" CausesValidation="false" OnClick="btn_cncl_Click" />
        </div>
    </div>
</asp:Content>
