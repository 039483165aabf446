<%@ Page Title="Payroll" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.PAY_PAYROLLS" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Payroll</h3>
    <div id="divMessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
    <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
    <asp:Panel ID="main_pnl" runat="server">
        <asp:HiddenField ID="hid_noy" runat="server" /><asp:HiddenField ID="hid_cost" runat="server" /><asp:HiddenField ID="hid_PAYROLL_ID" runat="server" />
        <div class="row">
            <div class="col-md-3">Business Group <asp:DropDownList ID="ddl_BUSINESS_GROUP_ID" runat="server" CssClass="form-control" AutoPostBack="true" OnSelectedIndexChanged="ddl_BUSINESS_GROUP_ID_OnSelectedIndexChanged" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidator_ddl_BUSINESS_GROUP_ID" runat="server" ControlToValidate="ddl_BUSINESS_GROUP_ID" ErrorMessage="Required" ForeColor="Red" />
            </div>
            <div class="col-md-3">Organization <asp:DropDownList ID="ddl_ORGANIZATION_ID" runat="server" CssClass="form-control"><asp:ListItem Value="">---- Select ----</asp:ListItem></asp:DropDownList>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator_ddl_ORGANIZATION_ID" runat="server" ControlToValidate="ddl_ORGANIZATION_ID" ErrorMessage="Required" ForeColor="Red" />
            </div>
            <div class="col-md-3">Payroll Name <asp:TextBox ID="txt_PAYROLL_NAME" runat="server" CssClass="form-control" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidator_txt_PAYROLL_NAME" runat="server" ControlToValidate="txt_PAYROLL_NAME" ErrorMessage="Required" ForeColor="Red" /></div>
            <div class="col-md-3">Period Type <asp:DropDownList ID="ddl_PERIOD_TYPE" runat="server" CssClass="form-control" />
            </div>
        </div>
        <div class="row">
            <div class="col-md-3">First Period End Date <asp:TextBox ID="txt_FIRST_PERIOD_END_DATE" runat="server" CssClass="form-control" placeholder="dd-mm-yyyy" /></div>
            <div class="col-md-3">Number of Years <asp:TextBox ID="txt_NUMBER_OF_YEARS" runat="server" CssClass="form-control" /></div>
            <div class="col-md-3">Pay Date Offset <asp:TextBox ID="txt_PAY_DATE_OFFSET" runat="server" CssClass="form-control" /></div>
            <div class="col-md-3">Direct Deposit Offset <asp:TextBox ID="txt_DIRECT_DEPOSIT_DATE_OFFSET" runat="server" CssClass="form-control" /></div>
        </div>
        <div class="row">
            <div class="col-md-3">Cut Off Offset <asp:TextBox ID="txt_CUT_OFF_DATE_OFFSET" runat="server" CssClass="form-control" /></div>
            <div class="col-md-3">Default Payment Method <asp:DropDownList ID="ddl_DEFAULT_PAYMENT_METHOD_ID" runat="server" CssClass="form-control" />
            </div>
            <div class="col-md-3">Consolidation Set <asp:DropDownList ID="ddl_CONSOLIDATION_SET_ID" runat="server" CssClass="form-control" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidator_ddl_CONSOLIDATION_SET_ID" runat="server" ControlToValidate="ddl_CONSOLIDATION_SET_ID" ErrorMessage="Required" ForeColor="Red" />
            </div>
            <div class="col-md-3"><br /><asp:CheckBox ID="chk_NEGATIVE_PAY_ALLOWED_FLAG" runat="server" Text="Negative Pay Allowed" /></div>
        </div>
        <div class="row">
            <div class="col-md-3">Effective Start Date <asp:TextBox ID="txt_EFFECTIVE_START_DATE" runat="server" CssClass="form-control" placeholder="dd-mm-yyyy" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidator_txt_EFFECTIVE_START_DATE" runat="server" ControlToValidate="txt_EFFECTIVE_START_DATE" ErrorMessage="Required" ForeColor="Red" /></div>
            <div class="col-md-3">Effective End Date <asp:TextBox ID="txt_EFFECTIVE_END_DATE" runat="server" CssClass="form-control" placeholder="dd-mm-yyyy" /></div>
        </div>
        <h4><a id="A1" runat="server" href="#">Costing</a></h4>
        <asp:Repeater ID="rpt_cost" runat="server" OnItemDataBound="rpt_cost_OnItemDataBound"><ItemTemplate>
            <div class="col-md-3"><asp:HiddenField ID="hid_field_name" runat="server" Value='<%# Eval("COL_NAME") %>' />
                <asp:HiddenField ID="hid_vs_name" runat="server" Value='<%# Eval("SEG_VALUE_SET") %>' /><asp:HiddenField ID="hid_value" runat="server" Value='<%# Eval("value") %>' />
                <%# Eval("COL_NAME") %> <asp:DropDownList ID="ddl_r_value" runat="server" CssClass="form-control" /></div>
        </ItemTemplate></asp:Repeater>
        <h4 style="clear: both"><a id="A3" runat="server" href="#">Balancing</a></h4>
        <asp:Repeater ID="rpt_bal" runat="server" OnItemDataBound="rpt_bal_OnItemDataBound"><ItemTemplate>
            <div class="col-md-3"><asp:HiddenField ID="hid_b_field_name" runat="server" Value='<%# Eval("COL_NAMEE") %>' />
                <asp:HiddenField ID="hid_b_vs_name" runat="server" Value='<%# Eval("SEG_VALUE_SETT") %>' /><asp:HiddenField ID="hid_b_value" runat="server" Value='<%# Eval("valuee") %>' />
                <%# Eval("COL_NAMEE") %> <asp:DropDownList ID="ddl_br_value" runat="server" CssClass="form-control" /></div>
        </ItemTemplate></asp:Repeater>
        <asp:Repeater ID="add_info" runat="server"><ItemTemplate>
            <div class="col-md-3"><asp:HiddenField ID="hid_field_name" runat="server" Value='<%# Eval("COL_NAME") %>' /><%# Eval("COL_NAME") %>
                <asp:TextBox ID="txt_r_value" runat="server" CssClass="form-control" Text='<%# Eval("value") %>' /></div>
        </ItemTemplate></asp:Repeater>
    </asp:Panel>
    <p style="clear: both"><asp:Button ID="btnSave" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btnSave_Click" />
        <a id="aCancel" runat="server" href="#" class="btn btn-default">Back</a></p>
    <div id="dtl_div" runat="server" visible="false">
        <h4>Time periods <a id="aNewDtl" runat="server" href="#" class="btn btn-primary btn-sm">New</a></h4>
        <asp:GridView ID="grd_dtl" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="grd_dtl_RowCommand">
            <Columns>
                <asp:BoundField DataField="TIME_PERIOD_ID" HeaderText="Id" />
                <asp:BoundField DataField="PERIOD_NAME" HeaderText="Period" />
                <asp:BoundField DataField="START_DATE" HeaderText="Start" />
                <asp:BoundField DataField="END_DATE" HeaderText="End" />
                <asp:BoundField DataField="REGULAR_PAYMENT_DATE" HeaderText="Payment Date" />
                <asp:BoundField DataField="STATUS" HeaderText="Status" />
                <asp:TemplateField><ItemTemplate>
                    <asp:LinkButton ID="lnkEdit" runat="server" CommandName="gEdit" Text="Edit" />
                    <asp:LinkButton ID="lnkDelete" runat="server" CommandName="gDelete" Text="Delete" OnClientClick="return confirm('Delete this record?');" />
                </ItemTemplate></asp:TemplateField>
            </Columns>
        </asp:GridView>
    </div>
</asp:Content>
