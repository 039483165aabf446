<%@ Page Title="PF investment profit" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.PF_INVESTMENT_PROFIT" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Panel ID="main_pnl" runat="server" CssClass="panel panel-default">
        <div class="panel-heading"><b>Distribute investment profit to the members</b></div>
        <div class="panel-body">
            <div id="divMessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
            <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
            <asp:HiddenField ID="hid_INV_PROF_ID" runat="server" />
            <div class="row">
                <div class="form-group col-md-3"><label>Investment</label><asp:DropDownList ID="ddl_INV_ID" runat="server" CssClass="form-control"></asp:DropDownList>
                    <asp:RequiredFieldValidator ID="RequiredFieldValidator_ddl_INV_ID" runat="server" ControlToValidate="ddl_INV_ID" ErrorMessage="Select the investment" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
                <div class="form-group col-md-3"><label>Profit</label><asp:TextBox ID="txt_AMOUNT" runat="server" CssClass="form-control"></asp:TextBox>
                    <asp:RequiredFieldValidator ID="RequiredFieldValidator_txt_AMOUNT" runat="server" ControlToValidate="txt_AMOUNT" ErrorMessage="Enter the profit" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
                <div class="form-group col-md-3"><label>From (dd-mm-yyyy)</label><asp:TextBox ID="txt_DATE_FROM" runat="server" CssClass="form-control"></asp:TextBox>
                    <asp:RequiredFieldValidator ID="RequiredFieldValidator_txt_DATE_FROM" runat="server" ControlToValidate="txt_DATE_FROM" ErrorMessage="Enter the date" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
                <div class="form-group col-md-3"><label>To (dd-mm-yyyy)</label><asp:TextBox ID="txt_DATE_TO" runat="server" CssClass="form-control"></asp:TextBox></div>
            </div>
            <asp:Button ID="btnSave" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btnSave_Click" />
            <a id="aCancel" runat="server" href="#" class="btn btn-default">Back</a>
            <asp:Button ID="btn_calculate_profit" runat="server" Text="Calculate members' profit" CssClass="btn btn-default" CausesValidation="false" OnClick="btncal_Click" />
            <asp:Button ID="btn_save_dtl" runat="server" Text="Save members' profit" CssClass="btn btn-primary" CausesValidation="false" OnClick="btn_save_dtl_Click" />
            <asp:GridView ID="grd_members" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" style="margin-top: 10px" OnRowDataBound="grd_members_RowDataBound">
                <Columns>
                    <asp:BoundField DataField="Employee" HeaderText="Member" />
                    <asp:BoundField DataField="Amt_per" HeaderText="% of investment" />
                    <asp:TemplateField HeaderText="Profit share"></asp:TemplateField>
                    <asp:BoundField DataField="INV_PROF_DTL_ID" HeaderText="Detail id" />
                    <asp:BoundField DataField="EMPLOYEE_ID" HeaderText="Employee id" />
                </Columns>
            </asp:GridView>
        </div>
    </asp:Panel>
</asp:Content>
