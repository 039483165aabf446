<%@ Page Title="PF investment member" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.Investment.investment_detail" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="panel panel-default" style="max-width: 800px">
        <div class="panel-heading"><b>Member's share of the investment</b></div>
        <div class="panel-body">
            <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
            <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
            <asp:HiddenField ID="hid_inv_dtl_id" runat="server" />
            <div class="form-group"><label>PF account</label><asp:DropDownList ID="ddl_emp" runat="server" CssClass="form-control" AutoPostBack="true" OnSelectedIndexChanged="ddl_emp_SelectedIndexChanged"></asp:DropDownList></div>
            <div class="row">
                <div class="form-group col-md-6"><label id="Label5" runat="server">Employee opening balance</label><asp:TextBox ID="txt_opn" runat="server" CssClass="form-control" ReadOnly="true"></asp:TextBox></div>
                <div class="form-group col-md-6"><label id="Label6" runat="server">Employee contributions</label><asp:TextBox ID="txt_pf" runat="server" CssClass="form-control" ReadOnly="true"></asp:TextBox></div>
            </div>
            <div class="row">
                <div class="form-group col-md-6"><label id="Label3" runat="server">Amount</label><asp:TextBox ID="txt_amount" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="form-group col-md-6"><label id="Label4" runat="server">Percentage</label><asp:TextBox ID="txt_per" runat="server" CssClass="form-control"></asp:TextBox></div>
            </div>
            <div class="row">
                <div class="form-group col-md-6"><label id="Label1" runat="server">From (dd-mm-yyyy)</label><asp:TextBox ID="txt_date_from" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="form-group col-md-6"><label id="Label2" runat="server">To (dd-mm-yyyy)</label><asp:TextBox ID="txt_date_to" runat="server" CssClass="form-control"></asp:TextBox></div>
            </div>
            <asp:Button ID="btn_save" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btn_save_Click" />
            <asp:Button ID="btn_cancel" runat="server" Text="Back" CssClass="btn btn-default" CausesValidation="false" OnClick="btn_cancel_Click" />
        </div>
    </div>
</asp:Content>
