<%@ Page Title="Countries" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.Country" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="panel panel-default">
        <div class="panel-heading"><b>Country</b></div>
        <div class="panel-body">
            <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
            <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
            <asp:HiddenField ID="hid_country" runat="server" />
            <div class="row">
                <div class="col-sm-2 form-group"><label>Code</label><asp:TextBox ID="txt_ctr_code" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-4 form-group"><label>Title</label><asp:TextBox ID="txt_title" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-6 form-group"><label>Name</label><asp:TextBox ID="txt_name" runat="server" CssClass="form-control"></asp:TextBox>
                    <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="txt_name" ErrorMessage="Enter the name" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
                <div class="col-sm-3 form-group"><label>Date from (dd-mm-yyyy)</label><asp:TextBox ID="txt_frm_date" runat="server" CssClass="form-control"></asp:TextBox>
                    <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txt_frm_date" ErrorMessage="Enter the date from" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
                <div class="col-sm-3 form-group"><label>Date to (dd-mm-yyyy)</label><asp:TextBox ID="txt_date_to" runat="server" CssClass="form-control"></asp:TextBox></div>
            </div>
            <asp:Button ID="btnSave" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btnSave_Click" />
            <a href="Country.aspx" class="btn btn-default">New</a>
        </div>
    </div>
    <asp:GridView ID="grd" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="grd_RowCommand">
        <Columns>
            <asp:BoundField DataField="COUNTRY_ID" HeaderText="Id" />
            <asp:BoundField DataField="TITLE" HeaderText="Title" />
            <asp:BoundField DataField="COUNTRY_NAME" HeaderText="Name" />
            <asp:BoundField DataField="DATE_FROM" HeaderText="Date from" />
            <asp:BoundField DataField="DATE_TO" HeaderText="Date to" />
            <asp:BoundField DataField="COUNTRY_CODE" HeaderText="Code" />
            <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lnkEdit" runat="server" CommandName="gEdit" Text="Edit" CausesValidation="false"></asp:LinkButton></ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Content>
