<%@ Page Title="Candidate marks user-wise" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.Recruitment.Reports.CandidateMrksUserWise" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server"></asp:ScriptManager>
    <h3>Candidate marks user-wise</h3>
    <div id="divMessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
    <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
    <div class="row">
        <div class="col-sm-4 form-group"><label>Requisition</label><div class="input-group"><asp:HiddenField ID="hid_req" runat="server" /><asp:HiddenField ID="hid_pos" runat="server" /><asp:TextBox ID="txt_req" runat="server" CssClass="form-control"></asp:TextBox><span class="input-group-btn"><button type="button" id="btn_lov_req" runat="server" class="btn btn-default" onserverclick="btn_lov_req_ServerClick" causesvalidation="false">...</button></span></div><asp:RequiredFieldValidator ID="req_title" runat="server" ControlToValidate="txt_req" ErrorMessage="Required" CssClass="text-danger" Display="Dynamic" /></div>
        <div class="col-sm-4 form-group"><label>Interviewer</label><div class="input-group"><asp:HiddenField ID="hid_intv" runat="server" /><asp:TextBox ID="txt_intv" runat="server" CssClass="form-control"></asp:TextBox><span class="input-group-btn"><button type="button" id="btn_intv" runat="server" class="btn btn-default" onserverclick="btn_intv_ServerClick" causesvalidation="false">...</button></span></div><asp:RequiredFieldValidator ID="req_intv" runat="server" ControlToValidate="txt_intv" ErrorMessage="Required" CssClass="text-danger" Display="Dynamic" /></div>
    </div>
    <rsweb:ReportViewer ID="ReportViewer1" runat="server" Width="100%"></rsweb:ReportViewer>
</asp:Content>
