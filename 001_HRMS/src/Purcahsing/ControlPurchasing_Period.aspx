<%@ Page Title="Control purchasing periods" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.Purcahsing.ControlPurchasing_Period" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Control purchasing periods</h3>
    <asp:GridView ID="GridView1" runat="server" CssClass="table table-bordered table-condensed"></asp:GridView>
</asp:Content>
