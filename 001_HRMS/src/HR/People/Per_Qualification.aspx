<%@ Page Title="Qualification" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.GL.Accounting_Calender.Per_Qualification" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Qualification</h3>
    <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
    <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
    <p><a id="home" runat="server" href="/HR/Dashboard/AdminDashboard.aspx">Home</a> / <a id="ppl_index" runat="server" href="#">People</a> / <a id="ppl" runat="server" href="#">Person</a> / Qualification</p>
    <div class="panel panel-default"><div class="panel-body">
        <asp:HiddenField ID="hid_qualification_id" runat="server" />
        <div class="row">
            <div class="col-sm-2 form-group"><label>Type</label>
                <asp:TextBox ID="txt_type" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-2 form-group"><label>Qualification type</label>
                <asp:TextBox ID="txt_qualification_type" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-4 form-group"><label>Title</label>
                <asp:TextBox ID="txt_title" runat="server" CssClass="form-control"></asp:TextBox>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator_txt_title" runat="server" ControlToValidate="txt_title" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
            <div class="col-sm-2 form-group"><label>Grade attained</label>
                <asp:TextBox ID="txt_grade" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-2 form-group"><label>Status</label>
                <asp:TextBox ID="txt_status" runat="server" CssClass="form-control"></asp:TextBox></div>
        </div>
        <div class="row">
            <div class="col-sm-2 form-group"><label>Start</label>
                <asp:TextBox ID="txt_strt_date" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-2 form-group"><label>End</label>
                <asp:TextBox ID="txt_end_date" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-2 form-group"><label>Awarded</label>
                <asp:TextBox ID="txt_awarded_date" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-2 form-group"><label>Projected completion</label>
                <asp:TextBox ID="txt_project_completion_date" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-2 form-group"><label>Group ranking</label>
                <asp:TextBox ID="txt_group_ranking" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-2 form-group"><label>Establishment</label>
                <asp:TextBox ID="txt_establishment" runat="server" CssClass="form-control"></asp:TextBox></div>
        </div>
        <div class="row">
            <div class="col-sm-3 form-group"><label>Awarding body</label>
                <asp:TextBox ID="txt_awarding_body" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-3 form-group"><label>Licence number</label>
                <asp:TextBox ID="txt_license_num" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-3 form-group"><label>Licence restrictions</label>
                <asp:TextBox ID="txt_restrictions" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-3 form-group"><label>Licence expiry</label>
                <asp:TextBox ID="txt_expiry_date" runat="server" CssClass="form-control"></asp:TextBox></div>
        </div>
        <div class="row">
            <div class="col-sm-2 form-group"><label>Fee</label>
                <asp:TextBox ID="txt_fee" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-2 form-group"><label>Currency</label>
                <asp:TextBox ID="txt_fee_currency" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-2 form-group"><label>Reimbursement</label>
                <asp:TextBox ID="txt_arngments" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-2 form-group"><label>Tuition method</label>
                <asp:TextBox ID="txt_tution_method" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-2 form-group"><label>Completed amount</label>
                <asp:TextBox ID="txt_completed_amount" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-2 form-group"><label>Total amount</label>
                <asp:TextBox ID="txt_total_amount" runat="server" CssClass="form-control"></asp:TextBox></div>
        </div>
        <div class="row">
            <div class="col-sm-2 form-group"><label>Training units</label>
                <asp:TextBox ID="txt_training_unit" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-2 form-group"><label>Professional body</label>
                <asp:TextBox ID="txt_body_name" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-2 form-group"><label>Membership no.</label>
                <asp:TextBox ID="txt_membership_no" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-2 form-group"><label>Membership category</label>
                <asp:TextBox ID="txt_membership_cat" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-4 form-group"><label>Information</label>
                <asp:TextBox ID="txt_information" runat="server" CssClass="form-control"></asp:TextBox></div>
        </div>
        <div class="row">
            <div class="col-sm-6 form-group"><label>Comments</label>
                <asp:TextBox ID="txt_comments" runat="server" CssClass="form-control"></asp:TextBox></div>
        </div>
        <div class="hidden"><asp:TextBox ID="txt_sub_paymnt_method" runat="server"></asp:TextBox><asp:TextBox ID="txt_qualification_id" runat="server"></asp:TextBox>
            <asp:TextBox ID="txt_fld" runat="server"></asp:TextBox><asp:TextBox ID="txt_sub_fld" runat="server"></asp:TextBox><asp:TextBox ID="txt_level_type" runat="server"></asp:TextBox>
            <asp:TextBox ID="txt_level" runat="server"></asp:TextBox><asp:TextBox ID="txt_credit_type" runat="server"></asp:TextBox><asp:TextBox ID="txt_credit" runat="server"></asp:TextBox></div>
        <asp:Button ID="btn_save" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btn_save_Click" />
        <asp:Button ID="btn_cancel" runat="server" Text="Back" CssClass="btn btn-default" OnClick="btn_cancel_Click" CausesValidation="false" />
        <h4><a id="file" runat="server" href="#">Documents</a></h4>
        <div class="row"><div class="col-sm-4"><asp:FileUpload ID="att_file" runat="server" /></div>
            <div class="col-sm-4"><asp:TextBox ID="txtatt_name" runat="server" CssClass="form-control" placeholder="Document name"></asp:TextBox>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator_txtatt_name" runat="server" ControlToValidate="txtatt_name" ErrorMessage="Required" Display="Dynamic" ForeColor="Red" ValidationGroup="att"></asp:RequiredFieldValidator></div>
            <div class="col-sm-2"><asp:Button ID="btn_att_save" runat="server" Text="Upload" CssClass="btn btn-default" OnClick="btn_att_save_Click" ValidationGroup="att" /></div></div>
        <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="GridView1_RowCommand">
            <Columns>
                <asp:BoundField DataField="att_id" HeaderText="ID" />
                <asp:TemplateField HeaderText="Document"><ItemTemplate><a href='<%# Eval("att_physical_file_path") %>'><%# Eval("att_name") %></a>
                    <asp:HiddenField ID="hid_file_path" runat="server" Value='<%# Eval("att_physical_file_path") %>' /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:LinkButton ID="lnk_download" runat="server" CommandArgument='<%# Eval("att_physical_file_path") %>' OnClick="DownloadFile" Text="Download" CausesValidation="false"></asp:LinkButton> |
                        <asp:LinkButton ID="lnk_delete" runat="server" CommandName="gDelete" Text="Delete" CausesValidation="false" OnClientClick="return confirm('Delete this document?');"></asp:LinkButton>
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
    </div></div>
</asp:Content>
