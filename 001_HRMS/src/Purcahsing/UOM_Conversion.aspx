<%@ Page Title="UOM conversions" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.UOM_Conversion" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="panel panel-default">
        <div class="panel-heading"><b>UOM conversions</b></div>
        <div class="panel-body">
            <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
            <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
            <asp:HiddenField ID="hid_cls" runat="server" />
            <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="GridView1_RowCommand">
                <Columns>
                    <asp:TemplateField HeaderText="Unit"><ItemTemplate><asp:HiddenField ID="hid_uom_conv" runat="server" Value='<%# Eval("uom_conversion_id") %>' /><asp:TextBox ID="txt_uom_name" runat="server" CssClass="form-control input-sm" ReadOnly="true" Text='<%# Eval("unit_of_measure") %>' /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Conversion rate"><ItemTemplate><asp:TextBox ID="txt_conver" runat="server" CssClass="form-control input-sm" Text='<%# Eval("conversion_rate") %>' /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Inactive on"><ItemTemplate><asp:TextBox ID="txt_inactive_dt" runat="server" CssClass="form-control input-sm" Text='<%# Eval("disable_date") %>' /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lnk_add" runat="server" CommandName="gadd" Text="Save" /></ItemTemplate></asp:TemplateField>
                </Columns>
            </asp:GridView>
            <asp:Button ID="btn_cancel" runat="server" Text="Back" CssClass="btn btn-default" OnClick="btn_cancel_Click" />
        </div>
    </div>
</asp:Content>
