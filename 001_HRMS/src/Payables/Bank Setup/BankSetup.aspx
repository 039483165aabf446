<%@ Page Title="Bank" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.BankSetup" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Bank</h3>
    <div id="divMessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
    <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
    <asp:Panel ID="main_pnl" runat="server">
        <asp:HiddenField ID="hid_BANK_ID" runat="server" />
        <div class="row">
            <div class="col-md-3">Business Group <asp:DropDownList ID="ddl_BUSINESS_GROUP_ID" runat="server" CssClass="form-control"><asp:ListItem Value="1">Main Business Group</asp:ListItem></asp:DropDownList> <asp:RequiredFieldValidator ID="RequiredFieldValidator_ddl_BUSINESS_GROUP_ID" runat="server" ControlToValidate="ddl_BUSINESS_GROUP_ID" ErrorMessage="Required" ForeColor="Red" /></div>
            <div class="col-md-3">Bank Name <asp:TextBox ID="txt_BANK_NAME" runat="server" CssClass="form-control" /> <asp:RequiredFieldValidator ID="RequiredFieldValidator_txt_BANK_NAME" runat="server" ControlToValidate="txt_BANK_NAME" ErrorMessage="Required" ForeColor="Red" /></div>
            <div class="col-md-3">Country <asp:DropDownList ID="ddl_COUNTRY" runat="server" CssClass="form-control" /> <asp:RequiredFieldValidator ID="RequiredFieldValidator_ddl_COUNTRY" runat="server" ControlToValidate="ddl_COUNTRY" ErrorMessage="Required" ForeColor="Red" /></div>
            <div class="col-md-3"><br /><asp:CheckBox ID="chk_ENABLED" runat="server" Text="Enabled" /></div>
        </div>
        <div class="row">
            <div class="col-md-3">Bank Number <asp:TextBox ID="txt_bnk_no" runat="server" CssClass="form-control" /> <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txt_bnk_no" ErrorMessage="Required" ForeColor="Red" /><asp:HiddenField ID="HiddenField1" runat="server" /></div>
            <div class="col-md-3">Taxpayer Id <asp:TextBox ID="txt_taxpay_id" runat="server" CssClass="form-control" /> <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txt_taxpay_id" ErrorMessage="Required" ForeColor="Red" /></div>
            <div class="col-md-3">Tax Registration No. <asp:TextBox ID="txt_tax_reg_no" runat="server" CssClass="form-control" /> <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="txt_tax_reg_no" ErrorMessage="Required" ForeColor="Red" /></div>
        </div>
        <div class="row">
            <div class="col-md-3">Start Date <asp:TextBox ID="txt_DATE_START" runat="server" CssClass="form-control" placeholder="dd-mm-yyyy" /> <asp:RequiredFieldValidator ID="RequiredFieldValidator_txt_DATE_START" runat="server" ControlToValidate="txt_DATE_START" ErrorMessage="Required" ForeColor="Red" /></div>
            <div class="col-md-3">End Date <asp:TextBox ID="txt_DATE_END" runat="server" CssClass="form-control" placeholder="dd-mm-yyyy" /></div>
        </div>
        <asp:Repeater ID="add_info" runat="server"><ItemTemplate>
            <div class="col-md-3"><asp:HiddenField ID="hid_field_name" runat="server" Value='<%# Eval("COL_NAME") %>' /><%# Eval("COL_NAME") %>
                <asp:TextBox ID="txt_r_value" runat="server" CssClass="form-control" Text='<%# Eval("value") %>' /></div>
        </ItemTemplate></asp:Repeater>
    </asp:Panel>
    <p style="clear: both"><asp:Button ID="btnSave" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btnSave_Click" />
        <asp:Button ID="btn_cncl" runat="server" Text="Back" CssClass="btn btn-default" OnClick="btn_cncl_Click" CausesValidation="false" /></p>
    <h4>Branches <a id="aNewDtl" runat="server" href="#" class="btn btn-primary btn-sm">New</a></h4>
    <div id="dtl_div" runat="server" visible="false">
        <asp:GridView ID="grd_dtl" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="grd_dtl_RowCommand">
            <Columns>
                <asp:BoundField DataField="BRANCH_ID" HeaderText="Id" />
                <asp:BoundField DataField="BRANCH_NAME" HeaderText="Branch" />
                <asp:BoundField DataField="CITY_NAME" HeaderText="City" />
                <asp:BoundField DataField="ADDRESS_LINE_1" HeaderText="Address" />
                <asp:BoundField DataField="ENABLED" HeaderText="Enabled" />
                <asp:TemplateField><ItemTemplate>
                    <asp:LinkButton ID="lnkEdit" runat="server" CommandName="gEdit" Text="Edit" />
                                    </ItemTemplate></asp:TemplateField>
            </Columns>
        </asp:GridView>
    </div>
</asp:Content>
