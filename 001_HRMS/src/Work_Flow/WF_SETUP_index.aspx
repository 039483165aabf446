<%@ Page Title="Workflow set-ups" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.Work_Flow.WF_SETUP_index" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Workflow set-ups <asp:Button ID="btn_addnew" runat="server" Text="New" CssClass="btn btn-primary btn-sm pull-right" /></h3>
    <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
    <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" EmptyDataText="No workflow set-up.">
        <Columns>
            <asp:BoundField DataField="header_id" HeaderText="Id" />
            <asp:BoundField DataField="form_function_name" HeaderText="Process" />
            <asp:BoundField DataField="process" HeaderText="Name" />
            <asp:BoundField DataField="active" HeaderText="Active" />
            <asp:BoundField DataField="lines" HeaderText="Lines" />
            <asp:TemplateField><ItemTemplate>
                <asp:LinkButton ID="lnk_edit" runat="server" CommandName="edit" ToolTip="Edit"><i class="fa fa-pencil"></i></asp:LinkButton>
                <asp:LinkButton ID="lnk_delete" runat="server" CommandName="idelete" ToolTip="Delete" OnClientClick="return confirm('Delete this record?');"><i class="fa fa-trash"></i></asp:LinkButton>
            </ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Content>
