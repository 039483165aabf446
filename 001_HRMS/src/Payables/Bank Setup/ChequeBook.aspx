<%@ Page Title="Cheque book" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.ChequeBook" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server"></asp:ScriptManager>
    <div class="panel panel-default">
        <div class="panel-heading"><b>Cheque book</b></div>
        <div class="panel-body">
            <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
            <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
            <asp:HiddenField ID="hid_chq" runat="server" /><asp:HiddenField ID="hid_format" runat="server" /><asp:HiddenField ID="hid_pay_doc_cat" runat="server" />
            <div class="row">
                <div class="col-sm-3 form-group"><label>Name</label><asp:TextBox ID="txt_name" runat="server" CssClass="form-control"></asp:TextBox><asp:RequiredFieldValidator ID="Reqadd" runat="server" ControlToValidate="txt_name" ErrorMessage="Name is required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label>Bank account</label><asp:DropDownList ID="ddl_acc" runat="server" CssClass="form-control"></asp:DropDownList><asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="ddl_acc" ErrorMessage="Bank account is required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label><asp:CheckBox ID="chk_attach" runat="server" /> Attached remittance stub</label></div>
                <div class="col-sm-3 form-group"><label id="lbl_remt" runat="server">Lines per remittance stub</label><asp:TextBox ID="txt_remt" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Set-up documents</label><asp:TextBox ID="txt_setup_doc" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Format</label><div class="input-group"><asp:TextBox ID="txt_format" runat="server" CssClass="form-control"></asp:TextBox><span class="input-group-btn"><button type="button" id="btn_lov_format" runat="server" class="btn btn-default" onserverclick="btn_lov_format_ServerClick" causesvalidation="false">...</button></span></div><asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="txt_format" ErrorMessage="Format is required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label><asp:CheckBox ID="chk_manual_issue" runat="server" /> Manual payments only</label></div>
                <div class="col-sm-3 form-group"><label>Inactive date</label><asp:TextBox ID="txt_end_date" runat="server" CssClass="form-control" placeholder="dd-mm-yyyy"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Document category</label><div class="input-group"><asp:TextBox ID="txt_pay_doc_cat" runat="server" CssClass="form-control"></asp:TextBox><span class="input-group-btn"><button type="button" id="lov_pay_doc_cat" runat="server" class="btn btn-default" onserverclick="lov_pay_doc_cat_ServerClick" causesvalidation="false">...</button></span></div></div>
                <div class="col-sm-3 form-group"><label>First document no.</label><asp:TextBox ID="txt_f_doc_no" runat="server" CssClass="form-control"></asp:TextBox><asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txt_f_doc_no" ErrorMessage="First number is required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label>Last document no.</label><asp:TextBox ID="txt_l_doc_no" runat="server" CssClass="form-control"></asp:TextBox></div>
            </div>
            <asp:Button ID="btn_save" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btn_save_Click" />
            <asp:Button ID="btn_cancel" runat="server" Text="Cancel" CssClass="btn btn-default" OnClick="btn_cancel_Click" CausesValidation="false" />
        </div>
    </div>
</asp:Content>
