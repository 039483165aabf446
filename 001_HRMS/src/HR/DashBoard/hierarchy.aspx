<%@ Page Title="Employee hierarchy" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" Inherits="HRMS.HR.DashBoard.Hierarchy" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
    <link rel="stylesheet" href="/node_modules/orgchart/dist/css/jquery.orgchart.min.css" />
    <script src="/node_modules/orgchart/dist/js/jquery.orgchart.min.js"></script>
    <style> #chart { overflow: auto; text-align: center; } #chart .orgchart { background: none; } #chart .node { width: 150px; } #chart .node .content a { color: #337ab7; } </style>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Employee hierarchy</h3>
    <div id="chart"></div>
    <script>
        function esc(v) { return $('<i>').text(v == null ? '' : v).html(); }
        $.ajax({ type: 'POST', url: location.pathname + '/GetChartData', data: '{}', contentType: 'application/json; charset=utf-8', dataType: 'json',
            success: function (res) {
                var byId = {}, roots = [];
                $.each(res.d, function (i, r) { var n = { id: r[0], name: r[1], title: r[2], parent: r[3], link: r[5] }; n.children = []; byId[n.id] = n; });
                $.each(byId, function (k, n) { if (n.parent != null && byId[n.parent] && n.parent != n.id) byId[n.parent].children.push(n); else roots.push(n); });
                if (!roots.length) { $('#chart').text('No data.'); return; }
                $('#chart').orgchart({ data: roots.length == 1 ? roots[0] : { name: 'All', title: '', children: roots },
                    nodeTemplate: function (d) { return '<div class="title">' + esc(d.name) + '</div>' + (d.title ? '<div class="content">' + (d.link ? '<a href="' + d.link + '">' + esc(d.title) + '</a>' : esc(d.title)) + '</div>' : ''); } });
            },
            error: function (x) { $('#chart').text('The chart data could not be read: ' + x.status); } });
    </script>
</asp:Content>
