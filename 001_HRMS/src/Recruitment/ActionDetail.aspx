<%@ Page Title="Plan actions" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.Recruitment.ActionDetail" %>
<script runat="server">
    // the link of an action line to the marks of its factors: this page's ids and the action's
    string FactorLink(object item)
    {
        var r = (System.Data.DataRowView)item;
        if (r["RECRUITMENT_PLAN_ACTION_ID"] is DBNull) return "";
        Func<string, string> e = c => HRMS.Global.Encrypt(r[c].ToString());
        return "FactorDetail.aspx" + Request.Url.Query + "&RPA_ID=" + e("RECRUITMENT_PLAN_ACTION_ID") + "&ActID=" + e("ACTION_ID") + "&EvalHID=" + e("EVAL_HEADER_ID") + "&Tmrks=" + e("TOTAL_MARKS");
    }
</script>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="panel panel-default">
        <div class="panel-heading"><b>Plan actions</b></div>
        <div class="panel-body">
            <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
            <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
            <asp:HiddenField ID="hid_Reqplan" runat="server" /><asp:HiddenField ID="hid_requisition" runat="server" /><asp:HiddenField ID="hid_City" runat="server" /><asp:HiddenField ID="hid_bg_grp" runat="server" /><asp:HiddenField ID="hid_position" runat="server" />
            <asp:GridView ID="GridView2" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="GridView2_RowCommand" OnRowDataBound="GridView2_RowDataBound">
                <Columns>
                    <asp:TemplateField><ItemTemplate><asp:HiddenField ID="hid_Actionline_id" runat="server" Value='<%# Eval("RECRUITMENT_PLAN_ACTION_ID") %>' /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Evaluation / action"><ItemTemplate><asp:HiddenField ID="hid_evelID_Action" runat="server" Value='<%# Eval("EVAL_HEADER_ID") %>' /><asp:HiddenField ID="hid_Acion_ID" runat="server" Value='<%# Eval("ACTION_ID") %>' /><asp:TextBox ID="txt_evalName" runat="server" CssClass="form-control" Text='<%# Eval("EVAL_NAME") %>'></asp:TextBox><asp:TextBox ID="txt_Action" runat="server" CssClass="form-control" Text='<%# Eval("ACTION") %>'></asp:TextBox><button type="button" id="btn_lov_Eval" runat="server" class="btn btn-default" onserverclick="btn_lov_Eval_Click" causesvalidation="false">...</button></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Requisition / position / city"><ItemTemplate><asp:TextBox ID="txt_ReqId" runat="server" CssClass="form-control" ReadOnly="true"></asp:TextBox><asp:TextBox ID="txt_Pos" runat="server" CssClass="form-control" ReadOnly="true"></asp:TextBox><asp:TextBox ID="txt_City" runat="server" CssClass="form-control" ReadOnly="true"></asp:TextBox></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Total / passing marks"><ItemTemplate><asp:TextBox ID="txt_Totalmarks" runat="server" CssClass="form-control" Text='<%# Eval("TOTAL_MARKS") %>'></asp:TextBox><asp:TextBox ID="txt_PassingMarks" runat="server" CssClass="form-control" Text='<%# Eval("PASSING_MARKS") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="From / to"><ItemTemplate><asp:TextBox ID="txt_DATE_FROM" runat="server" CssClass="form-control" Text='<%# Eval("DATE_FROM") %>'></asp:TextBox><asp:TextBox ID="txt_DATE_TO" runat="server" CssClass="form-control" Text='<%# Eval("DATE_TO") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Remarks"><ItemTemplate><asp:TextBox ID="txt_Remarks" runat="server" CssClass="form-control" Text='<%# Eval("REMARKS") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Next action"><ItemTemplate><asp:HiddenField ID="hid_NextAction" runat="server" Value='<%# Eval("NEXT_ACTION_ID") %>' /><asp:DropDownList ID="ddl_NextAction" runat="server" CssClass="form-control"></asp:DropDownList></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lnk_add" runat="server" CommandName="gadd" Text="Save" CausesValidation="false" /> <asp:HyperLink ID="lnk_factors" runat="server" Text="Factors" NavigateUrl='<%# FactorLink(Container.DataItem) %>' Visible='<%# Eval("RECRUITMENT_PLAN_ACTION_ID") != DBNull.Value %>' /></ItemTemplate></asp:TemplateField>
                </Columns>
            </asp:GridView>
            <asp:Button ID="btn_cancel" runat="server" Text="Back" CssClass="btn btn-default" OnClick="btn_cancel_Click" CausesValidation="false" />
        </div>
    </div>
</asp:Content>
