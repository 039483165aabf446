<%@ Page Title="Position in Hierarchy" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.HR.Position_Hierarchy.HR_Position_Hierarchy_dtl" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Position in Hierarchy</h3>
    <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
    <div class="panel panel-default"><div class="panel-body">
        <asp:HiddenField ID="hid_position_dtl_id" runat="server" />
        <div class="row">
            <div class="col-sm-4 form-group"><label>Position</label>
                <asp:DropDownList ID="ddl_position" runat="server" CssClass="form-control"></asp:DropDownList>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator_ddl_position" runat="server" ControlToValidate="ddl_position" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
            <div class="col-sm-4 form-group"><label>From (dd-mm-yyyy)</label>
                <asp:TextBox ID="txt_start_date" runat="server" CssClass="form-control"></asp:TextBox>
                <asp:RequiredFieldValidator ID="RequiredFieldValidator_txt_start_date" runat="server" ControlToValidate="txt_start_date" ErrorMessage="Required" Display="Dynamic" ForeColor="Red"></asp:RequiredFieldValidator></div>
            <div class="col-sm-4 form-group"><label>To</label>
                <asp:TextBox ID="txt_end_date" runat="server" CssClass="form-control"></asp:TextBox></div>
        </div>
        <asp:Button ID="btn_save" runat="server" Text="Save" CssClass="btn btn-primary" OnClick="btn_save_Click" /> <asp:Button ID="btn_cancel" runat="server" Text="Back" CssClass="btn btn-default" OnClick="btn_cancel_Click" CausesValidation="false" />
    </div></div>
</asp:Content>
