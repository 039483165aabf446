<%@ Page Title="Plan instruments" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.Recruitment.InstrumentDetail" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="panel panel-default">
        <div class="panel-heading"><b>Plan instruments</b></div>
        <div class="panel-body">
            <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
            <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
            <asp:HiddenField ID="hid_Reqplan" runat="server" /><asp:HiddenField ID="hid_requisition" runat="server" /><asp:HiddenField ID="hid_City" runat="server" /><asp:HiddenField ID="hid_bg_grp" runat="server" /><asp:HiddenField ID="hid_position" runat="server" />
            <asp:GridView ID="GridView4" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="GridView4_RowCommand" OnRowDataBound="GridView4_RowDataBound">
                <Columns>
                    <asp:TemplateField HeaderText="Requisition / position / city"><ItemTemplate><asp:HiddenField ID="INSTRUMENT_LINE_ID" runat="server" Value='<%# Eval("INSTRUMENT_LINE_ID") %>' /><asp:TextBox ID="txt_ReqId" runat="server" CssClass="form-control" ReadOnly="true"></asp:TextBox><asp:TextBox ID="txt_Pos" runat="server" CssClass="form-control" ReadOnly="true"></asp:TextBox><asp:TextBox ID="txt_City" runat="server" CssClass="form-control" ReadOnly="true"></asp:TextBox></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Instrument"><ItemTemplate><asp:HiddenField ID="hid_instrument_type" runat="server" Value='<%# Eval("INSTRUMENT_TYPE") %>' /><asp:DropDownList ID="ddl_instrument_type" runat="server" CssClass="form-control"></asp:DropDownList></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="From"><ItemTemplate><asp:TextBox ID="txt_DATE_FROM" runat="server" CssClass="form-control" Text='<%# Eval("DATE_FROM") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="To"><ItemTemplate><asp:TextBox ID="txt_DATE_TO" runat="server" CssClass="form-control" Text='<%# Eval("DATE_TO") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Published on"><ItemTemplate><asp:TextBox ID="txt_PublishDate" runat="server" CssClass="form-control" Text='<%# Eval("PUBLISH_DATE") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lnk_add" runat="server" CommandName="gadd" Text="Save" CausesValidation="false" /></ItemTemplate></asp:TemplateField>
                </Columns>
            </asp:GridView>
            <asp:Button ID="btn_cancel" runat="server" Text="Back" CssClass="btn btn-default" OnClick="btn_cancel_Click" CausesValidation="false" />
        </div>
    </div>
</asp:Content>
