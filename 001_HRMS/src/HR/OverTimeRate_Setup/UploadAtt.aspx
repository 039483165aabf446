<%@ Page Title="Upload Overtime" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.HR.OverTimeRate_Setup.UploadAtt" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Upload overtime hours</h3>
    <p class="text-muted">An Excel workbook: first row headings, then one row per employee: assignment id, name, overtime hours.</p>
    <asp:HiddenField ID="hid_elem_id" runat="server" /><asp:HiddenField ID="hid_elem_lnk_id" runat="server" />
    <div class="row">
        <div class="col-md-4">Element <div class="input-group"><asp:TextBox ID="txt_elem_name" runat="server" CssClass="form-control" />
            <span class="input-group-btn"><button id="btn_lov_elem" runat="server" class="btn btn-default" causesvalidation="false" onserverclick="btn_lov_elem_ServerClick">...</button></span></div>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator_txt_elem_name" runat="server" ControlToValidate="txt_elem_name" ErrorMessage="Required" ForeColor="Red" ValidationGroup="save" /></div>
        <div class="col-md-4">Date From <asp:TextBox ID="txt_dt_frm" runat="server" CssClass="form-control" placeholder="dd-mm-yyyy" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txt_dt_frm" ErrorMessage="Required" ForeColor="Red" ValidationGroup="save" /></div>
        <div class="col-md-4">Date To <asp:TextBox ID="txt_dt_to" runat="server" CssClass="form-control" placeholder="dd-mm-yyyy" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txt_dt_to" ErrorMessage="Required" ForeColor="Red" ValidationGroup="save" /></div>
    </div>
    <p><asp:FileUpload ID="FileUpload1" runat="server" CssClass="form-control" />
        <asp:Button ID="btn_upld" runat="server" Text="Upload" CssClass="btn btn-default" OnClick="btn_upld_Click" /></p>
    <asp:GridView ID="grd" runat="server" CssClass="table table-bordered table-condensed">
        <Columns>
            <asp:TemplateField HeaderText="Pay"><ItemTemplate><asp:CheckBox ID="chk" runat="server" /></ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
    <p><asp:Button ID="btn_save" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btn_save_Click" ValidationGroup="save" /></p>
</asp:Content>
