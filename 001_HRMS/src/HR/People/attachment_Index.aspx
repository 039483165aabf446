<%@ Page Title="Attachments" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.HR.People.attachment_Index" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Attachments</h3>
    <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
    <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
    <p><a id="ppl_index" runat="server" href="#">People</a> / Attachments</p>
    <asp:Button ID="btn_addnew" runat="server" Text="New" CssClass="btn btn-primary btn-sm" OnClick="btn_addnew_Click" />
    <asp:Button ID="bck_to_person" runat="server" Text="Back to person" CssClass="btn btn-default btn-sm" OnClick="bck_to_person_Click" />
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="GridView1_RowCommand">
        <Columns>
            <asp:BoundField DataField="att_id" HeaderText="ID" />
            <asp:BoundField DataField="att_type" HeaderText="Type" />
            <asp:BoundField DataField="att_name" HeaderText="Name" />
            <asp:BoundField DataField="tag_name" HeaderText="Tag" />
            <asp:TemplateField HeaderText="File"><ItemTemplate><a href='<%# Eval("att_physical_file_path") %>'><%# Eval("att_physical_file_path") %></a></ItemTemplate></asp:TemplateField>
            <asp:TemplateField>
                <ItemTemplate>
                    <asp:LinkButton ID="lnk_edit" runat="server" CommandName="gEdit" Text="Edit"></asp:LinkButton> |
                    <asp:LinkButton ID="lnk_delete" runat="server" CommandName="gDelete" Text="Delete" OnClientClick="return confirm('Delete this record?');"></asp:LinkButton>
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Content>
