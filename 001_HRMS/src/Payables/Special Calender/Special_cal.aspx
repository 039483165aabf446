<%@ Page Title="Special calendar" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.Special_cal" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="panel panel-default">
        <div class="panel-heading"><b>Special calendar</b></div>
        <div class="panel-body">
            <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
            <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
            <asp:HiddenField ID="hid_period_type" runat="server" />
            <div class="row">
                <div class="col-sm-3 form-group"><label>Name</label><asp:TextBox ID="txt_name" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Description</label><asp:TextBox ID="txt_desc" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Periods per year</label><asp:TextBox ID="txt_period_year" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Used for</label><br /><asp:CheckBox ID="chk_r_inv" runat="server" Text=" Recurring invoices" /> <asp:CheckBox ID="chk_with_h_tax" runat="server" Text=" Withholding tax" /> <asp:CheckBox ID="chk_pay_term" runat="server" Text=" Payment terms" /> <asp:CheckBox ID="chk_key" runat="server" Text=" Key indicators" /></div>
            </div>
            <asp:Button ID="btn_save" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btn_save_Click" />
            <asp:Button ID="btn_cancel" runat="server" Text="Cancel" CssClass="btn btn-default" OnClick="btn_cancel_Click" CausesValidation="false" />
            <h4>Periods</h4>
            <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" Visible="false" OnRowCommand="GridView1_RowCommand">
                <Columns>
                    <asp:TemplateField HeaderText="Period"><ItemTemplate><asp:HiddenField ID="hid_pr" runat="server" Value='<%# Eval("period_id") %>' /><asp:TextBox ID="txt_name" runat="server" CssClass="form-control input-sm" Text='<%# Eval("period_name") %>' /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Year"><ItemTemplate><asp:TextBox ID="txt_year" runat="server" CssClass="form-control input-sm" Text='<%# Eval("period_year") %>' /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="No."><ItemTemplate><asp:TextBox ID="txt_pr_no" runat="server" CssClass="form-control input-sm" Text='<%# Eval("period_num") %>' /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="From"><ItemTemplate><asp:TextBox ID="txt_strt_date" runat="server" CssClass="form-control input-sm" Text='<%# Eval("start_date") %>' /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="To"><ItemTemplate><asp:TextBox ID="txt_end_date" runat="server" CssClass="form-control input-sm" Text='<%# Eval("end_date") %>' /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Due"><ItemTemplate><asp:TextBox ID="txt_due_date" runat="server" CssClass="form-control input-sm" Text='<%# Eval("due_date") %>' /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lnk_add" runat="server" CommandName="gAdd" Text="Save" CausesValidation="false" /></ItemTemplate></asp:TemplateField>
                </Columns>
            </asp:GridView>
        </div>
    </div>
</asp:Content>
