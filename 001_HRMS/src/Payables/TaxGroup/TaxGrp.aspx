<%@ Page Title="Withholding tax group" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.TaxGrp" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="panel panel-default">
        <div class="panel-heading"><b>Withholding tax group</b></div>
        <div class="panel-body">
            <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
            <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
            <asp:HiddenField ID="hid_grp" runat="server" />
            <div class="row">
                <div class="col-sm-3 form-group"><label>Name</label><asp:TextBox ID="txt_name" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Description</label><asp:TextBox ID="txt_desc" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Inactive date</label><asp:TextBox ID="txt_date" runat="server" CssClass="form-control" placeholder="dd-mm-yyyy"></asp:TextBox></div>
            </div>
            <asp:Button ID="btn_save" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btn_save_Click" />
            <asp:Button ID="btn_cancel" runat="server" Text="Cancel" CssClass="btn btn-default" OnClick="btn_cancel_Click" CausesValidation="false" />
            <h4>Tax codes</h4>
            <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" Visible="false" OnRowCommand="GridView1_RowCommand" OnRowDataBound="GridView1_RowDataBound">
                <Columns>
                    <asp:TemplateField HeaderText="Operating unit"><ItemTemplate><asp:HiddenField ID="hid_grp_dtl" runat="server" Value='<%# Eval("group_dtl_id") %>' /><asp:HiddenField ID="hid_org" runat="server" Value='<%# Eval("org_id") %>' /><asp:DropDownList ID="ddl_ou" runat="server" CssClass="form-control input-sm"></asp:DropDownList></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Rank"><ItemTemplate><asp:TextBox ID="txt_rank" runat="server" CssClass="form-control input-sm" Text='<%# Eval("rank") %>' /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Tax code"><ItemTemplate><asp:TextBox ID="txt_tax_code" runat="server" CssClass="form-control input-sm" Text='<%# Eval("tax_name") %>' /><button type="button" id="btn_lov" runat="server" class="btn btn-default btn-sm" onserverclick="btn_lov_ServerClick" causesvalidation="false">...</button></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Supplier"><ItemTemplate><asp:TextBox ID="txt_name" runat="server" CssClass="form-control input-sm" Text='<%# Eval("name") %>' /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Site"><ItemTemplate><asp:TextBox ID="txt_site" runat="server" CssClass="form-control input-sm" Text='<%# Eval("site") %>' /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lnk_add" runat="server" CommandName="gAdd" Text="Save" CausesValidation="false" /></ItemTemplate></asp:TemplateField>
                </Columns>
            </asp:GridView>
        </div>
    </div>
</asp:Content>
