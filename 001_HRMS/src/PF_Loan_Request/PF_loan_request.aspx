<%@ Page Title="PF loan request" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.PF_Loan_Request.PF_loan_request" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="panel panel-default" style="max-width: 700px">
        <div class="panel-heading"><b>PF loan request</b></div>
        <div class="panel-body">
            <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
            <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
            <asp:HiddenField ID="hid_req_id" runat="server" />
            <div class="form-group"><label>PF account</label><asp:DropDownList ID="ddl_emp_id" runat="server" CssClass="form-control"></asp:DropDownList></div>
            <div class="form-group"><label id="Label1" runat="server">Request date (dd-mm-yyyy)</label><asp:TextBox ID="txt_req_date" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="form-group"><label id="Label2" runat="server">Amount</label><asp:TextBox ID="txt_amount" runat="server" CssClass="form-control"></asp:TextBox>
                <asp:RequiredFieldValidator ID="req_amount" runat="server" ControlToValidate="txt_amount" ErrorMessage="Enter the amount" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
            <div class="form-group"><label id="Label3" runat="server">Installment</label><asp:TextBox ID="txt_instalmnt" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="form-group"><label id="Label4" runat="server">Reason</label><asp:TextBox ID="txt_reason" runat="server" CssClass="form-control" TextMode="MultiLine"></asp:TextBox></div>
            <asp:Button ID="btn_save" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btn_save_Click" />
            <asp:Button ID="btn_cancel" runat="server" Text="Back" CssClass="btn btn-default" CausesValidation="false" OnClick="btn_cancel_Click" />
        </div>
    </div>
</asp:Content>
