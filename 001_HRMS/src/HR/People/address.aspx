<%@ Page Title="Address" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.HR.People.address.address" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Address</h3>
    <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
    <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
    <p><a id="ppl_index" runat="server" href="#">People</a> / <a id="ppl" runat="server" href="#">Person</a> / Address</p>
    <div class="panel panel-default"><div class="panel-body">
        <asp:HiddenField ID="hid_add" runat="server" />
        <div class="row">
            <div class="col-sm-3 form-group"><label>Address type</label>
                <asp:TextBox ID="txt_d_address_type" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-3 form-group"><label>From (dd-mm-yyyy)</label>
                <asp:TextBox ID="txt_datefrom" runat="server" CssClass="form-control"></asp:TextBox>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator_txt_datefrom" runat="server" ControlToValidate="txt_datefrom" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
            <div class="col-sm-3 form-group"><label>To</label>
                <asp:TextBox ID="txt_dateto" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-3 form-group"><label>&nbsp;</label><br /><asp:CheckBox ID="chk_primary_flag" runat="server" Text=" Primary" /></div>
        </div>
        <div class="row">
            <div class="col-sm-4 form-group"><label>Address line 1</label>
                <asp:TextBox ID="txt_add_line1" runat="server" CssClass="form-control"></asp:TextBox>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator_txt_add_line1" runat="server" ControlToValidate="txt_add_line1" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
            <div class="col-sm-4 form-group"><label>Address line 2</label>
                <asp:TextBox ID="txt_add_line2" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-4 form-group"><label>Address line 3</label>
                <asp:TextBox ID="txt_add_line3" runat="server" CssClass="form-control"></asp:TextBox></div>
        </div>
        <div class="row">
            <div class="col-sm-3 form-group"><label>Country</label>
                <asp:DropDownList ID="ddl_cntry" runat="server" CssClass="form-control" AutoPostBack="true" OnSelectedIndexChanged="ddl_cntry_SelectedIndexChanged"></asp:DropDownList>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator_ddl_cntry" runat="server" ControlToValidate="ddl_cntry" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
            <div class="col-sm-3 form-group"><label>City</label>
                <asp:DropDownList ID="ddl_city" runat="server" CssClass="form-control"></asp:DropDownList></div>
            <div class="col-sm-2 form-group"><label>Postal code</label>
                <asp:TextBox ID="txt_postal_code" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-2 form-group"><label>Telephone</label>
                <asp:TextBox ID="txt_tel1" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-2 form-group"><label>Mobile</label>
                <asp:TextBox ID="txt_tel2" runat="server" CssClass="form-control"></asp:TextBox></div>
        </div>
        <asp:Button ID="btn_save" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btn_save_Click" />
        <asp:Button ID="btn_cancel" runat="server" Text="Back" CssClass="btn btn-default" OnClick="btn_cancel_Click" CausesValidation="false" />
    </div></div>
</asp:Content>
