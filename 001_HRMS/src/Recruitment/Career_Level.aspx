<%@ Page Title="Career levels" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.Recruitment.Career_Level" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="panel panel-default">
        <div class="panel-heading"><b>Career levels</b></div>
        <div class="panel-body">
            <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
            <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
            <asp:HiddenField ID="hid_CareerLvl" runat="server" />
            <div class="row">
                <div class="col-sm-4 form-group"><label>Business group</label><asp:DropDownList ID="ddl_Busunit" runat="server" CssClass="form-control"></asp:DropDownList><asp:RequiredFieldValidator ID="req1" runat="server" ControlToValidate="ddl_Busunit" ErrorMessage="Required" CssClass="text-danger" Display="Dynamic" /></div>
                <div class="col-sm-4 form-group"><label>Name</label><asp:TextBox ID="txt_desc" runat="server" CssClass="form-control"></asp:TextBox><asp:RequiredFieldValidator ID="req_desc" runat="server" ControlToValidate="txt_desc" ErrorMessage="Required" CssClass="text-danger" Display="Dynamic" /></div>
            </div>
            <asp:Button ID="btn_save" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btn_save_Click" />
            <asp:Button ID="btn_cancel" runat="server" Text="Clear" CssClass="btn btn-default" OnClick="btn_cancel_Click" CausesValidation="false" />
            <asp:Label ID="lbl_due" runat="server"></asp:Label>
            <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" AllowPaging="true" PageSize="20" OnRowCommand="GridView1_RowCommand" OnPageIndexChanging="GridView1_PageIndexChanging" style="margin-top: 10px">
                <Columns>
                    <asp:BoundField DataField="CAREER_LEVEL_ID" HeaderText="Id" />
                    <asp:BoundField DataField="BUSINESS_GROUP_NAME" HeaderText="Business group" />
                    <asp:BoundField DataField="NAME" HeaderText="Name" />
                    <asp:TemplateField><ItemTemplate><asp:HiddenField ID="hid_busgroupid" runat="server" Value='<%# Eval("BUSINESS_GROUP_ID") %>' /><asp:LinkButton ID="lnk_edit" runat="server" CommandName="gedit" Text="Edit" CausesValidation="false" /> <asp:LinkButton ID="lnk_delete" runat="server" CommandName="gdlt" Text="Delete" CausesValidation="false" /></ItemTemplate></asp:TemplateField>
                </Columns>
            </asp:GridView>
        </div>
    </div>
</asp:Content>
