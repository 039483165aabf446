<%@ Page Title="UOM class" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.Purcahsing.UOM_Classes" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="panel panel-default">
        <div class="panel-heading"><b>UOM class</b></div>
        <div class="panel-body">
            <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
            <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"></div>
            <asp:HiddenField ID="hid_uom_class" runat="server" />
            <div class="row">
                <div class="col-sm-4 form-group"><label>Class</label><asp:TextBox ID="txt_UOM" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-4 form-group"><label>Name</label><asp:TextBox ID="txt_ClassName" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-4 form-group"><label>Description</label><asp:TextBox ID="txt_desc" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-4 form-group"><label>Base unit</label><asp:TextBox ID="txt_BaseUnit" runat="server" CssClass="form-control" ReadOnly="true"></asp:TextBox></div>
                <div class="col-sm-4 form-group"><label>Inactive on (dd-mm-yyyy)</label><asp:TextBox ID="txt_Active" runat="server" CssClass="form-control"></asp:TextBox></div>
            </div>
            <asp:Button ID="btn_save" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btn_save_Click" />
            <asp:Button ID="btn_con" runat="server" Text="Conversions" CssClass="btn btn-default" OnClick="btn_con_Click" />
            <asp:Button ID="btn_cancel" runat="server" Text="Back" CssClass="btn btn-default" OnClick="btn_cancel_Click" CausesValidation="false" />
            <h4>Units of measure</h4>
            <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="GridView1_RowCommand">
                <Columns>
                    <asp:TemplateField HeaderText="Unit"><ItemTemplate><asp:HiddenField ID="hid_uom" runat="server" Value='<%# Eval("uom_id") %>' /><asp:TextBox ID="txt_uom_name" runat="server" CssClass="form-control input-sm" Text='<%# Eval("unit_of_measure_tl") %>' /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Code"><ItemTemplate><asp:TextBox ID="txt_uom" runat="server" CssClass="form-control input-sm" Text='<%# Eval("uom_code") %>' /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Description"><ItemTemplate><asp:TextBox ID="txt_desc" runat="server" CssClass="form-control input-sm" Text='<%# Eval("description") %>' /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Base unit"><ItemTemplate><asp:CheckBox ID="chk_bu" runat="server" Checked='<%# Eval("base_uom_flag").ToString() == "Y" %>' /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Inactive on"><ItemTemplate><asp:TextBox ID="txt_inactive_dt" runat="server" CssClass="form-control input-sm" Text='<%# Eval("disable_date") %>' /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lnk_add" runat="server" CommandName="gadd" Text="Save" /></ItemTemplate></asp:TemplateField>
                </Columns>
            </asp:GridView>
        </div>
    </div>
</asp:Content>
