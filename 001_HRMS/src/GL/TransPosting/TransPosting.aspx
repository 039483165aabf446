<%@ Page Title="Transaction Posting" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.GL.TransPosting.TransPosting" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Transaction Posting</h3>
    <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
    <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
    <div class="form-inline">
        From (dd-mm-yyyy) <asp:TextBox ID="txt_frm_date" runat="server" CssClass="form-control input-sm"></asp:TextBox>
        <asp:RequiredFieldValidator ID="Req_txt_frm_date" runat="server" ControlToValidate="txt_frm_date" ErrorMessage="Enter the date" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator>
        To <asp:TextBox ID="txt_todate" runat="server" CssClass="form-control input-sm"></asp:TextBox>
        <asp:Button ID="btn_get" runat="server" Text="Get" CssClass="btn btn-primary btn-sm" OnClick="btn_get_Click" />
    </div>
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="GridView1_RowCommand">
        <Columns>
            <asp:BoundField DataField="JE_HEADER_ID" HeaderText="Id" />
            <asp:BoundField DataField="EXTERNAL_REFERENCE" HeaderText="Voucher No" />
            <asp:BoundField DataField="CURRENCY_CODE" HeaderText="Currency" />
            <asp:BoundField DataField="V_DATE" HeaderText="Date" />
            <asp:BoundField DataField="DESCRIPTION" HeaderText="Description" />
            <asp:BoundField DataField="TOTAL_CR" HeaderText="Credit" />
            <asp:BoundField DataField="TOTAL_DR" HeaderText="Debit" />
            <asp:BoundField DataField="POSTED" HeaderText="Status" />
            <asp:TemplateField HeaderText="Post"><ItemTemplate><asp:CheckBox ID="chk_post" runat="server" /></ItemTemplate></asp:TemplateField>
            <asp:TemplateField><ItemTemplate>
                <asp:LinkButton ID="lnk_view" runat="server" CommandName="gVw" CssClass="fa fa-print" ToolTip="Voucher" CausesValidation="false"></asp:LinkButton>
            </ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
    <asp:Button ID="btn_save" runat="server" Text="Post" CssClass="btn btn-success btn-sm" Visible="false" OnClick="btn_save_Click" />
</asp:Content>
