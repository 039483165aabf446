<%@ Page Title="Data group scope" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.DataGroupDtl" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="panel panel-default">
        <div class="panel-heading"><b>Data group scope</b></div>
        <div class="panel-body">
            <div id="divMessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
            <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
            <asp:HiddenField ID="hid_DGD_CODE" runat="server" /><asp:HiddenField ID="hid_dg_code" runat="server" />
            <div class="row">
                <div class="col-sm-4 form-group"><label>Business group</label><asp:DropDownList ID="ddl_BUSINESS_GROUP_ID" runat="server" CssClass="form-control"></asp:DropDownList></div>
                <div class="col-sm-4 form-group"><label>Location</label><asp:DropDownList ID="ddl_LOCATION_ID" runat="server" CssClass="form-control"></asp:DropDownList></div>
                <div class="col-sm-2 form-group"><label>From (dd-mm-yyyy)</label><asp:TextBox ID="txt_EFF_START_DATE" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-2 form-group"><label>To (dd-mm-yyyy)</label><asp:TextBox ID="txt_EFF_END_DATE" runat="server" CssClass="form-control"></asp:TextBox></div>
                <asp:Repeater ID="add_info" runat="server"></asp:Repeater>
            </div>
            <asp:Button ID="btnSave" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btnSave_Click" />
            <a id="aCancel" runat="server" href="#" class="btn btn-default">Back</a>
        </div>
    </div>
</asp:Content>
