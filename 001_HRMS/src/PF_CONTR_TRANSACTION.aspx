<%@ Page Title="PF contributions" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.PF_CONTR_TRANSACTION" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Panel ID="main_pnl" runat="server" CssClass="panel panel-default">
        <div class="panel-heading"><b>Run and post PF contributions</b></div>
        <div class="panel-body">
            <div id="divMessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
            <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
            <div class="form-inline">
                <label>Month</label>
                <asp:DropDownList ID="ddl_yr_month" runat="server" CssClass="form-control"></asp:DropDownList>
                <asp:Button ID="btn_view" runat="server" Text="View" CssClass="btn btn-default" OnClick="btn_view_Click" />
                <asp:Button ID="btn_run" runat="server" Text="Run" CssClass="btn btn-primary" OnClick="btn_run_Click" />
            </div>
            <asp:GridView ID="grd" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" style="margin-top: 10px" EmptyDataText="Nothing to post for this month.">
                <Columns>
                    <asp:BoundField DataField="ACCOUNT_ID" HeaderText="Account" />
                    <asp:BoundField DataField="EMPLOYEE_NAME" HeaderText="Employee" />
                    <asp:BoundField DataField="EMP_CONTR_VALUE" HeaderText="Employee share" />
                    <asp:BoundField DataField="EMPLR_CONTR_VALUE" HeaderText="Employer share" />
                </Columns>
            </asp:GridView>
        </div>
    </asp:Panel>
</asp:Content>
