<%@ Page Title="Period" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.GL.Accounting_Calender.GL_Periods" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="scriptManager" runat="server"></asp:ScriptManager>
    <asp:UpdatePanel ID="upMain" runat="server"><ContentTemplate>
    <h3>Period</h3>
    <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
    <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
    <asp:HiddenField ID="hid_period" runat="server" />
    <div class="row form-group">
        <div class="col-sm-4">Period Name *<asp:TextBox ID="txt_period_name" runat="server" CssClass="form-control input-sm"></asp:TextBox>
            <asp:RequiredFieldValidator ID="req_period_name" runat="server" ControlToValidate="txt_period_name" ErrorMessage="Required" ForeColor="Red" Display="Dynamic"></asp:RequiredFieldValidator></div>
        <div class="col-sm-4">Period Type<asp:DropDownList ID="ddl_type" runat="server" CssClass="form-control input-sm"></asp:DropDownList></div>
        <div class="col-sm-4"><br /><asp:CheckBox ID="chkbox_adjsmnt_period_flg" runat="server" Text=" Adjusting Period" /></div>
    </div>
    <div class="row form-group">
        <div class="col-sm-4">Year *<asp:TextBox ID="txt_year" runat="server" CssClass="form-control input-sm"></asp:TextBox>
            <asp:RequiredFieldValidator ID="req_year" runat="server" ControlToValidate="txt_year" ErrorMessage="Required" ForeColor="Red" Display="Dynamic"></asp:RequiredFieldValidator></div>
        <div class="col-sm-4">Quarter *<asp:TextBox ID="txt_qtr" runat="server" CssClass="form-control input-sm"></asp:TextBox>
            <asp:RequiredFieldValidator ID="req_qtr" runat="server" ControlToValidate="txt_qtr" ErrorMessage="Required" ForeColor="Red" Display="Dynamic"></asp:RequiredFieldValidator></div>
        <div class="col-sm-4">Period Number *<asp:TextBox ID="txt_period_num" runat="server" CssClass="form-control input-sm"></asp:TextBox>
            <asp:RequiredFieldValidator ID="req_period_num" runat="server" ControlToValidate="txt_period_num" ErrorMessage="Required" ForeColor="Red" Display="Dynamic"></asp:RequiredFieldValidator></div>
    </div>
    <div class="row form-group">
        <div class="col-sm-4">From *<asp:TextBox ID="txt_from" runat="server" CssClass="form-control input-sm" placeholder="dd-mm-yyyy"></asp:TextBox>
            <asp:RequiredFieldValidator ID="req_from" runat="server" ControlToValidate="txt_from" ErrorMessage="Required" ForeColor="Red" Display="Dynamic"></asp:RequiredFieldValidator></div>
        <div class="col-sm-4">To<asp:TextBox ID="txt_to" runat="server" CssClass="form-control input-sm" placeholder="dd-mm-yyyy"></asp:TextBox></div>
    </div>
    <asp:Button ID="btn_save" runat="server" Text="Save" CssClass="btn btn-primary btn-sm" OnClick="btn_save_Click" />
    <asp:Button ID="btn_cancel" runat="server" Text="Cancel" CssClass="btn btn-default btn-sm" CausesValidation="false" OnClick="btn_cancel_Click" />
    </ContentTemplate></asp:UpdatePanel>
</asp:Content>
