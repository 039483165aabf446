<%@ Page Title="Previous employers" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.GL.Accounting_Calender.Per_previous_employer_Index" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Previous employers</h3>
    <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
    <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
    <p><a id="home" runat="server" href="/HR/Dashboard/AdminDashboard.aspx">Home</a> / <a id="ppl_index" runat="server" href="#">People</a> / Previous employers</p>
    <asp:Button ID="btn_addnew" runat="server" Text="New" CssClass="btn btn-primary btn-sm" OnClick="btn_addnew_Click" />
    <a id="aback_to_person" runat="server" href="#" class="btn btn-default btn-sm">Back to person</a>
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="GridView1_RowCommand">
        <Columns>
            <asp:BoundField DataField="PREVIOUS_EMPLOYER_ID" HeaderText="ID" />
            <asp:BoundField DataField="EMPLOYER_NAME" HeaderText="Employer" />
            <asp:BoundField DataField="COUNTRY" HeaderText="Country" />
            <asp:BoundField DataField="EMPLOYER_TYPE_NAME" HeaderText="Type" />
            <asp:BoundField DataField="START_DATE" HeaderText="From" />
            <asp:BoundField DataField="END_DATE" HeaderText="To" />
            <asp:BoundField DataField="PERIOD" HeaderText="Period" />
            <asp:TemplateField>
                <ItemTemplate>
                    <asp:LinkButton ID="lnk_edit" runat="server" CommandName="gEdit" Text="Edit" CausesValidation="false"></asp:LinkButton> |
                    <asp:LinkButton ID="lnk_delete" runat="server" CommandName="gDelete" Text="Delete" CausesValidation="false" OnClientClick="return confirm('Delete this record?');"></asp:LinkButton>
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Content>
