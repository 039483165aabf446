<%@ Page Title="Interview venues" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.Venue" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="panel panel-default">
        <div class="panel-heading"><b>Interview venues</b></div>
        <div class="panel-body">
            <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
            <asp:HiddenField ID="hid_venue" runat="server" />
            <div class="row">
                <div class="col-sm-4 form-group"><label>Name</label><asp:TextBox ID="txt_name" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-4 form-group"><label>Address</label><asp:TextBox ID="txt_address" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-4 form-group"><label>City</label><asp:DropDownList ID="ddl_city" runat="server" CssClass="form-control"></asp:DropDownList></div>
            </div>
            <div class="row">
                <div class="col-sm-4 form-group"><label>Date from</label><asp:TextBox ID="txt_dt_frm" runat="server" CssClass="form-control" placeholder="dd-mm-yyyy"></asp:TextBox></div>
                <div class="col-sm-4 form-group"><label>Date to</label><asp:TextBox ID="txt_dt_to" runat="server" CssClass="form-control" placeholder="dd-mm-yyyy"></asp:TextBox></div>
            </div>
            <asp:Button ID="btn_save" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btn_save_Click" />
            <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="GridView1_RowCommand" style="margin-top: 10px">
                <Columns>
                    <asp:BoundField DataField="VENUE_ID" HeaderText="Id" />
                    <asp:BoundField DataField="VENUE_NAME" HeaderText="Name" />
                    <asp:BoundField DataField="COMPLETE_ADDRESS" HeaderText="Address" />
                    <asp:BoundField DataField="CITY_NAME" HeaderText="City" />
                    <asp:BoundField DataField="CITY_ID" HeaderText="City id" />
                    <asp:BoundField DataField="DATE_FROM" HeaderText="From" />
                    <asp:BoundField DataField="DATE_TO" HeaderText="To" />
                    <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lnk_edit" runat="server" CommandName="gedit" Text="Edit" /></ItemTemplate></asp:TemplateField>
                </Columns>
            </asp:GridView>
        </div>
    </div>
</asp:Content>
