<%@ Page Title="Element Link" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.PAY_ELEMENT_LINKS" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Element link</h3>
    <div id="divMessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
    <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
    <asp:Panel ID="main_pnl" runat="server">
        <asp:HiddenField ID="hid_ELEMENT_LINK_ID" runat="server" /><asp:HiddenField ID="hid_cost" runat="server" />
        <div class="row">
            <div class="col-md-3">Business Group <asp:DropDownList ID="ddl_BUSINESS_GROUP_ID" runat="server" CssClass="form-control" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidator_ddl_BUSINESS_GROUP_ID" runat="server" ControlToValidate="ddl_BUSINESS_GROUP_ID" ErrorMessage="Required" ForeColor="Red" /></div>
            <div class="col-md-3">Element <asp:DropDownList ID="ddl_ELEMENT_TYPE_ID" runat="server" CssClass="form-control" AutoPostBack="true" OnSelectedIndexChanged="ddl_ELEMENT_TYPE_ID_SelectedIndexChanged" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidator_ddl_ELEMENT_TYPE_ID" runat="server" ControlToValidate="ddl_ELEMENT_TYPE_ID" ErrorMessage="Required" ForeColor="Red" /></div>
            <div class="col-md-3">Reporting Name <asp:TextBox ID="txt_rpt_name" runat="server" CssClass="form-control" ReadOnly="true" /></div>
            <div class="col-md-3"><br /><asp:CheckBox ID="chk_LINK_TO_ALL_PAYROLLS_FLAG" runat="server" Text="Link to all payrolls" /></div>
        </div>
        <div class="row">
            <div class="col-md-3">Payroll <asp:DropDownList ID="ddl_PAYROLL_ID" runat="server" CssClass="form-control" /></div>
            <div class="col-md-3">Organization <asp:DropDownList ID="ddl_ORGANIZATION_ID" runat="server" CssClass="form-control" /></div>
            <div class="col-md-3">Location <asp:DropDownList ID="ddl_LOCATION_ID" runat="server" CssClass="form-control" /></div>
            <div class="col-md-3">Job <asp:DropDownList ID="ddl_JOB_ID" runat="server" CssClass="form-control" /></div>
        </div>
        <div class="row">
            <div class="col-md-3">Position <asp:DropDownList ID="ddl_POSITION_ID" runat="server" CssClass="form-control" /></div>
            <div class="col-md-3">Grade <asp:DropDownList ID="ddl_GRADE_ID" runat="server" CssClass="form-control" /></div>
            <div class="col-md-3">People Group <asp:DropDownList ID="ddl_PEOPLE_GROUP_ID" runat="server" CssClass="form-control" /></div>
            <div class="col-md-3">Employment Category <asp:DropDownList ID="ddl_EMPLOYMENT_CATEGORY" runat="server" CssClass="form-control" /></div>
        </div>
        <h4><a id="btn_CostVal" runat="server" href="#">Costing</a></h4>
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
        <h4 style="clear: both">Eligibility calculation</h4>
        <asp:GridView ID="grdObject" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowDataBound="OnRowDataBound" OnRowCommand="OnRowCommand">
            <Columns>
                <asp:TemplateField HeaderText="Calculated from"><ItemTemplate>
                    <asp:Label ID="lbl_CALC_ELEMENT_TYPE_ID" runat="server" Text='<%# Eval("CALC_ELEMENT_TYPE_ID") %>' Visible="false" />
                    <asp:DropDownList ID="ddl_CALC_ELEMENT_TYPE_ID" runat="server" CssClass="form-control" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="Value"><ItemTemplate><asp:TextBox ID="txt_CALCULATION_VALUE" runat="server" CssClass="form-control" Text='<%# Eval("CALCULATION_VALUE") %>' /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="Start Date"><ItemTemplate><asp:TextBox ID="txt_EFFECTIVE_START_DATE" runat="server" CssClass="form-control" Text='<%# Eval("EFFECTIVE_START_DATE") %>' /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="End Date"><ItemTemplate><asp:TextBox ID="txt_EFFECTIVE_END_DATE" runat="server" CssClass="form-control" Text='<%# Eval("EFFECTIVE_END_DATE") %>' /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField><ItemTemplate>
                    <asp:LinkButton ID="lnkAdd" runat="server" CommandName="gAdd" Text="Save" />
                    <asp:LinkButton ID="lnkDelete" runat="server" CommandName="gDelete" Text="Delete" /></ItemTemplate></asp:TemplateField>
            </Columns>
        </asp:GridView>
    </asp:Panel>
    <p><asp:Button ID="btnSave" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btnSave_Click" />
        <a id="aCancel" runat="server" href="#" class="btn btn-default">Back</a></p>
</asp:Content>
