<%@ Page Title="Currency" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.Purcahsing.Currency" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="panel panel-default">
        <div class="panel-heading"><b>Currency</b></div>
        <div class="panel-body">
            <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
            <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
            <asp:HiddenField ID="hid_CurrencyID" runat="server" /><asp:HiddenField ID="hid_Ratetype" runat="server" />
            <div class="row">
                <div class="col-sm-3 form-group"><label>Type</label><asp:TextBox ID="txt_Type" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Rate type</label><div class="input-group"><asp:TextBox ID="txt_Ratetype" runat="server" CssClass="form-control"></asp:TextBox><span class="input-group-btn"><button type="button" id="btn_lov_Ratetype" runat="server" class="btn btn-default" onserverclick="btn_lov_Ratetypet_Click">...</button></span></div></div>
                <div class="col-sm-3 form-group"><label>Rate date</label><asp:TextBox ID="txt_RateDate" runat="server" CssClass="form-control" placeholder="dd-mm-yyyy"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Rate</label><asp:TextBox ID="txt_txt_Rate" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><asp:Label ID="lbl_due" runat="server"></asp:Label></div>
            </div>
            <asp:Button ID="btn_save" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btn_save_Click" />
            <asp:Button ID="btn_cancel" runat="server" Text="Cancel" CssClass="btn btn-default" OnClick="btn_cancel_Click" />
        </div>
    </div>
</asp:Content>
