<%@ Page Title="Requisition" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.Purcahsing.Requisitions" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="panel panel-default">
        <div class="panel-heading"><b>Requisition</b></div>
        <div class="panel-body">
            <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
            <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
            <asp:HiddenField ID="hid_REQUISITION_ID" runat="server" /><asp:HiddenField ID="hid_ORG_ID" runat="server" /><asp:HiddenField ID="hid_parentCode" runat="server" /><asp:HiddenField ID="hidTAB" runat="server" /><asp:HiddenField ID="HiddenField4" runat="server" /><asp:HiddenField ID="HiddenField5" runat="server" />
            <div class="row">
                <div class="col-sm-3 form-group"><label>Operating unit</label><div class="input-group"><asp:TextBox ID="txt_operatingUnit" runat="server" CssClass="form-control"></asp:TextBox><span class="input-group-btn"><button type="button" id="btn_lov_operatingUnit" runat="server" class="btn btn-default" onserverclick="btn_lov_operatingUnit_Click" causesvalidation="false">...</button></span></div><asp:RequiredFieldValidator ID="req_Operating" runat="server" ControlToValidate="txt_operatingUnit" ErrorMessage="Required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label>Requisition number</label><asp:TextBox ID="txt_Number" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Type</label><asp:DropDownList ID="ddl_type" runat="server" CssClass="form-control"></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Preparer</label><asp:TextBox ID="txt_preparer" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Description</label><asp:TextBox ID="txt_Desc" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Status</label><asp:DropDownList ID="ddl_status" runat="server" CssClass="form-control"></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Currency (GBP)</label><asp:TextBox ID="txt_GBP" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Total</label><asp:TextBox ID="TextBox1" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><asp:Label ID="lbl_due" runat="server"></asp:Label></div>
                <div class="col-sm-3 form-group"><label>Destination type</label><asp:DropDownList ID="ddl_DestinationType" runat="server" CssClass="form-control"></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Source</label><asp:TextBox ID="txt_Source" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Requester</label><asp:DropDownList ID="ddl_reqstr" runat="server" CssClass="form-control"><asp:ListItem Value="">---- Select ----</asp:ListItem></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Supplier</label><asp:DropDownList ID="ddl_supp" runat="server" CssClass="form-control"><asp:ListItem Value="">---- Select ----</asp:ListItem></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Organization</label><asp:DropDownList ID="ddl_org" runat="server" CssClass="form-control"></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Site</label><asp:TextBox ID="txt_Sites" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Deliver-to location</label><asp:DropDownList ID="ddl_loc" runat="server" CssClass="form-control"></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Contact</label><asp:TextBox ID="txt_Contact" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Subinventory</label><asp:TextBox ID="txt_Subinventory" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Phone</label><asp:TextBox ID="txt_Phone" runat="server" CssClass="form-control"></asp:TextBox></div>
            </div>
            <asp:Button ID="btn_save" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btn_save_Click" />
            <asp:Button ID="btn_cancel" runat="server" Text="Cancel" CssClass="btn btn-default" OnClick="btn_cancel_Click" CausesValidation="false" />
            <h4>Lines</h4>
            <ul class="nav nav-tabs">
                <li class="active"><a id="Line_click" href="#tab_line" data-toggle="tab">Items</a></li>
                <li><a id="Source_click" href="#tab_source" data-toggle="tab">Source details</a></li>
                <li><a id="Detail_click" href="#tab_detail" data-toggle="tab">Details</a></li>
                <li><a id="Curr_click" href="#tab_curr" data-toggle="tab">Currency</a></li>
            </ul>
            <div class="tab-content" style="overflow-x: auto">
              <div class="tab-pane active" id="tab_line">
                <asp:GridView ID="Grd_Line" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="Grd_Line_RowCommand1" OnRowDataBound="Grd_Line_RowDataBound">
                    <Columns>
                        <asp:TemplateField HeaderText="Num"><ItemTemplate><asp:HiddenField ID="hid_line_id" runat="server" Value='<%# Eval("REQUISITION_LINE_ID") %>' /><asp:TextBox ID="txt_line_Number" runat="server" CssClass="form-control input-sm" Text='<%# Eval("LINE_NUM") %>' /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Type"><ItemTemplate><asp:HiddenField ID="hid_line_type" runat="server" Value='<%# Eval("LINE_TYPE_ID") %>' /><asp:DropDownList ID="ddl_line_type" runat="server" CssClass="form-control input-sm"></asp:DropDownList></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Item"><ItemTemplate><asp:HiddenField ID="hid_Item" runat="server" Value='<%# Eval("ITEM_ID") %>' /><asp:TextBox ID="txt_Item" runat="server" CssClass="form-control input-sm" Text='<%# Eval("ITEM_NAME") %>' /><button type="button" id="btn_lov_Item" runat="server" class="btn btn-default btn-sm" onserverclick="btn_lov_Item_ServerClick">...</button></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Rev"><ItemTemplate><asp:TextBox ID="txt_rev" runat="server" CssClass="form-control input-sm" Text='<%# Eval("ITEM_REVISION") %>' /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Category"><ItemTemplate><asp:HiddenField ID="hid_Cat" runat="server" Value='<%# Eval("CATEGORY_ID") %>' /><%# Eval("CATEGORY_NAME") %></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Description"><ItemTemplate><asp:TextBox ID="txt_Desc" runat="server" CssClass="form-control input-sm" Text='<%# Eval("ITEM_DESCRIPTION") %>' /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="UOM"><ItemTemplate><asp:HiddenField ID="hid_UOM" runat="server" Value='<%# Eval("UNIT_MEAS_LOOKUP_CODE") %>' /><asp:TextBox ID="txt_UOM" runat="server" CssClass="form-control input-sm" Text='<%# Eval("UOM_NAME") %>' /><button type="button" id="btn_lov_UOMLine" runat="server" class="btn btn-default btn-sm" onserverclick="btn_lov_UOMLine_ServerClick">...</button></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Quantity"><ItemTemplate><asp:TextBox ID="txt_qty" runat="server" CssClass="form-control input-sm" Text='<%# Eval("QUANTITY") %>' /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Price"><ItemTemplate><asp:TextBox ID="txt_Price" runat="server" CssClass="form-control input-sm" Text='<%# Eval("UNIT_PRICE") %>' /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Promised"><ItemTemplate><asp:TextBox ID="txt_Promised" runat="server" CssClass="form-control input-sm" placeholder="dd-mm-yyyy" /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Need by"><ItemTemplate><asp:TextBox ID="txt_Needby" runat="server" CssClass="form-control input-sm" Text='<%# Eval("NEED_BY_DATE") %>' placeholder="dd-mm-yyyy" /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Amount"><ItemTemplate><asp:TextBox ID="txt_Amount" runat="server" CssClass="form-control input-sm" Text='<%# Eval("AMOUNT") %>' /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Charge account"><ItemTemplate><asp:TextBox ID="txt_chargAccount" runat="server" CssClass="form-control input-sm" /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Reserved"><ItemTemplate><asp:CheckBox ID="chk_rsvrd" runat="server" /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lnk_add" runat="server" CommandName="gadd" Text="Save" /> <asp:LinkButton ID="lnk_dist" runat="server" CommandName="gDist" Text="Distributions" /></ItemTemplate></asp:TemplateField>
                    </Columns>
                </asp:GridView>
              </div>
              <div class="tab-pane" id="tab_source">
                <asp:GridView ID="Grd_Source" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="Grd_Source_RowCommand">
                    <Columns>
                        <asp:TemplateField HeaderText="Num"><ItemTemplate><asp:HiddenField ID="hid_src_id" runat="server" Value='<%# Eval("REQUISITION_LINE_ID") %>' /><%# Eval("LINE_NUM") %></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Note to buyer"><ItemTemplate><asp:TextBox ID="txt_note_buyr" runat="server" CssClass="form-control input-sm" Text='<%# Eval("NOTE_TO_AGENT") %>' /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Buyer"><ItemTemplate><asp:HiddenField ID="hid_sug_buyer" runat="server" Value='<%# Eval("SUGGESTED_BUYER_ID") %>' /><%# Eval("BUYER_NAME") %></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="RFQ required"><ItemTemplate><asp:CheckBox ID="chk_rfq" runat="server" Checked='<%# Eval("RFQ_REQUIRED_FLAG").ToString() == "Y" %>' /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Supplier item"><ItemTemplate><asp:TextBox ID="txt_sup_itm" runat="server" CssClass="form-control input-sm" Text='<%# Eval("SUGGESTED_VENDOR_PRODUCT_CODE") %>' /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Document type"><ItemTemplate><asp:TextBox ID="txt_Doctype" runat="server" CssClass="form-control input-sm" Text='<%# Eval("DOCUMENT_TYPE_CODE") %>' /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Document"><ItemTemplate><asp:TextBox ID="Doc" runat="server" CssClass="form-control input-sm" Text='<%# Eval("BLANKET_PO_HEADER_ID") %>' /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Line"><ItemTemplate><asp:TextBox ID="txt_Line" runat="server" CssClass="form-control input-sm" Text='<%# Eval("BLANKET_PO_LINE_NUM") %>' /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Global"><ItemTemplate><asp:CheckBox ID="chk_globl" runat="server" /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Owning org"><ItemTemplate><asp:TextBox ID="txt_Owningorg1" runat="server" CssClass="form-control input-sm" /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Contract"><ItemTemplate><asp:TextBox ID="txt_ContractNum" runat="server" CssClass="form-control input-sm" /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Rev"><ItemTemplate><asp:TextBox ID="txt_Rev" runat="server" CssClass="form-control input-sm" Text='<%# Eval("OKE_CONTRACT_VERSION_ID") %>' /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lnk_add" runat="server" CommandName="gadd" Text="Save" /></ItemTemplate></asp:TemplateField>
                    </Columns>
                </asp:GridView>
              </div>
              <div class="tab-pane" id="tab_detail">
                <asp:GridView ID="Grd_Dtl" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="Grd_Dtl_RowCommand">
                    <Columns>
                        <asp:TemplateField HeaderText="Num"><ItemTemplate><asp:HiddenField ID="hid_dtl_req" runat="server" Value='<%# Eval("REQUISITION_LINE_ID") %>' /><asp:TextBox ID="txt_dtl_Number" runat="server" CssClass="form-control input-sm" Text='<%# Eval("LINE_NUM") %>' /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Urgent"><ItemTemplate><asp:CheckBox ID="chk_urg" runat="server" Checked='<%# Eval("URGENT_FLAG").ToString() == "Y" %>' /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Justification"><ItemTemplate><asp:TextBox ID="txt_justif" runat="server" CssClass="form-control input-sm" Text='<%# Eval("JUSTIFICATION") %>' /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Note to receiver"><ItemTemplate><asp:TextBox ID="txt_NotetoRcvr" runat="server" CssClass="form-control input-sm" Text='<%# Eval("NOTE_TO_RECEIVER") %>' /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Transaction nature"><ItemTemplate><asp:HiddenField ID="hid_trans" runat="server" Value='<%# Eval("TRANSACTION_REASON_CODE") %>' /><asp:TextBox ID="txt_Transnature" runat="server" CssClass="form-control input-sm" Text='<%# Eval("TRANSACTION_REASON") %>' /><button type="button" id="btn_lov_Transnature" runat="server" class="btn btn-default btn-sm" onserverclick="btn_lov_Transnature_ServerClick">...</button></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Reference"><ItemTemplate><asp:TextBox ID="txt_refnumber" runat="server" CssClass="form-control input-sm" Text='<%# Eval("REFERENCE_NUM") %>' /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="UN number"><ItemTemplate><asp:TextBox ID="txt_Unnumber" runat="server" CssClass="form-control input-sm" Text='<%# Eval("UN_NUMBER_ID") %>' /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Hazard class"><ItemTemplate><asp:HiddenField ID="hid_hzrd_cls" runat="server" Value='<%# Eval("HAZARD_CLASS_ID") %>' /><asp:TextBox ID="txt_Hazard" runat="server" CssClass="form-control input-sm" Text='<%# Eval("HAZARD_CLASS") %>' /><button type="button" id="btn_lov_hzrd" runat="server" class="btn btn-default btn-sm" onserverclick="btn_lov_hzrd_ServerClick">...</button></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lnk_add" runat="server" CommandName="gadd" Text="Save" /></ItemTemplate></asp:TemplateField>
                    </Columns>
                </asp:GridView>
              </div>
              <div class="tab-pane" id="tab_curr">
                <asp:GridView ID="Grd_Curr" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="Grd_Curr_RowCommand" OnRowDataBound="Grd_Curr_RowDataBound">
                    <Columns>
                        <asp:TemplateField HeaderText="Num"><ItemTemplate><asp:HiddenField ID="hid_curr_req" runat="server" Value='<%# Eval("REQUISITION_LINE_ID") %>' /><asp:TextBox ID="txt_curr_Number" runat="server" CssClass="form-control input-sm" Text='<%# Eval("LINE_NUM") %>' /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Currency"><ItemTemplate><asp:HiddenField ID="hid_curr" runat="server" Value='<%# Eval("CURRENCY_CODE") %>' /><asp:DropDownList ID="ddl_curr" runat="server" CssClass="form-control input-sm"></asp:DropDownList></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Rate type"><ItemTemplate><asp:TextBox ID="txt_rt_typ" runat="server" CssClass="form-control input-sm" Text='<%# Eval("RATE_TYPE") %>' /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Rate date"><ItemTemplate><asp:TextBox ID="txt_rt_dt" runat="server" CssClass="form-control input-sm" Text='<%# Eval("RATE_DATE") %>' placeholder="dd-mm-yyyy" /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Rate"><ItemTemplate><asp:TextBox ID="txt_rate" runat="server" CssClass="form-control input-sm" Text='<%# Eval("RATE") %>' /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Price"><ItemTemplate><asp:TextBox ID="txt_prc" runat="server" CssClass="form-control input-sm" Text='<%# Eval("UNIT_PRICE") %>' /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Amount"><ItemTemplate><asp:TextBox ID="txt_amt" runat="server" CssClass="form-control input-sm" Text='<%# Eval("AMOUNT") %>' /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Currency price"><ItemTemplate><asp:TextBox ID="txt_curr_prc" runat="server" CssClass="form-control input-sm" Text='<%# Eval("CURRENCY_UNIT_PRICE") %>' /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Currency amount"><ItemTemplate><asp:TextBox ID="txt_curr_amt" runat="server" CssClass="form-control input-sm" Text='<%# Eval("CURRENCY_AMOUNT") %>' /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lnk_add" runat="server" CommandName="gadd" Text="Save" /></ItemTemplate></asp:TemplateField>
                    </Columns>
                </asp:GridView>
              </div>
            </div>
        </div>
    </div>
</asp:Content>
