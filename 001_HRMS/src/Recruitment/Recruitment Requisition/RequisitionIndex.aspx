<%@ Page Title="Recruitment requisitions" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.Recruitment.Recruitment_Requisition.RequisitionIndex" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Recruitment requisitions</h3>
    <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
    <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
    <asp:Button ID="btn_addnew" runat="server" Text="Add new" CssClass="btn btn-primary" OnClick="btn_addnew_Click" />
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="GridView1_RowCommand" EmptyDataText="No requisitions.">
        <Columns>
            <asp:BoundField DataField="REQUESITION_HEADER_ID" HeaderText="No." />
            <asp:BoundField DataField="BUSINESS_GROUP_NAME" HeaderText="Business group" />
            <asp:BoundField DataField="REQUEST_DATE" HeaderText="Request date" />
            <asp:BoundField DataField="COMMENTS" HeaderText="Comments" />
            <asp:BoundField DataField="DUE_DATE" HeaderText="Due date" />
            <asp:BoundField DataField="REQUESTEE_USER_BY_NAME" HeaderText="Requested by" />
            <asp:BoundField DataField="STATUS" HeaderText="Status" />
            <asp:TemplateField><ItemTemplate><asp:HiddenField ID="hid_requesitionid" runat="server" Value='<%# Eval("REQUESITION_HEADER_ID") %>' /><asp:LinkButton ID="lnk_edit" runat="server" CommandName="gedit" Text="Edit" /></ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Content>
