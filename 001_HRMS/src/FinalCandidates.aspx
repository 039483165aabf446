<%@ Page Title="Final candidates" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.FinalCandidates" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Final candidates</h3>
    <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
    <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
    <asp:GridView ID="GridView2" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="GridView2_RowCommand">
        <Columns>
            <asp:TemplateField HeaderText="Candidate"><ItemTemplate><asp:HiddenField ID="hid_candidate" runat="server" Value='<%# Eval("CANDIDATE_ID") %>' /><asp:HiddenField ID="hid_vac" runat="server" Value='<%# Eval("VACANCY_APPLY_ID") %>' /><asp:HiddenField ID="hid_pos" runat="server" Value='<%# Eval("POSITION_ID") %>' /><asp:HiddenField ID="hid_city" runat="server" Value='<%# Eval("CITY") %>' /><asp:HiddenField ID="hid_bg" runat="server" Value='<%# Eval("BUSINESS_GROUP_ID") %>' /><asp:HiddenField ID="hid_fname" runat="server" Value='<%# Eval("FIRST_NAME") %>' /><asp:HiddenField ID="hid_lname" runat="server" Value='<%# Eval("LAST_NAME") %>' /><asp:HiddenField ID="hid_dob" runat="server" Value='<%# Eval("DATE_OF_BIRTH") %>' /><asp:HiddenField ID="hid_email" runat="server" Value='<%# Eval("EMAIL") %>' /><asp:HiddenField ID="hid_cntry" runat="server" Value='<%# Eval("NATIONALITY") %>' /><asp:Label ID="lbl_candidate_name" runat="server" Text='<%# Eval("NAME") %>'></asp:Label></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="Position"><ItemTemplate><asp:Label ID="lbl_pos" runat="server" Text='<%# Eval("POSITION") %>'></asp:Label></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="Offer date"><ItemTemplate><asp:TextBox ID="txt_ofr_date" runat="server" CssClass="form-control" placeholder="dd-mm-yyyy" Text='<%# Eval("OFFER_DATE") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="Accepted on"><ItemTemplate><asp:TextBox ID="txt_ofr_acp_date" runat="server" CssClass="form-control" placeholder="dd-mm-yyyy" Text='<%# Eval("OFFER_ACCEPTANCE_DATE") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="Joins on"><ItemTemplate><asp:TextBox ID="txt_doj" runat="server" CssClass="form-control" placeholder="dd-mm-yyyy" Text='<%# Eval("DATE_OF_JOINING") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
            <asp:BoundField DataField="STATUS" HeaderText="Status" />
            <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lnk_add" runat="server" CommandName="gadd" Text="Save" />
                <asp:Button ID="btn_prnt_ofr_ltr" runat="server" Text="Offer letter" CssClass="btn btn-default btn-xs" OnClick="btn_prnt_ofr_ltr_Click" />
                <asp:Button ID="btn_cr_emp" runat="server" Text="Create employee" CssClass="btn btn-primary btn-xs" OnClick="btn_cr_emp_Click" Visible='<%# Eval("STATUS").ToString() == "Offered" %>' /></ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Content>
