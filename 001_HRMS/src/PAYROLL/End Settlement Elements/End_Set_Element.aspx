<%@ Page Title="End of Service Element" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.End_Set_Element" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>End of service settlement element</h3>
    <div id="divMessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
    <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
    <asp:HiddenField ID="hid_set_elemn" runat="server" />
    <div class="row">
        <div class="col-md-3">Element <asp:DropDownList ID="ddl_elem" runat="server" CssClass="form-control" AutoPostBack="true" OnSelectedIndexChanged="ddl_elem_SelectedIndexChanged" /> <asp:RequiredFieldValidator ID="req_ins_amt" runat="server" ControlToValidate="ddl_elem" ErrorMessage="Required" ForeColor="Red" /></div>
        <div class="col-md-3">Name <asp:TextBox ID="txt_name" runat="server" CssClass="form-control" /></div>
        <div class="col-md-3">Half Pay after (years) <asp:TextBox ID="txt_hlf" runat="server" CssClass="form-control" /> <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txt_hlf" ErrorMessage="Required" ForeColor="Red" /></div>
        <div class="col-md-3">Full Pay after (years) <asp:TextBox ID="txt_full" runat="server" CssClass="form-control" /> <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txt_full" ErrorMessage="Required" ForeColor="Red" /></div>
    </div>
    <div class="row">
        <div class="col-md-3">Date From <asp:TextBox ID="txt_date_frm" runat="server" CssClass="form-control" placeholder="dd-mm-yyyy" /> <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="txt_date_frm" ErrorMessage="Required" ForeColor="Red" /></div>
        <div class="col-md-3">Date To <asp:TextBox ID="txt_date_to" runat="server" CssClass="form-control" placeholder="dd-mm-yyyy" /></div>
    </div>
    <p><asp:Button ID="btn_save" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btn_save_Click" />
        <asp:Button ID="btn_cancel" runat="server" Text="Back" CssClass="btn btn-default" CausesValidation="false" OnClick="btn_cancel_Click" /></p>
    <asp:GridView ID="GridView2" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" Visible="false"
        OnRowCommand="GridView2_RowCommand" OnRowDataBound="GridView2_RowDataBound">
        <Columns>
            <asp:TemplateField HeaderText="Element"><ItemTemplate>
                <asp:HiddenField ID="hid_elem_line" runat="server" Value='<%# Eval("END_SET_ELEMENT_LINE_ID") %>' />
                <asp:HiddenField ID="hid_elem" runat="server" Value='<%# Eval("ELEMENT_TYPE_ID") %>' />
                <asp:DropDownList ID="ddl_elem" runat="server" CssClass="form-control" /></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="Calculated from"><ItemTemplate>
                <asp:HiddenField ID="hid_cal_elem" runat="server" Value='<%# Eval("CALCULATE_ELEMENT") %>' />
                <asp:DropDownList ID="ddl_cal_elem" runat="server" CssClass="form-control" /></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="Date From"><ItemTemplate><asp:TextBox ID="txt_date_frm" runat="server" CssClass="form-control" Text='<%# Eval("DATE_FROM") %>' /></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="Date To"><ItemTemplate><asp:TextBox ID="txt_dateto" runat="server" CssClass="form-control" Text='<%# Eval("DATE_TO") %>' /></ItemTemplate></asp:TemplateField>
            <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lnkAdd" runat="server" CommandName="gadd" CausesValidation="false" Text="Save" /></ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Content>
