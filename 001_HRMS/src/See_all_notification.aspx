<%@ Page Title="Notifications" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.See_all_notification" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>All notifications</h3>
    <asp:Button ID="btn_addnew" runat="server" Visible="false" />
    <div id="divmessage" runat="server" visible="false" class="alert alert-success"><asp:Label ID="lbl_msg" runat="server"></asp:Label></div>
    <div id="diverrmessage" runat="server" visible="false" class="alert alert-danger"><asp:Label ID="lbl_err_msg" runat="server"></asp:Label></div>
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="table table-bordered table-condensed" EmptyDataText="No notifications.">
        <Columns>
            <asp:BoundField DataField="SUBJECT_TEXT" HeaderText="Subject" />
            <asp:BoundField DataField="SEND_FROM" HeaderText="From" />
            <asp:BoundField DataField="SEND_ON" HeaderText="Sent on" DataFormatString="{0:dd-MMM-yy hh:mm tt}" />
            <asp:BoundField DataField="NOTIFY_STATUS" HeaderText="Status" />
        </Columns>
    </asp:GridView>
</asp:Content>
