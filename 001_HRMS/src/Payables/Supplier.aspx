<%@ Page Title="Supplier" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.Supplier" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="panel panel-default">
        <div class="panel-heading"><b>Supplier</b></div>
        <div class="panel-body">
            <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
            <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
            <asp:HiddenField ID="hid_supp" runat="server" />
            <div class="row">
                <div class="col-sm-3 form-group"><label>Supplier</label><asp:TextBox ID="txt_supp" runat="server" CssClass="form-control"></asp:TextBox><asp:RequiredFieldValidator ID="Reqadd" runat="server" ControlToValidate="txt_supp" ErrorMessage="Supplier is required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label>Country</label><asp:DropDownList ID="ddl_country" runat="server" CssClass="form-control"></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Alias</label><asp:TextBox ID="txt_alias" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Tax registration no.</label><asp:TextBox ID="txt_tax_reg_no" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Name pronunciation</label><asp:TextBox ID="txt_name_pro" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Taxpayer id</label><asp:TextBox ID="txt_taxpayer_id" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>D-U-N-S number</label><asp:TextBox ID="txt_d_num" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Context value</label><asp:TextBox ID="txt_context" runat="server" CssClass="form-control"></asp:TextBox></div>
            </div>
            <asp:Button ID="btn_save" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btn_save_Click" />
            <asp:Button ID="btn_cancel" runat="server" Text="Cancel" CssClass="btn btn-default" OnClick="btn_cancel_Click" CausesValidation="false" />
            <asp:Button ID="btn_dtl" runat="server" Text="Add site" CssClass="btn btn-default" OnClick="btn_dtl_Click" CausesValidation="false" Visible="false" />
            <h4>Sites</h4>
            <asp:GridView ID="grd" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="grd_RowCommand">
                <Columns>
                    <asp:BoundField DataField="vendor_site_id" HeaderText="Id" />
                    <asp:BoundField DataField="address_line1" HeaderText="Address" />
                    <asp:BoundField DataField="city_name" HeaderText="City" />
                    <asp:BoundField DataField="country_name" HeaderText="Country" />
                    <asp:BoundField DataField="phone" HeaderText="Phone" />
                    <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lnk_edit" runat="server" CommandName="gEdit" Text="Edit" CausesValidation="false" /></ItemTemplate></asp:TemplateField>
                </Columns>
            </asp:GridView>
        </div>
    </div>
</asp:Content>
