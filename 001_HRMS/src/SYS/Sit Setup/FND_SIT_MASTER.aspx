<%@ Page Title="Special Information Type" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.FND_SIT_MASTER" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Special Information Type</h3>
    <div id="divMessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
    <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
    <asp:Panel ID="main_pnl" runat="server" CssClass="panel panel-default"><div class="panel-body">
        <asp:HiddenField ID="hid_SIT_ID" runat="server" />
        <div class="row">
            <div class="col-sm-4 form-group"><label>Name</label>
                <asp:TextBox ID="txt_SIT_NAME" runat="server" CssClass="form-control"></asp:TextBox>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator_txt_SIT_NAME" runat="server" ControlToValidate="txt_SIT_NAME" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
            <div class="col-sm-4 form-group"><label>Workflow</label>
                <asp:DropDownList ID="ddl_WORKFLOW_ID" runat="server" CssClass="form-control"></asp:DropDownList></div>
            <div class="col-sm-4 form-group"><label>Comments</label>
                <asp:TextBox ID="txt_COMMENTS" runat="server" CssClass="form-control"></asp:TextBox></div>
        </div>
        <div class="row">
            <div class="col-sm-4 form-group"><label>From (dd-mm-yyyy)</label>
                <asp:TextBox ID="txt_DATE_FROM" runat="server" CssClass="form-control"></asp:TextBox>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator_txt_DATE_FROM" runat="server" ControlToValidate="txt_DATE_FROM" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
            <div class="col-sm-4 form-group"><label>To</label>
                <asp:TextBox ID="txt_DATE_TO" runat="server" CssClass="form-control"></asp:TextBox></div>
        </div>
        <asp:Button ID="btnSave" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btnSave_Click" />
        <a id="aCancel" runat="server" href="#" class="btn btn-default">Back</a>
    </div></asp:Panel>
    <div id="dtl_div" runat="server" class="panel panel-default"><div class="panel-heading">Segments <a id="aNew" runat="server" href="#" class="btn btn-primary btn-xs">New segment</a></div>
    <asp:GridView ID="grd_dtl" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="grd_dtl_RowCommand">
        <Columns>
            <asp:BoundField DataField="SIT_SEQ_ID" HeaderText="ID" />
            <asp:BoundField DataField="SEQ_NO" HeaderText="Seq" />
            <asp:BoundField DataField="SEGMENT_NAME" HeaderText="Column" />
            <asp:BoundField DataField="PROMPT" HeaderText="Prompt" />
            <asp:BoundField DataField="FIELD_TYPE" HeaderText="Type" />
            <asp:BoundField DataField="LOOKUP_TYPE" HeaderText="Lookup type" />
            <asp:BoundField DataField="IS_REQUIRED" HeaderText="Required" />
            <asp:BoundField DataField="DATE_FROM" HeaderText="From" />
            <asp:BoundField DataField="DATE_TO" HeaderText="To" />
            <asp:TemplateField>
                <ItemTemplate>
                    <asp:LinkButton ID="lnk_edit" runat="server" CommandName="gEdit" Text="Edit"></asp:LinkButton> |
                    <asp:LinkButton ID="lnk_delete" runat="server" CommandName="gDelete" Text="Delete" OnClientClick="return confirm('Delete this record?');"></asp:LinkButton>
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    </div>
</asp:Content>
