<%@ Page Title="Interview schedule" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.InterviewSchedule" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Interview schedule</h3>
    <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
    <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
    <asp:GridView ID="grd_int" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowDataBound="grd_int_RowDataBound" OnRowCommand="grd_int_RowCommand">
        <Columns>
            <asp:BoundField DataField="CandidateName" HeaderText="Candidate" />
            <asp:BoundField DataField="Position" HeaderText="Position" />
            <asp:TemplateField HeaderText="Venue"><ItemTemplate><asp:HiddenField ID="hid_vac" runat="server" Value='<%# Eval("VACANCY_APPLY_ID") %>' /><asp:HiddenField ID="hid_schedule" runat="server" Value='<%# Eval("INTERVIEW_SCHEDULE_ID") %>' /><asp:HiddenField ID="hid_venue" runat="server" Value='<%# Eval("LOCATION_ID") %>' /><asp:DropDownList ID="ddl_venue" runat="server" CssClass="form-control"></asp:DropDownList></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="Date and time"><ItemTemplate><asp:TextBox ID="txt_datetime" runat="server" CssClass="form-control" placeholder="dd-mm-yyyy hh:mm" Text='<%# Eval("DATETIME") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
            <asp:BoundField DataField="STATUS" HeaderText="Status" />
            <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lnk_add" runat="server" CommandName="gadd" Text="Save" /></ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Content>
