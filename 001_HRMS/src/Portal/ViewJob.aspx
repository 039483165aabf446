<%@ Page Language="C#" AutoEventWireup="true" Inherits="HRMS.Portal.ViewJob" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>HRMS - Vacancies</title>
    <link rel="stylesheet" href="/node_modules/bootstrap/dist/css/bootstrap.min.css" />
    <script>function openModalpopup() { document.getElementById('jobDetail').style.display = 'block'; }</script>
</head>
<body>
<form id="form1" runat="server">
    <div class="container">
        <h2>Vacancies</h2>
        <div id="divMessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
        <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
        <asp:HiddenField ID="hidPopup" runat="server" /><asp:HiddenField ID="hid_pos_text" runat="server" /><asp:HiddenField ID="hid_position" runat="server" /><asp:HiddenField ID="hid_req" runat="server" />
        <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="GridView1_RowCommand" EmptyDataText="No vacancies.">
            <Columns>
                <asp:TemplateField HeaderText="Job"><ItemTemplate><asp:HiddenField ID="hid_pos_id" runat="server" Value='<%# Eval("POSITION_ID") %>' /><asp:HiddenField ID="hid_job_tit" runat="server" Value='<%# Eval("Job_Title") %>' /><asp:LinkButton ID="lbDetail" runat="server" OnClick="lbDetail_Click" data-myData='<%# Eval("REQUESITION_HEADER_ID") %>' data-ID='<%# Eval("POSITION_ID") %>' CommandName='<%# Eval("REQUESITION_HEADER_ID") %>' Text='<%# Eval("Job_Title") %>' /></ItemTemplate></asp:TemplateField>
                <asp:BoundField DataField="LOCATION" HeaderText="Location" />
                <asp:BoundField DataField="NO_OF_VACANCIES" HeaderText="Vacancies" />
                <asp:BoundField DataField="POSITION_DUE_DATE" HeaderText="Apply before" />
            </Columns>
        </asp:GridView>
        <div id="jobDetail" class="panel panel-default" style="display: none">
            <div class="panel-heading"><b><span id="lbl_JobCategory" runat="server"></span></b> <span id="lbl_JobID" runat="server"></span></div>
            <div class="panel-body">
                <p>Career level: <span id="lbl_CarrerLvl" runat="server"></span> &middot; Work hours: <span id="lbl_WorkHours" runat="server"></span> &middot; Vacancies: <span id="lbl_NoOfVacancies" runat="server"></span></p>
                <p>Gender: <span id="lbl_Gender" runat="server"></span> &middot; Age: <span id="lbl_MinAge" runat="server"></span> - <span id="lbl_MaxAge" runat="server"></span> &middot; Education: <span id="lbl_MaxEducation" runat="server"></span></p>
                <p>Travel: <span id="lbl_ReqTravel" runat="server"></span> &middot; Shift: <span id="lbl_JobShift" runat="server"></span> &middot; Apply before: <span id="lbl_LastDateApply" runat="server"></span> &middot; <span id="lbl_Location" runat="server"></span></p>
                <asp:Button ID="btn_app" runat="server" Text="Apply" CssClass="btn btn-primary" OnClick="btn_app_Click" />
            </div>
        </div>
    </div>
</form>
</body>
</html>
