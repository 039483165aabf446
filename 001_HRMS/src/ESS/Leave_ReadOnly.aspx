<%@ Page Title="Leave approval" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.ESS.Leave_ReadOnly" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="scriptManager" runat="server"></asp:ScriptManager>
    <asp:UpdatePanel ID="upMain" runat="server"><ContentTemplate>
        <h3>Leave approval</h3>
        <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
        <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
        <asp:HiddenField ID="hid_abs_id" runat="server" />
        <div class="row">
            <div class="col-md-3 form-group"><label>Employee</label><asp:TextBox ID="txtemp_name" runat="server" CssClass="form-control" ReadOnly="true"></asp:TextBox></div>
            <div class="col-md-3 form-group"><label>Employee no.</label><asp:TextBox ID="txtemp_no" runat="server" CssClass="form-control" ReadOnly="true"></asp:TextBox></div>
            <div class="col-md-3 form-group"><label>E-mail</label><asp:TextBox ID="txtemail" runat="server" CssClass="form-control" ReadOnly="true"></asp:TextBox></div>
            <div class="col-md-3 form-group"><label>Business group</label><asp:TextBox ID="txtbusinessgroup" runat="server" CssClass="form-control" ReadOnly="true"></asp:TextBox></div>
        </div>
        <div class="row">
            <div class="col-md-3 form-group"><label>Leave type</label><asp:DropDownList ID="ddl_absence_type" runat="server" CssClass="form-control" Enabled="false"></asp:DropDownList></div>
            <div class="col-md-3 form-group"><label>Category</label><asp:TextBox ID="txtabs_catgory" runat="server" CssClass="form-control" ReadOnly="true"></asp:TextBox></div>
            <div class="col-md-3 form-group"><label>From</label><asp:TextBox ID="txtstartdate" runat="server" CssClass="form-control" ReadOnly="true"></asp:TextBox></div>
            <div class="col-md-3 form-group"><label>To</label><asp:TextBox ID="txtenddate" runat="server" CssClass="form-control" ReadOnly="true"></asp:TextBox></div>
        </div>
        <div class="row">
            <div class="col-md-3 form-group"><label>Replaced by</label><asp:TextBox ID="txtreplaceby" runat="server" CssClass="form-control" ReadOnly="true"></asp:TextBox></div>
            <div class="col-md-3 form-group"><asp:Label ID="lbl_total" runat="server" Text="Total days:"></asp:Label> <asp:Label ID="txttotaldays" runat="server"></asp:Label></div>
            <div class="col-md-6 form-group"><label>Reason</label><asp:TextBox ID="txtcomment" runat="server" CssClass="form-control" ReadOnly="true"></asp:TextBox></div>
        </div>
        <div class="form-group"><label>Remarks</label><asp:TextBox ID="txtreason" runat="server" CssClass="form-control" TextMode="MultiLine"></asp:TextBox></div>
        <asp:Button ID="Btnapprove" runat="server" Text="Approve" CssClass="btn btn-success" OnClick="Btnapprove_onClick" />
        <asp:Button ID="btn_reject" runat="server" Text="Reject" CssClass="btn btn-danger" OnClick="Btn_Reject_onClick" />
        <asp:Button ID="btn_cancel" runat="server" Text="Back" CssClass="btn btn-default" OnClientClick="history.back(); return false;" />
    </ContentTemplate></asp:UpdatePanel>
</asp:Content>
