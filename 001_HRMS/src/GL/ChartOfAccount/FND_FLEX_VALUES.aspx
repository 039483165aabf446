<%@ Page Title="Value Set" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.GL.ChartOfAccount.FND_FLEX_VALUES" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="scriptManager" runat="server"></asp:ScriptManager>
    <asp:UpdatePanel ID="upMain" runat="server"><ContentTemplate>
    <h3>Value Set</h3>
    <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
    <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
    <asp:HiddenField ID="hid_flx_value_set_id" runat="server" />
    <div class="row form-group">
        <div class="col-sm-4">Value Set Name *<asp:TextBox ID="txt_name" runat="server" CssClass="form-control input-sm"></asp:TextBox><asp:RequiredFieldValidator ID="req_name" runat="server" ControlToValidate="txt_name" ErrorMessage="Required" ForeColor="Red" Display="Dynamic"></asp:RequiredFieldValidator></div>
        <div class="col-sm-4">Description *<asp:TextBox ID="txt_desc" runat="server" CssClass="form-control input-sm"></asp:TextBox><asp:RequiredFieldValidator ID="req_desc" runat="server" ControlToValidate="txt_desc" ErrorMessage="Required" ForeColor="Red" Display="Dynamic"></asp:RequiredFieldValidator></div>
    </div>
    <asp:TextBox ID="Textbox1" runat="server" Visible="false"></asp:TextBox><asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="Textbox1" Visible="false"></asp:RequiredFieldValidator>
    <asp:TextBox ID="Textbox2" runat="server" Visible="false"></asp:TextBox><asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="Textbox2" Visible="false"></asp:RequiredFieldValidator>
    <asp:DropDownList ID="ddl_type" runat="server" Visible="false"></asp:DropDownList><asp:TextBox ID="txt" runat="server" Visible="false"></asp:TextBox>
    <asp:TextBox ID="TextBox3" runat="server" Visible="false"></asp:TextBox><asp:TextBox ID="TextBox4" runat="server" Visible="false"></asp:TextBox><asp:TextBox ID="TextBox5" runat="server" Visible="false"></asp:TextBox>
    <asp:Button ID="btn_save" runat="server" Text="Save" CssClass="btn btn-primary btn-sm" OnClick="btn_save_Click" />
    <asp:Button ID="btn_cancel" runat="server" Text="Cancel" CssClass="btn btn-default btn-sm" CausesValidation="false" OnClick="btn_cancel_Click" />
    <asp:Button ID="btn_add_detail" runat="server" Text="Add Value" CssClass="btn btn-default btn-sm" CausesValidation="false" OnClick="btn_add_detail_Click" />
    <asp:Button ID="btn_seg" runat="server" Text="Segments" CssClass="btn btn-default btn-sm" CausesValidation="false" OnClick="btn_seg_Click" />
    <h4>Values</h4>
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="GridView1_RowCommand">
        <Columns>
            <asp:BoundField DataField="FLEX_VALUE_ID" HeaderText="Id" />
            <asp:BoundField DataField="FLEX_VALUE" HeaderText="Value" />
            <asp:BoundField DataField="FLEX_VALUE_MEANING" HeaderText="Meaning" />
            <asp:BoundField DataField="DESCRIPTION" HeaderText="Description" />
            <asp:BoundField DataField="ACCOUNT_TYPE_NAME" HeaderText="Account Type" />
            <asp:BoundField DataField="SUMMARY_FLAG" HeaderText="Summary" />
            <asp:BoundField DataField="parent_account" HeaderText="Parent" />
            <asp:TemplateField><ItemTemplate>
                <asp:LinkButton ID="lnk_edit" runat="server" CommandName="gEdit" CssClass="fa fa-edit" ToolTip="Edit" CausesValidation="false"></asp:LinkButton>
                <asp:LinkButton ID="lnk_delete" runat="server" CommandName="gDelete" CssClass="fa fa-trash" ToolTip="Delete" CausesValidation="false" OnClientClick="return confirm('Delete this record?');"></asp:LinkButton>
            </ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
    </ContentTemplate></asp:UpdatePanel>
</asp:Content>
