<%@ Page Title="Approval assignments" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.Purcahsing.ApprovalAssignment_Index" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Approval assignments</h3>
    <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
    <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
    <asp:Button ID="btn_addnew" runat="server" Text="Add new" CssClass="btn btn-primary" OnClick="btn_addnew_Click" />
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="GridView1_RowCommand" EmptyDataText="No approval assignments.">
        <Columns>
            <asp:BoundField DataField="OpUnit" HeaderText="Operating unit" />
            <asp:BoundField DataField="Position" HeaderText="Position" />
            <asp:BoundField DataField="Job" HeaderText="Job" />
            <asp:BoundField DataField="ORGANIZATION" HeaderText="Organization" />
            <asp:BoundField DataField="Groups" HeaderText="Approval group" />
            <asp:BoundField DataField="START_DATE" HeaderText="From" />
            <asp:BoundField DataField="END_DATE" HeaderText="To" />
            <asp:TemplateField><ItemTemplate><asp:HiddenField ID="hid_Assign" runat="server" Value='<%# Eval("Code") %>' /><asp:LinkButton ID="lnk_edit" runat="server" CommandName="gedit" Text="Edit" /></ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Content>
