<%@ Page Title="Journals" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.Journal_Index" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Journals</h3>
    <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
    <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
    <div class="form-inline">
        From (dd-mm-yyyy) <asp:TextBox ID="txt_frm" runat="server" CssClass="form-control input-sm"></asp:TextBox>
        To <asp:TextBox ID="txt_to" runat="server" CssClass="form-control input-sm"></asp:TextBox>
        <asp:Button ID="btn" runat="server" Text="Show" CssClass="btn btn-primary btn-sm" OnClick="btn_Click" />
        <asp:Button ID="btn_addnew" runat="server" Text="Add New" CssClass="btn btn-primary btn-sm" OnClick="btn_addnew_Click" />
    </div>
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="GridView1_RowCommand">
        <Columns>
            <asp:BoundField DataField="JE_HEADER_ID" HeaderText="Id" />
            <asp:BoundField DataField="EXTERNAL_REFERENCE" HeaderText="Voucher No" />
            <asp:BoundField DataField="V_DATE" HeaderText="Date" />
            <asp:BoundField DataField="NAME" HeaderText="Journal" />
            <asp:BoundField DataField="DESCRIPTION" HeaderText="Description" />
            <asp:BoundField DataField="PERIOD_NAME" HeaderText="Period" />
            <asp:BoundField DataField="TOTAL_DR" HeaderText="Debit" DataFormatString="{0:#,##0.00}" />
            <asp:BoundField DataField="TOTAL_CR" HeaderText="Credit" DataFormatString="{0:#,##0.00}" />
            <asp:BoundField DataField="POSTED" HeaderText="Status" />
            <asp:TemplateField><ItemTemplate>
                <asp:LinkButton ID="lnk_edit" runat="server" CommandName="gedit" CssClass="fa fa-edit" ToolTip="Edit"></asp:LinkButton>
                <asp:LinkButton ID="lnk_delete" runat="server" CommandName="gdelete" CssClass="fa fa-trash" ToolTip="Delete" OnClientClick="return confirm('Delete this journal?');"></asp:LinkButton>
                <a id="lnk_print" target="_blank" class="fa fa-print" title="Print the voucher" href='<%# "Vouchers.aspx?id=" + HRMS.Global.Encrypt(Eval("JE_HEADER_ID").ToString()) + "&date=" + HRMS.Global.Encrypt(Eval("V_DATE").ToString()) + "&curr=" + HRMS.Global.Encrypt(Eval("CURRENCY_CODE").ToString()) %>'></a>
            </ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Content>
