<%@ Page Title="Voucher Template" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.Voucher_Template" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Voucher Template</h3>
    <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
    <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
    <asp:HiddenField ID="hid_v_template" runat="server" />
    <div class="row form-group">
        <div class="col-sm-4">Type<asp:DropDownList ID="ddl_type" runat="server" CssClass="form-control input-sm"></asp:DropDownList></div>
        <div class="col-sm-4">Title<asp:TextBox ID="txt_title" runat="server" CssClass="form-control input-sm"></asp:TextBox></div>
        <div class="col-sm-4">Description<asp:TextBox ID="txt_desc" runat="server" CssClass="form-control input-sm"></asp:TextBox></div>
    </div>
    <asp:Button ID="btn_save" runat="server" Text="Save" CssClass="btn btn-primary btn-sm" OnClick="btn_save_Click" />
    <asp:Button ID="btn_clear" runat="server" Text="New" CssClass="btn btn-default btn-sm" OnClick="btn_clear_Click" />
    <asp:Button ID="btn_cancel" runat="server" Text="Back" CssClass="btn btn-default btn-sm" OnClick="btn_cancel_Click" />
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="GridView1_RowCommand" OnRowDataBound="GridView1_RowDataBound">
        <Columns>
            <asp:TemplateField HeaderText="Account"><ItemTemplate>
                <asp:Label ID="lbl_id" runat="server" Text='<%# Eval("VOUCHER_TEMP_DETAIL_ID") %>' Visible="false"></asp:Label>
                <asp:HiddenField ID="hid_acc" runat="server" /><asp:HiddenField ID="hid_comb" runat="server" Value='<%# Eval("CODE_COMBINATION_ID") %>' />
                <div class="input-group"><asp:TextBox ID="txt_acc" runat="server" CssClass="form-control input-sm" Text='<%# Eval("ACCOUNT_ID") %>'></asp:TextBox>
                <span class="input-group-btn"><asp:LinkButton ID="btn_lov" runat="server" Text="..." CssClass="btn btn-default btn-sm" OnClick="btn_lov_Click"></asp:LinkButton></span></div>
            </ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="Debit"><ItemTemplate>
                <asp:TextBox ID="txt_debit" runat="server" CssClass="form-control input-sm" Text='<%# Eval("ACCOUNTED_DR") %>' AutoPostBack="true" OnTextChanged="txt_debit_TextChanged"></asp:TextBox>
            </ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="Credit"><ItemTemplate>
                <asp:TextBox ID="txt_credit" runat="server" CssClass="form-control input-sm" Text='<%# Eval("ACCOUNTED_CR") %>' AutoPostBack="true" OnTextChanged="txt_credit_TextChanged"></asp:TextBox>
            </ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="Description"><ItemTemplate>
                <asp:TextBox ID="txt_a_desc" runat="server" CssClass="form-control input-sm" Text='<%# Eval("des") %>'></asp:TextBox>
            </ItemTemplate></asp:TemplateField>
            <asp:TemplateField><ItemTemplate>
                <asp:LinkButton ID="lnk_add" runat="server" CommandName="g_add" CssClass="fa fa-save" ToolTip="Save the line"></asp:LinkButton>
                <asp:LinkButton ID="lnk_dlt" runat="server" CommandName="g_dlt" CssClass="fa fa-trash" ToolTip="Delete the line"></asp:LinkButton>
            </ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
    <div class="row form-group">
        <div class="col-sm-3">Total Debit<asp:TextBox ID="txt_dr" runat="server" CssClass="form-control input-sm" ReadOnly="true"></asp:TextBox></div>
        <div class="col-sm-3">Total Credit<asp:TextBox ID="txt_cr" runat="server" CssClass="form-control input-sm" ReadOnly="true"></asp:TextBox></div>
    </div>
</asp:Content>
