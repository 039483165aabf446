<%@ Page Title="Employee information" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.HR.People.employee_information" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Employee information</h3>
    <asp:GridView ID="grd" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed">
        <Columns>
            <asp:BoundField DataField="EMPLOYEE_NUMBER" HeaderText="Number" />
            <asp:BoundField DataField="FULL_NAME" HeaderText="Name" />
            <asp:BoundField DataField="ORGANIZATION" HeaderText="Organization" />
            <asp:BoundField DataField="JOB" HeaderText="Job" />
            <asp:BoundField DataField="POSITION" HeaderText="Position" />
            <asp:BoundField DataField="GRADE" HeaderText="Grade" />
            <asp:BoundField DataField="LOCATION" HeaderText="Location" />
            <asp:BoundField DataField="SUPERVISOR" HeaderText="Supervisor" />
            <asp:BoundField DataField="HIRE_DATE" HeaderText="Hired" />
            <asp:BoundField DataField="EMAIL_ADDRESS" HeaderText="E-mail" />
        </Columns>
    </asp:GridView>
</asp:Content>
