<%@ Page Title="Evaluation criterion" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.Recruitment.EvalationCeritria" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="panel panel-default">
        <div class="panel-heading"><b>Evaluation criterion</b></div>
        <div class="panel-body">
            <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
            <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
            <asp:HiddenField ID="hid_Evmst" runat="server" />
            <div class="row">
                <div class="col-sm-3 form-group"><label>Business group</label><asp:DropDownList ID="ddl_Busunit" runat="server" CssClass="form-control"></asp:DropDownList><asp:RequiredFieldValidator ID="req_Busunit" runat="server" ControlToValidate="ddl_Busunit" ErrorMessage="Required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label>Action</label><div class="input-group"><asp:HiddenField ID="hid_Actionid" runat="server" /><asp:TextBox ID="txt_title" runat="server" CssClass="form-control"></asp:TextBox><span class="input-group-btn"><button type="button" id="btn_lov_Action" runat="server" class="btn btn-default" onserverclick="btn_lov_Action_Click" causesvalidation="false">...</button></span></div><asp:RequiredFieldValidator ID="req_title" runat="server" ControlToValidate="txt_title" ErrorMessage="Required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label>Date from</label><asp:TextBox ID="txt_FromDt" runat="server" CssClass="form-control" placeholder="dd-mm-yyyy"></asp:TextBox><asp:RequiredFieldValidator ID="req_frm_date" runat="server" ControlToValidate="txt_FromDt" ErrorMessage="Required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label>Date to</label><asp:TextBox ID="txt_ToDt" runat="server" CssClass="form-control" placeholder="dd-mm-yyyy"></asp:TextBox></div>
            </div>
            <div class="form-group"><label>Description</label><asp:TextBox ID="txt_Desc" runat="server" CssClass="form-control"></asp:TextBox></div>
            <asp:Button ID="btn_save" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btn_save_Click" />
            <asp:Button ID="btn_cancel" runat="server" Text="Back" CssClass="btn btn-default" OnClick="btn_cancel_Click" CausesValidation="false" />
            <asp:Label ID="lbl_due" runat="server"></asp:Label>
            <h4>Factors</h4>
            <asp:GridView ID="GridView2" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="GridView2_RowCommand" OnRowDataBound="GridView2_RowDataBound">
                <Columns>
                    <asp:TemplateField HeaderText=""><ItemTemplate><asp:HiddenField ID="hid_Evdtl" runat="server" Value='<%# Eval("EVAL_LINE_ID") %>' /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Factor"><ItemTemplate><asp:HiddenField ID="hid_Factor" runat="server" Value='<%# Eval("FACTOR_ID") %>' /><asp:TextBox ID="txt_Factor" runat="server" CssClass="form-control" Text='<%# Eval("FACTOR") %>'></asp:TextBox><button type="button" id="btn_lov_Factor" runat="server" class="btn btn-default" onserverclick="btn_lov_Factor_Click" causesvalidation="false">...</button></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Type"><ItemTemplate><asp:HiddenField ID="hid_FormType" runat="server" Value='<%# Eval("FACTOR_TYPE") %>' /><asp:DropDownList ID="ddl_Type" runat="server" CssClass="form-control"></asp:DropDownList></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="From"><ItemTemplate><asp:TextBox ID="txt_efffrom" runat="server" CssClass="form-control" placeholder="dd-mm-yyyy" Text='<%# Eval("DATE_FROM") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="To"><ItemTemplate><asp:TextBox ID="txt_efffrto" runat="server" CssClass="form-control" placeholder="dd-mm-yyyy" Text='<%# Eval("DATE_TO") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lnk_add" runat="server" CommandName="gadd" Text="Save" CausesValidation="false" /> <asp:LinkButton ID="lnk_delete" runat="server" CommandName="gDelete" Text="Delete" CausesValidation="false" /></ItemTemplate></asp:TemplateField>
                </Columns>
            </asp:GridView>
        </div>
    </div>
</asp:Content>
