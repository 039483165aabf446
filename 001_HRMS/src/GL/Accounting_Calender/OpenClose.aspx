<%@ Page Title="Open / Close Periods" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.GL.Accounting_Calender.OpenClose" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Open / Close Periods</h3>
    <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
    <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
    <div class="row form-group">
        <div class="col-sm-3">Ledger<asp:DropDownList ID="ddl_ledg" runat="server" CssClass="form-control input-sm"></asp:DropDownList></div>
        <div class="col-sm-3">Status<asp:DropDownList ID="ddl_status" runat="server" CssClass="form-control input-sm"></asp:DropDownList></div>
        <div class="col-sm-3">Period<asp:DropDownList ID="ddl_period" runat="server" CssClass="form-control input-sm"></asp:DropDownList></div>
        <div class="col-sm-3"><br /><asp:Button ID="btn_find" runat="server" Text="Find" CssClass="btn btn-primary btn-sm" OnClick="btn_find_Click" /></div>
    </div>
    <div class="row form-group">
        <div class="col-sm-3">Latest Open Period<asp:TextBox ID="txt_ltst" runat="server" CssClass="form-control input-sm" ReadOnly="true"></asp:TextBox></div>
        <div class="col-sm-3">Target Period<asp:DropDownList ID="ddl_trgt" runat="server" CssClass="form-control input-sm" Enabled="false"></asp:DropDownList></div>
        <div class="col-sm-3"><br /><asp:Button ID="btn_opn" runat="server" Text="Open Periods" CssClass="btn btn-default btn-sm" Enabled="false" OnClick="btn_opn_Click" /></div>
    </div>
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowDataBound="GridView1_RowDataBound" OnRowCommand="GridView1_RowCommand">
        <Columns>
            <asp:TemplateField HeaderText="Period"><ItemTemplate>
                <asp:HiddenField ID="hid_pr_status" runat="server" Value='<%# Eval("PERIOD_STATUS_ID") %>' />
                <asp:HiddenField ID="hid_qtr" runat="server" Value='<%# Eval("QUARTER_NUM") %>' />
                <asp:TextBox ID="txt_name" runat="server" CssClass="form-control input-sm" ReadOnly="true" Text='<%# Eval("PERIOD_NAME") %>'></asp:TextBox>
            </ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="Number"><ItemTemplate><asp:TextBox ID="txt_num" runat="server" CssClass="form-control input-sm" ReadOnly="true" Text='<%# Eval("PERIOD_NUM") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="Year"><ItemTemplate><asp:TextBox ID="txt_year" runat="server" CssClass="form-control input-sm" ReadOnly="true" Text='<%# Eval("PERIOD_YEAR") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="From"><ItemTemplate><asp:TextBox ID="txt_fdate" runat="server" CssClass="form-control input-sm" ReadOnly="true" Text='<%# Eval("START_DATE") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="To"><ItemTemplate><asp:TextBox ID="txt_tdate" runat="server" CssClass="form-control input-sm" ReadOnly="true" Text='<%# Eval("END_DATE") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="Status"><ItemTemplate>
                <asp:HiddenField ID="hid_status" runat="server" Value='<%# Eval("CLOSING_STATUS") %>' />
                <asp:DropDownList ID="ddl_status" runat="server" CssClass="form-control input-sm"></asp:DropDownList>
            </ItemTemplate></asp:TemplateField>
            <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lnk_add" runat="server" CommandName="gAdd" CssClass="fa fa-save" ToolTip="Save"></asp:LinkButton></ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Content>
