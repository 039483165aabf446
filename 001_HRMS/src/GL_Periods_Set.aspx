<%@ Page Title="Accounting Calendar" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.GL_Periods_Set" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="scriptManager" runat="server"></asp:ScriptManager>
    <asp:UpdatePanel ID="upMain" runat="server"><ContentTemplate>
    <h3>Accounting Calendar</h3>
    <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
    <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
    <asp:HiddenField ID="hid_period_set_id" runat="server" />
    <div class="row form-group">
        <div class="col-sm-4">Calendar *<asp:TextBox ID="txt_cal" runat="server" CssClass="form-control input-sm"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator_txt_cal" runat="server" ControlToValidate="txt_cal" ErrorMessage="Required" ForeColor="Red" Display="Dynamic" ValidationGroup="set"></asp:RequiredFieldValidator></div>
        <div class="col-sm-4">Description *<asp:TextBox ID="txt_desc" runat="server" CssClass="form-control input-sm"></asp:TextBox>
            <asp:RequiredFieldValidator ID="req_desc" runat="server" ControlToValidate="txt_desc" ErrorMessage="Required" ForeColor="Red" Display="Dynamic" ValidationGroup="set"></asp:RequiredFieldValidator></div>
        <div class="col-sm-4"><br /><asp:CheckBox ID="chk_enable_sec" runat="server" /> <asp:Label ID="Label2" runat="server" Text="Enable Security"></asp:Label></div>
    </div>
    <asp:Repeater ID="add_info" runat="server"><ItemTemplate>
        <div class="col-sm-4"><%# Eval("COL_NAME") %><asp:HiddenField ID="hid_field_name" runat="server" Value='<%# Eval("COL_NAME") %>' />
            <asp:TextBox ID="txt_r_value" runat="server" CssClass="form-control input-sm" Text='<%# Eval("value") %>'></asp:TextBox></div>
    </ItemTemplate></asp:Repeater>
    <div class="clearfix"></div>
    <asp:Button ID="btn_save" runat="server" Text="Save" CssClass="btn btn-primary btn-sm" ValidationGroup="set" OnClick="btn_save_Click" />
    <asp:Button ID="btn_clear" runat="server" Text="Clear" CssClass="btn btn-default btn-sm" CausesValidation="false" OnClick="btn_clear_Click" />
    <asp:Button ID="btn_cancel" runat="server" Text="Cancel" CssClass="btn btn-default btn-sm" CausesValidation="false" OnClick="btn_cancel_Click" />
    <asp:Button ID="btn_add_detail" runat="server" Text="Add Period" CssClass="btn btn-default btn-sm" CausesValidation="false" OnClick="btn_add_detail_Click" />
    <h4>Periods</h4>
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" OnRowCommand="GridView1_RowCommand">
        <Columns>
            <asp:BoundField DataField="PERIOD_ID" HeaderText="Id" />
            <asp:TemplateField><ItemTemplate>
                <asp:LinkButton ID="lnk_edit" runat="server" CommandName="gEdit" CssClass="fa fa-edit"></asp:LinkButton>
                <asp:LinkButton ID="lnk_delete" runat="server" CommandName="gDelete" CssClass="fa fa-trash"></asp:LinkButton>
            </ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
    <asp:GridView ID="GridView2" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="GridView2_RowCommand" OnRowDataBound="GridView2_RowDataBound">
        <Columns>
            <asp:TemplateField HeaderText="Period Name"><ItemTemplate><asp:HiddenField ID="hid_per" runat="server" Value='<%# Eval("PERIOD_ID") %>' /><asp:TextBox ID="txt_namee" runat="server" CssClass="form-control input-sm" Text='<%# Eval("PERIOD_NAME") %>' Enabled='<%# Eval("PERIOD_ID").ToString() == "" %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="Type"><ItemTemplate><asp:HiddenField ID="hid_type" runat="server" Value='<%# Eval("PERIOD_TYPE") %>' /><asp:DropDownList ID="ddl_type" runat="server" CssClass="form-control input-sm"></asp:DropDownList></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="Year"><ItemTemplate><asp:TextBox ID="txt_year" runat="server" CssClass="form-control input-sm" Text='<%# Eval("PERIOD_YEAR") %>' Enabled='<%# Eval("PERIOD_ID").ToString() == "" %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="Quarter"><ItemTemplate><asp:TextBox ID="txt_quat" runat="server" CssClass="form-control input-sm" Text='<%# Eval("QUARTER_NUM") %>' Enabled='<%# Eval("PERIOD_ID").ToString() == "" %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="Num"><ItemTemplate><asp:TextBox ID="txt_num" runat="server" CssClass="form-control input-sm" Text='<%# Eval("PERIOD_NUM") %>' Enabled='<%# Eval("PERIOD_ID").ToString() == "" %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="From"><ItemTemplate><asp:TextBox ID="txt_frm_date" runat="server" CssClass="form-control input-sm" Text='<%# Eval("START_DATE") %>' Enabled='<%# Eval("PERIOD_ID").ToString() == "" %>' placeholder="dd-mm-yyyy"></asp:TextBox></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="To"><ItemTemplate><asp:TextBox ID="txt_to_date" runat="server" CssClass="form-control input-sm" Text='<%# Eval("END_DATE") %>' Enabled='<%# Eval("PERIOD_ID").ToString() == "" %>' placeholder="dd-mm-yyyy"></asp:TextBox></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="Adjusting"><ItemTemplate><asp:CheckBox ID="chk" runat="server" Checked='<%# Eval("ADJUSTMENT_PERIOD_FLAG").ToString() == "Y" %>' Enabled='<%# Eval("PERIOD_ID").ToString() == "" %>' /></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="Status"><ItemTemplate><asp:HiddenField ID="hid_status" runat="server" Value='<%# Eval("STATUS") %>' /><asp:DropDownList ID="ddl_status" runat="server" CssClass="form-control input-sm"></asp:DropDownList></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText=""><ItemTemplate><asp:LinkButton ID="lnk_add" runat="server" CommandName="gAdd" CssClass="fa fa-save" ToolTip="Save"></asp:LinkButton> <asp:LinkButton ID="lnk_edit" runat="server" CommandName="gEdit" CssClass="fa fa-edit" ToolTip="Edit" Visible='<%# Eval("PERIOD_ID").ToString() != "" %>'></asp:LinkButton> <asp:LinkButton ID="lnk_delete" runat="server" CommandName="gDelete" CssClass="fa fa-trash" ToolTip="Delete" Visible='<%# Eval("PERIOD_ID").ToString() != "" %>' OnClientClick="return confirm('Delete this period?');"></asp:LinkButton></ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
    </ContentTemplate></asp:UpdatePanel>
</asp:Content>
