<%@ Page Title="Position hierarchy" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.Purcahsing.PositionHiearchy" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="panel panel-default">
        <div class="panel-heading"><b>Position hierarchy</b></div>
        <div class="panel-body">
            <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
            <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
            <asp:HiddenField ID="hid_pos_hr" runat="server" /><asp:HiddenField ID="hid_pos_vers" runat="server" /><asp:HiddenField ID="hid_pos" runat="server" />
            <div class="row">
                <div class="col-sm-3 form-group"><label>Business group</label><asp:DropDownList ID="ddl_bg" runat="server" CssClass="form-control"></asp:DropDownList><asp:RequiredFieldValidator ID="req_ddl_bg" runat="server" ControlToValidate="ddl_bg" InitialValue="0" ErrorMessage="Required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label>Hierarchy name</label><asp:TextBox ID="txt_hierarchy_name" runat="server" CssClass="form-control"></asp:TextBox><asp:RequiredFieldValidator ID="req_txt_hierarchy_name" runat="server" ControlToValidate="txt_hierarchy_name" ErrorMessage="Required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label><asp:CheckBox ID="chk_prim" runat="server" /> Primary</label></div>
                <div class="col-sm-3 form-group"><label>Version</label><asp:TextBox ID="txt_num" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Date from</label><asp:TextBox ID="txt_dt_frm" runat="server" CssClass="form-control" placeholder="dd-mm-yyyy"></asp:TextBox><asp:RequiredFieldValidator ID="req_txt_dt_frm" runat="server" ControlToValidate="txt_dt_frm" ErrorMessage="Required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label>Date to</label><asp:TextBox ID="txt_dt_to" runat="server" CssClass="form-control" placeholder="dd-mm-yyyy"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Parent position</label><div class="input-group"><asp:TextBox ID="txt_pos_name" runat="server" CssClass="form-control"></asp:TextBox><span class="input-group-btn"><button type="button" id="btn_lov_pos" runat="server" class="btn btn-default" onserverclick="btn_lov_pos_ServerClick" causesvalidation="false">...</button></span></div></div>
                <div class="col-sm-3 form-group"><label>Holders</label><asp:TextBox ID="txt_holdrs" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Workers</label><asp:TextBox ID="txt_wrkr_no" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Worker type</label><asp:TextBox ID="txt_wrkr_typ" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label></label><asp:TextBox ID="TextBox2" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label><asp:CheckBox ID="chk_exst" runat="server" /> Existing</label></div>
            </div>
            <asp:Button ID="btn_save" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btn_save_Click" />
            <asp:Button ID="btn_cancel" runat="server" Text="Cancel" CssClass="btn btn-default" OnClick="btn_cancel_Click" CausesValidation="false" />
            <h4>Subordinate positions</h4>
            <asp:GridView ID="GridView2" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="GridView2_RowCommand">
                <Columns>
                    <asp:TemplateField HeaderText="Position"><ItemTemplate><asp:HiddenField ID="hid_pos_strc_elem" runat="server" Value='<%# Eval("POS_STRUCTURE_ELEMENT_ID") %>' /><asp:HiddenField ID="hid_sub_ord_pos_id" runat="server" Value='<%# Eval("SUBORDINATE_POSITION_ID") %>' /><asp:TextBox ID="txt_name" runat="server" CssClass="form-control input-sm" Text='<%# Eval("SUBORDINATE_POSITION_NAME") %>' /><button type="button" id="btn_lov" runat="server" class="btn btn-default btn-sm" onserverclick="btn_lov_ServerClick" causesvalidation="false">...</button></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lnk_add" runat="server" CommandName="gadd" Text="Save" CausesValidation="false" /></ItemTemplate></asp:TemplateField>
                </Columns>
            </asp:GridView>
        </div>
    </div>
</asp:Content>
