<%@ Page Language="C#" AutoEventWireup="true" Inherits="HRMS.Lov.lov" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>Select a value</title>
    <link rel="stylesheet" href="/node_modules/bootstrap/dist/css/bootstrap.min.css" />
    <style> body { padding: 8px; } #grd tr:not(:first-child) { cursor: pointer; } #grd tr:not(:first-child):hover { background: #d9edf7; } </style>
    <script>
        function lov_pick(i) {
            var r = lov_rows[i], doc = window.opener ? window.opener.document : null;
            for (var id in r) {
                var c = doc ? doc.getElementById(id) : null;
                if (!c) continue;
                if ('value' in c && c.tagName != 'SPAN') c.value = r[id]; else c.textContent = r[id];
            }
            window.close();
        }
        function lov_filter(t) {
            t = t.toLowerCase();
            var trs = document.querySelectorAll('#grd tr');
            for (var i = 1; i < trs.length; i++) trs[i].style.display = trs[i].textContent.toLowerCase().indexOf(t) >= 0 ? '' : 'none';
        }
    </script>
</head>
<body>
<form id="form1" runat="server">
    <input type="text" class="form-control input-sm" placeholder="Search" oninput="lov_filter(this.value)" style="margin-bottom: 6px" />
    <asp:Label ID="lbl_msg" runat="server" CssClass="text-muted"></asp:Label>
    <asp:GridView ID="grd" runat="server" CssClass="table table-condensed table-bordered" OnRowDataBound="grd_RowDataBound"></asp:GridView>
</form>
</body>
</html>
