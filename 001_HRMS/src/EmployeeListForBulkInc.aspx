<%@ Page Title="Bulk Salary Increment" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.EmployeeListForBulkInc" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Salary increment of the employees who joined in the working date's month</h3>
    <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
    <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="GridView1_RowCommand">
        <Columns>
            <asp:BoundField DataField="PERSON_ID" HeaderText="Person" />
            <asp:BoundField DataField="ASSIGNMENT_ID" HeaderText="Assignment" />
            <asp:BoundField DataField="EMPLOYEE_NUMBER" HeaderText="Employee No" />
            <asp:BoundField DataField="Name" HeaderText="Name" />
            <asp:BoundField DataField="Grade" HeaderText="Grade" />
            <asp:BoundField DataField="DOJ" HeaderText="Joined" />
            <asp:BoundField DataField="DATE_OF_BIRTH" HeaderText="Born" />
            <asp:BoundField DataField="ELEMENT_TYPE_ID" HeaderText="Element" />
            <asp:BoundField DataField="ELEMENT_LINK_ID" HeaderText="Link" />
            <asp:BoundField DataField="SalValue" HeaderText="New Salary" />
            <asp:BoundField DataField="EFFECTIVE_START_DATE" HeaderText="From" DataFormatString="{0:dd-MM-yyyy}" />
            <asp:BoundField DataField="ELEMENT_ENTRY_ID" HeaderText="Entry" />
        </Columns>
    </asp:GridView>
    <p><asp:Button ID="btn_proces" runat="server" Text="Process" CssClass="btn btn-primary" OnClick="btn_proces_Click" /></p>
</asp:Content>
