<%@ Page Title="PF opening balance" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.Provident_Fund.provident_fund" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="panel panel-default">
        <div class="panel-heading"><b>PF opening balance</b></div>
        <div class="panel-body">
            <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
            <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
            <asp:HiddenField ID="hid_opn_bal_mst_id" runat="server" />
            <div class="form-group" style="max-width: 400px"><label>Opening type</label><asp:TextBox ID="txt_open_type" runat="server" CssClass="form-control"></asp:TextBox>
                <asp:RequiredFieldValidator ID="req_open_type" runat="server" ControlToValidate="txt_open_type" ErrorMessage="Enter the opening type" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
            <asp:Button ID="btn_save" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btn_save_Click" />
            <asp:Button ID="btn_cancel" runat="server" Text="Back" CssClass="btn btn-default" CausesValidation="false" OnClick="btn_cancel_Click" />
            <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" style="margin-top: 10px" OnRowDataBound="GridView1_RowDataBound" OnRowCommand="GridView1_RowCommand">
                <Columns>
                    <asp:TemplateField HeaderText="Id"><ItemTemplate><asp:Label ID="lbl_id" runat="server" Text='<%# Eval("FND_OPN_BAL_DTL_ID") %>'></asp:Label></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Employee"><ItemTemplate><asp:DropDownList ID="dropdown" runat="server" CssClass="form-control"></asp:DropDownList><asp:HiddenField ID="hid_emp" runat="server" Value='<%# Eval("EMPLOYEE_ID") %>' /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="From (dd-mm-yyyy)"><ItemTemplate><asp:TextBox ID="txt_datefrm" runat="server" CssClass="form-control" Text='<%# Eval("DATE_FROM") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="To (dd-mm-yyyy)"><ItemTemplate><asp:TextBox ID="txt_dateto" runat="server" CssClass="form-control" Text='<%# Eval("DATE_TO") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Value"><ItemTemplate><asp:TextBox ID="txt_value" runat="server" CssClass="form-control" Text='<%# Eval("VALUE") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField><ItemTemplate>
                        <asp:LinkButton ID="lnk_add" runat="server" CommandName="g_add" CausesValidation="false" Text="Save"></asp:LinkButton>
                        <asp:LinkButton ID="lnk_dlt" runat="server" CommandName="g_dlt" CausesValidation="false" Text="Delete"></asp:LinkButton>
                    </ItemTemplate></asp:TemplateField>
                </Columns>
            </asp:GridView>
        </div>
    </div>
</asp:Content>
