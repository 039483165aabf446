<%@ Page Title="Net calculation rule" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.NET_CALCULATION_RULE" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Net calculation rule</h3>
    <div id="divMessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
    <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
    <asp:HiddenField ID="hid_NET_CALCULATION_RULE_ID" runat="server" /><asp:HiddenField ID="hid_ACCRUAL_PLAN_ID" runat="server" /><asp:HiddenField ID="hid_BUSINESS_GROUP_ID" runat="server" />
    <div class="row">
        <div class="col-md-4 form-group"><label>Element</label>
            <asp:DropDownList ID="ddl_ABSENCE_ATTENDANCE_TYPE_ID" runat="server" CssClass="form-control"></asp:DropDownList></div>
        <div class="col-md-4 form-group"><label>Add or subtract</label>
            <asp:DropDownList ID="ddl_ADD_OR_SUBTRACT" runat="server" CssClass="form-control">
                <asp:ListItem Value="Add">Add</asp:ListItem><asp:ListItem Value="Subtract">Subtract</asp:ListItem>
            </asp:DropDownList></div>
    </div>
    <div class="row">
        <div class="col-md-4 form-group"><label>Input value</label>
            <asp:DropDownList ID="ddl_INPUT_VALUE_ID" runat="server" CssClass="form-control"></asp:DropDownList></div>
        <div class="col-md-4 form-group"><label>Date input value</label>
            <asp:DropDownList ID="ddl_DATE_INPUT_VALUE_ID" runat="server" CssClass="form-control"></asp:DropDownList></div>
    </div>
    <asp:Button ID="btnSave" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btnSave_Click" />
    <a id="aCancel" runat="server" href="#" class="btn btn-default">Back</a>
</asp:Content>
