<%@ Page Title="Approval assignment" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.Purcahsing.ApprovalAssignment" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="panel panel-default">
        <div class="panel-heading"><b>Approval assignment</b></div>
        <div class="panel-body">
            <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
            <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
            <asp:HiddenField ID="AppassignID_ID" runat="server" /><asp:HiddenField ID="PositionID_code" runat="server" /><asp:HiddenField ID="OrgID" runat="server" /><asp:HiddenField ID="OrganizationID" runat="server" /><asp:HiddenField ID="JOB_ID" runat="server" /><asp:HiddenField ID="GroupID" runat="server" /><asp:HiddenField ID="DocumentTypeID" runat="server" />
            <div class="row">
                <div class="col-sm-3 form-group"><label>Operating unit</label><div class="input-group"><asp:TextBox ID="txt_OperatingUnit" runat="server" CssClass="form-control"></asp:TextBox><span class="input-group-btn"><button type="button" id="btn_lov_OperatingUnit" runat="server" class="btn btn-default" onserverclick="btn_lov_OperatingUnit_Click" causesvalidation="false">...</button></span></div><asp:RequiredFieldValidator ID="req_OperatingUnit" runat="server" ControlToValidate="txt_OperatingUnit" ErrorMessage="Required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label>Position</label><div class="input-group"><asp:TextBox ID="txt_Position" runat="server" CssClass="form-control"></asp:TextBox><span class="input-group-btn"><button type="button" id="btn_Lov_Position" runat="server" class="btn btn-default" onserverclick="btn_Lov_Position_Click" causesvalidation="false">...</button></span></div><asp:RequiredFieldValidator ID="req_Position" runat="server" ControlToValidate="txt_Position" ErrorMessage="Required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label>Organization</label><asp:TextBox ID="txt_Organizatioon" runat="server" CssClass="form-control"></asp:TextBox><asp:RequiredFieldValidator ID="req_txt_Organizatioon" runat="server" ControlToValidate="txt_Organizatioon" ErrorMessage="Required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label>Job</label><asp:TextBox ID="txt_Job" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Doc type</label><asp:DropDownList ID="ddl_doc_type" runat="server" CssClass="form-control"></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Approval group</label><div class="input-group"><asp:TextBox ID="txt_ApprovalGroup" runat="server" CssClass="form-control"></asp:TextBox><span class="input-group-btn"><button type="button" id="btn_lov_ApprovalGroup" runat="server" class="btn btn-default" onserverclick="btn_lov_ApprovalGroup_Click" causesvalidation="false">...</button></span></div><asp:RequiredFieldValidator ID="req_ApprovalGroup" runat="server" ControlToValidate="txt_ApprovalGroup" ErrorMessage="Required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label>Effective from</label><asp:TextBox ID="txt_defaultefffrom" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Effective to</label><asp:TextBox ID="txt_defaultssefto" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><asp:Label ID="lbl_due" runat="server"></asp:Label></div>
            </div>
            <asp:Button ID="btn_save" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btn_save_Click" />
            <asp:Button ID="btn_cancel" runat="server" Text="Cancel" CssClass="btn btn-default" OnClick="btn_cancel_Click" CausesValidation="false" />
        </div>
    </div>
</asp:Content>
