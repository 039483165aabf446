<%@ Page Title="Lookup type" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.FND_LOOKUP_TYPES" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Panel ID="main_pnl" runat="server" CssClass="panel panel-default">
        <div class="panel-heading"><b>Lookup type</b></div>
        <div class="panel-body">
            <div id="divMessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
            <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
            <div class="row">
                <div class="col-sm-4 form-group"><label>Application</label><asp:DropDownList ID="ddl_APPLICATION_ID" runat="server" CssClass="form-control"></asp:DropDownList>
                    <asp:RequiredFieldValidator ID="RequiredFieldValidator_ddl_APPLICATION_ID" runat="server" ControlToValidate="ddl_APPLICATION_ID" ErrorMessage="Choose the application" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
                <div class="col-sm-4 form-group"><label>Lookup type</label><asp:TextBox ID="txt_LOOKUP_TYPE" runat="server" CssClass="form-control"></asp:TextBox>
                    <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txt_LOOKUP_TYPE" ErrorMessage="Enter the lookup type" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
                <div class="col-sm-4 form-group"><label>Meaning</label><asp:TextBox ID="txt_MEANING" runat="server" CssClass="form-control"></asp:TextBox>
                    <asp:RequiredFieldValidator ID="RequiredFieldValidator_txt_MEANING" runat="server" ControlToValidate="txt_MEANING" ErrorMessage="Enter the meaning" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
                <div class="col-sm-8 form-group"><label>Description</label><asp:TextBox ID="txt_DESCRIPTION" runat="server" CssClass="form-control"></asp:TextBox>
                    <asp:RequiredFieldValidator ID="RequiredFieldValidator_txt_DESCRIPTION" runat="server" ControlToValidate="txt_DESCRIPTION" ErrorMessage="Enter the description" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
                <div class="col-sm-4 form-group"><label>Access level</label><asp:RadioButtonList ID="rdo_acc_lvl" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="U" Text="User"></asp:ListItem><asp:ListItem Value="E" Text="Extensible"></asp:ListItem><asp:ListItem Value="S" Text="System"></asp:ListItem></asp:RadioButtonList></div>
            </div>
            <asp:Button ID="btnSave" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btnSave_Click" />
            <a id="aCancel" runat="server" href="#" class="btn btn-default">Back</a>
            <a id="aNew" runat="server" href="#" class="btn btn-default">New value</a>
        </div>
    </asp:Panel>
    <div id="dtl_div" runat="server" visible="false">
        <asp:GridView ID="grd_dtl" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="grd_dtl_RowCommand">
            <Columns>
                <asp:BoundField DataField="LOOKUP_CODE" HeaderText="Code" />
                <asp:BoundField DataField="MEANING" HeaderText="Meaning" />
                <asp:BoundField DataField="DESCRIPTION" HeaderText="Description" />
                <asp:BoundField DataField="TAG" HeaderText="Tag" />
                <asp:BoundField DataField="START_DATE_ACTIVE" HeaderText="From" />
                <asp:BoundField DataField="END_DATE_ACTIVE" HeaderText="To" />
                <asp:BoundField DataField="ENABLED_FLAG" HeaderText="Enabled" />
                <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lnkEdit" runat="server" CommandName="gEdit" Text="Edit" CausesValidation="false"></asp:LinkButton></ItemTemplate></asp:TemplateField>
            </Columns>
        </asp:GridView>
    </div>
</asp:Content>
