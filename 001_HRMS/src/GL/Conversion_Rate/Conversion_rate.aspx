<%@ Page Title="Daily Conversion Rate" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.GL.Conversion_Rate.Conversion_rate" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="scriptManager" runat="server"></asp:ScriptManager>
    <asp:UpdatePanel ID="upMain" runat="server"><ContentTemplate>
    <h3>Daily Conversion Rate</h3>
    <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
    <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
    <asp:HiddenField ID="hid_rate" runat="server" />
    <div class="row form-group">
        <div class="col-sm-3">From Currency<asp:DropDownList ID="ddl_from" runat="server" CssClass="form-control input-sm"></asp:DropDownList></div>
        <div class="col-sm-3"><label id="Label1" runat="server">To Currency</label><asp:DropDownList ID="ddl_to" runat="server" CssClass="form-control input-sm"></asp:DropDownList></div>
        <div class="col-sm-3"><label id="Label3" runat="server">Type</label><asp:DropDownList ID="ddl_type" runat="server" CssClass="form-control input-sm"></asp:DropDownList></div>
    </div>
    <div class="row form-group">
        <div class="col-sm-3"><label id="lbl_frm" runat="server">Rate</label><asp:TextBox ID="txt_show_convo_rate" runat="server" CssClass="form-control input-sm"></asp:TextBox><asp:RequiredFieldValidator ID="req_show_convo_rate" runat="server" ControlToValidate="txt_show_convo_rate" ErrorMessage="Required" ForeColor="Red" Display="Dynamic" ValidationGroup="rate"></asp:RequiredFieldValidator></div>
        <div class="col-sm-3"><label id="lbl_to" runat="server">Inverse Rate</label><asp:TextBox ID="txt_show_inv_convo_rate" runat="server" CssClass="form-control input-sm"></asp:TextBox><asp:RequiredFieldValidator ID="req_show_inv_convo_rate" runat="server" ControlToValidate="txt_show_inv_convo_rate" ErrorMessage="Required" ForeColor="Red" Display="Dynamic" ValidationGroup="rate"></asp:RequiredFieldValidator></div>
        <div class="col-sm-3"><label id="Label2" runat="server">From Date</label><asp:TextBox ID="txt_from_date" runat="server" CssClass="form-control input-sm" placeholder="dd-mm-yyyy"></asp:TextBox></div>
        <div class="col-sm-3"><label id="Label4" runat="server">To Date</label><asp:TextBox ID="txt_to_date" runat="server" CssClass="form-control input-sm" placeholder="dd-mm-yyyy"></asp:TextBox></div>
    </div>
    <asp:Button ID="btn_save" runat="server" Text="Save" CssClass="btn btn-primary btn-sm" ValidationGroup="rate" OnClick="btn_save_Click" />
    <asp:Button ID="btn_cancel" runat="server" Text="Cancel" CssClass="btn btn-default btn-sm" CausesValidation="false" OnClick="btn_cancel_Click" />
    <button id="btn_popup" runat="server" type="button" class="btn btn-default btn-sm" data-toggle="collapse" data-target="#datewise">Date-wise Rates</button>
    <div id="datewise" class="collapse well well-sm" style="margin-top: 8px">
    <div class="row form-group">
        <div class="col-sm-3"><label id="Label6" runat="server">From Currency</label><asp:DropDownList ID="ddl_d_frm" runat="server" CssClass="form-control input-sm" AutoPostBack="true" OnSelectedIndexChanged="ddl_d_frm_SelectedIndexChanged"></asp:DropDownList></div>
        <div class="col-sm-3"><label id="Label7" runat="server">To Currency</label><asp:DropDownList ID="ddl_d_to" runat="server" CssClass="form-control input-sm" AutoPostBack="true" OnSelectedIndexChanged="ddl_d_to_SelectedIndexChanged"></asp:DropDownList></div>
        <div class="col-sm-3"><label id="lbl_d_frm" runat="server">Rate</label><asp:TextBox ID="txt_d_frm" runat="server" CssClass="form-control input-sm" AutoPostBack="true" OnTextChanged="txt_d_frm_TextChanged"></asp:TextBox></div>
        <div class="col-sm-3"><label id="lbl_d_to" runat="server">Inverse Rate</label><asp:TextBox ID="txt_d_to" runat="server" CssClass="form-control input-sm"></asp:TextBox></div>
    </div>
    <div class="row form-group">
        <div class="col-sm-3"><label id="Label8" runat="server">From Date</label><asp:TextBox ID="txt_d_frmdate" runat="server" CssClass="form-control input-sm" placeholder="dd-mm-yyyy"></asp:TextBox></div>
        <div class="col-sm-3"><label id="Label9" runat="server">To Date</label><asp:TextBox ID="txt_d_todate" runat="server" CssClass="form-control input-sm" placeholder="dd-mm-yyyy"></asp:TextBox></div>
        <div class="col-sm-3"><label id="Label10" runat="server">Type</label><asp:DropDownList ID="ddl_d_type" runat="server" CssClass="form-control input-sm"></asp:DropDownList></div>
        <div class="col-sm-3"><br /><asp:Button ID="btn_save_datewise" runat="server" Text="Save Date-wise" CssClass="btn btn-primary btn-sm" CausesValidation="false" OnClick="btn_save_datewise_Click" /></div>
    </div>
    </div>
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="GridView1_RowCommand">
        <Columns>
            <asp:BoundField DataField="Conversion_rate_id" HeaderText="Id" />
            <asp:BoundField DataField="FROM_CURRENCY" HeaderText="From" />
            <asp:BoundField DataField="TO_CURRENCY" HeaderText="To" />
            <asp:BoundField DataField="CONVERSION_DATE" HeaderText="Date" />
            <asp:BoundField DataField="CONVERSION_TYPE" HeaderText="Type" />
            <asp:BoundField DataField="USER_CONVERSION_TYPE" HeaderText="Type Name" />
            <asp:BoundField DataField="show_conversion_rate" HeaderText="Inverse Rate" />
            <asp:BoundField DataField="show_inverse_conversion_rate" HeaderText="Rate" />
            <asp:BoundField DataField="CONVERSION_TO_DATE" HeaderText="To Date" />
            <asp:TemplateField><ItemTemplate>
                <asp:LinkButton ID="lnk_edit" runat="server" CommandName="gEdit" CssClass="fa fa-edit" ToolTip="Edit" CausesValidation="false"></asp:LinkButton>
                <asp:LinkButton ID="lnk_delete" runat="server" CommandName="gDelete" CssClass="fa fa-trash" ToolTip="Delete" CausesValidation="false" OnClientClick="return confirm('Delete this rate?');"></asp:LinkButton>
            </ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
    </ContentTemplate></asp:UpdatePanel>
</asp:Content>
