<%@ Page Title="Other Processes" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.Other_Process" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Leave carry-forward to element entries</h3>
    <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
    <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
    <asp:HiddenField ID="hid_elem_type" runat="server" /><asp:HiddenField ID="hid_elem_lnk" runat="server" /><asp:HiddenField ID="hid_ELEMENT_ENTRY_ID" runat="server" />
    <div class="row">
        <div class="col-md-3">Date <asp:TextBox ID="txt_date" runat="server" CssClass="form-control" placeholder="dd-mm-yyyy" /></div>
        <div class="col-md-3">Process by <asp:DropDownList ID="ddl_cat" runat="server" CssClass="form-control" AutoPostBack="true" OnSelectedIndexChanged="ddl_cat_SelectedIndexChanged">
            <asp:ListItem Value="">--- Select ---</asp:ListItem><asp:ListItem Value="1">Employee</asp:ListItem><asp:ListItem Value="2">Payroll</asp:ListItem>
        </asp:DropDownList></div>
    </div>
    <asp:GridView ID="grd_emp" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed">
        <Columns>
            <asp:BoundField DataField="ASSIGNMENT_ID" HeaderText="Assignment" />
            <asp:BoundField DataField="Name" HeaderText="Name" />
            <asp:BoundField DataField="Grade" HeaderText="Grade" />
            <asp:BoundField DataField="Org" HeaderText="Organization" />
            <asp:TemplateField><ItemTemplate><asp:CheckBox ID="chk_emp" runat="server" /></ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
    <asp:GridView ID="grd_payroll" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed">
        <Columns>
            <asp:BoundField DataField="PAYROLL_ID" HeaderText="Id" />
            <asp:BoundField DataField="PAYROLL_NAME" HeaderText="Payroll" />
            <asp:TemplateField><ItemTemplate><asp:CheckBox ID="chk_payroll" runat="server" /></ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
    <p><asp:Button ID="btn_process" runat="server" Text="Process" CssClass="btn btn-primary" OnClick="btn_process_Click" />
        <asp:Button ID="btn_cancel" runat="server" Text="Cancel" CssClass="btn btn-default" /></p>
</asp:Content>
