<%@ Page Title="Buyer" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.Purcahsing.Buyers" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="panel panel-default">
        <div class="panel-heading"><b>Buyer</b></div>
        <div class="panel-body">
            <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
            <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
            <asp:HiddenField ID="hid_AgentID" runat="server" /><asp:HiddenField ID="hid_Po_Agent" runat="server" /><asp:HiddenField ID="hid_CatID" runat="server" /><asp:HiddenField ID="hidSuppID" runat="server" />
            <div class="row">
                <div class="col-sm-3 form-group"><label>Agent name</label><div class="input-group"><asp:TextBox ID="txt_AgentName" runat="server" CssClass="form-control"></asp:TextBox><span class="input-group-btn"><button type="button" id="btn_lov_Agent" runat="server" class="btn btn-default" onserverclick="btn_lov_Agent_Click" causesvalidation="false">...</button></span></div><asp:RequiredFieldValidator ID="req_txt_AgentName" runat="server" ControlToValidate="txt_AgentName" ErrorMessage="Required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label>Category name</label><div class="input-group"><asp:TextBox ID="txt_CategoryName" runat="server" CssClass="form-control"></asp:TextBox><span class="input-group-btn"><button type="button" id="btn_lov_Cat" runat="server" class="btn btn-default" onserverclick="btn_lov_Cat_Click" causesvalidation="false">...</button></span></div><asp:RequiredFieldValidator ID="req_Category" runat="server" ControlToValidate="txt_CategoryName" ErrorMessage="Required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label>Ship name</label><div class="input-group"><asp:TextBox ID="txt_ShipName" runat="server" CssClass="form-control"></asp:TextBox><span class="input-group-btn"><button type="button" id="btn_lov_Ship" runat="server" class="btn btn-default" onserverclick="btn_lov_Ship_Click" causesvalidation="false">...</button></span></div><asp:RequiredFieldValidator ID="Req_ShipName" runat="server" ControlToValidate="txt_ShipName" ErrorMessage="Required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label>Begin date</label><asp:TextBox ID="txt_BeginDate" runat="server" CssClass="form-control" placeholder="dd-mm-yyyy"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>End date</label><asp:TextBox ID="txt_EndDate" runat="server" CssClass="form-control" placeholder="dd-mm-yyyy"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><asp:Label ID="lbl_due" runat="server"></asp:Label></div>
            </div>
            <asp:Button ID="btn_save" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btn_save_Click" />
            <asp:Button ID="btn_cancel" runat="server" Text="Cancel" CssClass="btn btn-default" OnClick="btn_cancel_Click" CausesValidation="false" />
        </div>
    </div>
</asp:Content>
