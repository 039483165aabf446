<%@ Page Title="Contract sections" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.Purcahsing.Sections" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="panel panel-default">
        <div class="panel-heading"><b>Contract sections</b></div>
        <div class="panel-body">
            <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
            <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
            <asp:HiddenField ID="hid_sec" runat="server" />
            <div class="row">
                <div class="col-sm-3 form-group"><label>Code</label><asp:TextBox ID="txt_code" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Name</label><asp:TextBox ID="txt_name" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Description</label><asp:TextBox ID="txt_desc" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Date from</label><asp:TextBox ID="txt_dt_frm" runat="server" CssClass="form-control" placeholder="dd-mm-yyyy"></asp:TextBox><asp:RequiredFieldValidator ID="req_dt_frm" runat="server" ControlToValidate="txt_dt_frm" ErrorMessage="Required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label>Date to</label><asp:TextBox ID="txt_dt_to" runat="server" CssClass="form-control" placeholder="dd-mm-yyyy"></asp:TextBox></div>
            </div>
            <asp:Button ID="btn_save" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btn_save_Click" />
            <asp:Button ID="btn_add_nw" runat="server" Text="Add new" CssClass="btn btn-default" CausesValidation="false" />
            <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="GridView1_RowCommand" style="margin-top: 10px">
                <Columns>
                    <asp:BoundField DataField="PO_SECTION_ID" HeaderText="Id" />
                    <asp:BoundField DataField="PO_SECTION_CODE" HeaderText="Code" />
                    <asp:BoundField DataField="PO_SECTION_NAME" HeaderText="Name" />
                    <asp:BoundField DataField="DESCRIPTION" HeaderText="Description" />
                    <asp:BoundField DataField="START_DATE" HeaderText="From" />
                    <asp:BoundField DataField="END_DATE" HeaderText="To" />
                    <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lnk_edit" runat="server" CommandName="gedit" Text="Edit" CausesValidation="false" /></ItemTemplate></asp:TemplateField>
                </Columns>
            </asp:GridView>
        </div>
    </div>
</asp:Content>
