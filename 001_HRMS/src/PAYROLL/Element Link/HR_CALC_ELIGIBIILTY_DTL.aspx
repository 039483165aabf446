<%@ Page Title="Eligibility Calculation" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.HR_CALC_ELIGIBIILTY_DTL" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Eligibility calculation</h3>
    <div id="divMessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
    <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
    <asp:HiddenField ID="hid_BUSINESS_GROUP_ID" runat="server" /><asp:HiddenField ID="hid_ELEMENT_LINK_ID" runat="server" /><asp:HiddenField ID="hid_ELEMENT_TYPE_ID" runat="server" />
    <div class="row">
        <div class="col-md-3">Calculated from <asp:DropDownList ID="ddl_CALC_ELEMENT_TYPE_ID" runat="server" CssClass="form-control" /></div>
        <div class="col-md-3">Value <asp:TextBox ID="txt_CALCULATION_VALUE" runat="server" CssClass="form-control" /></div>
        <div class="col-md-3">Start Date <asp:TextBox ID="txt_EFFECTIVE_START_DATE" runat="server" CssClass="form-control" placeholder="dd-mm-yyyy" /></div>
        <div class="col-md-3">End Date <asp:TextBox ID="txt_EFFECTIVE_END_DATE" runat="server" CssClass="form-control" placeholder="dd-mm-yyyy" /></div>
    </div>
    <p><asp:Button ID="btnSave" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btnSave_Click" />
        <a id="aCancel" runat="server" href="#" class="btn btn-default">Back</a></p>
</asp:Content>
