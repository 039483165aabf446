<%@ Page Title="Recruitment plan" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.Recruitment.RecruitmentPlan" %>
<script runat="server">
    // the link of a plan line to its actions or instruments, with the line's ids and names as those pages read them
    string LineLink(object item, string page)
    {
        var r = (System.Data.DataRowView)item;
        if (r["REC_PLAN_LINE_ID"] is DBNull) return "";
        Func<string, string> e = c => HRMS.Global.Encrypt(r[c].ToString());
        return page + "?Plan_Header=" + e("REC_PLAN_HEADER_ID") + "&Request_ID=" + e("REQUEST_HEADER_ID") + "&Req_Name=" + e("COMMENTS")
            + "&bg_id=" + e("BUSINESS_GROUP_ID") + "&pos_id=" + e("POSITION_ID") + "&pos_name=" + e("POSITION") + "&City_id=" + e("CITY_ID")
            + "&City_name=" + e("CITY_NAME") + "&rec_lineID=" + e("REC_PLAN_LINE_ID");
    }
</script>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="panel panel-default">
        <div class="panel-heading"><b>Recruitment plan</b></div>
        <div class="panel-body">
            <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
            <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
            <asp:HiddenField ID="hid_ReqplanId" runat="server" /><asp:HiddenField ID="hidTAB" runat="server" />
            <div class="row">
                <div class="col-sm-3 form-group"><label>Business group</label><asp:DropDownList ID="ddl_Busunit" runat="server" CssClass="form-control"></asp:DropDownList><asp:RequiredFieldValidator ID="req_Busunit" runat="server" ControlToValidate="ddl_Busunit" ErrorMessage="Required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label>Plan name</label><asp:TextBox ID="txt_pln_name" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Plan date</label><asp:TextBox ID="txt_PlanDate" runat="server" CssClass="form-control" placeholder="dd-mm-yyyy"></asp:TextBox><asp:RequiredFieldValidator ID="req_PlanDate" runat="server" ControlToValidate="txt_PlanDate" ErrorMessage="Required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label>Remarks</label><asp:TextBox ID="txt_remarks" runat="server" CssClass="form-control"></asp:TextBox></div>
            </div>
            <div class="row">
                <div class="col-sm-3 form-group"><label>Estimated start</label><asp:TextBox ID="txt_estimated" runat="server" CssClass="form-control" placeholder="dd-mm-yyyy"></asp:TextBox><asp:RequiredFieldValidator ID="req_Estimate" runat="server" ControlToValidate="txt_estimated" ErrorMessage="Required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label>Estimated end</label><asp:TextBox ID="txt_estienddate" runat="server" CssClass="form-control" placeholder="dd-mm-yyyy"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Actual start</label><asp:TextBox ID="txt_AcDate" runat="server" CssClass="form-control" placeholder="dd-mm-yyyy"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Actual end</label><asp:TextBox ID="txt_AcendDate" runat="server" CssClass="form-control" placeholder="dd-mm-yyyy"></asp:TextBox></div>
            </div>
            <asp:Button ID="btn_save" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btn_save_Click" />
            <asp:Button ID="btn_clear" runat="server" Text="Clear" CssClass="btn btn-default" OnClick="btn_clear_Click" CausesValidation="false" />
            <asp:Button ID="btn_cancel" runat="server" Text="Back" CssClass="btn btn-default" OnClick="btn_cancel_Click" CausesValidation="false" />
            <h4>Positions</h4>
            <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="GridView1_RowCommand">
                <Columns>
                    <asp:TemplateField><ItemTemplate><asp:HiddenField ID="hid_line_id" runat="server" Value='<%# Eval("REC_PLAN_LINE_ID") %>' /><asp:HiddenField ID="hid_ReqplanId" runat="server" Value='<%# Eval("REC_PLAN_HEADER_ID") %>' /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Requisition / position / city"><ItemTemplate><asp:HiddenField ID="hid_requestID" runat="server" Value='<%# Eval("REQUEST_HEADER_ID") %>' /><asp:HiddenField ID="hid_PosiID" runat="server" Value='<%# Eval("POSITION_ID") %>' /><asp:HiddenField ID="hid_CityID" runat="server" Value='<%# Eval("CITY_ID") %>' /><asp:TextBox ID="txt_ReqId" runat="server" CssClass="form-control" Text='<%# Eval("COMMENTS") %>'></asp:TextBox><asp:TextBox ID="txt_Pos" runat="server" CssClass="form-control" Text='<%# Eval("POSITION") %>'></asp:TextBox><asp:TextBox ID="txt_City" runat="server" CssClass="form-control" Text='<%# Eval("CITY_NAME") %>'></asp:TextBox><button type="button" id="btn_lov_Req" runat="server" class="btn btn-default" onserverclick="btn_lov_Req_Click" causesvalidation="false">...</button></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Estimated start / end"><ItemTemplate><asp:TextBox ID="txt_ESTIMATEDStart" runat="server" CssClass="form-control" Text='<%# Eval("ESTIMATED_START_DATE") %>'></asp:TextBox><asp:TextBox ID="txt_ESTIMATEDEnd" runat="server" CssClass="form-control" Text='<%# Eval("ESTIMATED_END_DATE") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Salary from / to"><ItemTemplate><asp:TextBox ID="txt_salary_rng_frm" runat="server" CssClass="form-control" Text='<%# Eval("SALARY_RANGE_FROM") %>'></asp:TextBox><asp:TextBox ID="txt_salary_rng_to" runat="server" CssClass="form-control" Text='<%# Eval("SALARY_RANGE_TO") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Duration"><ItemTemplate><asp:TextBox ID="txt_duration" runat="server" CssClass="form-control" Text='<%# Eval("DURATION") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Description"><ItemTemplate><asp:TextBox ID="txt_desc" runat="server" CssClass="form-control" Text='<%# Eval("DESCRIPTION") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lnk_add" runat="server" CommandName="gadd" Text="Save" CausesValidation="false" /> <asp:LinkButton ID="lnk_delete" runat="server" CommandName="gDelete" Text="Delete" CausesValidation="false" />
                        <asp:HyperLink ID="lnk_actions" runat="server" Text="Actions" NavigateUrl='<%# LineLink(Container.DataItem, "ActionDetail.aspx") %>' Visible='<%# Eval("REC_PLAN_LINE_ID") != DBNull.Value %>' /> <asp:HyperLink ID="lnk_instruments" runat="server" Text="Instruments" NavigateUrl='<%# LineLink(Container.DataItem, "InstrumentDetail.aspx") %>' Visible='<%# Eval("REC_PLAN_LINE_ID") != DBNull.Value %>' /></ItemTemplate></asp:TemplateField>
                </Columns>
            </asp:GridView>
            <asp:GridView ID="GridView2" runat="server" /><asp:GridView ID="GridView3" runat="server" /><asp:GridView ID="GridView4" runat="server" />
            <h4>Interview panel</h4>
            <asp:GridView ID="GridView5" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="GridView5_RowCommand" OnRowDataBound="GridView5_RowDataBound">
                <Columns>
                    <asp:TemplateField><ItemTemplate><asp:HiddenField ID="hid_interview" runat="server" Value='<%# Eval("INTERVIEWER_LINE_ID") %>' /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Requisition / position / city / action"><ItemTemplate><asp:HiddenField ID="hid_Reqid" runat="server" Value='<%# Eval("REQUESITION_HEADER_ID") %>' /><asp:HiddenField ID="hid_position" runat="server" Value='<%# Eval("POSITION_ID") %>' /><asp:HiddenField ID="hid_city" runat="server" Value='<%# Eval("CITY_ID") %>' /><asp:HiddenField ID="hid_action" runat="server" Value='<%# Eval("ACTION_ID") %>' /><asp:TextBox ID="txt_ReqId" runat="server" CssClass="form-control" Text='<%# Eval("COMMENTS") %>'></asp:TextBox><asp:TextBox ID="txt_Pos" runat="server" CssClass="form-control" Text='<%# Eval("POSITION") %>'></asp:TextBox><asp:TextBox ID="txt_City" runat="server" CssClass="form-control" Text='<%# Eval("CITY_NAME") %>'></asp:TextBox><asp:TextBox ID="txt_Action" runat="server" CssClass="form-control" Text='<%# Eval("ACTION") %>'></asp:TextBox><button type="button" id="btn_lov_Req_Interview" runat="server" class="btn btn-default" onserverclick="btn_lov_Req_Interview_Click" causesvalidation="false">...</button></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Member"><ItemTemplate><asp:HiddenField ID="hid_member" runat="server" Value='<%# Eval("MEMBER_TYPE") %>' /><asp:DropDownList ID="ddl_member" runat="server" CssClass="form-control" AutoPostBack="true" OnSelectedIndexChanged="ddl_member_SelectedIndexChanged"></asp:DropDownList></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Employee"><ItemTemplate><asp:HiddenField ID="hid_PersonId" runat="server" Value='<%# Eval("PERSON_ID") %>' /><asp:TextBox ID="txt_Empname" runat="server" CssClass="form-control" Text='<%# Eval("FULL_NAME") %>'></asp:TextBox><button type="button" id="btn_lov_Employee" runat="server" class="btn btn-default" onserverclick="btn_lov_Employee_Click" causesvalidation="false">...</button><asp:RequiredFieldValidator ID="req_Empname" runat="server" ControlToValidate="txt_Empname" ErrorMessage="Required" CssClass="text-danger" Display="Dynamic" Visible="false" /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Vendor / role"><ItemTemplate><asp:HiddenField ID="hid_vendor" runat="server" Value='<%# Eval("VENDOR_ID") %>' /><asp:DropDownList ID="ddl_vendor" runat="server" CssClass="form-control"></asp:DropDownList><asp:HiddenField ID="hid_role" runat="server" Value='<%# Eval("ROLE_TYPE") %>' /><asp:DropDownList ID="ddl_role" runat="server" CssClass="form-control"></asp:DropDownList></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="External: name, title, e-mail, phone, cell"><ItemTemplate><asp:TextBox ID="txt_nameofext" runat="server" CssClass="form-control" Text='<%# Eval("NAME_OF_EXTERNAL") %>'></asp:TextBox><asp:RequiredFieldValidator ID="req7" runat="server" ControlToValidate="txt_nameofext" ErrorMessage="Required" CssClass="text-danger" Display="Dynamic" Visible="false" /><asp:TextBox ID="txt_titleofext" runat="server" CssClass="form-control" Text='<%# Eval("TITLE_OF_EXTERNAL") %>'></asp:TextBox><asp:RequiredFieldValidator ID="req8" runat="server" ControlToValidate="txt_titleofext" ErrorMessage="Required" CssClass="text-danger" Display="Dynamic" Visible="false" /><asp:TextBox ID="txt_emailofext" runat="server" CssClass="form-control" Text='<%# Eval("EMAIL_OF_EXTERNAL") %>'></asp:TextBox><asp:RequiredFieldValidator ID="req9" runat="server" ControlToValidate="txt_emailofext" ErrorMessage="Required" CssClass="text-danger" Display="Dynamic" Visible="false" /><asp:TextBox ID="txt_phoneofext" runat="server" CssClass="form-control" Text='<%# Eval("PHONE_OF_EXTERNAL") %>'></asp:TextBox><asp:RequiredFieldValidator ID="req10" runat="server" ControlToValidate="txt_phoneofext" ErrorMessage="Required" CssClass="text-danger" Display="Dynamic" Visible="false" /><asp:TextBox ID="txt_cellofext" runat="server" CssClass="form-control" Text='<%# Eval("CELL_OF_EXTERNAL") %>'></asp:TextBox><asp:RequiredFieldValidator ID="req11" runat="server" ControlToValidate="txt_cellofext" ErrorMessage="Required" CssClass="text-danger" Display="Dynamic" Visible="false" /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lnk_add" runat="server" CommandName="gadd" Text="Save" CausesValidation="false" /></ItemTemplate></asp:TemplateField>
                </Columns>
            </asp:GridView>
        </div>
    </div>
</asp:Content>
