<%@ Page Title="Position Hierarchy" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.HR.Position_Hierarchy.HR_Position_Hierarchy" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Position Hierarchy</h3>
    <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
    <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
    <div class="panel panel-default"><div class="panel-body">
        <asp:HiddenField ID="hid_position_hierarchy" runat="server" />
        <div class="row">
            <div class="col-sm-4 form-group"><label>Parent position</label>
                <asp:DropDownList ID="ddl_position" runat="server" CssClass="form-control"></asp:DropDownList>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator_ddl_position" runat="server" ControlToValidate="ddl_position" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
        </div>
        <asp:Button ID="btn_save" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btn_save_Click" /> <asp:Button ID="btn_add_detail" runat="server" Text="Add position" CssClass="btn btn-default" OnClick="btn_add_detail_Click" CausesValidation="false" /> <asp:Button ID="btn_cancel" runat="server" Text="Back" CssClass="btn btn-default" OnClick="btn_cancel_Click" CausesValidation="false" />
    </div></div>
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="GridView1_RowCommand">
        <Columns>
            <asp:BoundField DataField="HIERARCHY_DETAIL_ID" HeaderText="ID" />
            <asp:BoundField DataField="Position" HeaderText="Position" />
            <asp:BoundField DataField="start_date" HeaderText="From" />
            <asp:BoundField DataField="end_date" HeaderText="To" />
            <asp:TemplateField>
                <ItemTemplate>
                    <asp:LinkButton ID="lnk_edit" runat="server" CommandName="gedit" Text="Edit"></asp:LinkButton> |
                    <asp:LinkButton ID="lnk_delete" runat="server" CommandName="gdelete" Text="Delete" OnClientClick="return confirm('Delete this record?');"></asp:LinkButton>
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Content>
