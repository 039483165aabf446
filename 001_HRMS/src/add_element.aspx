<%@ Page Language="C#" AutoEventWireup="true" Inherits="HRMS.add_element" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>Add element</title>
    <link rel="stylesheet" href="/node_modules/bootstrap/dist/css/bootstrap.min.css" />
    <script src="/node_modules/jquery/dist/jquery.min.js"></script>
    <script src="/node_modules/bootstrap/dist/js/bootstrap.min.js"></script>
</head>
<body style="padding: 8px">
<form id="form1" runat="server">
    <div id="divMessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lblMessage" runat="server"></asp:Label></div>
    <div id="diverrorMessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lblerrorMessage" runat="server"></asp:Label></div>
    <ul class="nav nav-tabs"><li class="active"><a href="#entry" data-toggle="tab">Element</a></li><li><a id="gdv" href="#elements" data-toggle="tab">Elements of the employee</a></li></ul>
    <div class="tab-content">
        <div id="entry" class="tab-pane active">
            <asp:HiddenField ID="hid_element_entry_id" runat="server" /><asp:HiddenField ID="hid_elm_lnk" runat="server" />
            <div class="row">
                <div class="col-md-4"><asp:Label ID="Label1" runat="server" Text="Processing" /> <asp:TextBox ID="txt_pr_name" runat="server" CssClass="form-control" /></div>
                <div class="col-md-4"><asp:Label ID="Label2" runat="server" Text="Element" />
                    <asp:DropDownList ID="ddl_elemnt_name" runat="server" CssClass="form-control" AutoPostBack="true" OnSelectedIndexChanged="ddl_elemnt_name_SelectedIndexChanged" /></div>
                <div class="col-md-4"><asp:Label ID="Label3" runat="server" Text="Type" /> <asp:TextBox ID="txt_type" runat="server" CssClass="form-control" /></div>
            </div>
            <div class="row">
                <div class="col-md-4"><asp:Label ID="Label4" runat="server" Text="Date From" /> <asp:TextBox ID="txt_date_frm" runat="server" CssClass="form-control" placeholder="dd-mm-yyyy" /></div>
                <div class="col-md-4"><asp:Label ID="Label6" runat="server" Text="Date To" /> <asp:TextBox ID="txt_date_to" runat="server" CssClass="form-control" placeholder="dd-mm-yyyy" /></div>
                <div class="col-md-4"><br /><asp:CheckBox ID="chk" runat="server" Text="Processed" Enabled="false" /> <asp:CheckBox ID="CheckBox2" runat="server" Text="Retroactive" Enabled="false" /></div>
            </div>
            <p><asp:Button ID="btn_save" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btn_save_Click" />
                <asp:Button ID="btn_cncel" runat="server" Text="Close" CssClass="btn btn-default" OnClientClick="window.close(); return false;" />
                <a id="btn_input_value" runat="server" href="#values" class="btn btn-info">Input Values</a></p>
            <div id="values" class="row">
                <asp:Repeater ID="rpt_inputEntries" runat="server"><ItemTemplate>
                    <div class="col-md-3"><asp:HiddenField ID="hid_ELEMENT_ENTRY_VALUE_ID" runat="server" Value='<%# Eval("ELEMENT_ENTRY_VALUE_ID") %>' />
                        <asp:HiddenField ID="hid_INPUT_VALUE_ID" runat="server" Value='<%# Eval("INPUT_VALUE_ID") %>' /><%# Eval("NAME") %>
                        <asp:TextBox ID="txt_SCREEN_ENTRY_VALUE" runat="server" CssClass="form-control" Text='<%# Eval("value") %>' /></div>
                </ItemTemplate></asp:Repeater>
            </div>
            <p><asp:Button ID="btn_save_inputvalues" runat="server" Text="Save Values" CssClass="btn btn-info" OnClick="btn_save_inputvalues_Click" /></p>
        </div>
        <div id="elements" class="tab-pane">
            <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed">
                <Columns>
                    <asp:BoundField DataField="ELEMENT_ENTRY_ID" HeaderText="Entry" />
                    <asp:BoundField DataField="NAME" HeaderText="Element" />
                    <asp:TemplateField HeaderText="Process"><ItemTemplate>
                        <asp:CheckBox ID="chk_elemnt" runat="server" AutoPostBack="true" OnCheckedChanged="chk_elemnt_CheckedChanged" Checked='<%# Eval("STATUS").ToString() == "Y" %>' />
                    </ItemTemplate></asp:TemplateField>
                </Columns>
            </asp:GridView>
        </div>
    </div>
</form>
</body>
</html>
