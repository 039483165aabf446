<%@ Page Title="Overtime Rates" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.OverTimeRateSetup" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Overtime rates</h3>
    <div id="divMessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
    <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
    <asp:HiddenField ID="hid_ovt" runat="server" />
    <div class="row">
        <div class="col-md-3">Business Group <asp:DropDownList ID="ddl_bg" runat="server" CssClass="form-control" /></div>
        <div class="col-md-3">People Group <asp:DropDownList ID="ddl_grp" runat="server" CssClass="form-control" /></div>
        <div class="col-md-3">Rate per Hour <asp:TextBox ID="txt_rate" runat="server" CssClass="form-control" /></div>
        <div class="col-md-3">Description <asp:TextBox ID="txt_desc" runat="server" CssClass="form-control" /></div>
    </div>
    <div class="row">
        <div class="col-md-3">Date From <asp:TextBox ID="txt_datefrm" runat="server" CssClass="form-control" placeholder="dd-mm-yyyy" /></div>
        <div class="col-md-3">Date To <asp:TextBox ID="txt_date_to" runat="server" CssClass="form-control" placeholder="dd-mm-yyyy" /></div>
    </div>
    <p><asp:Button ID="btn_save" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btn_save_Click" />
        <a id="btn_modal_popup" runat="server" href="#rate_change" data-toggle="collapse" class="btn btn-primary">Save</a>
        <asp:Button ID="btn_clear" runat="server" Text="Clear" CssClass="btn btn-default" OnClick="btn_clear_Click" /></p>
    <div id="rate_change" class="collapse well">A changed rate is an update (the old rate stays for the dates before the working date) or a correction.
        <asp:Button ID="btn_update" runat="server" Text="Update" CssClass="btn btn-info" OnClick="btn_update_Click" />
        <asp:Button ID="btn_correct" runat="server" Text="Correct" CssClass="btn btn-info" OnClick="btn_save_Click" /></div>
    <asp:GridView ID="grd" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="grd_RowCommand">
        <Columns>
            <asp:BoundField DataField="OVT_RATE_ST_ID" HeaderText="Id" />
            <asp:BoundField DataField="BUSINESS_GROUP_ID" HeaderText="Group Id" />
            <asp:BoundField DataField="BUSINESS_GROUP_NAME" HeaderText="Business Group" />
            <asp:BoundField DataField="GROUP_ID" HeaderText="People Group Id" />
            <asp:BoundField DataField="GROUP_NAME" HeaderText="People Group" />
            <asp:BoundField DataField="RATE" HeaderText="Rate" />
            <asp:BoundField DataField="DESCRIPTION" HeaderText="Description" />
            <asp:BoundField DataField="DATE_FROM" HeaderText="From" />
            <asp:BoundField DataField="DATE_TO" HeaderText="To" />
            <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lnkEdit" runat="server" CommandName="gEdit" Text="Edit" /></ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Content>
