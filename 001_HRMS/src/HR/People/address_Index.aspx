<%@ Page Title="Addresses" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.HR.People.address.address_Index" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Addresses</h3>
    <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
    <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
    <p><a id="ppl_index" runat="server" href="#">People</a> / <a id="ppl" runat="server" href="#">Person</a> / Addresses</p>
    <asp:Button ID="btn_addnew" runat="server" Text="New" CssClass="btn btn-primary btn-sm" OnClick="btn_addnew_Click" />
    <asp:Button ID="btn_bck_to_person" runat="server" Text="Back to person" CssClass="btn btn-default btn-sm" OnClick="btn_bck_to_person_Click" />
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="GridView1_RowCommand">
        <Columns>
            <asp:BoundField DataField="ADDRESS_ID" HeaderText="ID" />
            <asp:BoundField DataField="FULL_NAME" HeaderText="Person" />
            <asp:BoundField DataField="D_ADDRESS_TYPE" HeaderText="Type" />
            <asp:BoundField DataField="ADDRESS_LINE1" HeaderText="Address" />
            <asp:BoundField DataField="CITY_NAME" HeaderText="City" />
            <asp:BoundField DataField="COUNTRY_NAME" HeaderText="Country" />
            <asp:BoundField DataField="DATE_FROM" HeaderText="From" />
            <asp:BoundField DataField="PRIMARY_FLAG" HeaderText="Primary" />
            <asp:TemplateField>
                <ItemTemplate>
                    <asp:LinkButton ID="lnk_edit" runat="server" CommandName="gEdit" Text="Edit"></asp:LinkButton> |
                    <asp:LinkButton ID="lnk_delete" runat="server" CommandName="gDelete" Text="Delete" OnClientClick="return confirm('Delete this record?');"></asp:LinkButton>
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Content>
