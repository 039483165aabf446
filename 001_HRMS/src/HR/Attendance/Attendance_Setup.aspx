<%@ Page Title="Attendance" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.HR.Attendance.Attendance_Setup" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Attendance</h3>
    <div class="panel panel-default"><div class="panel-body">
        <div class="row">
            <div class="col-sm-4 form-group"><label>Employee</label>
                <asp:TextBox ID="txt_emp_name" runat="server" CssClass="form-control" ReadOnly="true"></asp:TextBox></div>
            <div class="col-sm-2 form-group"><label>Number</label>
                <asp:TextBox ID="txt_emp_no" runat="server" CssClass="form-control" ReadOnly="true"></asp:TextBox></div>
            <div class="col-sm-3 form-group"><label>Business group</label>
                <asp:TextBox ID="txt_b_grp" runat="server" CssClass="form-control" ReadOnly="true"></asp:TextBox></div>
            <div class="col-sm-3 form-group"><label>E-mail</label>
                <asp:TextBox ID="txt_org_email" runat="server" CssClass="form-control" ReadOnly="true"></asp:TextBox></div>
        </div>
        <div class="row">
            <div class="col-sm-3 form-group"><label>Date (dd-mm-yyyy)</label>
                <asp:TextBox ID="txt_att_date" runat="server" CssClass="form-control" AutoPostBack="true" OnTextChanged="txt_att_date_TextChanged"></asp:TextBox></div>
            <div class="col-sm-2 form-group"><label>Day</label>
                <asp:TextBox ID="txt_day" runat="server" CssClass="form-control" ReadOnly="true"></asp:TextBox></div>
            <div class="col-sm-2 form-group"><label>In / out</label>
                <asp:DropDownList ID="ddl_type" runat="server" CssClass="form-control"><asp:ListItem Value="I">Time in</asp:ListItem><asp:ListItem Value="O">Time out</asp:ListItem></asp:DropDownList></div>
            <div class="col-sm-2 form-group"><label>Time (hh:mm:ss)</label>
                <asp:TextBox ID="txt_in_out" runat="server" CssClass="form-control"></asp:TextBox>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator_txt_in_out" runat="server" ControlToValidate="txt_in_out" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
            <div class="col-sm-2 form-group"><label>Picked time</label>
                <input type="time" name="appt" class="form-control" /></div>
        </div>
        <asp:Button ID="btn_save" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btn_save_Click" />
    </div></div>
</asp:Content>
