<%@ Page Title="Leave application" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.ESS.Leave" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="scriptManager" runat="server"></asp:ScriptManager>
    <asp:UpdatePanel ID="upMain" runat="server"><ContentTemplate>
        <h3>Leave application</h3>
        <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
        <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
        <asp:HiddenField ID="hid_Abs_id" runat="server" /><asp:HiddenField ID="hid_person_id" runat="server" />
        <div class="row">
            <div class="col-md-3 form-group"><label>Employee</label><asp:TextBox ID="txtempname" runat="server" CssClass="form-control" ReadOnly="true"></asp:TextBox></div>
            <div class="col-md-3 form-group"><label>Employee no.</label><asp:TextBox ID="txtempno" runat="server" CssClass="form-control" ReadOnly="true"></asp:TextBox></div>
            <div class="col-md-3 form-group"><label>E-mail</label><asp:TextBox ID="txtemail" runat="server" CssClass="form-control" ReadOnly="true"></asp:TextBox></div>
            <div class="col-md-3 form-group"><label>Business group</label><asp:TextBox ID="txtbusinessgroup" runat="server" CssClass="form-control" ReadOnly="true"></asp:TextBox></div>
        </div>
        <div class="row">
            <div class="col-md-3 form-group"><label>Request</label><asp:TextBox ID="txtrequest" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-md-3 form-group"><label>Leave type</label>
                <asp:DropDownList ID="ddl_absence_type" runat="server" CssClass="form-control" AutoPostBack="true" OnSelectedIndexChanged="ddl_absence_type_SelectedIndexChanged"></asp:DropDownList></div>
            <div class="col-md-3 form-group"><label>Category</label><asp:TextBox ID="txtabs_catagory" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-md-3 form-group"><label>Replaced by</label>
                <div class="input-group"><asp:TextBox ID="txtreplacedby" runat="server" CssClass="form-control"></asp:TextBox>
                    <span class="input-group-btn"><button id="btn_lov_replace" runat="server" type="button" class="btn btn-default" causesvalidation="false" onserverclick="btn_lov_replace_Click">...</button></span></div>
                <asp:HiddenField ID="hid_replace" runat="server" /></div>
        </div>
        <div class="row">
            <div class="col-md-3 form-group"><label>From (dd-mm-yyyy)</label><asp:TextBox ID="txtstartdate" runat="server" CssClass="form-control"></asp:TextBox>
                <asp:RequiredFieldValidator ID="Req_txtstartdate" runat="server" ControlToValidate="txtstartdate" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
            <div class="col-md-3 form-group"><label>To (dd-mm-yyyy)</label><asp:TextBox ID="txtenddate" runat="server" CssClass="form-control"></asp:TextBox>
                <asp:RequiredFieldValidator ID="Req_txtenddate" runat="server" ControlToValidate="txtenddate" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
            <div class="col-md-3 form-group"><asp:Label ID="lbl_total" runat="server" Visible="false" Text="Total days:"></asp:Label> <asp:Label ID="txttotaldays" runat="server"></asp:Label></div>
        </div>
        <div class="form-group"><label>Reason</label><asp:TextBox ID="txtcommentbox" runat="server" CssClass="form-control" TextMode="MultiLine"></asp:TextBox>
            <asp:RequiredFieldValidator ID="Requiredfieldvalidator1" runat="server" ControlToValidate="txtcommentbox" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
        <asp:Button ID="btn_save" runat="server" Text="Apply" CssClass="btn btn-primary" />
        <asp:Button ID="btn_save_ltr" runat="server" Text="Save for later" CssClass="btn btn-default" OnClick="btn_save_ltr_Click" />
        <asp:Button ID="btn_cancel" runat="server" Text="My requests" CssClass="btn btn-default" CausesValidation="false" OnClick="btn_cancel_Click" />
    </ContentTemplate></asp:UpdatePanel>
</asp:Content>
