<%@ Page Title="Payment formats" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.Format" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="panel panel-default">
        <div class="panel-heading"><b>Payment formats</b></div>
        <div class="panel-body">
            <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
            <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
            <asp:HiddenField ID="hid_format" runat="server" />
            <div class="row">
                <div class="col-sm-3 form-group"><label>Code</label><asp:TextBox ID="txt_code" runat="server" CssClass="form-control"></asp:TextBox><asp:RequiredFieldValidator ID="Reqadd" runat="server" ControlToValidate="txt_code" ErrorMessage="Code is required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label>Data extract</label><asp:DropDownList ID="ddl_extract" runat="server" CssClass="form-control"><asp:ListItem Value="1">Payment extract</asp:ListItem></asp:DropDownList><asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="ddl_extract" ErrorMessage="Extract is required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label>Name</label><asp:TextBox ID="txt_name" runat="server" CssClass="form-control"></asp:TextBox><asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txt_name" ErrorMessage="Name is required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label>XML publisher template</label><asp:TextBox ID="txt_xml_pub" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Type</label><asp:TextBox ID="TextBox2" runat="server" CssClass="form-control"></asp:TextBox></div>
            </div>
            <asp:Button ID="btn_save" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btn_save_Click" />
            <asp:GridView ID="grd" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="grd_RowCommand">
                <Columns>
                    <asp:BoundField DataField="format_id" HeaderText="Id" />
                    <asp:BoundField DataField="format_code" HeaderText="Code" />
                    <asp:BoundField DataField="format_type_code" HeaderText="Name" />
                    <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lnk_edit" runat="server" CommandName="gEdit" Text="Edit" CausesValidation="false" /></ItemTemplate></asp:TemplateField>
                </Columns>
            </asp:GridView>
        </div>
    </div>
</asp:Content>
