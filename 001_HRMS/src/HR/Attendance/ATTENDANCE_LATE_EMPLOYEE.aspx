<%@ Page Title="Late employees" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.ATTENDANCE_LATE_EMPLOYEE" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Late employees</h3>
    <div id="divMessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
    <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
    <div class="panel panel-default"><div class="panel-body">
        <div class="row">
            <div class="col-sm-3 form-group"><label>From (dd-mm-yyyy)</label>
                <asp:TextBox ID="txt_strt_date" runat="server" CssClass="form-control"></asp:TextBox>
                <asp:RequiredFieldValidator ID="rqrd" runat="server" ControlToValidate="txt_strt_date" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
            <div class="col-sm-3 form-group"><label id="Label1" runat="server">To</label>
                <asp:TextBox ID="txt_date_to" runat="server" CssClass="form-control"></asp:TextBox>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txt_date_to" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
            <div class="col-sm-3 form-group"><label>&nbsp;</label><br /><asp:Button ID="btn_get" runat="server" Text="Show" CssClass="btn btn-primary" OnClick="btn_get_Click" /></div>
        </div>
        <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed">
            <Columns>
                <asp:BoundField DataField="RESOURCE_ID" HeaderText="Attendance id" />
                <asp:BoundField DataField="EMPLOYEE_NAME" HeaderText="Employee" />
                <asp:BoundField DataField="ATTENDANCE_DATE" HeaderText="Date" />
                <asp:BoundField DataField="TIME_IN" HeaderText="Time in" />
                <asp:BoundField DataField="START_TIME" HeaderText="Due at" />
                <asp:TemplateField HeaderText="Verified / reason"><ItemTemplate><asp:CheckBox ID="chk" runat="server" />
                    <asp:TextBox ID="txt_reason" runat="server" CssClass="form-control" Text='<%# Eval("COMMENT_TEXT") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
            </Columns>
        </asp:GridView>
        <asp:Button ID="btn_updt" runat="server" Text="Verify" CssClass="btn btn-primary" OnClick="btn_updt_Click" Visible="false" CausesValidation="false" />
    </div></div>
</asp:Content>
