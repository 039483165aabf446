<%@ Page Title="Reverse Journals" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.ReverseEntBulk" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Reverse Unposted Journals</h3>
    <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
    <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
    <asp:HiddenField ID="hid_vno" runat="server" /><asp:HiddenField ID="hid" runat="server" />
    <div class="form-inline">
        From (dd-mm-yyyy) <asp:TextBox ID="txt_frm_date" runat="server" CssClass="form-control input-sm"></asp:TextBox>
        <asp:RequiredFieldValidator ID="Req_txt_frm_date" runat="server" ControlToValidate="txt_frm_date" ErrorMessage="Enter the date" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator>
        To <asp:TextBox ID="txt_todate" runat="server" CssClass="form-control input-sm"></asp:TextBox>
        <asp:Button ID="btn_get" runat="server" Text="Get" CssClass="btn btn-primary btn-sm" OnClick="btn_get_Click" />
    </div>
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed">
        <Columns>
            <asp:BoundField DataField="JE_HEADER_ID" HeaderText="Id" />
            <asp:BoundField DataField="EXTERNAL_REFERENCE" HeaderText="Voucher No" />
            <asp:BoundField DataField="V_DATE" HeaderText="Date" />
            <asp:BoundField DataField="DESCRIPTION" HeaderText="Description" />
            <asp:BoundField DataField="LEDGER_ID" HeaderText="Ledger" />
            <asp:BoundField DataField="JE_CATEGORY" HeaderText="Category" />
            <asp:BoundField DataField="JE_SOURCE" HeaderText="Source" />
            <asp:BoundField DataField="PERIOD_NAME" HeaderText="Period" />
            <asp:BoundField DataField="NAME" HeaderText="Journal" />
            <asp:BoundField DataField="CURRENCY_CODE" HeaderText="Currency" />
            <asp:BoundField DataField="STATUS" HeaderText="Status" />
            <asp:BoundField DataField="TAX_STATUS_CODE" HeaderText="Tax" />
            <asp:BoundField DataField="RUNNING_TOTAL_DR" HeaderText="Debit" />
            <asp:BoundField DataField="RUNNING_TOTAL_CR" HeaderText="Credit" />
            <asp:BoundField DataField="CURRENCY_CONVERSION_RATE" HeaderText="Rate" />
            <asp:BoundField DataField="CURRENCY_CONVERSION_TYPE" HeaderText="Rate Type" />
            <asp:BoundField DataField="POSTED" HeaderText="Posted" />
            <asp:BoundField DataField="DOC_SEQUENCE_VALUE" HeaderText="Doc No" />
            <asp:BoundField DataField="PAYROLL_ID" HeaderText="Payroll" />
            <asp:TemplateField HeaderText="Reverse"><ItemTemplate><asp:CheckBox ID="chk" runat="server" /></ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
    <asp:Button ID="btn_rev" runat="server" Text="Reverse" CssClass="btn btn-warning btn-sm" Visible="false" OnClick="btn_rev_Click" />
</asp:Content>
