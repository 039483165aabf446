<%@ Page Title="PF investment" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.Investment.investment" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="panel panel-default">
        <div class="panel-heading"><b>PF investment</b></div>
        <div class="panel-body">
            <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
            <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
            <asp:HiddenField ID="hid_inv" runat="server" /><asp:HiddenField ID="hid_per" runat="server" />
            <div class="row">
                <div class="form-group col-md-4"><label>Company</label><asp:DropDownList ID="ddl_comp" runat="server" CssClass="form-control"></asp:DropDownList>
                    <asp:RequiredFieldValidator ID="req_comp" runat="server" ControlToValidate="ddl_comp" ErrorMessage="Select the company" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
                <div class="form-group col-md-4"><label id="Label1" runat="server">Available balance</label><asp:TextBox ID="txt_opn_bal" runat="server" CssClass="form-control" ReadOnly="true"></asp:TextBox></div>
                <div class="form-group col-md-4"><label id="Label4" runat="server">Amount</label><asp:TextBox ID="txt_amount" runat="server" CssClass="form-control" AutoPostBack="true" OnTextChanged="txt_amount_TextChanged"></asp:TextBox>
                    <span id="lbl1" runat="server" visible="false" style="color: red">The amount is more than the available balance.</span></div>
            </div>
            <div class="row">
                <div class="form-group col-md-4"><label>Remaining balance</label><asp:TextBox ID="txt_balance" runat="server" CssClass="form-control" ReadOnly="true"></asp:TextBox></div>
                <div class="form-group col-md-4"><label id="Label2" runat="server">From (dd-mm-yyyy)</label><asp:TextBox ID="txt_date_frm" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="form-group col-md-4"><label id="Label3" runat="server">To (dd-mm-yyyy)</label><asp:TextBox ID="txt_date_to" runat="server" CssClass="form-control"></asp:TextBox></div>
            </div>
            <asp:Button ID="btn_save" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btn_save_Click" />
            <asp:Button ID="btn_cancel" runat="server" Text="Back" CssClass="btn btn-default" CausesValidation="false" OnClick="btn_cancel_Click" />
            <div id="div" runat="server" visible="false" style="margin-top: 15px">
                <h4>Members' shares</h4>
                <asp:Button ID="btn_get" runat="server" Text="Get members" CssClass="btn btn-default" CausesValidation="false" OnClick="btn_get_Click" />
                <asp:Button ID="btn_save_dtl" runat="server" Text="Save shares" CssClass="btn btn-primary" CausesValidation="false" OnClick="btn_save_dtl_Click" />
                <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" style="margin-top: 10px" OnRowDataBound="GridView1_RowDataBound" OnRowCommand="GridView1_RowCommand">
                    <Columns>
                        <asp:BoundField DataField="inv_mem_id" HeaderText="Id" />
                        <asp:BoundField DataField="ACCOUNT_ID" HeaderText="Member" />
                        <asp:BoundField DataField="name" HeaderText="Name" />
                        <asp:BoundField DataField="Tot_OPN_PF" HeaderText="Total PF" />
                        <asp:TemplateField HeaderText="Share"></asp:TemplateField>
                        <asp:TemplateField HeaderText="% of investment"></asp:TemplateField>
                        <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lnk_edit" runat="server" CommandName="g_edit" CausesValidation="false" Text="Edit"></asp:LinkButton></ItemTemplate></asp:TemplateField>
                    </Columns>
                </asp:GridView>
            </div>
        </div>
    </div>
</asp:Content>
