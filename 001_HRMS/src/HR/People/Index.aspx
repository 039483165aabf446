<%@ Page Title="People" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.HR_per_all_Index" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>People <a id="aNew" runat="server" href="#" class="btn btn-primary btn-sm">New</a></h3>
    <div id="divMessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
    <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
    <asp:GridView ID="grd" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="grd_RowCommand">
        <Columns>
            <asp:BoundField DataField="EMPLOYEE_NUMBER" HeaderText="Number" />
            <asp:BoundField DataField="FULL_NAME" HeaderText="Name" />
            <asp:BoundField DataField="PERSON_TYPE" HeaderText="Person type" />
            <asp:BoundField DataField="SEX" HeaderText="Sex" />
            <asp:BoundField DataField="START_DATE" HeaderText="Hired" />
            <asp:BoundField DataField="EMAIL_ADDRESS" HeaderText="E-mail" />
            <asp:TemplateField>
                <ItemTemplate><a id="lnk_edit" href='PER_ALL_PEOPLE.aspx?id=<%# HRMS.Global.Encrypt(Eval("PERSON_ID").ToString()) %>'>Edit</a></ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Content>
