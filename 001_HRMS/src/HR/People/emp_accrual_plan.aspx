<%@ Page Title="Leave balances" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.HR.People.emp_accrual_plan" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Leave balances</h3>
    <div class="row">
        <div class="col-md-4 form-group"><label>Accrual plan</label><asp:TextBox ID="txt_name" runat="server" CssClass="form-control" ReadOnly="true"></asp:TextBox></div>
        <div class="col-md-4 form-group"><label>From</label><asp:TextBox ID="txt_date_frm" runat="server" CssClass="form-control" ReadOnly="true"></asp:TextBox></div>
        <div class="col-md-4 form-group"><label>To</label><asp:TextBox ID="txt_dateto" runat="server" CssClass="form-control" ReadOnly="true"></asp:TextBox></div>
    </div>
    <asp:GridView ID="grd" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" EmptyDataText="No accrual plan.">
        <Columns>
            <asp:BoundField DataField="Accrual_Plan_Name" HeaderText="Plan" />
            <asp:BoundField DataField="ELEMENT" HeaderText="Element" />
            <asp:BoundField DataField="UPTO" HeaderText="Up to" />
            <asp:BoundField DataField="VALUE" HeaderText="Days" />
            <asp:BoundField DataField="RULE" HeaderText="Add or subtract" />
        </Columns>
    </asp:GridView>
    <div class="row"><div class="col-md-4 form-group"><label>Net entitlement (days)</label><asp:TextBox ID="txt_net_ent" runat="server" CssClass="form-control" ReadOnly="true"></asp:TextBox></div></div>
</asp:Content>
