<%@ Page Language="C#" AutoEventWireup="true" Inherits="HRMS.Portal.ViewJobs" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>HRMS - Jobs</title>
    <link rel="stylesheet" href="/node_modules/bootstrap/dist/css/bootstrap.min.css" />
</head>
<body>
<form id="form1" runat="server">
    <div class="container">
        <h2>Jobs <small><asp:Label ID="lbl_date" runat="server"></asp:Label></small> <asp:LinkButton ID="lnk" runat="server" PostBackUrl="~/Portal/OpenJobPortal.aspx" Text="Register" CausesValidation="false" /></h2>
        <div class="row">
            <div class="col-sm-4 form-group"><asp:Label ID="Label2" runat="server" Text="Job"></asp:Label><asp:DropDownList ID="ddl_job" runat="server" CssClass="form-control"></asp:DropDownList></div>
            <div class="col-sm-4 form-group"><asp:Label ID="Label3" runat="server" Text="City"></asp:Label><asp:DropDownList ID="ddl_loc" runat="server" CssClass="form-control"></asp:DropDownList></div>
            <div class="col-sm-4 form-group"><br /><asp:Button ID="btn_search" runat="server" Text="Search" CssClass="btn btn-primary" OnClick="btn_search_Click" CausesValidation="false" /></div>
        </div>
        <asp:Repeater ID="rpt_jobs" runat="server" OnItemDataBound="rpt_jobs_ItemDataBound">
            <ItemTemplate><div class="well well-sm"><asp:HiddenField ID="bg_id" runat="server" Value='<%# Eval("BUSINESS_GROUP_ID") %>' /><asp:LinkButton ID="lnk_title" runat="server" OnClick="lnk_title_Click" CommandArgument='<%# Eval("POSITION_ID") %>' CommandName='<%# Eval("CITY_ID") %>' Text='<%# Eval("Job_Title") %>' CausesValidation="false" /> &middot; <%# Eval("LOCATION") %> &middot; apply before <%# Eval("POSITION_DUE_DATE") %></div></ItemTemplate>
        </asp:Repeater>
        <div id="pnl_dtl" runat="server" visible="false" class="panel panel-default">
            <div class="panel-heading"><b><asp:Label ID="lbl_job_title" runat="server"></asp:Label></b> <asp:Label ID="lbl_sal" runat="server"></asp:Label></div>
            <div class="panel-body">
                <asp:HiddenField ID="hid_position" runat="server" /><asp:HiddenField ID="hid_req" runat="server" /><asp:HiddenField ID="hid_vac" runat="server" />
                <p><asp:Label ID="lbl_desc" runat="server"></asp:Label></p>
                <asp:ListView ID="ListView1" runat="server"><LayoutTemplate><ul><asp:PlaceHolder ID="itemPlaceholder" runat="server" /></ul></LayoutTemplate><ItemTemplate><li><%# Eval("DESCRIPTION") %></li></ItemTemplate></asp:ListView>
                <p>Career level: <asp:Label ID="lbl_career" runat="server"></asp:Label> &middot; Work hours: <asp:Label ID="lbl_wrk_hr" runat="server"></asp:Label> &middot; Vacancies: <asp:Label ID="lbl_no_vac" runat="server"></asp:Label> &middot; Gender: <asp:Label ID="lbl_gender" runat="server"></asp:Label></p>
                <p>Education: <asp:Label ID="lbl_education" runat="server"></asp:Label> &middot; Travel: <asp:Label ID="lbl_trvl_req" runat="server"></asp:Label> &middot; Shift: <asp:Label ID="lbl_job_shft" runat="server"></asp:Label> &middot; Apply before: <asp:Label ID="lbl_lst_doa" runat="server"></asp:Label> &middot; <asp:Label ID="lbl_loc" runat="server"></asp:Label></p>
                <asp:Button ID="btn_apply" runat="server" Text="Apply with an account" CssClass="btn btn-default" OnClick="btn_apply_Click" CausesValidation="false" />
                <h4><asp:Label ID="lbl" runat="server" Text="Apply"></asp:Label></h4>
                <div id="div1" runat="server" visible="false" class="alert alert-danger">The CV may be 512 KB at most.</div>
                <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
                <div class="row">
                    <div class="col-sm-3 form-group"><label>First name</label><asp:TextBox ID="txt_fname" runat="server" CssClass="form-control"></asp:TextBox><asp:RequiredFieldValidator ID="req_txt_name" runat="server" ControlToValidate="txt_fname" ErrorMessage="Required" CssClass="text-danger" Display="Dynamic" /></div>
                    <div class="col-sm-3 form-group"><label>Last name</label><asp:TextBox ID="txt_lname" runat="server" CssClass="form-control"></asp:TextBox><asp:RequiredFieldValidator ID="Req_txt_email" runat="server" ControlToValidate="txt_lname" ErrorMessage="Required" CssClass="text-danger" Display="Dynamic" /></div>
                    <div class="col-sm-3 form-group"><label>Date of birth</label><asp:TextBox ID="txt_dob" runat="server" CssClass="form-control" placeholder="yyyy-mm-dd"></asp:TextBox><asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txt_dob" ErrorMessage="Required" CssClass="text-danger" Display="Dynamic" /></div>
                    <div class="col-sm-3 form-group"><label>Mobile</label><asp:TextBox ID="txt_mob" runat="server" CssClass="form-control"></asp:TextBox><asp:RequiredFieldValidator ID="Req_txt_emp" runat="server" ControlToValidate="txt_mob" ErrorMessage="Required" CssClass="text-danger" Display="Dynamic" /></div>
                </div>
                <div class="row">
                    <div class="col-sm-3 form-group"><label>E-mail</label><asp:TextBox ID="txt_email" runat="server" CssClass="form-control"></asp:TextBox><asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="txt_email" ErrorMessage="Required" CssClass="text-danger" Display="Dynamic" /></div>
                    <div class="col-sm-3 form-group"><label>Current salary</label><asp:TextBox ID="txt_curr_sal" runat="server" CssClass="form-control"></asp:TextBox><asp:RequiredFieldValidator ID="Req_txt_cmp_name" runat="server" ControlToValidate="txt_curr_sal" ErrorMessage="Required" CssClass="text-danger" Display="Dynamic" /></div>
                    <div class="col-sm-3 form-group"><label>Expected salary</label><asp:TextBox ID="txt_exp_sal" runat="server" CssClass="form-control"></asp:TextBox><asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txt_exp_sal" ErrorMessage="Required" CssClass="text-danger" Display="Dynamic" /></div>
                    <div class="col-sm-3 form-group"><label>Notice period (days)</label><asp:TextBox ID="txt_notice_pr" runat="server" CssClass="form-control"></asp:TextBox><asp:RequiredFieldValidator ID="Req_txt_cmp_cat" runat="server" ControlToValidate="txt_notice_pr" ErrorMessage="Required" CssClass="text-danger" Display="Dynamic" /></div>
                </div>
                <div class="form-group"><label>CV (.pdf or .docx)</label><asp:FileUpload ID="FileUpload1" runat="server" /><asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="FileUpload1" ErrorMessage="Required" CssClass="text-danger" Display="Dynamic" /></div>
                <asp:Button ID="btn_save" runat="server" Text="Send application" CssClass="btn btn-primary" OnClick="btn_save_Click" />
            </div>
        </div>
    </div>
</form>
</body>
</html>
