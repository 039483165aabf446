<%@ Page Title="Prepayments" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.Prepayment" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Prepayments of the supplier</h3>
    <div id="divMessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
    <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
    <div class="row">
        <div class="col-sm-3 form-group"><label>Invoice amount</label><asp:TextBox ID="txt_pp_amt" runat="server" CssClass="form-control" ReadOnly="true"></asp:TextBox></div>
        <div class="col-sm-3 form-group"><label>Amount remaining</label><asp:TextBox ID="txt_amt_rmn" runat="server" CssClass="form-control"></asp:TextBox></div>
    </div>
    <asp:Button ID="btn_addnew" runat="server" Text="Apply" CssClass="btn btn-primary" />
    <asp:GridView ID="grd" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="grd_RowCommand" EmptyDataText="No prepayments.">
        <Columns>
            <asp:BoundField DataField="invoice_num" HeaderText="Prepayment" />
            <asp:BoundField DataField="invoice_date" HeaderText="Date" />
            <asp:BoundField DataField="invoice_amount" HeaderText="Amount" />
            <asp:BoundField DataField="paid" HeaderText="Paid" />
            <asp:BoundField DataField="amount_remaining" HeaderText="Remaining" />
        </Columns>
    </asp:GridView>
</asp:Content>
