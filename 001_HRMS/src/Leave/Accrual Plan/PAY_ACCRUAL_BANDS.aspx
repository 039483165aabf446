<%@ Page Title="Accrual band" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.PAY_ACCRUAL_BANDS" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Accrual band</h3>
    <div id="divMessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
    <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
    <asp:HiddenField ID="hid_ACCRUAL_BAND_ID" runat="server" /><asp:HiddenField ID="hid_ACCRUAL_PLAN_ID" runat="server" /><asp:HiddenField ID="hid_BUSINESS_GROUP_ID" runat="server" />
    <div class="row">
            <div class="col-md-4 form-group"><label>From years of service</label>
                <asp:TextBox ID="txt_LOWER_LIMIT" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-md-4 form-group"><label>To years of service</label>
                <asp:TextBox ID="txt_UPPER_LIMIT" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-md-4 form-group"><label>Annual rate (days)</label>
                <asp:TextBox ID="txt_ANNUAL_RATE" runat="server" CssClass="form-control"></asp:TextBox></div>
    </div>
    <div class="row">
            <div class="col-md-4 form-group"><label>Ceiling</label>
                <asp:TextBox ID="txt_CEILING" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-md-4 form-group"><label>Max carry over</label>
                <asp:TextBox ID="txt_MAX_CARRY_OVER" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-md-4 form-group"><label>Grade</label>
                <asp:DropDownList ID="ddl_grd" runat="server" CssClass="form-control"></asp:DropDownList></div>
    </div>
    <asp:Button ID="btnSave" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btnSave_Click" />
    <a id="aCancel" runat="server" href="#" class="btn btn-default">Back</a>
</asp:Content>
