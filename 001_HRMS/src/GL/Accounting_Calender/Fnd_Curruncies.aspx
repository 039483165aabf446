<%@ Page Title="Currency" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.GL.Accounting_Calender.Fnd_Curruncies" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="scriptManager" runat="server"></asp:ScriptManager>
    <asp:UpdatePanel ID="upMain" runat="server"><ContentTemplate>
    <h3>Currency</h3>
    <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
    <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
    <asp:HiddenField ID="hid_issuing_territory" runat="server" />
    <div class="row form-group">
        <div class="col-sm-4">Currency Code *<asp:TextBox ID="txt_currency_code" runat="server" CssClass="form-control input-sm" MaxLength="15"></asp:TextBox>
            <asp:RequiredFieldValidator ID="req_curr_code" runat="server" ControlToValidate="txt_currency_code" ErrorMessage="Required" ForeColor="Red" Display="Dynamic"></asp:RequiredFieldValidator></div>
        <div class="col-sm-4">Name *<asp:TextBox ID="txt_name" runat="server" CssClass="form-control input-sm"></asp:TextBox>
            <asp:RequiredFieldValidator ID="req_cur_name" runat="server" ControlToValidate="txt_name" ErrorMessage="Required" ForeColor="Red" Display="Dynamic"></asp:RequiredFieldValidator></div>
        <div class="col-sm-4">Description *<asp:TextBox ID="txt_desc" runat="server" CssClass="form-control input-sm"></asp:TextBox>
            <asp:RequiredFieldValidator ID="req_desc" runat="server" ControlToValidate="txt_desc" ErrorMessage="Required" ForeColor="Red" Display="Dynamic"></asp:RequiredFieldValidator></div>
    </div>
    <div class="row form-group">
        <div class="col-sm-4">Issuing Territory<asp:DropDownList ID="ddl_issuing_territory" runat="server" CssClass="form-control input-sm"></asp:DropDownList></div>
        <div class="col-sm-4">Symbol<asp:TextBox ID="txt_symbol" runat="server" CssClass="form-control input-sm"></asp:TextBox></div>
        <div class="col-sm-4">Precision<asp:TextBox ID="txt_precision" runat="server" CssClass="form-control input-sm"></asp:TextBox></div>
    </div>
    <div class="row form-group">
        <div class="col-sm-4">Extended Precision<asp:TextBox ID="txt_extended_precision" runat="server" CssClass="form-control input-sm"></asp:TextBox></div>
        <div class="col-sm-4">Minimum Accountable Unit<asp:TextBox ID="txt_acountable_unit" runat="server" CssClass="form-control input-sm"></asp:TextBox></div>
        <div class="col-sm-4">Derive Type<asp:DropDownList ID="ddl_type" runat="server" CssClass="form-control input-sm">
            <asp:ListItem Value="">---- Select ----</asp:ListItem><asp:ListItem Value="EURO">EURO</asp:ListItem><asp:ListItem Value="EMU">EMU</asp:ListItem></asp:DropDownList></div>
    </div>
    <div class="row form-group">
        <div class="col-sm-4">Derive Factor<asp:TextBox ID="txt_factor" runat="server" CssClass="form-control input-sm"></asp:TextBox></div>
        <div class="col-sm-4">From *<asp:TextBox ID="txt_from" runat="server" CssClass="form-control input-sm" placeholder="dd-mm-yyyy"></asp:TextBox>
            <asp:RequiredFieldValidator ID="reqfrom" runat="server" ControlToValidate="txt_from" ErrorMessage="Required" ForeColor="Red" Display="Dynamic"></asp:RequiredFieldValidator>
            <asp:RegularExpressionValidator ID="regexpName" runat="server" ControlToValidate="txt_from" ValidationExpression="\d{2}-\d{2}-\d{4}" ErrorMessage="Date as dd-mm-yyyy" ForeColor="Red" Display="Dynamic"></asp:RegularExpressionValidator></div>
        <div class="col-sm-4">To<asp:TextBox ID="txt_to" runat="server" CssClass="form-control input-sm" placeholder="dd-mm-yyyy"></asp:TextBox>
            <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="txt_to" ValidationExpression="\d{2}-\d{2}-\d{4}" ErrorMessage="Date as dd-mm-yyyy" ForeColor="Red" Display="Dynamic"></asp:RegularExpressionValidator></div>
    </div>
    <div class="row form-group"><div class="col-sm-4"><asp:CheckBox ID="chkbox_enable" runat="server" Text=" Enabled" /></div></div>
    <asp:Repeater ID="add_info" runat="server"><ItemTemplate>
        <div class="col-sm-4"><%# Eval("COL_NAME") %><asp:HiddenField ID="hid_field_name" runat="server" Value='<%# Eval("COL_NAME") %>' />
            <asp:TextBox ID="txt_r_value" runat="server" CssClass="form-control input-sm" Text='<%# Eval("value") %>'></asp:TextBox></div>
    </ItemTemplate></asp:Repeater>
    <div class="clearfix"></div>
    <asp:Button ID="btn_save" runat="server" Text="Save" CssClass="btn btn-primary btn-sm" OnClick="btn_save_Click" />
    <asp:Button ID="btn_cncl" runat="server" Text="Cancel" CssClass="btn btn-default btn-sm" CausesValidation="false" OnClick="btn_cncl_Click" />
    </ContentTemplate></asp:UpdatePanel>
</asp:Content>
