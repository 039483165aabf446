<%@ Page Title="Employee Loans" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.LoanIndex" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Employee loans <asp:Button ID="btn_addnew" runat="server" Text="New" CssClass="btn btn-primary btn-sm" OnClick="btn_addnew_Click" /></h3>
    <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
    <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="GridView1_RowCommand">
        <Columns>
            <asp:BoundField DataField="LOAN_ID" HeaderText="Id" />
            <asp:BoundField DataField="Name" HeaderText="Employee" />
            <asp:BoundField DataField="LOAN_AMOUNT" HeaderText="Amount" />
            <asp:BoundField DataField="NO_OF_INSTALLMENT" HeaderText="Installments" />
            <asp:BoundField DataField="INSTALLMENT_AMOUNT" HeaderText="Installment" />
            <asp:BoundField DataField="PAYMENT_FIRST_DATE" HeaderText="First Payment" />
            <asp:BoundField DataField="DESCRIPTION" HeaderText="Description" />
            <asp:TemplateField><ItemTemplate>
                <asp:LinkButton ID="lnk_edit" runat="server" CommandName="gedit" Text="Edit" />
                <asp:LinkButton ID="lnk_delete" runat="server" CommandName="gdlt" Text="Delete" OnClientClick="return confirm('Delete this record?');" />
            </ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Content>
