<%@ Page Title="Ended employments" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.End_Employeement_Index" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Ended employments</h3>
    <div id="divMessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
    <asp:GridView ID="grd" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="grd_RowCommand">
        <Columns>
            <asp:TemplateField><ItemTemplate><asp:HiddenField ID="hid_bg" runat="server" Value='<%# Eval("BUSINESS_GROUP_ID") %>' /><asp:HiddenField ID="hid_pr" runat="server" Value='<%# Eval("PERSON_ID") %>' />
                <asp:LinkButton ID="lnk_reverse" runat="server" CommandName="gEdit" Text="Reverse" OnClientClick="return confirm('Reverse this termination?');"></asp:LinkButton></ItemTemplate></asp:TemplateField>
            <asp:BoundField DataField="PERIOD_OF_SERVICE_ID" HeaderText="ID" />
            <asp:BoundField DataField="EMPLOYEE_NUMBER" HeaderText="Number" />
            <asp:BoundField DataField="FULL_NAME" HeaderText="Employee" />
            <asp:BoundField DataField="DATE_START" HeaderText="Hired" />
            <asp:BoundField DataField="ACTUAL_TERMINATION_DATE" HeaderText="Terminated" />
            <asp:BoundField DataField="LEAVING_REASON" HeaderText="Reason" />
            <asp:BoundField DataField="ACCEPTED_BY" HeaderText="Accepted by" />
        </Columns>
    </asp:GridView>
</asp:Content>
