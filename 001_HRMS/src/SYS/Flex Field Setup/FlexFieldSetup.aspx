<%@ Page Title="Additional fields" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.FlexFieldSetup" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Panel ID="main_pnl" runat="server" CssClass="panel panel-default">
        <div class="panel-heading"><b>Additional fields of a table</b></div>
        <div class="panel-body">
            <div id="divMessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
            <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
            <asp:HiddenField ID="hidSatId" runat="server" />
            <div class="row">
                <div class="col-sm-4 form-group"><label>Table</label><asp:DropDownList ID="ddl_tname" runat="server" CssClass="form-control"></asp:DropDownList>
                    <asp:RequiredFieldValidator ID="RequiredFieldValidator_ddl_tname" runat="server" ControlToValidate="ddl_tname" ErrorMessage="Choose the table" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
                <div class="col-sm-8 form-group"><label>Description</label><asp:TextBox ID="txtdesc" runat="server" CssClass="form-control"></asp:TextBox>
                    <asp:RequiredFieldValidator ID="RequiredFieldValidator_txtdesc" runat="server" ControlToValidate="txtdesc" ErrorMessage="Enter the description" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
                <div class="col-sm-4 form-group"><label>Date from (dd-mm-yyyy)</label><asp:TextBox ID="Txtfdate" runat="server" CssClass="form-control"></asp:TextBox>
                    <asp:RequiredFieldValidator ID="RequiredFieldValidator_Txtfdate" runat="server" ControlToValidate="Txtfdate" ErrorMessage="Enter the date from" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
                <div class="col-sm-4 form-group"><label>Date to (dd-mm-yyyy)</label><asp:TextBox ID="Txttdate" runat="server" CssClass="form-control"></asp:TextBox></div>
            </div>
            <asp:Button ID="btnSave" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btnSave_Click" />
            <a id="aCancel" runat="server" href="#" class="btn btn-default">Back</a>
            <a id="aNew" runat="server" href="#" class="btn btn-default">New field</a>
        </div>
    </asp:Panel>
    <div id="dtl_div" runat="server" visible="false">
        <asp:GridView ID="grd_ff_dtl" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="grd_ff_dtl_RowCommand">
            <Columns>
                <asp:BoundField DataField="SATC_ID" HeaderText="Id" />
                <asp:BoundField DataField="COL_NAME" HeaderText="Column" />
                <asp:BoundField DataField="PROMPT" HeaderText="Prompt" />
                <asp:BoundField DataField="LENGTH" HeaderText="Length" />
                <asp:BoundField DataField="SEQ_NO" HeaderText="Sequence" />
                <asp:BoundField DataField="DATE_FROM" HeaderText="From" />
                <asp:BoundField DataField="DATE_TO" HeaderText="To" />
                <asp:TemplateField><ItemTemplate>
                    <asp:LinkButton ID="lnkEdit" runat="server" CommandName="gEdit" Text="Edit" CausesValidation="false"></asp:LinkButton>
                    <asp:LinkButton ID="lnkDelete" runat="server" CommandName="gDelete" Text="Delete" CausesValidation="false" OnClientClick="return confirm('Delete this field?');"></asp:LinkButton>
                </ItemTemplate></asp:TemplateField>
            </Columns>
        </asp:GridView>
    </div>
</asp:Content>
