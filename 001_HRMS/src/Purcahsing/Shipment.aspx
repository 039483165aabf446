<%@ Page Title="Shipments" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.Purcahsing.Shipment" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="panel panel-default">
        <div class="panel-heading"><b>Shipments</b></div>
        <div class="panel-body">
            <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
            <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
            <asp:HiddenField ID="hidTAB" runat="server" />
            <ul class="nav nav-tabs">
                <li class="active"><a id="Ship_click" href="#tab_ship" data-toggle="tab">Shipments</a></li>
                <li><a id="Status_click" href="#tab_status" data-toggle="tab">Status</a></li>
                <li><a id="Receiving_click" href="#tab_rcv" data-toggle="tab">Receiving controls</a></li>
            </ul>
            <div class="tab-content" style="overflow-x: auto">
              <div class="tab-pane active" id="tab_ship">
                <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="GridView1_RowCommand">
                    <Columns>
                        <asp:TemplateField HeaderText="Shipment"><ItemTemplate><asp:HiddenField ID="hid_line_id" runat="server" Value='<%# Eval("po_line_id") %>' /><asp:HiddenField ID="hid_po_header_id" runat="server" Value='<%# Eval("po_header_id") %>' /><asp:HiddenField ID="hidShipment_Num" runat="server" Value='<%# Eval("shipment_num") %>' /><asp:TextBox ID="txt_Number" runat="server" CssClass="form-control input-sm" Text='<%# Eval("shipment_num") %>' /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="PO / line"><ItemTemplate><%# Eval("PO_NUMBER") %> / <%# Eval("ITEM_NAME") %></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Organization"><ItemTemplate><asp:HiddenField ID="hid_org" runat="server" Value='<%# Eval("ship_to_organization_id") %>' /><asp:TextBox ID="txt_Org" runat="server" CssClass="form-control input-sm" Text='<%# Eval("ORGANIZATION") %>' /><button type="button" id="btn_lov_Org" runat="server" class="btn btn-default btn-sm" onserverclick="btn_lov_Org_Click">...</button></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Ship-to"><ItemTemplate><asp:HiddenField ID="hid_Location" runat="server" Value='<%# Eval("ship_to_location_id") %>' /><asp:TextBox ID="txt_Shipto" runat="server" CssClass="form-control input-sm" Text='<%# Eval("SHIP_TO") %>' /><button type="button" id="btn_lov_Shipto" runat="server" class="btn btn-default btn-sm" onserverclick="btn_lov_Shipto_Click">...</button></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="UOM"><ItemTemplate><asp:HiddenField ID="hid_UOM" runat="server" Value='<%# Eval("unit_meas_lookup_code") %>' /><asp:TextBox ID="txt_UOM" runat="server" CssClass="form-control input-sm" Text='<%# Eval("UOM_NAME") %>' /><button type="button" id="btn_lov_UOM" runat="server" class="btn btn-default btn-sm" onserverclick="btn_lov_UOM_Click">...</button></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Quantity"><ItemTemplate><asp:TextBox ID="txt_qty" runat="server" CssClass="form-control input-sm" Text='<%# Eval("quantity") %>' /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Promised"><ItemTemplate><asp:TextBox ID="txt_PROMISED_DATE" runat="server" CssClass="form-control input-sm" Text='<%# Eval("promised_date") %>' placeholder="dd-mm-yyyy" /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Need by"><ItemTemplate><asp:TextBox ID="txt_Needby" runat="server" CssClass="form-control input-sm" Text='<%# Eval("need_by_date") %>' placeholder="dd-mm-yyyy" /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Type"><ItemTemplate><asp:TextBox ID="txt_type" runat="server" CssClass="form-control input-sm" /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Note to receiver"><ItemTemplate><asp:TextBox ID="txt_noteforrec" runat="server" CssClass="form-control input-sm" Text='<%# Eval("note_to_receiver") %>' /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Country of origin"><ItemTemplate><asp:TextBox ID="txt_cityoforgin" runat="server" CssClass="form-control input-sm" Text='<%# Eval("country_of_origin_code") %>' /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Reserved"><ItemTemplate><asp:TextBox ID="txt_Reserved" runat="server" CssClass="form-control input-sm" Text='<%# Eval("encumbered_flag") %>' /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lnk_add" runat="server" CommandName="gadd" Text="Save" /></ItemTemplate></asp:TemplateField>
                    </Columns>
                </asp:GridView>
              </div>
              <div class="tab-pane" id="tab_status">
                <asp:GridView ID="GridView2" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="GridView2_RowCommand">
                    <Columns>
                        <asp:TemplateField HeaderText="Receipt close %"><ItemTemplate><asp:HiddenField ID="txt_Recclosetol" runat="server" Value='<%# Eval("receive_close_tolerance") %>' /><%# Eval("receive_close_tolerance") %></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Invoice close %"><ItemTemplate><asp:HiddenField ID="txt_invoiceclode" runat="server" Value='<%# Eval("invoice_close_tolerance") %>' /><%# Eval("invoice_close_tolerance") %></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Accrue on receipt"><ItemTemplate><asp:CheckBox ID="chk_Accurat" runat="server" Checked='<%# Eval("accrue_on_receipt_flag").ToString() == "Y" %>' /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Firm"><ItemTemplate><asp:CheckBox ID="chk_Firm" runat="server" Checked='<%# Eval("firm_status_lookup_code").ToString() == "Y" %>' /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="VMI"><ItemTemplate><asp:CheckBox ID="chk_VMI" runat="server" Checked='<%# Eval("vmi_flag").ToString() == "Y" %>' /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Consigned"><ItemTemplate><asp:CheckBox ID="chk_Consigned" runat="server" Checked='<%# Eval("consigned_flag").ToString() == "Y" %>' /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lnk_add" runat="server" CommandName="gadd" Text="Save" /></ItemTemplate></asp:TemplateField>
                    </Columns>
                </asp:GridView>
              </div>
              <div class="tab-pane" id="tab_rcv">
                <asp:GridView ID="GridView3" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="GridView3_RowCommand">
                    <Columns>
                        <asp:TemplateField HeaderText="Days early"><ItemTemplate><asp:TextBox ID="txt_Dayearly" runat="server" CssClass="form-control input-sm" Text='<%# Eval("days_early_receipt_allowed") %>' /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Days late"><ItemTemplate><asp:TextBox ID="txt_DayLate" runat="server" CssClass="form-control input-sm" Text='<%# Eval("days_late_receipt_allowed") %>' /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Receipt date action"><ItemTemplate><asp:DropDownList ID="ddl_Action" runat="server" CssClass="form-control input-sm" SelectedValue='<%# Eval("receipt_days_exception_code") %>'><asp:ListItem Value="">---- Select ----</asp:ListItem><asp:ListItem Value="NONE">None</asp:ListItem><asp:ListItem Value="REJECT">Reject</asp:ListItem><asp:ListItem Value="WARNING">Warning</asp:ListItem></asp:DropDownList></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Last accept date"><ItemTemplate><asp:TextBox ID="txt_lastacceptdate" runat="server" CssClass="form-control input-sm" Text='<%# Eval("last_accept_date") %>' placeholder="dd-mm-yyyy" /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Over-receipt tolerance"><ItemTemplate><asp:TextBox ID="txt_Tolerance" runat="server" CssClass="form-control input-sm" Text='<%# Eval("qty_rcv_tolerance") %>' /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Over-receipt action"><ItemTemplate><asp:DropDownList ID="ddl_Action1" runat="server" CssClass="form-control input-sm" SelectedValue='<%# Eval("qty_rcv_exception_code") %>'><asp:ListItem Value="">---- Select ----</asp:ListItem><asp:ListItem Value="NONE">None</asp:ListItem><asp:ListItem Value="REJECT">Reject</asp:ListItem><asp:ListItem Value="WARNING">Warning</asp:ListItem></asp:DropDownList></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Allow substitutes"><ItemTemplate><asp:CheckBox ID="chk_Allowsub" runat="server" Checked='<%# Eval("allow_substitute_receipts_flag").ToString() == "Y" %>' /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Rev"><ItemTemplate><asp:TextBox ID="txt_rev" runat="server" CssClass="form-control input-sm" /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Routing"><ItemTemplate><asp:TextBox ID="txt_Routing" runat="server" CssClass="form-control input-sm" Text='<%# Eval("receiving_routing_id") %>' /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Enforce ship-to"><ItemTemplate><asp:TextBox ID="txt_Enfoorce" runat="server" CssClass="form-control input-sm" Text='<%# Eval("enforce_ship_to_location_code") %>' /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lnk_add" runat="server" CommandName="gadd" Text="Save" /></ItemTemplate></asp:TemplateField>
                    </Columns>
                </asp:GridView>
              </div>
            </div>
            <asp:Label ID="lbl_due" runat="server"></asp:Label>
            <asp:Button ID="btn_save" runat="server" Text="Save" CssClass="btn btn-primary" />
            <asp:Button ID="btn_Distributions" runat="server" Text="Distributions" CssClass="btn btn-default" OnClick="btn_Distributions_Click" />
            <asp:Button ID="btn_cancel" runat="server" Text="Cancel" CssClass="btn btn-default" OnClick="btn_cancel_Click" />
        </div>
    </div>
</asp:Content>
