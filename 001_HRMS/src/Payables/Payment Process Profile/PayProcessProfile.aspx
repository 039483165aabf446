<%@ Page Title="Payment process profile" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.PayProcessProfile" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server"></asp:ScriptManager>
    <div class="panel panel-default">
        <div class="panel-heading"><b>Payment process profile</b></div>
        <div class="panel-body">
            <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
            <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
            <asp:HiddenField ID="hid_pay_process" runat="server" /><asp:HiddenField ID="hid_pay_fmt" runat="server" />
            <div class="row">
                <div class="col-sm-3 form-group"><label>Code</label><asp:TextBox ID="txt_code" runat="server" CssClass="form-control"></asp:TextBox><asp:RequiredFieldValidator ID="Reqadd" runat="server" ControlToValidate="txt_code" ErrorMessage="Code is required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label>Processing type</label><asp:DropDownList ID="ddl_type" runat="server" CssClass="form-control"></asp:DropDownList><asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="ddl_type" ErrorMessage="Type is required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label>Name</label><asp:TextBox ID="txt_name" runat="server" CssClass="form-control"></asp:TextBox><asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txt_name" ErrorMessage="Name is required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label>Default payment document</label><asp:TextBox ID="TextBox1" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Default printer</label><asp:TextBox ID="TextBox2" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Send to</label><br /><asp:RadioButton ID="rd_snd_to_file" runat="server" GroupName="send_to" Checked="true" Text=" File" /> <asp:RadioButton ID="rd_snd_to_prt" runat="server" GroupName="send_to" Text=" Printer" /></div>
                <div class="col-sm-3 form-group"><label>Status</label><asp:DropDownList ID="ddl_status" runat="server" CssClass="form-control"></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label><asp:CheckBox ID="chk_reprint" runat="server" /> Allow reprint</label> <label><asp:CheckBox ID="CheckBox1" runat="server" /> Automatic print</label></div>
                <div class="col-sm-3 form-group"><label>Payment letter format</label><asp:TextBox ID="TextBox3" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>End date</label><asp:TextBox ID="TextBox4" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Payment format</label><div class="input-group"><asp:TextBox ID="txt_pay_fmt" runat="server" CssClass="form-control"></asp:TextBox><span class="input-group-btn"><button type="button" id="btn_lov_lgl_add" runat="server" class="btn btn-default" onserverclick="btn_lov_lgl_add_ServerClick" causesvalidation="false">...</button></span></div><asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="txt_pay_fmt" ErrorMessage="Format is required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label>Description</label><asp:TextBox ID="TextBox6" runat="server" CssClass="form-control"></asp:TextBox></div>
            </div>
            <asp:Button ID="btn_save" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btn_save_Click" />
            <asp:Button ID="btn_cancel" runat="server" Text="Cancel" CssClass="btn btn-default" OnClick="btn_cancel_Click" CausesValidation="false" />
        </div>
    </div>
</asp:Content>
