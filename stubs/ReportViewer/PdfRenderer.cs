// Stand-in for Microsoft.Reporting.WebForms' PDF rendering: writes the report's name, parameters and data tables with PDFsharp.
using System;
using System.IO;
using System.Linq;
using PdfSharp;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;

namespace Microsoft.Reporting.WebForms
{
    internal static class PdfRenderer
    {
        const double Margin = 36, Line = 12;

        static PdfRenderer()
        {
            if (GlobalFontSettings.FontResolver == null) GlobalFontSettings.FontResolver = new SystemFontResolver();
        }

        public static byte[] Render(LocalReport report)
        {
            var regular = new XFont("Sans", 8, XFontStyleEx.Regular);
            var bold = new XFont("Sans", 8, XFontStyleEx.Bold);
            var title = new XFont("Sans", 14, XFontStyleEx.Bold);
            var tables = report.DataSources.Select(d => Tuple.Create(d.Name, ReportTable.From(d))).ToList();
            // Orientation comes from the data: A4 turns landscape when any table has more than six
            // columns, whereas the real renderer takes page size and orientation from the report
            // definition and the device info.
            var landscape = tables.Any(t => t.Item2.Columns.Length > 6);

            var doc = new PdfDocument();
            doc.Info.Title = report.Name;
            PdfPage page = null;
            XGraphics gfx = null;
            double y = 0, width = 0;
            void NewPage()
            {
                gfx?.Dispose();
                page = doc.AddPage();
                page.Size = PageSize.A4;
                if (landscape) page.Orientation = PageOrientation.Landscape;
                gfx = XGraphics.FromPdfPage(page);
                width = page.Width.Point - 2 * Margin;
                y = Margin;
            }
            void Text(string s, XFont font, double x, double w)
            {
                s = s ?? "";
                if (gfx.MeasureString(s, font).Width > w)
                {
                    while (s.Length > 0 && gfx.MeasureString(s + "..", font).Width > w) s = s.Substring(0, s.Length - 1);
                    s += "..";
                }
                gfx.DrawString(s, font, XBrushes.Black, new XRect(x, y, w, Line), XStringFormats.TopLeft);
            }
            void Row(string[] cells, XFont font, double colWidth)
            {
                if (y + Line > page.Height.Point - Margin) NewPage();
                for (int i = 0; i < cells.Length; i++) Text(cells[i], font, Margin + i * colWidth + 2, colWidth - 4);
                y += Line;
            }

            NewPage();
            Text(report.Name, title, Margin, width);
            y += 2 * Line;
            foreach (var p in report.Parameters) Row(new[] { p.Name + ": " + string.Join(", ", p.Values) }, regular, width);
            foreach (var t in tables)
            {
                y += Line;
                Row(new[] { t.Item1 }, bold, width);
                // Columns share the width equally, and Text cuts text too wide for its cell and
                // ends it with "..", whereas the real renderer uses the widths the report defines.
                var colWidth = width / Math.Max(1, t.Item2.Columns.Length);
                Row(t.Item2.Columns, bold, colWidth);
                gfx.DrawLine(XPens.Black, Margin, y, Margin + width, y);
                foreach (var r in t.Item2.Rows) Row(r, regular, colWidth);
            }
            gfx.Dispose();
            using (var ms = new MemoryStream())
            {
                doc.Save(ms);
                return ms.ToArray();
            }
        }

        // Takes a regular and a bold TrueType face from the machine's font folders (DejaVu, Liberation or Arial).
        class SystemFontResolver : IFontResolver
        {
            static readonly string[] Regular = { "DejaVuSans.ttf", "LiberationSans-Regular.ttf", "arial.ttf" };
            static readonly string[] Bold = { "DejaVuSans-Bold.ttf", "LiberationSans-Bold.ttf", "arialbd.ttf" };

            public FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic)
                => new FontResolverInfo(isBold ? "bold" : "regular", false, isItalic);

            public byte[] GetFont(string faceName) => File.ReadAllBytes(Find(faceName == "bold" ? Bold : Regular) ?? Find(Regular)
                ?? throw new InvalidOperationException("No TrueType font (DejaVu Sans, Liberation Sans or Arial) found for PDF output."));

            static string Find(string[] names)
            {
                var dirs = new[] { "/usr/share/fonts", "/usr/local/share/fonts", Environment.GetFolderPath(Environment.SpecialFolder.Fonts) };
                foreach (var name in names)
                    foreach (var dir in dirs.Where(d => d != "" && Directory.Exists(d)))
                    {
                        var f = Directory.EnumerateFiles(dir, name, SearchOption.AllDirectories).FirstOrDefault();
                        if (f != null) return f;
                    }
                return null;
            }
        }
    }
}
