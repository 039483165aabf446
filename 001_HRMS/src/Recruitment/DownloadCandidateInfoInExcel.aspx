<%@ Page Title="Candidates to Excel" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.Recruitment.DownloadCandidateInfoInExcel" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="panel panel-default">
        <div class="panel-heading"><b>Download candidate information</b></div>
        <div class="panel-body">
            <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
            <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
            <div class="row">
                <div class="col-sm-4 form-group"><label>Position</label><asp:DropDownList ID="ddl_pos" runat="server" CssClass="form-control"></asp:DropDownList><asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="ddl_pos" ErrorMessage="Required" CssClass="text-danger" Display="Dynamic" /></div>
            </div>
            <asp:Button ID="btn_dwnld" runat="server" Text="Download" CssClass="btn btn-primary" OnClick="btn_dwnld_Click" />
        </div>
    </div>
</asp:Content>
