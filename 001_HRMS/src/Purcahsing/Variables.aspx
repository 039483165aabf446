<%@ Page Title="Contract variable" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.Purcahsing.Variables" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="panel panel-default">
        <div class="panel-heading"><b>Contract variable</b></div>
        <div class="panel-body">
            <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"></div>
            <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
            <asp:HiddenField ID="hid_VeriableID" runat="server" />
            <div class="row">
                <div class="col-sm-3 form-group"><label><asp:CheckBox ID="chk_Externalparty" runat="server" /> External party</label></div>
                <div class="col-sm-3 form-group"><label>Intent</label><asp:DropDownList ID="ddl_Rlevel" runat="server" CssClass="form-control"><asp:ListItem Value="">---- Select ----</asp:ListItem><asp:ListItem Value="B">Buy</asp:ListItem><asp:ListItem Value="S">Sell</asp:ListItem></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Source</label><asp:DropDownList ID="ddl_Source" runat="server" CssClass="form-control"><asp:ListItem Value="">---- Select ----</asp:ListItem><asp:ListItem Value="M">Manual</asp:ListItem><asp:ListItem Value="P">Procedure</asp:ListItem></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Value set</label><asp:DropDownList ID="ddl_value_set" runat="server" CssClass="form-control"></asp:DropDownList></div>
                <div class="col-sm-3 form-group"><label>Name</label><asp:TextBox ID="txt_Name" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Procedure name</label><asp:TextBox ID="txt_ProceduresName" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Variable code</label><asp:TextBox ID="txt_VariableCode" runat="server" CssClass="form-control"></asp:TextBox></div>
                <div class="col-sm-3 form-group"><label>Description</label><asp:TextBox ID="txt_desc" runat="server" CssClass="form-control"></asp:TextBox></div>
            </div>
            <asp:Button ID="btn_save" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btn_save_Click" />
            <asp:Button ID="btn_cancel" runat="server" Text="Cancel" CssClass="btn btn-default" OnClick="btn_cancel_Click" />
        </div>
    </div>
</asp:Content>
