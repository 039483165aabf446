<%@ Page Title="Conversion Rate Type" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.WebForm1" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="scriptManager" runat="server"></asp:ScriptManager>
    <asp:UpdatePanel ID="upMain" runat="server"><ContentTemplate>
    <h3>Conversion Rate Type</h3>
    <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
    <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
    <asp:HiddenField ID="hid_conv_type" runat="server" />
    <div class="row form-group">
        <div class="col-sm-4">Type *<asp:TextBox ID="txtuserconvType" runat="server" CssClass="form-control input-sm"></asp:TextBox>
            <asp:RequiredFieldValidator ID="req_userconvType" runat="server" ControlToValidate="txtuserconvType" ErrorMessage="Required" ForeColor="Red" Display="Dynamic"></asp:RequiredFieldValidator></div>
        <div class="col-sm-4">Description *<asp:TextBox ID="txtdesc" runat="server" CssClass="form-control input-sm"></asp:TextBox>
            <asp:RequiredFieldValidator ID="req_desc" runat="server" ControlToValidate="txtdesc" ErrorMessage="Required" ForeColor="Red" Display="Dynamic"></asp:RequiredFieldValidator></div>
        <div class="col-sm-4"><br /><asp:CheckBox ID="chk_enablesecurity" runat="server" Text=" Enable Security" /></div>
    </div>
    <asp:Repeater ID="add_info" runat="server"><ItemTemplate>
        <div class="col-sm-4"><%# Eval("COL_NAME") %><asp:HiddenField ID="hid_field_name" runat="server" Value='<%# Eval("COL_NAME") %>' />
            <asp:TextBox ID="txt_r_value" runat="server" CssClass="form-control input-sm" Text='<%# Eval("value") %>'></asp:TextBox></div>
    </ItemTemplate></asp:Repeater>
    <div class="clearfix"></div>
    <asp:Button ID="btn_save" runat="server" Text="Save" CssClass="btn btn-primary btn-sm" />
    <asp:Button ID="btn_cancel" runat="server" Text="Cancel" CssClass="btn btn-default btn-sm" CausesValidation="false" />
    </ContentTemplate></asp:UpdatePanel>
</asp:Content>
