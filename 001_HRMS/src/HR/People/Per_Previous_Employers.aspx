<%@ Page Title="Previous employer" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.GL.Accounting_Calender.Per_Previous_Employers" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Previous employer</h3>
    <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
    <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
    <p><a id="home" runat="server" href="/HR/Dashboard/AdminDashboard.aspx">Home</a> / <a id="ppl_index" runat="server" href="#">People</a> / <a id="ppl" runat="server" href="#">Person</a> / Previous employer</p>
    <div class="panel panel-default"><div class="panel-body">
        <asp:HiddenField ID="hid_Previous_employer_id" runat="server" />
        <div class="row">
            <div class="col-sm-4 form-group"><label>Employer</label>
                <asp:TextBox ID="txt_employer_name" runat="server" CssClass="form-control"></asp:TextBox>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator_txt_employer_name" runat="server" ControlToValidate="txt_employer_name" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
            <div class="col-sm-3 form-group"><label>Country</label>
                <asp:DropDownList ID="ddl_cntry" runat="server" CssClass="form-control"></asp:DropDownList></div>
            <div class="col-sm-2 form-group"><label>Type</label>
                <asp:DropDownList ID="ddl_type" runat="server" CssClass="form-control"></asp:DropDownList></div>
            <div class="col-sm-2 form-group"><label>Sub-type</label>
                <asp:DropDownList ID="ddl_subtype" runat="server" CssClass="form-control"></asp:DropDownList></div>
        </div>
        <div class="row">
            <div class="col-sm-6 form-group"><label>Address</label>
                <asp:TextBox ID="txt_address" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-6 form-group"><label>Description</label>
                <asp:TextBox ID="txt_description" runat="server" CssClass="form-control"></asp:TextBox></div>
        </div>
        <div class="row">
            <div class="col-sm-2 form-group"><label>From (dd-mm-yyyy)</label>
                <asp:TextBox ID="txt_strt_date" runat="server" CssClass="form-control"></asp:TextBox>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator_txt_strt_date" runat="server" ControlToValidate="txt_strt_date" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
            <div class="col-sm-2 form-group"><label>To</label>
                <asp:TextBox ID="txt_end_date" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-1 form-group"><label>Years</label>
                <asp:TextBox ID="txt_year" runat="server" CssClass="form-control" ReadOnly="true"></asp:TextBox></div>
            <div class="col-sm-1 form-group"><label>Months</label>
                <asp:TextBox ID="txt_month" runat="server" CssClass="form-control" ReadOnly="true"></asp:TextBox></div>
            <div class="col-sm-1 form-group"><label>Days</label>
                <asp:TextBox ID="txt_days" runat="server" CssClass="form-control" ReadOnly="true"></asp:TextBox></div>
            <div class="col-sm-3 form-group"><label>Further information</label>
                <asp:TextBox ID="txt_further_info" runat="server" CssClass="form-control"></asp:TextBox></div>
            <div class="col-sm-2 form-group"><label>&nbsp;</label><br /><asp:CheckBox ID="chkbox_assignment" runat="server" Text=" All assignments" /></div>
        </div>
        <asp:Button ID="btn_save" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btn_save_Click" />
        <a id="btn_cancel" runat="server" href="#" class="btn btn-default">Back</a>
        <h4>Previous jobs <asp:Button ID="btn_addnew_dtl" runat="server" Text="New job" CssClass="btn btn-default btn-sm" OnClick="btn_addnew_dtl_Click" CausesValidation="false" /></h4>
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="GridView1_RowCommand">
        <Columns>
            <asp:BoundField DataField="PREVIOUS_JOB_ID" HeaderText="ID" />
            <asp:BoundField DataField="JOB_NAME" HeaderText="Job" />
            <asp:BoundField DataField="EMPLOYMENT_CATEGORY" HeaderText="Category" />
            <asp:BoundField DataField="START_DATE" HeaderText="From" />
            <asp:BoundField DataField="END_DATE" HeaderText="To" />
            <asp:BoundField DataField="PERIOD" HeaderText="Period" />
            <asp:TemplateField>
                <ItemTemplate>
                    <asp:LinkButton ID="lnk_edit" runat="server" CommandName="gEdit" Text="Edit" CausesValidation="false"></asp:LinkButton> |
                    <asp:LinkButton ID="lnk_delete" runat="server" CommandName="gDelete" Text="Delete" CausesValidation="false" OnClientClick="return confirm('Delete this record?');"></asp:LinkButton>
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    </div></div>
</asp:Content>
