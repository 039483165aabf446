<%@ Page Title="Requisition locations" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.Requisition_Location" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="panel panel-default">
        <div class="panel-heading"><b>Requisition locations</b></div>
        <div class="panel-body">
            <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
            <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
            <asp:HiddenField ID="hid_requisition" runat="server" /><asp:HiddenField ID="hid_req_line_id" runat="server" /><asp:HiddenField ID="hid_bg_grp" runat="server" /><asp:HiddenField ID="hid_position" runat="server" />
            <asp:GridView ID="GridView3" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowDataBound="GridView3_RowDataBound" OnRowCommand="GridView3_RowCommand">
                <Columns>
                    <asp:TemplateField HeaderText="Position"><ItemTemplate><asp:HiddenField ID="hid_location_dtl" runat="server" Value='<%# Eval("LOCATION_DTL_ID") %>' /><asp:TextBox ID="txt_pos_name" runat="server" CssClass="form-control" ReadOnly="true"></asp:TextBox></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Location"><ItemTemplate><asp:HiddenField ID="hid_location" runat="server" Value='<%# Eval("LOCATION_ID") %>' /><asp:DropDownList ID="ddl_location" runat="server" CssClass="form-control"></asp:DropDownList></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Vacancies"><ItemTemplate><asp:TextBox ID="txt_vaccancies" runat="server" CssClass="form-control" Text='<%# Eval("NO_OF_VACANCIES") %>'></asp:TextBox></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="City"><ItemTemplate><asp:HiddenField ID="hid_city" runat="server" Value='<%# Eval("CITY_ID") %>' /><asp:DropDownList ID="ddl_city" runat="server" CssClass="form-control" AutoPostBack="true" OnSelectedIndexChanged="ddl_city_SelectedIndexChanged"></asp:DropDownList></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="State"><ItemTemplate><asp:HiddenField ID="hid_state" runat="server" Value='<%# Eval("STATE_ID") %>' /><asp:DropDownList ID="ddl_state" runat="server" CssClass="form-control" AutoPostBack="true" OnSelectedIndexChanged="ddl_state_SelectedIndexChanged"></asp:DropDownList></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Country"><ItemTemplate><asp:HiddenField ID="hid_country" runat="server" Value='<%# Eval("COUNTRY_ID") %>' /><asp:DropDownList ID="ddl_country" runat="server" CssClass="form-control"></asp:DropDownList></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lnk_add" runat="server" CommandName="gadd" Text="Save" /></ItemTemplate></asp:TemplateField>
                </Columns>
            </asp:GridView>
            <asp:Button ID="btn_cancel" runat="server" Text="Back" CssClass="btn btn-default" OnClick="btn_cancel_Click" />
        </div>
    </div>
</asp:Content>
