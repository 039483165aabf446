<%@ Page Title="AP periods" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.AP_Periods" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="panel panel-default">
        <div class="panel-heading"><b>AP periods</b></div>
        <div class="panel-body">
            <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
            <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
            <div class="row">
                <div class="col-sm-3 form-group"><label>Ledger</label><asp:DropDownList ID="ddl_ledger" runat="server" CssClass="form-control" AutoPostBack="true" OnSelectedIndexChanged="ddl_ledger_SelectedIndexChanged"></asp:DropDownList></div>
            </div>
            <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="GridView1_RowCommand" OnRowDataBound="GridView1_RowDataBound">
                <Columns>
                    <asp:TemplateField HeaderText="Period"><ItemTemplate><asp:HiddenField ID="hid_pr_status_id" runat="server" Value='<%# Eval("period_status_id") %>' /><asp:TextBox ID="txt_name" runat="server" CssClass="form-control input-sm" Text='<%# Eval("period_name") %>' /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Status"><ItemTemplate><asp:HiddenField ID="hid_adj" runat="server" Value='<%# Eval("closing_status") %>' /><asp:DropDownList ID="ddl_status" runat="server" CssClass="form-control input-sm"></asp:DropDownList></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Year"><ItemTemplate><asp:TextBox ID="txt_year" runat="server" CssClass="form-control input-sm" Text='<%# Eval("period_year") %>' /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="No."><ItemTemplate><asp:TextBox ID="txt_pr_no" runat="server" CssClass="form-control input-sm" Text='<%# Eval("period_num") %>' /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="From"><ItemTemplate><asp:TextBox ID="txt_strt_date" runat="server" CssClass="form-control input-sm" Text='<%# Eval("start_date") %>' /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="To"><ItemTemplate><asp:TextBox ID="txt_end_date" runat="server" CssClass="form-control input-sm" Text='<%# Eval("end_date") %>' /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lnk_add" runat="server" CommandName="gAdd" Text="Save" CausesValidation="false" /></ItemTemplate></asp:TemplateField>
                </Columns>
            </asp:GridView>
        </div>
    </div>
</asp:Content>
