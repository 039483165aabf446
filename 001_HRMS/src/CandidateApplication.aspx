<%@ Page Title="Candidate screening" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.CandidateApp" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="scriptManager" runat="server"></asp:ScriptManager>
    <h3>Candidate screening</h3>
    <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
    <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
    <div class="row"><div class="col-sm-4 form-group"><label>Requisition</label><asp:DropDownList ID="ddl_req" runat="server" CssClass="form-control" AutoPostBack="true" OnSelectedIndexChanged="ddl_req_SelectedIndexChanged"></asp:DropDownList></div><div class="col-sm-4 form-group"><label>Action</label><asp:DropDownList ID="ddl_action" runat="server" CssClass="form-control" AutoPostBack="true" OnSelectedIndexChanged="ddl_action_SelectedIndexChanged"></asp:DropDownList></div><div class="col-sm-2"><br /><asp:Button ID="btn_vw" runat="server" Text="View" CssClass="btn btn-default" OnClick="btn_vw_Click" /></div></div>
    <div class="row">
        <div class="col-sm-3 form-group"><label>Position</label><asp:DropDownList ID="ddl_pos" runat="server" CssClass="form-control"></asp:DropDownList></div>
        <div class="col-sm-3 form-group"><label>Source</label><asp:DropDownList ID="ddl_src_type" runat="server" CssClass="form-control"></asp:DropDownList></div>
        <div class="col-sm-3 form-group"><label>From</label><asp:TextBox ID="txt_date_frm" runat="server" CssClass="form-control" placeholder="dd-mm-yyyy"></asp:TextBox></div>
        <div class="col-sm-3 form-group"><label>To</label><asp:TextBox ID="txt_date_to" runat="server" CssClass="form-control" placeholder="dd-mm-yyyy"></asp:TextBox></div>
    </div>
    <asp:Repeater ID="rpt_candidate_dtl" runat="server" OnItemDataBound="rpt_candidate_dtl_ItemDataBound">
        <ItemTemplate>
            <div class="well well-sm">
                <asp:HiddenField ID="vacancyID" runat="server" Value='<%# Eval("VACANCY_APPLY_ID") %>' /><asp:HiddenField ID="hid_city" runat="server" Value='<%# Eval("CITY_ID") %>' /><asp:HiddenField ID="hid_pos" runat="server" Value='<%# Eval("POSITION_ID") %>' /><asp:HiddenField ID="hid_requisition" runat="server" Value='<%# Eval("REQUESITION_HEADER_ID") %>' /><asp:HiddenField ID="hid_pln_hdr" runat="server" Value='<%# Eval("REC_PLAN_HEADER_ID") %>' />
                <b><%# Eval("NAME") %></b> &middot; <%# Eval("POSITION") %> &middot; <%# Eval("CITY_NAME") %> &middot; applied <%# Eval("APPLY_DATE") %>
                <asp:GridView ID="grd_candidate_dtl_valus" runat="server" AutoGenerateColumns="false" CssClass="table table-condensed">
                    <Columns>
                        <asp:BoundField DataField="DATE_OF_BIRTH" HeaderText="Born" /><asp:BoundField DataField="EMAIL" HeaderText="E-mail" /><asp:BoundField DataField="MOBILE_NO" HeaderText="Mobile" />
                        <asp:BoundField DataField="CURRENT_GROSS_SALARY" HeaderText="Salary" /><asp:BoundField DataField="EXPECTED_SALARY" HeaderText="Expected" /><asp:BoundField DataField="NOTICE_PERIOD" HeaderText="Notice" />
                        <asp:TemplateField HeaderText="CV"><ItemTemplate><asp:HyperLink ID="lnk_cv" runat="server" Text="View CV" Target="_blank" NavigateUrl='<%# "/Recruitment/CandidateApplied/ViewCV.aspx?id=" + HRMS.Global.Encrypt(Eval("CV").ToString()) %>' /></ItemTemplate></asp:TemplateField>
                    </Columns>
                </asp:GridView>
                <asp:GridView ID="grd_fac" runat="server" AutoGenerateColumns="false" CssClass="table table-condensed">
                    <Columns>
                        <asp:TemplateField HeaderText="Factor"><ItemTemplate><asp:HiddenField ID="hid_factor" runat="server" Value='<%# Eval("FACTOR_ID") %>' /><%# Eval("TITLE") %></ItemTemplate></asp:TemplateField>
                        <asp:BoundField DataField="TOTAL_MARKS" HeaderText="Total" /><asp:BoundField DataField="PASSING_MARKS" HeaderText="Passing" />
                        <asp:TemplateField HeaderText="Marks"><ItemTemplate><asp:TextBox ID="txt_mrk_obt" runat="server" CssClass="form-control"></asp:TextBox></ItemTemplate></asp:TemplateField>
                    </Columns>
                </asp:GridView>
                <div class="row"><div class="col-sm-3"><asp:DropDownList ID="ddl_status" runat="server" CssClass="form-control"></asp:DropDownList></div>
                <div class="col-sm-6"><asp:TextBox ID="txt_comment" runat="server" CssClass="form-control" placeholder="Comments"></asp:TextBox></div>
                <div class="col-sm-3"><asp:Button ID="btn_save_vac_dtl" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btn_save_vac_dtl_Click" /></div></div>
            </div>
        </ItemTemplate>
    </asp:Repeater>
</asp:Content>
