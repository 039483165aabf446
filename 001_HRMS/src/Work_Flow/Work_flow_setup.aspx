<%@ Page Title="Workflow set-up" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.Work_Flow.Work_flow_setup" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Workflow set-up</h3>
    <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
    <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
    <asp:HiddenField ID="hid_header_id" runat="server" />
    <div class="row">
        <div class="col-md-4 form-group"><label>Process</label><asp:DropDownList ID="ddlformfuncname" runat="server" CssClass="form-control"></asp:DropDownList>
            <asp:RequiredFieldValidator ID="Req_ddlformfuncname" runat="server" ControlToValidate="ddlformfuncname" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
        <div class="col-md-4 form-group"><label>Active</label><asp:DropDownList ID="ddlactive" runat="server" CssClass="form-control">
            <asp:ListItem Value="Y">Y</asp:ListItem><asp:ListItem Value="N">N</asp:ListItem></asp:DropDownList></div>
    </div>
    <asp:Button ID="Btnsave" runat="server" Text="Save" CssClass="btn btn-primary" />
    <asp:Button ID="btndetail" runat="server" Text="Add approval line" CssClass="btn btn-default" CausesValidation="false" />
    <asp:Button ID="btn_cancel" runat="server" Text="Back" CssClass="btn btn-default" CausesValidation="false" OnClick="btn_cancel_Click" />
    <h4>Approval lines</h4>
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" EmptyDataText="No approval line.">
        <Columns>
            <asp:BoundField DataField="line_id" HeaderText="Id" />
            <asp:BoundField DataField="sequence_id" HeaderText="Sequence" />
            <asp:BoundField DataField="activity_type" HeaderText="Activity" />
            <asp:BoundField DataField="approver" HeaderText="Approver" />
            <asp:BoundField DataField="url" HeaderText="Page" />
            <asp:BoundField DataField="a" HeaderText="Active" />
            <asp:TemplateField><ItemTemplate>
                <asp:LinkButton ID="lnk_edit" runat="server" CommandName="edit" ToolTip="Edit"><i class="fa fa-pencil"></i></asp:LinkButton>
                <asp:LinkButton ID="lnk_delete" runat="server" CommandName="idelete" ToolTip="Delete" OnClientClick="return confirm('Delete this record?');"><i class="fa fa-trash"></i></asp:LinkButton>
            </ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Content>
