<%@ Page Title="Factor marks" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.Recruitment.FactorDetail" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="panel panel-default">
        <div class="panel-heading"><b>Factor marks</b></div>
        <div class="panel-body">
            <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
            <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
            <asp:HiddenField ID="hid_Reqplan" runat="server" /><asp:HiddenField ID="hid_requisition" runat="server" /><asp:HiddenField ID="hid_City" runat="server" /><asp:HiddenField ID="hid_bg_grp" runat="server" /><asp:HiddenField ID="hid_position" runat="server" />
            <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="GridView1_RowCommand" OnRowDataBound="GridView1_RowDataBound">
                <Columns>
                    <asp:TemplateField HeaderText="Requisition / position / city"><ItemTemplate><asp:HiddenField ID="hid_REQUISITION_FACTOR_ID" runat="server" Value='<%# Eval("REQUISITION_FACTOR_ID") %>' /><asp:HiddenField ID="hid_Acion_ID" runat="server" Value='<%# Eval("ACTION_ID") %>' /><asp:HiddenField ID="hid_evelID_Factor" runat="server" Value='<%# Eval("EVAL_HEADER_ID") %>' /><asp:HiddenField ID="hid_FactorID" runat="server" Value='<%# Eval("FACTOR_ID") %>' /><asp:TextBox ID="txt_ReqId" runat="server" CssClass="form-control" ReadOnly="true"></asp:TextBox><asp:TextBox ID="txt_Pos" runat="server" CssClass="form-control" ReadOnly="true"></asp:TextBox><asp:TextBox ID="txt_City" runat="server" CssClass="form-control" ReadOnly="true"></asp:TextBox></ItemTemplate></asp:TemplateField>
                    <asp:BoundField DataField="ACTION" HeaderText="Action" />
                    <asp:BoundField DataField="FACTOR" HeaderText="Factor" />
                    <asp:TemplateField HeaderText="Total marks"><ItemTemplate><asp:TextBox ID="txt_Totalmarks" runat="server" CssClass="form-control" Text='<%# Eval("TOTAL_MARKS") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Passing marks"><ItemTemplate><asp:TextBox ID="txt_PassingMarks" runat="server" CssClass="form-control" Text='<%# Eval("PASSING_MARKS") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lnk_add" runat="server" CommandName="gadd" Text="Save" CausesValidation="false" /></ItemTemplate></asp:TemplateField>
                </Columns>
            </asp:GridView>
            <asp:GridView ID="GridView3" runat="server" OnRowCommand="GridView3_RowCommand" OnRowDataBound="GridView3_RowDataBound" />
            <asp:Button ID="btn_cancel" runat="server" Text="Back" CssClass="btn btn-default" OnClick="btn_cancel_Click" CausesValidation="false" />
        </div>
    </div>
</asp:Content>
