<%@ Page Title="Unit of measure" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.Purcahsing.UOM" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="panel panel-default">
        <div class="panel-heading"><b>Unit of measure</b></div>
        <div class="panel-body">
            <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
            <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
            <asp:HiddenField ID="hid_uom" runat="server" /><asp:HiddenField ID="hid_Classes" runat="server" />
            <div class="row">
                <div class="col-sm-4 form-group"><label>Code</label><asp:TextBox ID="txt_UOMCode" runat="server" CssClass="form-control"></asp:TextBox>
                    <asp:RequiredFieldValidator ID="req_UomCode" runat="server" ControlToValidate="txt_UOMCode" ErrorMessage="Code is required" CssClass="text-danger" ValidationGroup="save" /></div>
                <div class="col-sm-4 form-group"><label>Name</label><asp:TextBox ID="txt_name" runat="server" CssClass="form-control"></asp:TextBox>
                    <asp:RequiredFieldValidator ID="req_name" runat="server" ControlToValidate="txt_name" ErrorMessage="Name is required" CssClass="text-danger" ValidationGroup="save" /></div>
                <div class="col-sm-4 form-group"><label>Class</label>
                    <div class="input-group"><asp:TextBox ID="txt_Class" runat="server" CssClass="form-control" ReadOnly="true"></asp:TextBox>
                    <span class="input-group-btn"><button id="btn_lov_Classes" runat="server" class="btn btn-default" onserverclick="btn_lov_Classes_Click" causesvalidation="false">...</button></span></div></div>
                <div class="col-sm-4 form-group"><label>Description</label><asp:TextBox ID="txt_description" runat="server" CssClass="form-control"></asp:TextBox>
                    <asp:RequiredFieldValidator ID="req_description" runat="server" ControlToValidate="txt_description" ErrorMessage="Description is required" CssClass="text-danger" ValidationGroup="save" /></div>
                <div class="col-sm-4 form-group"><label>Inactive on (dd-mm-yyyy)</label><asp:TextBox ID="txt_InactiveOn" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-4 form-group"><label><input type="checkbox" id="chkbox_Base_Unit" runat="server" /> Base unit</label><asp:Label ID="lbl_due" runat="server"></asp:Label></div>
            </div>
            <asp:Button ID="btn_save" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btn_save_Click" ValidationGroup="save" />
            <asp:Button ID="btn_cancel" runat="server" Text="Back" CssClass="btn btn-default" OnClick="btn_cancel_Click" CausesValidation="false" />
        </div>
    </div>
</asp:Content>
