<%@ Page Title="Distributions" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.Purcahsing.Distributions" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="panel panel-default">
        <div class="panel-heading"><b>Distributions</b></div>
        <div class="panel-body">
            <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
            <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
            <asp:HiddenField ID="hidTAB" runat="server" />
            <asp:GridView ID="GridView1" runat="server" CssClass="table table-bordered table-condensed"></asp:GridView>
            <asp:GridView ID="GridView2" runat="server" CssClass="table table-bordered table-condensed"></asp:GridView>
            <asp:GridView ID="GridView3" runat="server" CssClass="table table-bordered table-condensed"></asp:GridView>
            <asp:Label ID="lbl_due" runat="server"></asp:Label>
            <asp:Button ID="btn_save" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btn_save_Click" />
            <asp:Button ID="btn_cancel" runat="server" Text="Cancel" CssClass="btn btn-default" OnClick="btn_cancel_Click" />
        </div>
    </div>
</asp:Content>
