<%@ Page Title="Purchase order" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.Purcahsing.PurchaseOrder" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="panel panel-default">
        <div class="panel-heading"><b>Purchase order</b></div>
        <div class="panel-body">
            <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
            <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
            <asp:HiddenField ID="hid_po_header_id" runat="server" /><asp:HiddenField ID="hid_Supplier" runat="server" /><asp:HiddenField ID="OrgID" runat="server" /><asp:HiddenField ID="hid_ShipLocation" runat="server" /><asp:HiddenField ID="hid_Agent" runat="server" /><asp:HiddenField ID="hid_Site" runat="server" /><asp:HiddenField ID="hid_billto" runat="server" /><asp:HiddenField ID="hid_Contact" runat="server" /><asp:HiddenField ID="hidTAB" runat="server" />
            <div class="row">
                <div class="col-sm-3 form-group"><label>Operating unit</label><div class="input-group"><asp:TextBox ID="txt_OperatingUnit" runat="server" CssClass="form-control"></asp:TextBox><span class="input-group-btn"><button type="button" id="btn_lov_OperatingUnit" runat="server" class="btn btn-default" onserverclick="btn_lov_OperatingUnit_Click" causesvalidation="false">...</button></span></div><asp:RequiredFieldValidator ID="req_OperatingUnit" runat="server" ControlToValidate="txt_OperatingUnit" ErrorMessage="Required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label>Created on</label><asp:TextBox ID="txt_createdate" runat="server" CssClass="form-control" placeholder="dd-mm-yyyy"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>PO number</label><asp:TextBox ID="txt_Porecno" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Type</label><asp:DropDownList ID="ddl_Type" runat="server" CssClass="form-control"></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Supplier</label><div class="input-group"><asp:TextBox ID="txt_Suppier" runat="server" CssClass="form-control"></asp:TextBox><span class="input-group-btn"><button type="button" id="btn_lov_Suppier" runat="server" class="btn btn-default" onserverclick="btn_lov_Suppier_Click" causesvalidation="false">...</button></span></div></div>
                <div class="col-sm-3 form-group"><label>Site</label><div class="input-group"><asp:TextBox ID="txt_Site" runat="server" CssClass="form-control"></asp:TextBox><span class="input-group-btn"><button type="button" id="btn_lov_Site" runat="server" class="btn btn-default" onserverclick="btn_lov_Site_Click" causesvalidation="false">...</button></span></div></div>
                <div class="col-sm-3 form-group"><label>Contact</label><div class="input-group"><asp:TextBox ID="txt_Contact" runat="server" CssClass="form-control"></asp:TextBox><span class="input-group-btn"><button type="button" id="btn_lov_Contact" runat="server" class="btn btn-default" onserverclick="btn_lov_Contact_Click" causesvalidation="false">...</button></span></div></div>
                <div class="col-sm-3 form-group"><label>Ship-to</label><div class="input-group"><asp:TextBox ID="txt_shipto" runat="server" CssClass="form-control"></asp:TextBox><span class="input-group-btn"><button type="button" id="btn_lov_shipto" runat="server" class="btn btn-default" onserverclick="btn_lov_shipto_Click" causesvalidation="false">...</button></span></div></div>
                <div class="col-sm-3 form-group"><label>Bill-to</label><div class="input-group"><asp:TextBox ID="txt_billto" runat="server" CssClass="form-control"></asp:TextBox><span class="input-group-btn"><button type="button" id="btn_lov_billto" runat="server" class="btn btn-default" onserverclick="btn_lov_billto_Click" causesvalidation="false">...</button></span></div></div>
                <div class="col-sm-3 form-group"><label>Currency</label><asp:DropDownList ID="ddl_Currency" runat="server" CssClass="form-control"></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Buyer</label><div class="input-group"><asp:TextBox ID="txt_Buyer" runat="server" CssClass="form-control"></asp:TextBox><span class="input-group-btn"><button type="button" id="btn_lov_Buyer" runat="server" class="btn btn-default" onserverclick="btn_lov_Buyer_Click" causesvalidation="false">...</button></span></div></div>
                <div class="col-sm-3 form-group"><label>Status</label><asp:DropDownList ID="ddl_Status" runat="server" CssClass="form-control"></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>P-card</label><asp:TextBox ID="txt_PCard" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Total</label><asp:TextBox ID="txt_Total" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Description</label><asp:TextBox ID="txt_Desc" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><asp:Label ID="lbl_due" runat="server"></asp:Label></div>
            </div>
            <asp:Button ID="btn_save" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btn_save_Click" />
            <asp:Button ID="btn_cancel" runat="server" Text="Cancel" CssClass="btn btn-default" OnClick="btn_cancel_Click" CausesValidation="false" />
            <asp:Button ID="btn_Catlog" runat="server" Text="Catalog" CssClass="btn btn-default" OnClick="btn_Catlog_Click" CausesValidation="false" />
            <asp:Button ID="btn_Currency" runat="server" Text="Currency" CssClass="btn btn-default" OnClick="btn_Currency_Click" CausesValidation="false" />
            <asp:Button ID="btn_Terms" runat="server" Text="Terms" CssClass="btn btn-default" OnClick="btn_Terms_Click" CausesValidation="false" />
            <asp:Button ID="btn_Shipment" runat="server" Text="Shipment" CssClass="btn btn-default" OnClick="btn_Shipment_Click" CausesValidation="false" />
            <asp:Button ID="btn_Approve" runat="server" Text="Approve" CssClass="btn btn-default" OnClick="btn_Approve_Click" CausesValidation="false" />
            <h4>Lines</h4>
            <ul class="nav nav-tabs">
                <li class="active"><a id="Line_click" href="#tab_line" data-toggle="tab">Lines</a></li>
                <li><a id="Price_click" href="#tab_price" data-toggle="tab">Price reference</a></li>
                <li><a id="Ref_click" href="#tab_ref" data-toggle="tab">Reference documents</a></li>
                <li><a id="More_click" href="#tab_more" data-toggle="tab">More</a></li>
                <li><a id="Labor_click" href="#tab_labor" data-toggle="tab">Temp labor</a></li>
            </ul>
            <div class="tab-content" style="overflow-x: auto">
              <div class="tab-pane active" id="tab_line">
                <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="GridView1_RowCommand" OnRowDataBound="GridView1_RowDataBound">
                    <Columns>
                        <asp:TemplateField HeaderText="Type"><ItemTemplate><asp:HiddenField ID="hid_line_id" runat="server" Value='<%# Eval("po_line_id") %>' /><asp:HiddenField ID="hid_line_type" runat="server" Value='<%# Eval("line_type_id") %>' /><asp:DropDownList ID="ddl_line_type" runat="server" CssClass="form-control input-sm"></asp:DropDownList></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Item"><ItemTemplate><asp:HiddenField ID="hid_Item" runat="server" Value='<%# Eval("item_id") %>' /><asp:TextBox ID="txt_Item" runat="server" CssClass="form-control input-sm" Text='<%# Eval("ITEM_NAME") %>' /><button type="button" id="btn_lov_Item" runat="server" class="btn btn-default btn-sm" onserverclick="btn_lov_Item_Click">...</button></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Rev"><ItemTemplate><asp:TextBox ID="txt_rev" runat="server" CssClass="form-control input-sm" Text='<%# Eval("item_revision") %>' /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Job"><ItemTemplate><asp:TextBox ID="txt_Job" runat="server" CssClass="form-control input-sm" Text='<%# Eval("job_id") %>' /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Category"><ItemTemplate><asp:HiddenField ID="hid_Cat" runat="server" Value='<%# Eval("category_id") %>' /><asp:TextBox ID="txt_Category" runat="server" CssClass="form-control input-sm" Text='<%# Eval("CATEGORY_NAME") %>' /><button type="button" id="btn_lov_Category" runat="server" class="btn btn-default btn-sm" onserverclick="btn_lov_Category_Click">...</button></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="UOM"><ItemTemplate><asp:HiddenField ID="hid_UOM" runat="server" Value='<%# Eval("unit_meas_lookup_code") %>' /><asp:TextBox ID="txt_UOM" runat="server" CssClass="form-control input-sm" Text='<%# Eval("UOM_NAME") %>' /><button type="button" id="btn_lov_UOMLine" runat="server" class="btn btn-default btn-sm" onserverclick="btn_lov_UOMLine_Click">...</button></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Quantity"><ItemTemplate><asp:TextBox ID="txt_qty" runat="server" CssClass="form-control input-sm" Text='<%# Eval("quantity") %>' /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Price"><ItemTemplate><asp:TextBox ID="txt_Price" runat="server" CssClass="form-control input-sm" Text='<%# Eval("unit_price") %>' /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Promised"><ItemTemplate><asp:TextBox ID="txt_Promised" runat="server" CssClass="form-control input-sm" placeholder="dd-mm-yyyy" /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Need by"><ItemTemplate><asp:TextBox ID="txt_Needby" runat="server" CssClass="form-control input-sm" placeholder="dd-mm-yyyy" /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Supplier item"><ItemTemplate><asp:TextBox ID="txt_Supplieritem" runat="server" CssClass="form-control input-sm" Text='<%# Eval("vendor_product_num") %>' /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Amount"><ItemTemplate><asp:TextBox ID="txt_Amount" runat="server" CssClass="form-control input-sm" Text='<%# Eval("amount") %>' /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Charge account"><ItemTemplate><asp:TextBox ID="txt_chargAccount" runat="server" CssClass="form-control input-sm" /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Reserved"><ItemTemplate><asp:CheckBox ID="chk_rsvrd" runat="server" /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lnk_add" runat="server" CommandName="gadd" Text="Save" /></ItemTemplate></asp:TemplateField>
                    </Columns>
                </asp:GridView>
              </div>
              <div class="tab-pane" id="tab_price">
                <asp:GridView ID="GridView2" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="GridView2_RowCommand" OnRowDataBound="GridView2_RowDataBound">
                    <Columns>
                        <asp:TemplateField HeaderText="Price type"><ItemTemplate><asp:HiddenField ID="hid_priceref_id" runat="server" Value='<%# Eval("po_line_id") %>' /><asp:HiddenField ID="hid_Pricetpe" runat="server" Value='<%# Eval("price_type_lookup_code") %>' /><asp:DropDownList ID="ddl_pr_type" runat="server" CssClass="form-control input-sm"></asp:DropDownList></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="List price"><ItemTemplate><asp:TextBox ID="txt_listprice" runat="server" CssClass="form-control input-sm" Text='<%# Eval("list_price_per_unit") %>' /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Market price"><ItemTemplate><asp:TextBox ID="txt_Market" runat="server" CssClass="form-control input-sm" Text='<%# Eval("market_price") %>' /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lnk_add" runat="server" CommandName="gadd" Text="Save" /></ItemTemplate></asp:TemplateField>
                    </Columns>
                </asp:GridView>
              </div>
              <div class="tab-pane" id="tab_ref">
                <asp:GridView ID="GridView3" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="GridView3_RowCommand">
                    <Columns>
                        <asp:TemplateField HeaderText="Contract"><ItemTemplate><asp:HiddenField ID="hid_priceDoc_id" runat="server" Value='<%# Eval("po_line_id") %>' /><asp:HiddenField ID="hid_Contract_Num" runat="server" Value='<%# Eval("contract_num") %>' /><asp:HiddenField ID="hid_oke_contract_header" runat="server" Value='<%# Eval("oke_contract_header_id") %>' /><%# Eval("contract_num") %></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Revision"><ItemTemplate><asp:TextBox ID="txt_Rev" runat="server" CssClass="form-control input-sm" Text='<%# Eval("oke_contract_version_id") %>' /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lnk_add" runat="server" CommandName="gadd" Text="Save" /></ItemTemplate></asp:TemplateField>
                    </Columns>
                </asp:GridView>
              </div>
              <div class="tab-pane" id="tab_more">
                <asp:GridView ID="GridView4" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="GridView4_RowCommand">
                    <Columns>
                        <asp:TemplateField HeaderText="Note to supplier"><ItemTemplate><asp:HiddenField ID="hid_po_line_id" runat="server" Value='<%# Eval("po_line_id") %>' /><asp:TextBox ID="txt_Notetosupplier" runat="server" CssClass="form-control input-sm" Text='<%# Eval("note_to_vendor") %>' /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Transaction nature"><ItemTemplate><asp:HiddenField ID="hid_Transnature" runat="server" Value='<%# Eval("transaction_reason_code") %>' /><asp:TextBox ID="txt_Transnature" runat="server" CssClass="form-control input-sm" Text='<%# Eval("TRANSACTION_REASON") %>' /><button type="button" id="btn_lov_Transnature" runat="server" class="btn btn-default btn-sm" onserverclick="btn_lov_Transnature_Click">...</button></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="UN number"><ItemTemplate><asp:TextBox ID="txt_Unnumber" runat="server" CssClass="form-control input-sm" Text='<%# Eval("un_number_id") %>' /><asp:TextBox ID="txt_UNDesc" runat="server" CssClass="form-control input-sm" /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Hazard class"><ItemTemplate><asp:HiddenField ID="hid_Hazard" runat="server" Value='<%# Eval("hazard_class_id") %>' /><asp:TextBox ID="txt_Hazard" runat="server" CssClass="form-control input-sm" Text='<%# Eval("HAZARD_CLASS") %>' /><button type="button" id="btn_lov_hzrd" runat="server" class="btn btn-default btn-sm" onserverclick="btn_lov_hzrd_ServerClick">...</button></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lnk_add" runat="server" CommandName="gadd" Text="Save" /></ItemTemplate></asp:TemplateField>
                    </Columns>
                </asp:GridView>
              </div>
              <div class="tab-pane" id="tab_labor">
                <asp:GridView ID="GridView5" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="GridView5_RowCommand">
                    <Columns>
                        <asp:TemplateField HeaderText="First name"><ItemTemplate><asp:HiddenField ID="hidlab_po_line_id" runat="server" Value='<%# Eval("po_line_id") %>' /><asp:TextBox ID="txt_FirstName" runat="server" CssClass="form-control input-sm" Text='<%# Eval("contractor_first_name") %>' /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Last name"><ItemTemplate><asp:TextBox ID="txt_LastName" runat="server" CssClass="form-control input-sm" Text='<%# Eval("contractor_last_name") %>' /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Start date"><ItemTemplate><asp:TextBox ID="txt_StartDate" runat="server" CssClass="form-control input-sm" Text='<%# Eval("start_date") %>' placeholder="dd-mm-yyyy" /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lnk_add" runat="server" CommandName="gadd" Text="Save" /></ItemTemplate></asp:TemplateField>
                    </Columns>
                </asp:GridView>
              </div>
            </div>
        </div>
    </div>
</asp:Content>
