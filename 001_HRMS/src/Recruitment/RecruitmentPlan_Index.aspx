<%@ Page Title="Recruitment plans" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.Recruitment.RecruitmentPlan_Index" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Recruitment plans</h3>
    <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
            <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
    <asp:Button ID="btn_addnew" runat="server" Text="Add new" CssClass="btn btn-primary" OnClick="btn_addnew_Click" />
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="GridView1_RowCommand" EmptyDataText="No recruitment plans.">
        <Columns>
            <asp:BoundField DataField="PLAN_NAME" HeaderText="Plan" />
            <asp:BoundField DataField="BUSINESS_GROUP_NAME" HeaderText="Business group" />
            <asp:BoundField DataField="CREATION_DATE" HeaderText="Plan date" />
            <asp:BoundField DataField="ESTIMATED_START_DATE" HeaderText="Estimated start" />
            <asp:BoundField DataField="ESTIMATED_END_DATE" HeaderText="Estimated end" />
            <asp:TemplateField><ItemTemplate><asp:HiddenField ID="Hid_REC_PLAN_HEADER_ID" runat="server" Value='<%# Eval("REC_PLAN_HEADER_ID") %>' /><asp:LinkButton ID="lnk_edit" runat="server" CommandName="gedit" Text="Edit" /></ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Content>
