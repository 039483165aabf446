<%@ Page Title="Entry Values" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.PAY_ELEMENT_ENTRY_VALUES" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Entry values</h3>
    <div id="divMessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
    <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
    <asp:Panel ID="main_pnl" runat="server" CssClass="row"><asp:HiddenField ID="hid_ELEMENT_ENTRY_ID" runat="server" />
        <asp:Repeater ID="rpt_inputEntries" runat="server"><ItemTemplate>
            <div class="col-md-3"><asp:HiddenField ID="hid_ELEMENT_ENTRY_VALUE_ID" runat="server" Value='<%# Eval("ELEMENT_ENTRY_VALUE_ID") %>' />
                <asp:HiddenField ID="hid_INPUT_VALUE_ID" runat="server" Value='<%# Eval("INPUT_VALUE_ID") %>' /><%# Eval("NAME") %>
                <asp:TextBox ID="txt_SCREEN_ENTRY_VALUE" runat="server" CssClass="form-control" Text='<%# Eval("value") %>' /></div>
        </ItemTemplate></asp:Repeater>
    </asp:Panel>
    <p><asp:Button ID="btnSave" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btnSave_Click" />
        <a id="aCancel" runat="server" href="#" class="btn btn-default">Back</a></p>
</asp:Content>
