<%@ Page Title="Contract template" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.Purcahsing.ContractTemplates" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="panel panel-default">
        <div class="panel-heading"><b>Contract template</b></div>
        <div class="panel-body">
            <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
            <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
            <asp:HiddenField ID="hid_Templete" runat="server" /><asp:HiddenField ID="hid_language" runat="server" /><asp:HiddenField ID="hid_translate" runat="server" /><asp:HiddenField ID="hid_layouttemp" runat="server" /><asp:HiddenField ID="hid_content_owner_id" runat="server" />
            <div class="row">
                <div class="col-sm-3 form-group"><label>Operating unit</label><asp:DropDownList ID="ddl_OperatingUnit" runat="server" CssClass="form-control"></asp:DropDownList><asp:RequiredFieldValidator ID="req_ddl_OperatingUnit" runat="server" ControlToValidate="ddl_OperatingUnit" InitialValue="0" ErrorMessage="Required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label>Status</label><asp:TextBox ID="txt_Status" runat="server" CssClass="form-control"></asp:TextBox><asp:RequiredFieldValidator ID="reqtxt_Status" runat="server" ControlToValidate="txt_Status" ErrorMessage="Required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label>Name</label><asp:TextBox ID="txt_Name" runat="server" CssClass="form-control"></asp:TextBox><asp:RequiredFieldValidator ID="req_txt_Name" runat="server" ControlToValidate="txt_Name" ErrorMessage="Required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label>Language</label><div class="input-group"><asp:TextBox ID="txt_lang" runat="server" CssClass="form-control"></asp:TextBox><span class="input-group-btn"><button type="button" id="btn_lov_lang" runat="server" class="btn btn-default" onserverclick="btn_lov_lang_Click" causesvalidation="false">...</button></span></div></div>
                <div class="col-sm-3 form-group"><label>Intent</label><asp:DropDownList ID="ddl_Rlevel" runat="server" CssClass="form-control"><asp:ListItem Value="">---- Select ----</asp:ListItem><asp:ListItem Value="B">Buy</asp:ListItem><asp:ListItem Value="S">Sell</asp:ListItem></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Translated from template</label><div class="input-group"><asp:TextBox ID="txt_transfromtemp" runat="server" CssClass="form-control"></asp:TextBox><span class="input-group-btn"><button type="button" id="btn_lov_transfromtemp" runat="server" class="btn btn-default" onserverclick="btn_lov_transfromtemp_Click" causesvalidation="false">...</button></span></div></div>
                <div class="col-sm-3 form-group"><label>Start date</label><asp:TextBox ID="txt_StartDate" runat="server" CssClass="form-control" placeholder="dd-mm-yyyy"></asp:TextBox><asp:RequiredFieldValidator ID="req_txt_StartDate" runat="server" ControlToValidate="txt_StartDate" ErrorMessage="Required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label>Layout template</label><div class="input-group"><asp:TextBox ID="txt_Layout" runat="server" CssClass="form-control"></asp:TextBox><span class="input-group-btn"><button type="button" id="btn_lov_Layout" runat="server" class="btn btn-default" onserverclick="btn_lov_Layout_Click" causesvalidation="false">...</button></span></div></div>
                <div class="col-sm-3 form-group"><label>End date</label><asp:TextBox ID="txt_EndDate" runat="server" CssClass="form-control" placeholder="dd-mm-yyyy"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Instructions</label><asp:TextBox ID="txt_defaultssefto" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Description</label><asp:TextBox ID="txt_Desc" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="chk_Enabled" runat="server" /> Contract expert enabled</label></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="chk_ClausesMand" runat="server" /> Clauses mandatory</label></div>
                <div class="col-sm-3 form-group"><label>Default</label><asp:TextBox ID="txt_Default" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><asp:Label ID="lbl_due" runat="server"></asp:Label></div>
            </div>
            <asp:Button ID="btn_save" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btn_save_Click" />
            <asp:Button ID="btn_cancel" runat="server" Text="Cancel" CssClass="btn btn-default" OnClick="btn_cancel_Click" CausesValidation="false" />
            <h4>Document types</h4>
            <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="GridView1_RowCommand" OnRowDataBound="GridView1_RowDataBound">
                <Columns>
                    <asp:TemplateField HeaderText="Document type"><ItemTemplate><asp:HiddenField ID="hid_templine" runat="server" Value='<%# Eval("TEMPLATE_LINE_ID") %>' /><asp:HiddenField ID="hid_doc_type" runat="server" Value='<%# Eval("DOCUMENT_TYPE") %>' /><asp:DropDownList ID="ddl_doc_type" runat="server" CssClass="form-control input-sm"></asp:DropDownList></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Default template"><ItemTemplate><asp:CheckBox ID="chk_def" runat="server" Checked='<%# Eval("DEFAULT_TEMPLATE").ToString() == "Y" %>' /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lnk_add" runat="server" CommandName="gadd" Text="Save" CausesValidation="false" /></ItemTemplate></asp:TemplateField>
                </Columns>
            </asp:GridView>
        </div>
    </div>
</asp:Content>
