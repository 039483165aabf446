<%@ Page Title="Requisition distributions" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.Purcahsing.Req_Distribution" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="panel panel-default">
        <div class="panel-heading"><b>Requisition distributions</b></div>
        <div class="panel-body">
            <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
            <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
            <asp:HiddenField ID="hid_req_line" runat="server" />
            <ul class="nav nav-tabs">
                <li class="active"><a id="dist_click" href="#tab_dist" data-toggle="tab">Accounts</a></li>
                <li><a id="project_click" href="#tab_project" data-toggle="tab">Project</a></li>
            </ul>
            <div class="tab-content" style="overflow-x: auto">
              <div class="tab-pane active" id="tab_dist">
                <asp:GridView ID="Grd_Dist" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="Grd_Dist_RowCommand">
                    <Columns>
                        <asp:TemplateField HeaderText="Quantity"><ItemTemplate><asp:HiddenField ID="hid_dist" runat="server" Value='<%# Eval("DISTRIBUTION_ID") %>' /><asp:TextBox ID="txt_qty" runat="server" CssClass="form-control input-sm" Text='<%# Eval("REQ_LINE_QUANTITY") %>' /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Charge account"><ItemTemplate><asp:HiddenField ID="hid_chrg_acc" runat="server" Value='<%# Eval("CODE_COMBINATION_ID") %>' /><%# Eval("CHARGE_ACCOUNT") %></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Recovery rate"><ItemTemplate><asp:TextBox ID="txt_rcvry_rt" runat="server" CssClass="form-control input-sm" Text='<%# Eval("RECOVERY_RATE") %>' /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="GL date"><ItemTemplate><asp:TextBox ID="txt_gl_dt" runat="server" CssClass="form-control input-sm" Text='<%# Eval("GL_ENCUMBERED_DATE") %>' placeholder="dd-mm-yyyy" /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Accrual account"><ItemTemplate><asp:HiddenField ID="hid_accrual" runat="server" Value='<%# Eval("ACCRUAL_ACCOUNT_ID") %>' /><asp:TextBox ID="txt_accrual" runat="server" CssClass="form-control input-sm" Text='<%# Eval("ACCRUAL_ACCOUNT") %>' /><button type="button" id="btn_lov_accrual" runat="server" class="btn btn-default btn-sm" onserverclick="btn_lov_accrual_ServerClick">...</button></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Variance account"><ItemTemplate><asp:HiddenField ID="hid_variance" runat="server" Value='<%# Eval("VARIANCE_ACCOUNT_ID") %>' /><asp:TextBox ID="txt_variance" runat="server" CssClass="form-control input-sm" Text='<%# Eval("VARIANCE_ACCOUNT") %>' /><button type="button" id="btn_lov_variance" runat="server" class="btn btn-default btn-sm" onserverclick="btn_lov_variance_ServerClick">...</button></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Reserved"><ItemTemplate><asp:CheckBox ID="chk_rsvrd" runat="server" /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lnk_add" runat="server" CommandName="gadd" Text="Save" /></ItemTemplate></asp:TemplateField>
                    </Columns>
                </asp:GridView>
              </div>
              <div class="tab-pane" id="tab_project">
                <asp:GridView ID="Grd_Project" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="Grd_Project_RowCommand" OnRowDataBound="Grd_Project_RowDataBound">
                    <Columns>
                        <asp:TemplateField HeaderText="Project"><ItemTemplate><asp:HiddenField ID="hid_projct" runat="server" Value='<%# Eval("PROJECT_ID") %>' /><asp:TextBox ID="txt_proj" runat="server" CssClass="form-control input-sm" Text='<%# Eval("PROJECT_ID") %>' /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Task"><ItemTemplate><asp:TextBox ID="txt_tsk" runat="server" CssClass="form-control input-sm" Text='<%# Eval("TASK_ID") %>' /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Expenditure type"><ItemTemplate><asp:TextBox ID="txt_type" runat="server" CssClass="form-control input-sm" Text='<%# Eval("EXPENDITURE_TYPE") %>' /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Expenditure organization"><ItemTemplate><asp:HiddenField ID="hid_org" runat="server" Value='<%# Eval("EXPENDITURE_ORGANIZATION_ID") %>' /><asp:DropDownList ID="ddl_org" runat="server" CssClass="form-control input-sm"></asp:DropDownList></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Expenditure date"><ItemTemplate><asp:TextBox ID="txt_date" runat="server" CssClass="form-control input-sm" Text='<%# Eval("EXPENDITURE_ITEM_DATE") %>' placeholder="dd-mm-yyyy" /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lnk_add" runat="server" CommandName="gadd" Text="Save" /></ItemTemplate></asp:TemplateField>
                    </Columns>
                </asp:GridView>
              </div>
            </div>
            <asp:Button ID="btn_bck" runat="server" Text="Back" CssClass="btn btn-default" OnClick="btn_bck_Click" />
        </div>
    </div>
</asp:Content>
