<%@ Page Title="Clause" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.Purcahsing.Clauses" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="panel panel-default">
        <div class="panel-heading"><b>Clause</b></div>
        <div class="panel-body">
            <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"></div>
            <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
            <asp:HiddenField ID="hid_Templete" runat="server" />
            <div class="row">
                <div class="col-sm-3 form-group"><label><asp:CheckBox ID="chk_Allowinclude" runat="server" /> Allow include by reference</label></div>
                <div class="col-sm-3 form-group"><label><asp:CheckBox ID="chk_Protecttext" runat="server" /> Protect text</label></div>
                <div class="col-sm-3 form-group"><label><asp:CheckBox ID="chk_Provision" runat="server" /> Provision</label></div>
                <div class="col-sm-3 form-group"><label>Operating unit</label><asp:DropDownList ID="ddl_OperatingUnit" runat="server" CssClass="form-control"></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Intent</label><asp:DropDownList ID="ddl_Rlevel" runat="server" CssClass="form-control"><asp:ListItem Value="">---- Select ----</asp:ListItem><asp:ListItem Value="B">Buy</asp:ListItem><asp:ListItem Value="S">Sell</asp:ListItem></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Default section</label><asp:DropDownList ID="ddl_sec" runat="server" CssClass="form-control"></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Type</label><asp:DropDownList ID="ddl_type" runat="server" CssClass="form-control"></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Adoption type</label><asp:TextBox ID="txt_AdoptionType" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Clause title</label><asp:TextBox ID="txt_ClauseTitle" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Display name</label><asp:TextBox ID="txt_DisplayName" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>End date</label><asp:TextBox ID="txt_EndDate" runat="server" CssClass="form-control" placeholder="dd-mm-yyyy"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Reference text</label><asp:TextBox ID="txt_Referencetext" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Reference source</label><asp:TextBox ID="txt_Refsource" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Start date</label><asp:TextBox ID="txt_StartDate" runat="server" CssClass="form-control" placeholder="dd-mm-yyyy"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Status</label><asp:TextBox ID="txt_Status" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Description</label><asp:TextBox ID="txt_desct" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Instructions</label><asp:TextBox ID="txt_instruction" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Clause number</label><asp:TextBox ID="txt_num" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Clause text</label><asp:TextBox ID="txt_text" runat="server" CssClass="form-control" TextMode="MultiLine" Rows="3"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Version</label><asp:TextBox ID="txt_ver" runat="server" CssClass="form-control"></asp:TextBox></div>
            </div>
            <asp:Button ID="btn_save" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btn_save_Click" />
            <asp:Button ID="btn_cancel" runat="server" Text="Cancel" CssClass="btn btn-default" OnClick="btn_cancel_Click" />
        </div>
    </div>
</asp:Content>
