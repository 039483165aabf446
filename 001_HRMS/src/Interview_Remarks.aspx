<%@ Page Title="Interview remarks" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.Interview_Remarks" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Candidates for interview</h3>
    <asp:Repeater ID="rpt_Int_candidate" runat="server" OnItemDataBound="rpt_Int_candidate_ItemDataBound">
        <ItemTemplate>
            <div class="well well-sm"><asp:HiddenField ID="vacancyID" runat="server" Value='<%# Eval("VACANCY_APPLY_ID") %>' />
                <b><%# Eval("NAME") %></b> &middot; <%# Eval("POSITION") %> &middot; <%# Eval("CITY_NAME") %>
                <asp:GridView ID="grd_fac" runat="server" AutoGenerateColumns="false" CssClass="table table-condensed">
                    <Columns><asp:BoundField DataField="TITLE" HeaderText="Factor" /><asp:BoundField DataField="TOTAL_MARKS" HeaderText="Total" /><asp:BoundField DataField="PASSING_MARKS" HeaderText="Passing" /></Columns>
                </asp:GridView>
            </div>
        </ItemTemplate>
    </asp:Repeater>
</asp:Content>
