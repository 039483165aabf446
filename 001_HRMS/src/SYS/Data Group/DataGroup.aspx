<%@ Page Title="Data group" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.DataGroup" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="panel panel-default">
        <div class="panel-heading"><b>Data group</b></div>
        <div class="panel-body">
            <div id="divMessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
            <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
            <asp:HiddenField ID="hid_DG_CODE" runat="server" />
            <div class="row">
                <div class="col-sm-4 form-group"><label>Name</label><asp:TextBox ID="txt_DG_NAME" runat="server" CssClass="form-control"></asp:TextBox>
                    <asp:RequiredFieldValidator ID="Req_txt_DG_NAME" runat="server" ControlToValidate="txt_DG_NAME" ErrorMessage="Enter the name" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
                <div class="col-sm-8 form-group"><label>Description</label><asp:TextBox ID="txt_DESCRIPTION" runat="server" CssClass="form-control"></asp:TextBox></div>
                <asp:Repeater ID="add_info" runat="server"></asp:Repeater>
            </div>
            <asp:Button ID="btnSave" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btnSave_Click" />
            <a id="aCancel" runat="server" href="#" class="btn btn-default">Back</a>
            <a id="aNew" runat="server" href="#" class="btn btn-default">New scope</a>
        </div>
    </div>
    <asp:GridView ID="grd_dtl" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="grd_dtl_RowCommand">
        <Columns>
            <asp:BoundField DataField="DGD_CODE" HeaderText="Code" />
            <asp:BoundField DataField="BUSINESS_GROUP_NAME" HeaderText="Business group" />
            <asp:BoundField DataField="LOCATION" HeaderText="Location" />
            <asp:BoundField DataField="EFF_START_DATE" HeaderText="From" />
            <asp:BoundField DataField="EFF_END_DATE" HeaderText="To" />
            <asp:TemplateField><ItemTemplate>
                <asp:LinkButton ID="lnkEdit" runat="server" CommandName="gEdit" Text="Edit" CausesValidation="false"></asp:LinkButton>
                <asp:LinkButton ID="lnkDelete" runat="server" CommandName="gDelete" Text="Delete" CausesValidation="false" OnClientClick="return confirm('Delete this scope?');"></asp:LinkButton>
            </ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Content>
