<%@ Page Language="C#" AutoEventWireup="true" Inherits="Theme.Security_Administration.Menus.Menu" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>HRMS - Security</title>
    <link rel="stylesheet" href="/node_modules/bootstrap/dist/css/bootstrap.min.css" />
</head>
<body>
<form id="Form1" runat="server">
<div class="container">
    <h3>Menu</h3>
    <div id="divMessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
    <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
    <div class="row">
        <div class="col-sm-4 form-group"><label>Menu code</label><asp:TextBox ID="txtMenucode" runat="server" CssClass="form-control"></asp:TextBox></div>
        <div class="col-sm-8 form-group"><label>Description</label><asp:TextBox ID="txtDesc" runat="server" CssClass="form-control"></asp:TextBox></div>
        <div class="col-sm-4 form-group"><label>Application code</label><asp:TextBox ID="txtAppCode" runat="server" CssClass="form-control"></asp:TextBox></div>
        <div class="col-sm-4 form-group"><label>Module code</label><asp:TextBox ID="txtAppModuleCode" runat="server" CssClass="form-control"></asp:TextBox></div>
        <div class="col-sm-4 form-group"><label>Parent menu</label><asp:DropDownList ID="ddlPMenuCode" runat="server" CssClass="form-control"></asp:DropDownList></div>
        <div class="col-sm-4 form-group"><label>Sequence</label><asp:TextBox ID="txtMenuSeq" runat="server" CssClass="form-control"></asp:TextBox></div>
    </div>
    <asp:Button ID="btnSave" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btnSave_Click" />
    <a id="aCancel" runat="server" href="#" class="btn btn-default">Back</a>
    <h4>Menu items</h4>
    <asp:GridView ID="grdObject" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" OnRowDataBound="OnRowDataBound" OnRowCommand="OnRowCommand">
        <Columns>
            <asp:TemplateField HeaderText="Item code"><ItemTemplate><asp:TextBox ID="txtDMenuCode" runat="server" Text='<%# Eval("MenuDtlCode") %>' CssClass="form-control"></asp:TextBox></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="Object"><ItemTemplate><asp:Label ID="lblObject" runat="server" Text='<%# Eval("ObjectId") %>' Visible="false"></asp:Label><asp:DropDownList ID="ddlObjects" runat="server" CssClass="form-control"></asp:DropDownList></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="Sequence"><ItemTemplate><asp:TextBox ID="txtMenuDtlSeq" runat="server" Text='<%# Eval("MenuDtlSeq") %>' CssClass="form-control"></asp:TextBox></ItemTemplate></asp:TemplateField>
            <asp:TemplateField><ItemTemplate>
                <asp:LinkButton ID="lnkAdd" runat="server" CommandName="gAdd" Text="Save"></asp:LinkButton>
                <asp:LinkButton ID="lnkDelete" runat="server" CommandName="gDelete" Text="Delete"></asp:LinkButton>
            </ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
</div>
</form>
</body>
</html>
