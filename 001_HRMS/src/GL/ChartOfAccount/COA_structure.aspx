<%@ Page Title="Chart of Accounts Structure" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.GL.ChartOfAccount.COA_structure" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="scriptManager" runat="server"></asp:ScriptManager>
    <asp:UpdatePanel ID="upMain" runat="server"><ContentTemplate>
    <h3>Chart of Accounts Structure</h3>
    <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
    <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
    <asp:HiddenField ID="HiddenField1" runat="server" /><asp:HiddenField ID="hid_str_id" runat="server" />
    <label id="Label7" runat="server" visible="false"></label><asp:DropDownList ID="DropDownList1" runat="server" Visible="false"></asp:DropDownList>
    <label id="Label8" runat="server" visible="false"></label><asp:DropDownList ID="DropDownList2" runat="server" Visible="false"></asp:DropDownList>
    <div class="row form-group">
        <div class="col-sm-4">Business Group<asp:DropDownList ID="ddl_business_grp" runat="server" CssClass="form-control input-sm"></asp:DropDownList></div>
        <div class="col-sm-4"><label id="Label1" runat="server">Status</label><asp:DropDownList ID="ddl_status" runat="server" CssClass="form-control input-sm"></asp:DropDownList></div>
        <div class="col-sm-4"><label id="Label2" runat="server">Structure Code *</label><asp:TextBox ID="txt_str_code" runat="server" CssClass="form-control input-sm"></asp:TextBox><asp:RequiredFieldValidator ID="req_str_code" runat="server" ControlToValidate="txt_str_code" ErrorMessage="Required" ForeColor="Red" Display="Dynamic"></asp:RequiredFieldValidator></div>
    </div>
    <div class="row form-group">
        <div class="col-sm-4"><label id="Label3" runat="server">Title</label><asp:TextBox ID="txt_title" runat="server" CssClass="form-control input-sm"></asp:TextBox></div>
        <div class="col-sm-4"><label id="Label4" runat="server">Description *</label><asp:TextBox ID="txt_desc" runat="server" CssClass="form-control input-sm"></asp:TextBox><asp:RequiredFieldValidator ID="req_desc" runat="server" ControlToValidate="txt_desc" ErrorMessage="Required" ForeColor="Red" Display="Dynamic"></asp:RequiredFieldValidator></div>
        <div class="col-sm-4"><label id="Label5" runat="server">Start Date *</label><asp:TextBox ID="txt_strt_date" runat="server" CssClass="form-control input-sm" placeholder="dd-mm-yyyy"></asp:TextBox><asp:RequiredFieldValidator ID="req_strt_date" runat="server" ControlToValidate="txt_strt_date" ErrorMessage="Required" ForeColor="Red" Display="Dynamic"></asp:RequiredFieldValidator></div>
    </div>
    <div class="row form-group">
        <div class="col-sm-4"><label id="Label6" runat="server">End Date</label><asp:TextBox ID="txt_end_date" runat="server" CssClass="form-control input-sm" placeholder="dd-mm-yyyy"></asp:TextBox></div>
    </div>
    <asp:Button ID="btn_save" runat="server" Text="Save" CssClass="btn btn-primary btn-sm" OnClick="btn_save_Click" />
    <asp:Button ID="btn_cancel" runat="server" Text="Cancel" CssClass="btn btn-default btn-sm" CausesValidation="false" OnClick="btn_cancel_Click" />
    <asp:Button ID="btn_add_dtl" runat="server" Text="Add Value Set" CssClass="btn btn-default btn-sm" CausesValidation="false" OnClick="btn_add_dtl_Click" />
    <h4>Value Sets</h4>
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="GridView1_RowCommand">
        <Columns>
            <asp:BoundField DataField="FLEX_VALUE_SET_ID" HeaderText="Id" />
            <asp:BoundField DataField="FLEX_VALUE_SET_NAME" HeaderText="Value Set" />
            <asp:BoundField DataField="DESCRIPTION" HeaderText="Description" />
            <asp:TemplateField><ItemTemplate>
                <asp:LinkButton ID="lnk_edit" runat="server" CommandName="iedit" CssClass="fa fa-edit" ToolTip="Edit" CausesValidation="false"></asp:LinkButton>
                <asp:LinkButton ID="lnk_delete" runat="server" CommandName="idelete" CssClass="fa fa-trash" ToolTip="Delete" CausesValidation="false" OnClientClick="return confirm('Delete this record?');"></asp:LinkButton>
            </ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
    </ContentTemplate></asp:UpdatePanel>
</asp:Content>
