<%@ Page Title="My leave" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.ESS.leave_status_index" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>My leave requests <asp:Button ID="btn_addnew" runat="server" Text="Apply for leave" CssClass="btn btn-primary btn-sm pull-right" OnClick="btn_addnew_Click" /></h3>
    <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
    <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="GridView1_RowCommand" EmptyDataText="No leave request.">
        <Columns>
            <asp:BoundField DataField="ABSENCE_ATTENDANCE_ID" HeaderText="Id" />
            <asp:BoundField DataField="LEAVE_TYPE" HeaderText="Leave type" />
            <asp:BoundField DataField="category" HeaderText="Category" />
            <asp:BoundField DataField="start_date" HeaderText="From" />
            <asp:BoundField DataField="end_date" HeaderText="To" />
            <asp:BoundField DataField="ABSENCE_DAYS" HeaderText="Days" />
            <asp:BoundField DataField="status" HeaderText="Status" />
            <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lnk_edit" runat="server" CommandName="gedit" ToolTip="Edit"><i class="fa fa-pencil"></i></asp:LinkButton></ItemTemplate></asp:TemplateField>
            <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lnk_delete" runat="server" CommandName="gdlt" ToolTip="Delete" OnClientClick="return confirm('Delete this request?');"><i class="fa fa-trash"></i></asp:LinkButton></ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Content>
