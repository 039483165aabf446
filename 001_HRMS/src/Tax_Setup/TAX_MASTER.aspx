<%@ Page Title="Income Tax Setup" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.Tax_Setup.TAX_MASTER" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server"></asp:ScriptManager>
    <asp:UpdatePanel ID="upMain" runat="server"><ContentTemplate>
    <h3 id="Label1" runat="server">Income tax set-up</h3>
    <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
    <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
    <asp:HiddenField ID="hid_tax" runat="server" />
    <div class="row">
        <div class="col-md-3">Name <asp:TextBox ID="txt_name" runat="server" CssClass="form-control" />
            <asp:RequiredFieldValidator ID="Req_txt_name" runat="server" ControlToValidate="txt_name" ErrorMessage="Required" ForeColor="Red" ValidationGroup="mst" /></div>
        <div class="col-md-3">Description <asp:TextBox ID="txt_desc" runat="server" CssClass="form-control" />
            <asp:RequiredFieldValidator ID="Req_txt_desc" runat="server" ControlToValidate="txt_desc" ErrorMessage="Required" ForeColor="Red" ValidationGroup="mst" /></div>
        <div class="col-md-2">City <asp:DropDownList ID="ddl_city" runat="server" CssClass="form-control" /></div>
        <div class="col-md-2">From <asp:TextBox ID="txt_strt_date" runat="server" CssClass="form-control" placeholder="dd-mm-yyyy" />
            <asp:RequiredFieldValidator ID="Req_txt_strt_date" runat="server" ControlToValidate="txt_strt_date" ErrorMessage="Required" ForeColor="Red" ValidationGroup="mst" /></div>
        <div class="col-md-2">To <asp:TextBox ID="txt_to_date" runat="server" CssClass="form-control" placeholder="dd-mm-yyyy" /></div>
    </div>
    <p><asp:Button ID="btn_save" runat="server" Text="Save" CssClass="btn btn-primary" ValidationGroup="mst" OnClick="btn_save_Click" />
        <asp:Button ID="btn_cancel" runat="server" Text="Back" CssClass="btn btn-default" CausesValidation="false" OnClick="btn_cancel_Click" /></p>
    <h4>Slabs of yearly taxable pay</h4>
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="GridView1_RowCommand">
        <Columns>
            <asp:TemplateField HeaderText="From Amount"><ItemTemplate><asp:HiddenField ID="hid_tax_dtl" runat="server" Value='<%# Eval("TAX_DETAIL_ID") %>' />
                <asp:TextBox ID="txt_frm_amt" runat="server" CssClass="form-control" Text='<%# Eval("FROM_AMOUNT") %>' /></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="To Amount"><ItemTemplate><asp:TextBox ID="txt_to_amt" runat="server" CssClass="form-control" Text='<%# Eval("TO_AMOUNT") %>' /></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="Percentage"><ItemTemplate><asp:TextBox ID="txt_per" runat="server" CssClass="form-control" Text='<%# Eval("PERSENTAGE") %>' /></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="Fixed Amount"><ItemTemplate><asp:TextBox ID="txt_fix_amt" runat="server" CssClass="form-control" Text='<%# Eval("FIX_AMOUNT") %>' /></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="From Date"><ItemTemplate><asp:TextBox ID="txt_frm_date" runat="server" CssClass="form-control" Text='<%# Eval("FROM_DATE") %>' placeholder="dd-mm-yyyy" /></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="To Date"><ItemTemplate><asp:TextBox ID="txt_to_date" runat="server" CssClass="form-control" Text='<%# Eval("TO_DATE") %>' placeholder="dd-mm-yyyy" /></ItemTemplate></asp:TemplateField>
            <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lnk_add" runat="server" CommandName="g_add" Text="Edit" />
                <asp:LinkButton ID="lnk_dlt" runat="server" CommandName="g_dlt" Text="Delete" /></ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
    <p><asp:Button ID="btn_save_dtl" runat="server" Text="Save Slabs" CssClass="btn btn-primary" CausesValidation="false" OnClick="btn_save_dtl_Click" /></p>
    </ContentTemplate></asp:UpdatePanel>
</asp:Content>
