<%@ Page Title="Bank account" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.Payables.Bank_Setup.BankAccounts" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server"></asp:ScriptManager>
    <div class="panel panel-default">
        <div class="panel-heading"><b>Bank account</b></div>
        <div class="panel-body">
            <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
            <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
            <asp:HiddenField ID="hid_bnkacc" runat="server" /><asp:HiddenField ID="hid_cash_acc" runat="server" />
            <div class="row">
                <div class="col-sm-3 form-group"><label>Bank</label><asp:DropDownList ID="ddl_bnk" runat="server" CssClass="form-control" AutoPostBack="true" OnSelectedIndexChanged="ddl_bnk_SelectedIndexChanged"></asp:DropDownList><asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="ddl_bnk" ErrorMessage="Bank is required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label>Branch</label><asp:DropDownList ID="ddl_branch" runat="server" CssClass="form-control"></asp:DropDownList><asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="ddl_branch" ErrorMessage="Branch is required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label>Account owner</label><asp:DropDownList ID="ddl_bk_acc_owner" runat="server" CssClass="form-control"></asp:DropDownList><asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="ddl_bk_acc_owner" ErrorMessage="Owner is required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label>Use</label><br /><asp:CheckBox ID="chk_payable" runat="server" Text=" Payables" /> <asp:CheckBox ID="chk_payroll" runat="server" Text=" Payroll" /> <asp:CheckBox ID="chk_rcvable" runat="server" Text=" Receivables" /></div>
                <div class="col-sm-3 form-group"><label>Account name</label><asp:TextBox ID="txt_acc_name" runat="server" CssClass="form-control"></asp:TextBox><asp:RequiredFieldValidator ID="RequiredFieldValidator5" runat="server" ControlToValidate="txt_acc_name" ErrorMessage="Account name is required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label>Account number</label><asp:TextBox ID="txt_acC_no" runat="server" CssClass="form-control"></asp:TextBox><asp:TextBox ID="txt_acc_enc" runat="server" CssClass="form-control" Visible="false" ReadOnly="true"></asp:TextBox><asp:RequiredFieldValidator ID="RequiredFieldValidator6" runat="server" ControlToValidate="txt_acC_no" ErrorMessage="Account number is required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label>Currency</label><asp:DropDownList ID="ddl_curr" runat="server" CssClass="form-control"></asp:DropDownList><asp:RequiredFieldValidator ID="RequiredFieldValidator7" runat="server" ControlToValidate="ddl_curr" ErrorMessage="Currency is required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label>IBAN</label><asp:TextBox ID="txt_iban_no" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Account type</label><asp:DropDownList ID="ddl_acc_type" runat="server" CssClass="form-control"></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Account holder</label><asp:TextBox ID="txt_acc_holder" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Cash account</label><div class="input-group"><asp:TextBox ID="txt_acc" runat="server" CssClass="form-control"></asp:TextBox><span class="input-group-btn"><button type="button" id="btn_add" runat="server" class="btn btn-default" data-toggle="collapse" data-target="#acc_segments">+</button><button type="button" id="btn_lov_lgl_add" runat="server" class="btn btn-default" onserverclick="btn_lov_lgl_add_Click" causesvalidation="false">...</button></span></div><asp:RequiredFieldValidator ID="req_acc" runat="server" ControlToValidate="txt_acc" ErrorMessage="Cash account is required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label>Cash clearing account</label><div class="input-group"><asp:TextBox ID="TextBox4" runat="server" CssClass="form-control"></asp:TextBox><span class="input-group-btn"><button type="button" id="Button2" runat="server" class="btn btn-default">+</button><button type="button" id="Button3" runat="server" class="btn btn-default">...</button></span></div><asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="TextBox4" ErrorMessage="Required" CssClass="text-danger" Display="Dynamic" Enabled="false" /></div>
                <div class="col-sm-3 form-group"><label>Start date</label><asp:TextBox ID="txt_strt_date" runat="server" CssClass="form-control" placeholder="dd-mm-yyyy"></asp:TextBox><asp:RequiredFieldValidator ID="RequiredFieldValidator8" runat="server" ControlToValidate="txt_strt_date" ErrorMessage="Start date is required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label>End date</label><asp:TextBox ID="txt_end_date" runat="server" CssClass="form-control" placeholder="dd-mm-yyyy"></asp:TextBox></div>
            </div>
            <div id="acc_segments" class="collapse">
                <asp:Repeater ID="rpt_cost" runat="server" OnItemDataBound="rpt_cost_OnItemDataBound"><ItemTemplate>
                    <div class="col-sm-2 form-group"><label><%# Eval("PROMPT") %></label><asp:HiddenField ID="hid_vs_name" runat="server" Value='<%# Eval("SEG_VALUE_SET") %>' /><asp:HiddenField ID="hid_value" runat="server" Value='<%# Eval("VALUE") %>' /><asp:DropDownList ID="ddl_r_value" runat="server" CssClass="form-control"></asp:DropDownList></div>
                </ItemTemplate></asp:Repeater>
                <asp:Button ID="btn_rpt_load" runat="server" Text="Make account" CssClass="btn btn-default" OnClick="btn_rpt_load_Click" CausesValidation="false" />
            </div>
            <asp:Button ID="btn_save" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btn_save_Click" />
            <asp:Button ID="btn_cancel" runat="server" Text="Cancel" CssClass="btn btn-default" OnClick="btn_cancel_Click" CausesValidation="false" />
        </div>
    </div>
</asp:Content>
