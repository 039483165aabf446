<%@ Page Title="Item" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.Purcahsing.Item" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="panel panel-default">
        <div class="panel-heading"><b>Item</b></div>
        <div class="panel-body">
            <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
            <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
            <asp:HiddenField ID="ItemID" runat="server" /><asp:HiddenField ID="OrgID" runat="server" /><asp:HiddenField ID="hid_UOMID" runat="server" /><asp:HiddenField ID="HID_UOMSEC" runat="server" /><asp:HiddenField ID="hid_sec_uom_id" runat="server" /><asp:HiddenField ID="hid_Costofgood" runat="server" /><asp:HiddenField ID="hid_defaultbuyer" runat="server" /><asp:HiddenField ID="hid_Unitissue" runat="server" /><asp:HiddenField ID="hid_Unnumber" runat="server" /><asp:HiddenField ID="hid_Hazard" runat="server" /><asp:HiddenField ID="hid_Encumberance" runat="server" /><asp:HiddenField ID="hid_Expenseaccount" runat="server" /><asp:HiddenField ID="hid_Assetcat" runat="server" /><asp:HiddenField ID="hid_ue_acc" runat="server" /><asp:HiddenField ID="hid_supp_sub" runat="server" /><asp:HiddenField ID="hid_yeild_sub" runat="server" /><asp:HiddenField ID="hid_weightUOM" runat="server" /><asp:HiddenField ID="hid_Volumeunitofmeasure" runat="server" /><asp:HiddenField ID="hid_dimentionsuom" runat="server" /><asp:HiddenField ID="hid_Planner" runat="server" /><asp:HiddenField ID="hid_SourceORG" runat="server" /><asp:HiddenField ID="hid_Sourcesubinventory" runat="server" /><asp:HiddenField ID="hid_Exceptionset" runat="server" /><asp:HiddenField ID="hid_Subinventoryshipp" runat="server" /><asp:HiddenField ID="hid_Atprule" runat="server" /><asp:HiddenField ID="hid_accountingrule" runat="server" /><asp:HiddenField ID="hid_Invoicingrule" runat="server" /><asp:HiddenField ID="hid_Salesaccount" runat="server" /><asp:HiddenField ID="hid_tacclasscode" runat="server" /><asp:HiddenField ID="hid_Payterms" runat="server" /><asp:HiddenField ID="hid_dur_pr" runat="server" /><asp:HiddenField ID="hid_temp" runat="server" />
            <div class="row">
                <div class="col-sm-3 form-group"><label>Orgname</label><div class="input-group"><asp:TextBox ID="txt_Orgname" runat="server" CssClass="form-control"></asp:TextBox><span class="input-group-btn"><button type="button" id="btn_lov_Org" runat="server" class="btn btn-default" onserverclick="btn_lov_Org_Click" causesvalidation="false">...</button></span></div><asp:RequiredFieldValidator ID="req_txt_Orgname" runat="server" ControlToValidate="txt_Orgname" ErrorMessage="Required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-3 form-group"><label>Item</label><asp:TextBox ID="txt_Item" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Desc</label><asp:TextBox ID="txt_Desc" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Primary</label><div class="input-group"><asp:TextBox ID="txt_primary" runat="server" CssClass="form-control"></asp:TextBox><span class="input-group-btn"><button type="button" id="btn_lov_primary" runat="server" class="btn btn-default" onserverclick="btn_lov_primary_Click" causesvalidation="false">...</button></span></div></div>
                <div class="col-sm-3 form-group"><label><input type="radio" id="rd_std" runat="server" name="allowed_units" value="1" /> Standard</label></div>
                <div class="col-sm-3 form-group"><label><input type="radio" id="rd_itm" runat="server" name="allowed_units" value="2" /> Item specific</label></div>
                <div class="col-sm-3 form-group"><label><input type="radio" id="rd_bth" runat="server" name="allowed_units" value="3" /> Both</label></div>
                <div class="col-sm-3 form-group"><label>Tracking</label><asp:DropDownList ID="ddl_tracking" runat="server" CssClass="form-control"><asp:ListItem Value="">---- Select ----</asp:ListItem></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Pricing</label><asp:DropDownList ID="ddl_pricing" runat="server" CssClass="form-control"><asp:ListItem Value="">---- Select ----</asp:ListItem></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Secendory</label><div class="input-group"><asp:TextBox ID="txt_Secendory" runat="server" CssClass="form-control"></asp:TextBox><span class="input-group-btn"><button type="button" id="btn_lov_Secend" runat="server" class="btn btn-default" onserverclick="btn_lov_Secend_Click" causesvalidation="false">...</button></span></div></div>
                <div class="col-sm-3 form-group"><label>Default</label><asp:DropDownList ID="ddl_Default" runat="server" CssClass="form-control"><asp:ListItem Value="">---- Select ----</asp:ListItem></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Devfactor plus</label><asp:TextBox ID="txt_Devfactor_Plus" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Devfactor minus</label><asp:TextBox ID="txt_Devfactor_Minus" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Useritemtype</label><asp:TextBox ID="txt_Useritemtype" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Itemstatus</label><asp:TextBox ID="txt_Itemstatus" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Long desc</label><asp:TextBox ID="txt_Long_Desc" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="chk_InventoryItem" runat="server" /> Inventory item</label></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="Chk_Stockable" runat="server" /> Chk stockable</label></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="chk_transable" runat="server" /> Transable</label></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="chk_Revision" runat="server" /> Revision</label></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="chk_reserve" runat="server" /> Reserve</label></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="chk_CheckMaterial" runat="server" /> Check material</label></div>
                <div class="col-sm-3 form-group"><label>Control</label><asp:DropDownList ID="ddl_Control" runat="server" CssClass="form-control"><asp:ListItem Value="">---- Select ----</asp:ListItem></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Shelflifedays</label><asp:TextBox ID="txt_Shelflifedays" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Retest intervel</label><asp:TextBox ID="txt_RetestIntervel" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Expiration internal</label><asp:TextBox ID="txt_ExpirationInternal" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Expiration action</label><asp:DropDownList ID="ddl_ExpirationAction" runat="server" CssClass="form-control"><asp:ListItem Value="">---- Select ----</asp:ListItem></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="Chk_EnbuyerName" runat="server" /> Chk enbuyer name</label></div>
                <div class="col-sm-3 form-group"><label>Negativemass</label><asp:TextBox ID="txt_Negativemass" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Positive</label><asp:TextBox ID="txt_Positive" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Controllot</label><asp:DropDownList ID="ddl_Controllot" runat="server" CssClass="form-control"><asp:ListItem Value="">---- Select ----</asp:ListItem></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Startingperifix</label><asp:TextBox ID="txt_Startingperifix" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Starting numb</label><asp:TextBox ID="txt_StartingNumb" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Matdays</label><asp:TextBox ID="txt_Matdays" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Holddays</label><asp:TextBox ID="txt_Holddays" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Generations</label><asp:DropDownList ID="ddl_Generations" runat="server" CssClass="form-control"><asp:ListItem Value="">---- Select ----</asp:ListItem></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Statpreifix serials</label><asp:TextBox ID="txt_StatpreifixSerials" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Serialsstarting</label><asp:TextBox ID="txt_Serialsstarting" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="chk_Gradecontrol" runat="server" /> Gradecontrol</label></div>
                <div class="col-sm-3 form-group"><label>Gradedefault</label><asp:TextBox ID="txt_Gradedefault" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Locator</label><asp:DropDownList ID="ddl_Locator" runat="server" CssClass="form-control"><asp:ListItem Value="">---- Select ----</asp:ListItem></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="chk_ressubinventory" runat="server" /> Ressubinventory</label></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="chk_Restrictlocator" runat="server" /> Restrictlocator</label></div>
                <div class="col-sm-3 form-group"><label>Dflt mat status</label><asp:DropDownList ID="ddl_dflt_mat_status" runat="server" CssClass="form-control"><asp:ListItem Value="">---- Select ----</asp:ListItem></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="chk_lotstatusenb" runat="server" /> Lotstatusenb</label></div>
                <div class="col-sm-3 form-group"><label>Dflt lot sts</label><asp:TextBox ID="txt_dflt_lot_sts" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="chk_serstatus" runat="server" /> Serstatus</label></div>
                <div class="col-sm-3 form-group"><label>Dflt ss</label><asp:TextBox ID="txt_dflt_ss" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="chk_childlotenb" runat="server" /> Childlotenb</label></div>
                <div class="col-sm-3 form-group"><label>Chld gen</label><asp:DropDownList ID="ddl_chld_gen" runat="server" CssClass="form-control"><asp:ListItem Value="">---- Select ----</asp:ListItem><asp:ListItem Value="Y">Yes</asp:ListItem><asp:ListItem Value="N">No</asp:ListItem></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Prefx</label><asp:TextBox ID="txt_prefx" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Start num</label><asp:TextBox ID="txt_start_num" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="chk_frmtVal" runat="server" /> Frmt val</label></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="chk_cpLotAtt" runat="server" /> Cp lot att</label></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="chk_LotSpltEnb" runat="server" /> Lot splt enb</label></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="chk_lotMrg" runat="server" /> Lot mrg</label></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="chk_lotTrnsEnb" runat="server" /> Lot trns enb</label></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="chk_LotSub" runat="server" /> Lot sub</label></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="chk_lotDiv" runat="server" /> Lot div</label></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="chk_bulkPick" runat="server" /> Bulk pick</label></div>
                <div class="col-sm-3 form-group"><label>Mv ord rcpt</label><asp:TextBox ID="txt_MvOrd_Rcpt" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Actions</label><asp:DropDownList ID="ddl_Actions" runat="server" CssClass="form-control"><asp:ListItem Value="">---- Select ----</asp:ListItem></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Days early</label><asp:TextBox ID="txt_DaysEarly" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Dayslate</label><asp:TextBox ID="txt_Dayslate" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Allowsubsitute</label><asp:DropDownList ID="ddl_Allowsubsitute" runat="server" CssClass="form-control"><asp:ListItem Value="">---- Select ----</asp:ListItem><asp:ListItem Value="Y">Yes</asp:ListItem><asp:ListItem Value="N">No</asp:ListItem></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Allowunorderd</label><asp:DropDownList ID="ddl_Allowunorderd" runat="server" CssClass="form-control"><asp:ListItem Value="">---- Select ----</asp:ListItem><asp:ListItem Value="Y">Yes</asp:ListItem><asp:ListItem Value="N">No</asp:ListItem></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Allowexpress</label><asp:DropDownList ID="ddl_Allowexpress" runat="server" CssClass="form-control"><asp:ListItem Value="">---- Select ----</asp:ListItem><asp:ListItem Value="Y">Yes</asp:ListItem><asp:ListItem Value="N">No</asp:ListItem></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Actionsovver</label><asp:DropDownList ID="ddl_Actionsovver" runat="server" CssClass="form-control"><asp:ListItem Value="">---- Select ----</asp:ListItem></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Tolerences actions</label><asp:TextBox ID="txt_TolerencesActions" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Recieptrouting</label><asp:DropDownList ID="ddl_Recieptrouting" runat="server" CssClass="form-control"><asp:ListItem Value="">---- Select ----</asp:ListItem></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Enforceshipto</label><asp:DropDownList ID="ddl_Enforceshipto" runat="server" CssClass="form-control"><asp:ListItem Value="">---- Select ----</asp:ListItem></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Recsubinventory</label><asp:TextBox ID="txt_Recsubinventory" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="chk_bomallowed" runat="server" /> Bomallowed</label></div>
                <div class="col-sm-3 form-group"><label>Bomitemtype</label><asp:DropDownList ID="ddl_Bomitemtype" runat="server" CssClass="form-control"><asp:ListItem Value="">---- Select ----</asp:ListItem></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Basemodel</label><asp:TextBox ID="txt_Basemodel" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="chk_AutoConfig" runat="server" /> Auto config</label></div>
                <div class="col-sm-3 form-group"><label>Effcontrol</label><asp:DropDownList ID="ddl_Effcontrol" runat="server" CssClass="form-control"><asp:ListItem Value="">---- Select ----</asp:ListItem></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Confmodeltype</label><asp:DropDownList ID="ddl_confmodeltype" runat="server" CssClass="form-control"><asp:ListItem Value="">---- Select ----</asp:ListItem></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Createconfig</label><asp:DropDownList ID="ddl_createconfig" runat="server" CssClass="form-control"><asp:ListItem Value="">---- Select ----</asp:ListItem></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Matchconfig</label><asp:DropDownList ID="ddl_Matchconfig" runat="server" CssClass="form-control"><asp:ListItem Value="">---- Select ----</asp:ListItem></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Assetitemtype</label><asp:DropDownList ID="ddl_Assetitemtype" runat="server" CssClass="form-control"><asp:ListItem Value="">---- Select ----</asp:ListItem></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Activitytype</label><asp:TextBox ID="txt_Activitytype" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Shutdowntype</label><asp:TextBox ID="txt_Shutdowntype" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Activitycause</label><asp:TextBox ID="txt_Activitycause" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Activitysource</label><asp:TextBox ID="txt_Activitysource" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="chk_Activitynoti" runat="server" /> Activitynoti</label></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="chk_Costingenable" runat="server" /> Costingenable</label></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="chk_Inventoryasset" runat="server" /> Inventoryasset</label></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="chk_includeroll" runat="server" /> Includeroll</label></div>
                <div class="col-sm-3 form-group"><label>Costofgood</label><div class="input-group"><asp:TextBox ID="txt_Costofgood" runat="server" CssClass="form-control"></asp:TextBox><span class="input-group-btn"><button type="button" id="btn_Costofgood" runat="server" class="btn btn-default" onserverclick="btn_Costofgood_Click" causesvalidation="false">...</button></span></div></div>
                <div class="col-sm-3 form-group"><label>Standardlotsize</label><asp:TextBox ID="txt_Standardlotsize" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="chk_Purchaed" runat="server" /> Purchaed</label></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="chk_Purchaeable" runat="server" /> Purchaeable</label></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="chk_UsedApprovedSupplier" runat="server" /> Used approved supplier</label></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="chk_Allowdescupdate" runat="server" /> Allowdescupdate</label></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="chk_Outside" runat="server" /> Outside</label></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="chk_outsideitems" runat="server" /> Outsideitems</label></div>
                <div class="col-sm-3 form-group"><label>Unittype</label><asp:DropDownList ID="ddl_Unittype" runat="server" CssClass="form-control"><asp:ListItem Value="">---- Select ----</asp:ListItem></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Rfqrequired</label><asp:DropDownList ID="ddl_Rfqrequired" runat="server" CssClass="form-control"><asp:ListItem Value="">---- Select ----</asp:ListItem><asp:ListItem Value="Y">Yes</asp:ListItem><asp:ListItem Value="N">No</asp:ListItem></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Taxable</label><asp:DropDownList ID="ddl_Taxable" runat="server" CssClass="form-control"><asp:ListItem Value="">---- Select ----</asp:ListItem><asp:ListItem Value="Y">Yes</asp:ListItem><asp:ListItem Value="N">No</asp:ListItem></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Inp tax cls</label><asp:DropDownList ID="ddl_inp_tax_cls" runat="server" CssClass="form-control"><asp:ListItem Value="">---- Select ----</asp:ListItem></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Recreq</label><asp:DropDownList ID="ddl_Recreq" runat="server" CssClass="form-control"><asp:ListItem Value="">---- Select ----</asp:ListItem><asp:ListItem Value="Y">Yes</asp:ListItem><asp:ListItem Value="N">No</asp:ListItem></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Inspection</label><asp:DropDownList ID="ddl_Inspection" runat="server" CssClass="form-control"><asp:ListItem Value="">---- Select ----</asp:ListItem><asp:ListItem Value="Y">Yes</asp:ListItem><asp:ListItem Value="N">No</asp:ListItem></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Default buyer</label><div class="input-group"><asp:TextBox ID="txt_DefaultBuyer" runat="server" CssClass="form-control"></asp:TextBox><span class="input-group-btn"><button type="button" id="btn_DefaultBuyer" runat="server" class="btn btn-default" onserverclick="btn_DefaultBuyer_Click" causesvalidation="false">...</button></span></div></div>
                <div class="col-sm-3 form-group"><label>Unitofissue</label><div class="input-group"><asp:TextBox ID="txt_Unitofissue" runat="server" CssClass="form-control"></asp:TextBox><span class="input-group-btn"><button type="button" id="btn_Unitofissue" runat="server" class="btn btn-default" onserverclick="btn_Unitofissue_Click" causesvalidation="false">...</button></span></div></div>
                <div class="col-sm-3 form-group"><label>Recclosetol</label><asp:TextBox ID="txt_Recclosetol" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Invoiceclose</label><asp:TextBox ID="txt_Invoiceclose" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Unnumber</label><div class="input-group"><asp:TextBox ID="txt_Unnumber" runat="server" CssClass="form-control"></asp:TextBox><span class="input-group-btn"><button type="button" id="btn_Unnumber" runat="server" class="btn btn-default" onserverclick="btn_Unnumber_Click" causesvalidation="false">...</button></span></div></div>
                <div class="col-sm-3 form-group"><label>Hzrd</label><asp:DropDownList ID="ddl_hzrd" runat="server" CssClass="form-control"></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Listprice</label><asp:TextBox ID="txt_listprice" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Marketprice</label><asp:TextBox ID="txt_Marketprice" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Pricetolr</label><asp:TextBox ID="txt_Pricetolr" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Rounding factors</label><asp:TextBox ID="txt_RoundingFactors" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Encumberance</label><div class="input-group"><asp:TextBox ID="txt_Encumberance" runat="server" CssClass="form-control"></asp:TextBox><span class="input-group-btn"><button type="button" id="btn_Encumberance" runat="server" class="btn btn-default" onserverclick="Encumberance_Click" causesvalidation="false">...</button></span></div></div>
                <div class="col-sm-3 form-group"><label>Expense account</label><div class="input-group"><asp:TextBox ID="txt_ExpenseAccount" runat="server" CssClass="form-control"></asp:TextBox><span class="input-group-btn"><button type="button" id="btn_ExpenseAccount" runat="server" class="btn btn-default" onserverclick="btn_ExpenseAccount_Click" causesvalidation="false">...</button></span></div></div>
                <div class="col-sm-3 form-group"><label>Assetcategory</label><div class="input-group"><asp:TextBox ID="txt_Assetcategory" runat="server" CssClass="form-control"></asp:TextBox><span class="input-group-btn"><button type="button" id="btn_Assetcategory" runat="server" class="btn btn-default" onserverclick="btn_Assetcategory_Click" causesvalidation="false">...</button></span></div></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="chk_proqual" runat="server" /> Proqual</label></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="chk_procosting" runat="server" /> Procosting</label></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="chk_recenabled" runat="server" /> Recenabled</label></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="chk_Hazdosmaterial" runat="server" /> Hazdosmaterial</label></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="chk_proexe" runat="server" /> Proexe</label></div>
                <div class="col-sm-3 form-group"><label>Cas number</label><asp:TextBox ID="txt_CasNumber" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Supplysub</label><div class="input-group"><asp:TextBox ID="txt_supplysub" runat="server" CssClass="form-control"></asp:TextBox><span class="input-group-btn"><button type="button" id="btn_Supplysub" runat="server" class="btn btn-default" onserverclick="btn_Supplysub_Click" causesvalidation="false">...</button></span></div></div>
                <div class="col-sm-3 form-group"><label>Supp loc</label><asp:TextBox ID="txt_supp_loc" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Yeildsub</label><div class="input-group"><asp:TextBox ID="txt_Yeildsub" runat="server" CssClass="form-control"></asp:TextBox><span class="input-group-btn"><button type="button" id="btn_Yeildsub" runat="server" class="btn btn-default" onserverclick="btn_Yeildsub_Click" causesvalidation="false">...</button></span></div></div>
                <div class="col-sm-3 form-group"><label>Yieldloc</label><asp:TextBox ID="txt_yieldloc" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Weight uom</label><div class="input-group"><asp:TextBox ID="txt_WeightUOM" runat="server" CssClass="form-control"></asp:TextBox><span class="input-group-btn"><button type="button" id="btn_WeightUOM" runat="server" class="btn btn-default" onserverclick="btn_WeightUOM_Click" causesvalidation="false">...</button></span></div></div>
                <div class="col-sm-3 form-group"><label>Unitweight</label><asp:TextBox ID="txt_Unitweight" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Volunitof measure</label><div class="input-group"><asp:TextBox ID="txt_VolunitofMeasure" runat="server" CssClass="form-control"></asp:TextBox><span class="input-group-btn"><button type="button" id="btn_VolunitofMeasure" runat="server" class="btn btn-default" onserverclick="btn_VolunitofMeasure_Click" causesvalidation="false">...</button></span></div></div>
                <div class="col-sm-3 form-group"><label>Unitvolume</label><asp:TextBox ID="txt_Unitvolume" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Dimentionsuom</label><div class="input-group"><asp:TextBox ID="txt_dimentionsuom" runat="server" CssClass="form-control"></asp:TextBox><span class="input-group-btn"><button type="button" id="btn_dimentionsuom" runat="server" class="btn btn-default" onserverclick="btn_dimentionsuom_Click" causesvalidation="false">...</button></span></div></div>
                <div class="col-sm-3 form-group"><label>Length</label><asp:TextBox ID="txt_Length" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Width</label><asp:TextBox ID="txt_Width" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Hieght</label><asp:TextBox ID="txt_Hieght" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="chk_Container" runat="server" /> Container</label></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="chk_Vehicles" runat="server" /> Vehicles</label></div>
                <div class="col-sm-3 form-group"><label>Contype</label><asp:TextBox ID="txt_Contype" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Internal volume</label><asp:TextBox ID="txt_InternalVolume" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Maximumload</label><asp:TextBox ID="txt_Maximumload" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Minfillpers</label><asp:TextBox ID="txt_Minfillpers" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="chk_CollateralItem" runat="server" /> Collateral item</label></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="chk_Electrical" runat="server" /> Electrical</label></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="chk_Event" runat="server" /> Event</label></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="chk_Downloadable" runat="server" /> Downloadable</label></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="chk_Equipment" runat="server" /> Equipment</label></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="chk_ominvisible" runat="server" /> Ominvisible</label></div>
                <div class="col-sm-3 form-group"><label>Inventoryplanmethod</label><asp:DropDownList ID="ddl_Inventoryplanmethod" runat="server" CssClass="form-control"><asp:ListItem Value="">---- Select ----</asp:ListItem></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Planner</label><div class="input-group"><asp:TextBox ID="txt_Planner" runat="server" CssClass="form-control"></asp:TextBox><span class="input-group-btn"><button type="button" id="btn_planner" runat="server" class="btn btn-default" onserverclick="btn_planner_Click" causesvalidation="false">...</button></span></div></div>
                <div class="col-sm-3 form-group"><label>Subcontracting</label><asp:DropDownList ID="ddl_Subcontracting" runat="server" CssClass="form-control"><asp:ListItem Value="">---- Select ----</asp:ListItem></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Makeorbuy</label><asp:DropDownList ID="ddl_Makeorbuy" runat="server" CssClass="form-control"><asp:ListItem Value="">---- Select ----</asp:ListItem></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Minimum</label><asp:TextBox ID="txt_minimum" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Max</label><asp:TextBox ID="txt_Max" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Minorder</label><asp:TextBox ID="txt_minorder" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Maxorder</label><asp:TextBox ID="txt_Maxorder" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Order</label><asp:TextBox ID="txt_order" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Carrying</label><asp:TextBox ID="txt_Carrying" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Sourcetype</label><asp:DropDownList ID="ddl_Sourcetype" runat="server" CssClass="form-control"><asp:ListItem Value="">---- Select ----</asp:ListItem></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Sourceorg</label><div class="input-group"><asp:TextBox ID="txt_Sourceorg" runat="server" CssClass="form-control"></asp:TextBox><span class="input-group-btn"><button type="button" id="btn_Sourceorg" runat="server" class="btn btn-default" onserverclick="btn_Sourceorg_Click" causesvalidation="false">...</button></span></div></div>
                <div class="col-sm-3 form-group"><label>Sourcesubinventory</label><div class="input-group"><asp:TextBox ID="txt_Sourcesubinventory" runat="server" CssClass="form-control"></asp:TextBox><span class="input-group-btn"><button type="button" id="btn_Sourcesubinventory" runat="server" class="btn btn-default" onserverclick="btn_Sourcesubinventory_Click" causesvalidation="false">...</button></span></div></div>
                <div class="col-sm-3 form-group"><label>Nonmrpmethod</label><asp:DropDownList ID="ddl_nonmrpmethod" runat="server" CssClass="form-control"><asp:ListItem Value="">---- Select ----</asp:ListItem></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Bucketdays</label><asp:TextBox ID="txt_Bucketdays" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Percent</label><asp:TextBox ID="txt_Percent" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Fixorderqty</label><asp:TextBox ID="txt_Fixorderqty" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Trxt fixdaysupply</label><asp:TextBox ID="trxt_Fixdaysupply" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Fixlotmulti</label><asp:TextBox ID="txt_Fixlotmulti" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label><input type="radio" id="min_qty" runat="server" name="minmax" /> Min qty</label></div>
                <div class="col-sm-3 form-group"><label>Min qty</label><asp:TextBox ID="txt_min_qty" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label><input type="radio" id="mx_qty" runat="server" name="minmax" /> Mx qty</label></div>
                <div class="col-sm-3 form-group"><label>Mx qty</label><asp:TextBox ID="txt_mx_qty" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label><input type="radio" id="rd_mn_dy_sup" runat="server" name="dysup" /> Rd mn dy sup</label></div>
                <div class="col-sm-3 form-group"><label>Mn dys sup</label><asp:TextBox ID="txt_mn_dys_sup" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label><input type="radio" id="rd_mx_dy_sup" runat="server" name="dysup" /> Rd mx dy sup</label></div>
                <div class="col-sm-3 form-group"><label>Mx dys sup</label><asp:TextBox ID="txt_mx_dys_sup" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label><input type="radio" id="Radio1" runat="server" name="rdo_Radio1" /> Radio1</label></div>
                <div class="col-sm-3 form-group"><label>Fxd qnty</label><asp:TextBox ID="txt_fxd_qnty" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Dd rls req</label><asp:DropDownList ID="dd_rls_req" runat="server" CssClass="form-control"><asp:ListItem Value="">---- Select ----</asp:ListItem></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="chk_consg" runat="server" /> Consg</label></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="chk_autoExp" runat="server" /> Auto exp</label></div>
                <div class="col-sm-3 form-group"><label>For cst</label><asp:DropDownList ID="ddl_forCst" runat="server" CssClass="form-control"><asp:ListItem Value="">---- Select ----</asp:ListItem></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Wnd dys</label><asp:TextBox ID="txt_wnd_dys" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Planningmethod</label><asp:DropDownList ID="ddl_planningmethod" runat="server" CssClass="form-control"><asp:ListItem Value="">---- Select ----</asp:ListItem></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Exceptionset</label><div class="input-group"><asp:TextBox ID="txt_Exceptionset" runat="server" CssClass="form-control"></asp:TextBox><span class="input-group-btn"><button type="button" id="btn_Exceptionset" runat="server" class="btn btn-default" onserverclick="btn_Exceptionset_Click" causesvalidation="false">...</button></span></div></div>
                <div class="col-sm-3 form-group"><label>Frcst</label><asp:DropDownList ID="ddl_frcst" runat="server" CssClass="form-control"><asp:ListItem Value="">---- Select ----</asp:ListItem></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Shirinkage</label><asp:TextBox ID="txt_Shirinkage" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Pegging</label><asp:DropDownList ID="ddl_Pegging" runat="server" CssClass="form-control"><asp:ListItem Value="">---- Select ----</asp:ListItem><asp:ListItem Value="Y">Yes</asp:ListItem><asp:ListItem Value="N">No</asp:ListItem></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Acceptableearlydays</label><asp:TextBox ID="txt_Acceptableearlydays" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="chk_roundorderquantities" runat="server" /> Roundorderquantities</label></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="chk_Plannedinventory" runat="server" /> Plannedinventory</label></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="chk_Createsupply" runat="server" /> Createsupply</label></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="chk_exclude" runat="server" /> Exclude</label></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="chk_ciriticalcom" runat="server" /> Ciriticalcom</label></div>
                <div class="col-sm-3 form-group"><label>Overrun</label><asp:TextBox ID="txt_Overrun" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Acceptablerate</label><asp:TextBox ID="txt_Acceptablerate" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Acceptablerates</label><asp:TextBox ID="txt_Acceptablerates" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="chk_Calculateatp" runat="server" /> Calculateatp</label></div>
                <div class="col-sm-3 form-group"><label>Reduce mps</label><asp:DropDownList ID="ddl_ReduceMPS" runat="server" CssClass="form-control"><asp:ListItem Value="">---- Select ----</asp:ListItem></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Planningtimefence</label><asp:DropDownList ID="ddl_Planningtimefence" runat="server" CssClass="form-control"><asp:ListItem Value="">---- Select ----</asp:ListItem></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Days1</label><asp:TextBox ID="txt_Days1" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Demandtime f</label><asp:DropDownList ID="ddl_DemandtimeF" runat="server" CssClass="form-control"><asp:ListItem Value="">---- Select ----</asp:ListItem></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Days2</label><asp:TextBox ID="txt_Days2" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Release</label><asp:DropDownList ID="ddl_Release" runat="server" CssClass="form-control"><asp:ListItem Value="">---- Select ----</asp:ListItem></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Days3</label><asp:TextBox ID="txt_Days3" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Subwindows</label><asp:DropDownList ID="ddl_Subwindows" runat="server" CssClass="form-control"><asp:ListItem Value="">---- Select ----</asp:ListItem></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Day4</label><asp:TextBox ID="txt_Day4" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Cnt org t</label><asp:DropDownList ID="ddl_cnt_org_t" runat="server" CssClass="form-control"><asp:ListItem Value="">---- Select ----</asp:ListItem></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Convergence pattern</label><asp:DropDownList ID="ddl_ConvergencePattern" runat="server" CssClass="form-control"><asp:ListItem Value="">---- Select ----</asp:ListItem></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Divergence pattern</label><asp:DropDownList ID="ddl_DivergencePattern" runat="server" CssClass="form-control"><asp:ListItem Value="">---- Select ----</asp:ListItem></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="chk_Displan" runat="server" /> Displan</label></div>
                <div class="col-sm-3 form-group"><label>Maximuminventory</label><asp:TextBox ID="txt_maximuminventory" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Targetinventory</label><asp:TextBox ID="txt_targetinventory" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Rpr prg</label><asp:DropDownList ID="ddl_rpr_prg" runat="server" CssClass="form-control"><asp:ListItem Value="">---- Select ----</asp:ListItem></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Repairyield</label><asp:TextBox ID="txt_repairyield" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Repiarleadtime</label><asp:TextBox ID="txt_Repiarleadtime" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="chk_prepositionpoint" runat="server" /> Prepositionpoint</label></div>
                <div class="col-sm-3 form-group"><label>Preprocessing</label><asp:TextBox ID="txt_preprocessing" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Processing</label><asp:TextBox ID="txt_processing" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Postprocessing</label><asp:TextBox ID="txt_Postprocessing" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Fixed</label><asp:TextBox ID="txt_Fixed" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Veriable</label><asp:TextBox ID="txt_Veriable" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Cumulativemanu</label><asp:TextBox ID="txt_Cumulativemanu" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Cumulativetotal</label><asp:TextBox ID="txt_Cumulativetotal" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Leadtimelotsize</label><asp:TextBox ID="txt_Leadtimelotsize" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="chk_Buildinwip" runat="server" /> Buildinwip</label></div>
                <div class="col-sm-3 form-group"><label>Types</label><asp:DropDownList ID="ddl_Types" runat="server" CssClass="form-control"><asp:ListItem Value="">---- Select ----</asp:ListItem></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Subinventoryshipp</label><div class="input-group"><asp:TextBox ID="txt_Subinventoryshipp" runat="server" CssClass="form-control"></asp:TextBox><span class="input-group-btn"><button type="button" id="btn_Subinventoryshipp" runat="server" class="btn btn-default" onserverclick="btn_Subinventoryshipp_Click" causesvalidation="false">...</button></span></div></div>
                <div class="col-sm-3 form-group"><label>Locator</label><asp:TextBox ID="txt_Locator" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Inventorycarry</label><asp:TextBox ID="txt_Inventorycarry" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Operationdslack</label><asp:TextBox ID="txt_Operationdslack" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Toleracnetype</label><asp:DropDownList ID="ddl_toleracnetype" runat="server" CssClass="form-control"><asp:ListItem Value="">---- Select ----</asp:ListItem></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Tolervalue</label><asp:TextBox ID="txt_Tolervalue" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="chk_Customer" runat="server" /> Customer</label></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="chk_CustomerDate" runat="server" /> Customer date</label></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="chk_Shipppable" runat="server" /> Shipppable</label></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="chk_InternalOrd" runat="server" /> Internal ord</label></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="chk_InternalOrdEnable" runat="server" /> Internal ord enable</label></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="chk_oetransactable" runat="server" /> Oetransactable</label></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="chk_pickcomponent" runat="server" /> Pickcomponent</label></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="chk_asstoorder" runat="server" /> Asstoorder</label></div>
                <div class="col-sm-3 form-group"><label>Checkatp</label><asp:DropDownList ID="ddl_Checkatp" runat="server" CssClass="form-control"><asp:ListItem Value="">---- Select ----</asp:ListItem><asp:ListItem Value="Y">Yes</asp:ListItem><asp:ListItem Value="N">No</asp:ListItem></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Atprule</label><div class="input-group"><asp:TextBox ID="txt_atprule" runat="server" CssClass="form-control"></asp:TextBox><span class="input-group-btn"><button type="button" id="btn_atprule" runat="server" class="btn btn-default" onserverclick="btn_atprule_Click" causesvalidation="false">...</button></span></div></div>
                <div class="col-sm-3 form-group"><label>Atpcomponents</label><asp:DropDownList ID="ddl_atpcomponents" runat="server" CssClass="form-control"><asp:ListItem Value="">---- Select ----</asp:ListItem><asp:ListItem Value="Y">Yes</asp:ListItem><asp:ListItem Value="N">No</asp:ListItem></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="chk_Shipmpdel" runat="server" /> Shipmpdel</label></div>
                <div class="col-sm-3 form-group"><label>Picingrule</label><asp:DropDownList ID="ddl_Picingrule" runat="server" CssClass="form-control"><asp:ListItem Value="">---- Select ----</asp:ListItem></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Defaultshippingorg</label><asp:TextBox ID="txt_defaultshippingorg" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Defaultsosource</label><asp:DropDownList ID="ddl_Defaultsosource" runat="server" CssClass="form-control"><asp:ListItem Value="">---- Select ----</asp:ListItem></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Shipsubinventory</label><asp:TextBox ID="txt_Shipsubinventory" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Chrg prd</label><asp:TextBox ID="txt_chrg_prd" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="chk_Returnable" runat="server" /> Returnable</label></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="chk_RMAinspection" runat="server" /> Rmainspection</label></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="chk_Financingallowed" runat="server" /> Financingallowed</label></div>
                <div class="col-sm-3 form-group"><label>Overshippment</label><asp:TextBox ID="txt_overshippment" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Overreturn</label><asp:TextBox ID="txt_Overreturn" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Undershippment</label><asp:TextBox ID="txt_Undershippment" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Underretuen</label><asp:TextBox ID="txt_underretuen" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="cjhk_Invoicable" runat="server" /> Cjhk invoicable</label></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="Chk_Invoiceenabale" runat="server" /> Chk invoiceenabale</label></div>
                <div class="col-sm-3 form-group"><label>Accountingrule</label><div class="input-group"><asp:TextBox ID="txt_Accountingrule" runat="server" CssClass="form-control"></asp:TextBox><span class="input-group-btn"><button type="button" id="btn_accountingrule" runat="server" class="btn btn-default" onserverclick="btn_accountingrule_Click" causesvalidation="false">...</button></span></div></div>
                <div class="col-sm-3 form-group"><label>Invoicing rule</label><div class="input-group"><asp:TextBox ID="txt_InvoicingRule" runat="server" CssClass="form-control"></asp:TextBox><span class="input-group-btn"><button type="button" id="btn_Invoicingrule" runat="server" class="btn btn-default" onserverclick="btn_Invoicingrule_Click" causesvalidation="false">...</button></span></div></div>
                <div class="col-sm-3 form-group"><label>Sales account</label><div class="input-group"><asp:TextBox ID="txt_SalesAccount" runat="server" CssClass="form-control"></asp:TextBox><span class="input-group-btn"><button type="button" id="btn_SalesAccount" runat="server" class="btn btn-default" onserverclick="btn_SalesAccount_Click" causesvalidation="false">...</button></span></div></div>
                <div class="col-sm-3 form-group"><label>Classcode</label><div class="input-group"><asp:TextBox ID="txt_classcode" runat="server" CssClass="form-control"></asp:TextBox><span class="input-group-btn"><button type="button" id="btn_Classcode" runat="server" class="btn btn-default" onserverclick="btn_Classcode_Click" causesvalidation="false">...</button></span></div></div>
                <div class="col-sm-3 form-group"><label>Paymentterms</label><div class="input-group"><asp:TextBox ID="txt_Paymentterms" runat="server" CssClass="form-control"></asp:TextBox><span class="input-group-btn"><button type="button" id="btn_paymentterms" runat="server" class="btn btn-default" onserverclick="btn_paymentterms_Click" causesvalidation="false">...</button></span></div></div>
                <div class="col-sm-3 form-group"><label>Servicerequest</label><asp:DropDownList ID="ddl_Servicerequest" runat="server" CssClass="form-control"><asp:ListItem Value="">---- Select ----</asp:ListItem></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="chk_EnblCont" runat="server" /> Enbl cont</label></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="chk_EnbleDef" runat="server" /> Enble def</label></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="chk_EnableProvis" runat="server" /> Enable provis</label></div>
                <div class="col-sm-3 form-group"><label>Conitemtype</label><asp:DropDownList ID="ddl_Conitemtype" runat="server" CssClass="form-control"><asp:ListItem Value="">---- Select ----</asp:ListItem></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Durations</label><asp:TextBox ID="txt_Durations" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Duration per</label><asp:TextBox ID="txt_DurationPer" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Templete</label><div class="input-group"><asp:TextBox ID="txt_Templete" runat="server" CssClass="form-control"></asp:TextBox><span class="input-group-btn"><button type="button" id="btn_Templete" runat="server" class="btn btn-default" onserverclick="btn_Templete_Click" causesvalidation="false">...</button></span></div></div>
                <div class="col-sm-3 form-group"><label>Startingdelay</label><asp:TextBox ID="txt_Startingdelay" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="chk_TracinInstall" runat="server" /> Tracin install</label></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="chk_fix_ast" runat="server" /> Fix ast</label></div>
                <div class="col-sm-3 form-group"><label>Inst cls</label><asp:DropDownList ID="ddl_inst_cls" runat="server" CssClass="form-control"><asp:ListItem Value="">---- Select ----</asp:ListItem></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Recpartdisp</label><asp:DropDownList ID="ddl_recpartdisp" runat="server" CssClass="form-control"><asp:ListItem Value="">---- Select ----</asp:ListItem></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="chk_EnableServicebilling" runat="server" /> Enable servicebilling</label></div>
                <div class="col-sm-3 form-group"><label>Billing type</label><asp:DropDownList ID="ddl_BillingType" runat="server" CssClass="form-control"><asp:ListItem Value="">---- Select ----</asp:ListItem></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Webstatus</label><asp:DropDownList ID="ddl_Webstatus" runat="server" CssClass="form-control"><asp:ListItem Value="">---- Select ----</asp:ListItem></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Minlicqty</label><asp:TextBox ID="txt_minlicqty" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="chk_Orderableweb" runat="server" /> Orderableweb</label></div>
                <div class="col-sm-3 form-group"><label><input type="checkbox" id="chk_BackOrderable" runat="server" /> Back orderable</label></div>
            </div>
            <asp:RequiredFieldValidator ID="req_Prim" runat="server" ControlToValidate="txt_primary" ErrorMessage="Required" CssClass="text-danger" Display="Dynamic" />
            <asp:Button ID="btn_save" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btn_save_Click" />
            <asp:Button ID="btn_cancel" runat="server" Text="Cancel" CssClass="btn btn-default" OnClick="btn_cancel_Click" CausesValidation="false" />
            <button type="button" id="btn_Duraperiod" runat="server" class="btn btn-default" onserverclick="btn_Duraperiod_Click" causesvalidation="false">...</button>
        </div>
    </div>
</asp:Content>
