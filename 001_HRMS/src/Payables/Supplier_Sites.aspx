<%@ Page Title="Supplier site" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.Supplier_Sites" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="panel panel-default">
        <div class="panel-heading"><b>Supplier site</b></div>
        <div class="panel-body">
            <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
            <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
            <asp:HiddenField ID="hid_sup_address" runat="server" />
            <div class="row">
                <div class="col-sm-3 form-group"><label>Address line 1</label><asp:TextBox ID="txt_add1" runat="server" CssClass="form-control"></asp:TextBox><asp:RequiredFieldValidator ID="Reqadd" runat="server" ControlToValidate="txt_add1" ErrorMessage="Address is required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label>Address type</label><asp:DropDownList ID="ddl" runat="server" CssClass="form-control"></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Address line 2</label><asp:TextBox ID="txt_add2" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Address line 3</label><asp:TextBox ID="txt_add3" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Country</label><asp:DropDownList ID="ddl_country" runat="server" CssClass="form-control" AutoPostBack="true" OnSelectedIndexChanged="ddl_country_SelectedIndexChanged"></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>State</label><asp:DropDownList ID="ddl_state" runat="server" CssClass="form-control" AutoPostBack="true" OnSelectedIndexChanged="ddl_state_SelectedIndexChanged"></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>City</label><asp:DropDownList ID="ddl_city" runat="server" CssClass="form-control"></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Province</label><asp:DropDownList ID="ddl_province" runat="server" CssClass="form-control"></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Phone 1</label><asp:TextBox ID="txt_phn1" runat="server" CssClass="form-control"></asp:TextBox><asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txt_phn1" ErrorMessage="Phone is required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label>Phone 2</label><asp:TextBox ID="txt_phn2" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Phone 3</label><asp:TextBox ID="txt_phn3" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Email</label><asp:TextBox ID="txt_email" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Fax</label><asp:TextBox ID="txt_fax" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Status</label><asp:DropDownList ID="ddl_status" runat="server" CssClass="form-control"></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><asp:CheckBox ID="chk_purchase" runat="server" Text=" Purchasing" /> <asp:CheckBox ID="chk_pay" runat="server" Text=" Pay" /> <asp:CheckBox ID="chk_rfq" runat="server" Text=" RFQ only" /></div>
            </div>
            <asp:Button ID="btn_save" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btn_save_Click" />
            <asp:Button ID="btn_cancel" runat="server" Text="Cancel" CssClass="btn btn-default" OnClick="btn_cancel_Click" CausesValidation="false" />
        </div>
    </div>
</asp:Content>
