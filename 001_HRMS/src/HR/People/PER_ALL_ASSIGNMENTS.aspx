<%@ Page Title="Assignment" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.PER_ALL_ASSIGNMENTS" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Assignment</h3>
    <div id="divMessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
    <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
    <p><a id="home" runat="server" href="/HR/Dashboard/AdminDashboard.aspx">Home</a> / <a id="ppl_index" runat="server" href="#">People</a> / <a id="ppl" runat="server" href="#">Person</a> / Assignment</p>
    <asp:Panel ID="main_pnl" runat="server" CssClass="panel panel-default"><div class="panel-body">
        <asp:HiddenField ID="hid_ASSIGNMENT_ID" runat="server" /><asp:HiddenField ID="hid_PERSON_ID" runat="server" /><asp:HiddenField ID="hid_business_grp" runat="server" />
        <asp:HiddenField ID="hid_elem_type" runat="server" /><asp:HiddenField ID="hid_elem_lnk" runat="server" /><asp:HiddenField ID="hid_ELEMENT_ENTRY_ID" runat="server" /><asp:HiddenField ID="gid" runat="server" />
        <div class="row">
            <div class="col-sm-3 form-group"><label>Effective from</label>
                <asp:TextBox ID="txt_EFFECTIVE_START_DATE" runat="server" CssClass="form-control"></asp:TextBox>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator_txt_EFFECTIVE_START_DATE" runat="server" ControlToValidate="txt_EFFECTIVE_START_DATE" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
            <div class="col-sm-3 form-group"><label>Effective to</label>
                <asp:TextBox ID="txt_EFFECTIVE_END_DATE" runat="server" CssClass="form-control" ReadOnly="true"></asp:TextBox></div>
            <div class="col-sm-3 form-group"><label>Assignment number</label>
                <asp:TextBox ID="txt_ASSIGNMENT_NUMBER" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-3 form-group"><label>Attendance id</label>
                <asp:TextBox ID="txt_att_id" runat="server" CssClass="form-control"></asp:TextBox></div>
        </div>
        <div class="row">
            <div class="col-sm-3 form-group"><label>Organization</label>
                <asp:DropDownList ID="ddl_ORGANIZATION_ID" runat="server" CssClass="form-control"></asp:DropDownList>
                <asp:RequiredFieldValidator ID="Req_ddl_ORGANIZATION_ID" runat="server" ControlToValidate="ddl_ORGANIZATION_ID" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
            <div class="col-sm-3 form-group"><label>Job</label>
                <asp:DropDownList ID="ddl_JOB_ID" runat="server" CssClass="form-control"></asp:DropDownList>
                <asp:RequiredFieldValidator ID="Req_ddl_JOB_ID" runat="server" ControlToValidate="ddl_JOB_ID" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
            <div class="col-sm-3 form-group"><label>Position</label>
                <asp:DropDownList ID="ddl_POSITION_ID" runat="server" CssClass="form-control"></asp:DropDownList>
                <asp:RequiredFieldValidator ID="Req_ddl_POSITION_ID" runat="server" ControlToValidate="ddl_POSITION_ID" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
            <div class="col-sm-3 form-group"><label>Grade</label>
                <asp:DropDownList ID="ddl_GRADE_ID" runat="server" CssClass="form-control"></asp:DropDownList>
                <asp:RequiredFieldValidator ID="Req_ddl_GRADE_ID" runat="server" ControlToValidate="ddl_GRADE_ID" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
        </div>
        <div class="row">
            <div class="col-sm-3 form-group"><label>Location</label>
                <asp:DropDownList ID="ddl_LOCATION_ID" runat="server" CssClass="form-control"></asp:DropDownList>
                <asp:RequiredFieldValidator ID="Req_ddl_LOCATION_ID" runat="server" ControlToValidate="ddl_LOCATION_ID" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
            <div class="col-sm-3 form-group"><label>Payroll</label>
                <asp:DropDownList ID="ddl_PAYROLL_ID" runat="server" CssClass="form-control"></asp:DropDownList></div>
            <div class="col-sm-3 form-group"><label>Status</label>
                <asp:DropDownList ID="ddl_ASSIGNMENT_STATUS_TYPE_ID" runat="server" CssClass="form-control"></asp:DropDownList>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator_ddl_ASSIGNMENT_STATUS_TYPE_ID" runat="server" ControlToValidate="ddl_ASSIGNMENT_STATUS_TYPE_ID" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
            <div class="col-sm-3 form-group"><label>People group</label>
                <asp:DropDownList ID="ddl_PEOPLE_GROUP_ID" runat="server" CssClass="form-control"></asp:DropDownList></div>
        </div>
        <div class="row">
            <div class="col-sm-3 form-group"><label>Assignment category</label>
                <asp:DropDownList ID="ddl_assignment_cat" runat="server" CssClass="form-control"></asp:DropDownList></div>
            <div class="col-sm-3 form-group"><label>Employee category</label>
                <asp:DropDownList ID="ddl_emp_category" runat="server" CssClass="form-control"></asp:DropDownList></div>
            <div class="col-sm-3 form-group"><label>Vacancy</label>
                <asp:DropDownList ID="ddl_vacancy" runat="server" CssClass="form-control"></asp:DropDownList></div>
            <div class="col-sm-3 form-group"><label>Pay basis</label>
                <asp:DropDownList ID="ddl_PAY_BASIS_ID" runat="server" CssClass="form-control"></asp:DropDownList></div>
        </div>
        <div class="row">
            <div class="col-sm-4 form-group"><label>Supervisor</label>
                <div class="input-group"><asp:TextBox ID="txt_SupervisorName" runat="server" CssClass="form-control" ReadOnly="true"></asp:TextBox>
                <span class="input-group-btn"><button id="btn_lov_SUP" runat="server" type="button" class="btn btn-default" onserverclick="btn_lov_Click">...</button>
                <button id="btn_upd_sup" runat="server" type="button" class="btn btn-default" onserverclick="btn_upd_sup_Click">x</button></span></div>
                <asp:HiddenField ID="hid_sup_person_id" runat="server" /></div>
            <div class="col-sm-2 form-group"><label>Supervisor number</label>
                <asp:TextBox ID="txt_sup_workerno" runat="server" CssClass="form-control" ReadOnly="true"></asp:TextBox></div>
            <div class="col-sm-2 form-group"><label>Supervisor assignment</label>
                <asp:TextBox ID="txt_SUPERVISOR_ASSIGNMENT_ID" runat="server" CssClass="form-control" ReadOnly="true"></asp:TextBox></div>
            <div class="col-sm-4 form-group"><label>Remarks</label>
                <asp:TextBox ID="TextBox1" runat="server" CssClass="form-control"></asp:TextBox></div>
        </div>
        <div class="row">
            <div class="col-sm-2 form-group"><label>Probation period</label>
                <asp:TextBox ID="txt_PROBATION_PERIOD" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-2 form-group"><label>Unit</label>
                <asp:DropDownList ID="ddl_PROBATION_UNIT" runat="server" CssClass="form-control"></asp:DropDownList></div>
            <div class="col-sm-2 form-group"><label>Probation end</label>
                <asp:TextBox ID="txt_DATE_PROBATION_END" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-2 form-group"><label>Notice period</label>
                <asp:TextBox ID="txt_NOTICE_PERIOD" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-2 form-group"><label>Unit</label>
                <asp:DropDownList ID="ddl_NOTICE_PERIOD_UOM" runat="server" CssClass="form-control"></asp:DropDownList></div>
            <div class="col-sm-2 form-group"><label>Projected end</label>
                <asp:TextBox ID="txt_PROJECTED_ASSIGNMENT_END" runat="server" CssClass="form-control"></asp:TextBox></div>
        </div>
        <div class="row">
            <div class="col-sm-2 form-group"><label>Normal hours</label>
                <asp:TextBox ID="txt_NORMAL_HOURS" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-2 form-group"><label>Frequency</label>
                <asp:DropDownList ID="ddl_FREQUENCY" runat="server" CssClass="form-control"></asp:DropDownList></div>
            <div class="col-sm-2 form-group"><label>Start time</label>
                <asp:TextBox ID="txt_TIME_NORMAL_START" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-2 form-group"><label>Finish time</label>
                <asp:TextBox ID="txt_TIME_NORMAL_FINISH" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-2 form-group"><label>Salary review</label>
                <asp:TextBox ID="txt_SAL_REVIEW_PERIOD" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-2 form-group"><label>Review frequency</label>
                <asp:TextBox ID="txt_SAL_REVIEW_PERIOD_FREQUENCY" runat="server" CssClass="form-control"></asp:TextBox></div>
        </div>
        <div class="row">
            <div class="col-sm-2 form-group"><label>Performance review</label>
                <asp:TextBox ID="txt_PERF_REVIEW_PERIOD" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-2 form-group"><label>Review frequency</label>
                <asp:TextBox ID="txt_PERF_REVIEW_PERIOD_FREQUENCY" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-3 form-group"><label>Internal address</label>
                <asp:TextBox ID="txt_INTERNAL_ADDRESS_LINE" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-3 form-group"><label>Change reason</label>
                <asp:TextBox ID="txt_CHANGE_REASON" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="hidden form-group"><label></label>
                <asp:DropDownList ID="DropDownList14" runat="server" CssClass="form-control"></asp:DropDownList></div>
            <div class="hidden form-group"><label></label>
                <asp:DropDownList ID="DropDownList15" runat="server" CssClass="form-control"></asp:DropDownList></div>
        </div>
        <div class="row">
            <div class="col-sm-3 form-group"><label>&nbsp;</label><br /><asp:CheckBox ID="chk_PRIMARY_FLAG" runat="server" Text=" Primary" /></div>
            <div class="col-sm-3 form-group"><label>&nbsp;</label><br /><asp:CheckBox ID="chk_MANAGER_FLAG" runat="server" Text=" Manager" /></div>
            <div class="col-sm-3 form-group"><label>&nbsp;</label><br /><asp:CheckBox ID="chk_WORK_AT_HOME" runat="server" Text=" Works at home" /></div>
        </div>
        <div class="row"><div class="col-sm-12"><asp:Label ID="Label1" runat="server" Text="Costing"></asp:Label> <a id="btn_CostVal" runat="server" href="#"></a></div>
            <asp:Repeater ID="rpt_cost" runat="server" OnItemDataBound="rpt_cost_OnItemDataBound"><ItemTemplate>
                <div class="col-sm-3 form-group"><label><%# Eval("PROMPT") %></label>
                    <asp:HiddenField ID="hid_field_name" runat="server" Value='<%# Eval("COL_NAME") %>' />
                    <asp:HiddenField ID="hid_vs_name" runat="server" Value='<%# Eval("SEG_VALUE_SET") %>' />
                    <asp:HiddenField ID="hid_value" runat="server" Value='<%# Eval("value") %>' />
                    <asp:DropDownList ID="ddl_r_value" runat="server" CssClass="form-control"></asp:DropDownList></div>
            </ItemTemplate></asp:Repeater>
            <div class="col-sm-3 form-group"><label>Balance account</label>
                <asp:DropDownList ID="ddl_bal_account" runat="server" CssClass="form-control"></asp:DropDownList></div>
        </div>
        <div class="row">
            <asp:Repeater ID="add_info" runat="server"><ItemTemplate>
                <div class="col-sm-3 form-group"><label><%# Eval("PROMPT") %></label>
                    <asp:HiddenField ID="hid_field_name" runat="server" Value='<%# Eval("COL_NAME") %>' />
                    <asp:TextBox ID="txt_r_value" runat="server" CssClass="form-control" Text='<%# Eval("value") %>'></asp:TextBox></div>
            </ItemTemplate></asp:Repeater>
        </div>
        <asp:Button ID="btnSave" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btnSave_Click" />
        <a id="btn_modal_popup" runat="server" href="#" class="btn btn-primary" data-toggle="modal" data-target="#save_modal">Save</a>
        <a id="aCancel" runat="server" href="#" class="btn btn-default">Back</a>
        <asp:Button ID="Button1" runat="server" Text="Clear" CssClass="btn btn-default" CausesValidation="false" OnClick="Button3_Click" />
        <a id="btn_entries" runat="server" href="#" class="btn btn-default">Element entries</a> <a id="btn_end_emp" runat="server" href="#" class="btn btn-default">End employment</a> <a id="apro" runat="server" href="#" class="btn btn-default">Projects</a>
        <asp:Button ID="btn_other" runat="server" Text="Payment methods" CssClass="btn btn-default" CausesValidation="false" OnClick="btn_other_Click1" />
        <div id="div" runat="server"></div>
        <div id="save_modal" class="modal fade"><div class="modal-dialog"><div class="modal-content"><div class="modal-body">
            <p>Keep the old record as history, or correct it in place?</p>
            <asp:Button ID="btn_update" runat="server" Text="Update" CssClass="btn btn-primary" OnClick="btn_update_Click" />
            <asp:Button ID="btn_correct" runat="server" Text="Correct" CssClass="btn btn-default" OnClick="btnSave_Click" />
        </div></div></div></div>
    </div></asp:Panel>
</asp:Content>
