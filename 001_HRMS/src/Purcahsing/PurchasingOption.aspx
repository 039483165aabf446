<%@ Page Title="Purchasing options" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.Purcahsing.PurchasingOption" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="panel panel-default">
        <div class="panel-heading"><b>Purchasing options</b></div>
        <div class="panel-body">
            <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
            <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
            <asp:HiddenField ID="hid_PurID" runat="server" /><asp:HiddenField ID="hid_RecAccount" runat="server" /><asp:HiddenField ID="hid_Linetype" runat="server" /><asp:HiddenField ID="hid_Ordertype" runat="server" /><asp:HiddenField ID="hid_content_owner_id" runat="server" /><asp:HiddenField ID="HiddenField1" runat="server" /><asp:HiddenField ID="HiddenField2" runat="server" /><asp:HiddenField ID="HiddenField3" runat="server" /><asp:HiddenField ID="HiddenField8" runat="server" />
            <div class="row">
                <div class="col-sm-3 form-group"><label>Organization</label><asp:DropDownList ID="ddl_Organizations" runat="server" CssClass="form-control"></asp:DropDownList><asp:RequiredFieldValidator ID="req_Organiztion" runat="server" ControlToValidate="ddl_Organizations" ErrorMessage="Required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label>Price tolerance %</label><asp:TextBox ID="txt_PriceTol" runat="server" CssClass="form-control"></asp:TextBox><asp:RequiredFieldValidator ID="req_pricetol" runat="server" ControlToValidate="txt_PriceTol" ErrorMessage="Required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="chk_eforcetol" runat="server" /> Eforcetol</label></div>
                <div class="col-sm-3 form-group"><label>Price tolerance amount</label><asp:TextBox ID="txt_pricetolamount" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="chk_pricetolamount" runat="server" /> Pricetolamount</label></div>
                <div class="col-sm-3 form-group"><label>Full lot quantity</label><asp:DropDownList ID="ddl_fullotqty" runat="server" CssClass="form-control"><asp:ListItem Value="">---- Select ----</asp:ListItem></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="chk_Ddisposmessge" runat="server" /> Ddisposmessge</label></div>
                <div class="col-sm-3 form-group"><label>Receipt close point</label><asp:DropDownList ID="ddl_recclospoint" runat="server" CssClass="form-control"><asp:ListItem Value="">---- Select ----</asp:ListItem></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="chk_Npoexists" runat="server" /> Npoexists</label></div>
                <div class="col-sm-3 form-group"><label>Cancel requisitions</label><asp:DropDownList ID="ddl_Cancrequ" runat="server" CssClass="form-control"><asp:ListItem Value="">---- Select ----</asp:ListItem><asp:ListItem Value="Y">Yes</asp:ListItem><asp:ListItem Value="N">No</asp:ListItem></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="chk_AllitemDescUpdate" runat="server" /> Allitem desc update</label></div>
                <div class="col-sm-3 form-group"><label>SBI buying company</label><asp:TextBox ID="txt_SbiBCI" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="Chk_EnbuyerName" runat="server" /> Chk enbuyer name</label></div>
                <div class="col-sm-3 form-group"><label>Output format</label><asp:DropDownList ID="ddl_Outputformat" runat="server" CssClass="form-control"><asp:ListItem Value="">---- Select ----</asp:ListItem></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="Chk_EnSupplierHold" runat="server" /> Chk en supplier hold</label></div>
                <div class="col-sm-3 form-group"><label>Max attachment files</label><asp:TextBox ID="txt_Maxattfiles" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="Chk_GaplessInvNumber" runat="server" /> Chk gapless inv number</label></div>
                <div class="col-sm-3 form-group"><label>Email attachment</label><asp:TextBox ID="txt_EmailAttachment" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="Chk_Rfqreqired" runat="server" /> Chk rfqreqired</label></div>
                <div class="col-sm-3 form-group"><label>Requisition import group by</label><asp:DropDownList ID="ddl_ReqimportGroupby" runat="server" CssClass="form-control"><asp:ListItem Value="">---- Select ----</asp:ListItem></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Line type</label><div class="input-group"><asp:TextBox ID="txt_Linetype" runat="server" CssClass="form-control"></asp:TextBox><span class="input-group-btn"><button type="button" id="btn_lov_LineType" runat="server" class="btn btn-default" onserverclick="btn_lov_LineType_Click" causesvalidation="false">...</button></span></div><asp:RequiredFieldValidator ID="req_linetype" runat="server" ControlToValidate="txt_Linetype" ErrorMessage="Required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label>Internal requisition order type</label><div class="input-group"><asp:TextBox ID="txt_internalReqordtype" runat="server" CssClass="form-control"></asp:TextBox><span class="input-group-btn"><button type="button" id="btn_lov_Ordertype" runat="server" class="btn btn-default" onserverclick="btn_lov_Ordertype_Click" causesvalidation="false">...</button></span></div><asp:RequiredFieldValidator ID="req_internalReqordtype" runat="server" ControlToValidate="txt_internalReqordtype" ErrorMessage="Required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label>Rate type</label><asp:DropDownList ID="ddl_RateType" runat="server" CssClass="form-control"><asp:ListItem Value="">---- Select ----</asp:ListItem></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Internal requisition order</label><asp:DropDownList ID="ddl_Internalrequorder" runat="server" CssClass="form-control"><asp:ListItem Value="">---- Select ----</asp:ListItem></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Match approval level</label><asp:DropDownList ID="ddl_MatchApproLavel" runat="server" CssClass="form-control"><asp:ListItem Value="">---- Select ----</asp:ListItem></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Receipt close tolerance</label><asp:TextBox ID="txt_RecClosetol" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Price break type</label><asp:DropDownList ID="ddl_PriceBreakType" runat="server" CssClass="form-control"><asp:ListItem Value="">---- Select ----</asp:ListItem></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Invoice close tolerance</label><asp:TextBox ID="txt_Invoiceclose" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Price type</label><asp:DropDownList ID="ddl_Pricetype" runat="server" CssClass="form-control"><asp:ListItem Value="">---- Select ----</asp:ListItem></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Quote warning delay</label><asp:TextBox ID="txt_Quotewardelay" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Minimum release amount</label><asp:TextBox ID="txt_MinimunReleaseAmount" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Accrue requisition</label><asp:DropDownList ID="ddl_AccReqFlag" runat="server" CssClass="form-control"><asp:ListItem Value="">---- Select ----</asp:ListItem><asp:ListItem Value="Y">Yes</asp:ListItem><asp:ListItem Value="N">No</asp:ListItem></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Accrue expense items</label><asp:DropDownList ID="ddl_AccureExpIte" runat="server" CssClass="form-control"><asp:ListItem Value="">---- Select ----</asp:ListItem></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Automatic offset</label><asp:DropDownList ID="ddl_automaticoffset" runat="server" CssClass="form-control"><asp:ListItem Value="">---- Select ----</asp:ListItem></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Accrue inventory items</label><asp:DropDownList ID="ddl_AccureInventoryItems" runat="server" CssClass="form-control"><asp:ListItem Value="">---- Select ----</asp:ListItem></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Expense AP accrual account</label><div class="input-group"><asp:TextBox ID="txt_ExpenseAPAccrualAccount" runat="server" CssClass="form-control"></asp:TextBox><span class="input-group-btn"><button type="button" id="btn_lov_ExpenseAPAccrualAccount" runat="server" class="btn btn-default" onserverclick="btn_lov_ExpenseAPAccrualAccount_Click" causesvalidation="false">...</button></span></div><asp:RequiredFieldValidator ID="req_ExpenseAPAccrualAccount" runat="server" ControlToValidate="txt_ExpenseAPAccrualAccount" ErrorMessage="Required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><asp:Label ID="lbl_due" runat="server"></asp:Label></div>
            </div>
            <asp:Button ID="btn_save" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btn_save_Click" />
            <asp:Button ID="btn_cancel" runat="server" Text="Cancel" CssClass="btn btn-default" OnClick="btn_cancel_Click" CausesValidation="false" />
            <h4>Document numbering</h4>
            <asp:GridView ID="GridView2" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowCommand="GridView2_RowCommand">
                <Columns>
                    <asp:TemplateField HeaderText="Document"><ItemTemplate><asp:HiddenField ID="hid_Regimedtl" runat="server" Value='<%# Eval("Purchasing_Option_line_ID") %>' /><asp:HiddenField ID="hid_partcode" runat="server" Value='<%# Eval("Document_Type") %>' /><asp:TextBox ID="txt_partname" runat="server" CssClass="form-control input-sm" Text='<%# Eval("Document_Name") %>' /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lnk_add" runat="server" CommandName="gadd" Text="Save" CausesValidation="false" /></ItemTemplate></asp:TemplateField>
                </Columns>
            </asp:GridView>
        </div>
    </div>
</asp:Content>
