<%@ Page Title="Special Information" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.FND_SIT_TRANSACTION" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Special Information</h3>
    <div id="divMessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
    <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
    <div class="panel panel-default"><div class="panel-body">
        <asp:HiddenField ID="hid_SIT_TRANS_ID" runat="server" />
        <asp:HiddenField ID="hid_sit_id" runat="server" />
        <h4><asp:Label ID="lbl_sit_heading" runat="server"></asp:Label></h4>
        <div class="row">
            <asp:Repeater ID="add_info" runat="server" OnItemDataBound="rpt_add_info_ItemDataBound"><ItemTemplate>
                <div class="col-sm-3 form-group"><label><%# Eval("PROMPT") %></label>
                    <asp:HiddenField ID="hid_field_name" runat="server" Value='<%# Eval("SEGMENT_NAME") %>' />
                    <asp:HiddenField ID="hid_type" runat="server" Value='<%# Eval("FIELD_TYPE") %>' />
                    <asp:HiddenField ID="hid_vs_name" runat="server" Value='<%# Eval("LOOKUP_TYPE") %>' />
                    <asp:HiddenField ID="hid_value" runat="server" Value='<%# Eval("value") %>' />
                    <asp:TextBox ID="txt_r_value" runat="server" CssClass="form-control" Text='<%# Eval("value") %>'></asp:TextBox>
                    <asp:DropDownList ID="ddl_r_value" runat="server" CssClass="form-control"></asp:DropDownList></div>
            </ItemTemplate></asp:Repeater>
        </div>
        <asp:Button ID="btnSave" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btnSave_Click" />
        <a id="aCancel" runat="server" href="#" class="btn btn-default">Back</a>
    </div></div>
</asp:Content>
