<%@ Page Title="Requisition status" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.Recruitment.Recruitment_Requisition.Recruitment_Requisition_Status" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Requisition status</h3>
    <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
    <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
    <asp:HiddenField ID="hid_requisition" runat="server" /><asp:HiddenField ID="hid_req" runat="server" /><asp:HiddenField ID="hidTAB" runat="server" /><asp:HiddenField ID="hid_req_no" runat="server" /><asp:HiddenField ID="hid_req_by_user" runat="server" />
    <div class="row">
        <div class="col-sm-3 form-group"><label>Business group</label><asp:TextBox ID="txt_bg" runat="server" CssClass="form-control" ReadOnly="true"></asp:TextBox></div>
        <div class="col-sm-3 form-group"><label>Request date</label><asp:TextBox ID="txt_req_date" runat="server" CssClass="form-control" ReadOnly="true"></asp:TextBox></div>
        <div class="col-sm-3 form-group"><label>Requestee</label><asp:TextBox ID="txt_req_no" runat="server" CssClass="form-control" ReadOnly="true"></asp:TextBox></div>
        <div class="col-sm-3 form-group"><label>Requested by</label><asp:TextBox ID="txt_req_by_user" runat="server" CssClass="form-control" ReadOnly="true"></asp:TextBox></div>
    </div>
    <div class="row">
        <div class="col-sm-3 form-group"><label>Reference no.</label><asp:TextBox ID="txt_req_ref" runat="server" CssClass="form-control" ReadOnly="true"></asp:TextBox></div>
        <div class="col-sm-3 form-group"><label>Date from</label><asp:TextBox ID="txt_date_frm" runat="server" CssClass="form-control" ReadOnly="true"></asp:TextBox></div>
        <div class="col-sm-3 form-group"><label>Date to</label><asp:TextBox ID="txt_date_to" runat="server" CssClass="form-control" ReadOnly="true"></asp:TextBox></div>
        <div class="col-sm-3 form-group"><label>Due date</label><asp:TextBox ID="txt_due_date" runat="server" CssClass="form-control" ReadOnly="true"></asp:TextBox></div>
    </div>
    <div class="form-group"><label>Comments</label><asp:TextBox ID="txt_coment" runat="server" CssClass="form-control" ReadOnly="true"></asp:TextBox></div>
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed">
        <Columns>
            <asp:BoundField DataField="POSITION_NAME" HeaderText="Position" />
            <asp:BoundField DataField="JOB_NAME" HeaderText="Job" />
            <asp:BoundField DataField="NO_OF_VACANCIES" HeaderText="Vacancies" />
            <asp:BoundField DataField="CAREER_LEVEL" HeaderText="Career level" />
            <asp:BoundField DataField="POSITION_DUE_DATE" HeaderText="Apply before" />
        </Columns>
    </asp:GridView>
</asp:Content>
