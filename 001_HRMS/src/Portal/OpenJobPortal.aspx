<%@ Page Language="C#" AutoEventWireup="true" Inherits="HRMS.Portal.OpenJobPortal" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>HRMS - Candidate registration</title>
    <link rel="stylesheet" href="/node_modules/bootstrap/dist/css/bootstrap.min.css" />
</head>
<body>
<form id="form1" runat="server">
    <div class="container">
        <h2>Candidate registration <small><asp:LinkButton ID="lnk" runat="server" PostBackUrl="~/Portal/ViewJobs.aspx" Text="Jobs" /></small></h2>
        <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
        <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
        <asp:HiddenField ID="hid_acc" runat="server" />
        <div class="row">
            <div class="col-sm-3 form-group"><label>First name</label><asp:TextBox ID="txt_fname" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-3 form-group"><label>Last name</label><asp:TextBox ID="txt_lname" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-3 form-group"><label>E-mail</label><asp:TextBox ID="txt_email" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-3 form-group"><label>Mobile</label><asp:TextBox ID="txt_mob" runat="server" CssClass="form-control"></asp:TextBox></div>
        </div>
        <div class="row">
            <div class="col-sm-3 form-group"><label>Job</label><asp:DropDownList ID="ddl_job" runat="server" CssClass="form-control"></asp:DropDownList></div>
            <div class="col-sm-3 form-group"><label>Location</label><asp:DropDownList ID="ddl_loc" runat="server" CssClass="form-control"></asp:DropDownList></div>
        </div>
        <asp:Button ID="btn_sv" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btn_sv_Click" />
        <h4>Work experience <small><asp:LinkButton ID="lnk_add" runat="server" OnClick="lnk_add_Click" Text="Show" /></small></h4>
        <asp:Repeater ID="rpt_wrk_exp" runat="server">
            <ItemTemplate><div><%# Eval("JOB_TITLE") %> <%# Eval("COMPANY_NAME") %> <%# Eval("CITY_NAME") %> <%# Eval("FROM_DATE") %> <%# Eval("TO_DATE") %></div></ItemTemplate>
        </asp:Repeater>
        <asp:LinkButton ID="LinkButton1" runat="server" Visible="false" /><asp:LinkButton ID="LinkButton2" runat="server" Visible="false" /><asp:LinkButton ID="LinkButton3" runat="server" Visible="false" />
        <asp:GridView ID="GridView2" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="GridView2_RowCommand">
            <Columns>
                <asp:TemplateField HeaderText="Job title"><ItemTemplate><asp:HiddenField ID="hid_cnd_exp" runat="server" Value='<%# Eval("CANDIDATE_EXP_ID") %>' /><asp:TextBox ID="txt_job_title" runat="server" CssClass="form-control" Text='<%# Eval("JOB_TITLE") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="Company"><ItemTemplate><asp:TextBox ID="txt_cmp_nm" runat="server" CssClass="form-control" Text='<%# Eval("COMPANY_NAME") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="City"><ItemTemplate><asp:TextBox ID="txt_city" runat="server" CssClass="form-control" Text='<%# Eval("CITY_NAME") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="From"><ItemTemplate><asp:TextBox ID="txt_frm_dt" runat="server" CssClass="form-control" placeholder="yyyy-mm-dd" Text='<%# Eval("FROM_DATE") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="To"><ItemTemplate><asp:TextBox ID="txt_to_dt" runat="server" CssClass="form-control" placeholder="yyyy-mm-dd" Text='<%# Eval("TO_DATE") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="Description"><ItemTemplate><asp:TextBox ID="txt_desc" runat="server" CssClass="form-control" Text='<%# Eval("DESCRIPTION") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lnk_save" runat="server" CommandName="gadd" Text="Save" /></ItemTemplate></asp:TemplateField>
            </Columns>
        </asp:GridView>
        <h4>Education</h4>
        <asp:GridView ID="grd_edu" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="grd_edu_RowCommand">
            <Columns>
                <asp:TemplateField HeaderText="Level"><ItemTemplate><asp:HiddenField ID="hid_edu" runat="server" Value='<%# Eval("CANDIDATE_EDUCATION_ID") %>' /><asp:TextBox ID="txt_lvl_of_edu" runat="server" CssClass="form-control" Text='<%# Eval("LEVEL_OF_EDUCATION") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="Field of study"><ItemTemplate><asp:TextBox ID="txt_fld_of_stdy" runat="server" CssClass="form-control" Text='<%# Eval("FIELD_OF_STUDY") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="School"><ItemTemplate><asp:TextBox ID="txt_schol" runat="server" CssClass="form-control" Text='<%# Eval("SCHOOL") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="School location"><ItemTemplate><asp:TextBox ID="txt_schol_loc" runat="server" CssClass="form-control" Text='<%# Eval("SCHOOL_LOCATION") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="From"><ItemTemplate><asp:TextBox ID="txt_frm_dt" runat="server" CssClass="form-control" placeholder="yyyy-mm-dd" Text='<%# Eval("FROM_DATE") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="To"><ItemTemplate><asp:TextBox ID="txt_to_dt" runat="server" CssClass="form-control" placeholder="yyyy-mm-dd" Text='<%# Eval("TO_DATE") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lnk_save" runat="server" CommandName="gadd" Text="Save" /></ItemTemplate></asp:TemplateField>
            </Columns>
        </asp:GridView>
    </div>
</form>
</body>
</html>
