// Stand-in for Microsoft.Reporting.WebForms (the ReportViewer control and its LocalReport): it does not read the
// report definition; it shows the report's name, its parameters and each data source the page gives it as a table,
// in the page (HTML) or rendered to PDF.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Microsoft.Reporting.WebForms
{
    public enum ProcessingMode { Local, Remote }

    public class ReportViewer : WebControl
    {
        public ReportViewer() : base(HtmlTextWriterTag.Div) { }
        public LocalReport LocalReport { get; } = new LocalReport();
        /// <summary>
        /// Stored but never read: Remote mode does not switch to a server report as it does in the
        /// real control.
        /// </summary>
        public ProcessingMode ProcessingMode { get; set; }

        // What is shown: built from LocalReport when the page gave it a report in this request, else kept from the
        // last postback (in view state), as the page binds its reports only once.
        string content;
        bool built;

        string Content()
        {
            if (!built && (LocalReport.ReportPath != null || LocalReport.DataSources.Count > 0))
            {
                var sw = new StringWriter();
                using (var w = new HtmlTextWriter(sw)) LocalReport.WriteHtml(w);
                content = sw.ToString();
                built = true;
            }
            return content;
        }

        protected override object SaveViewState() => new Pair(base.SaveViewState(), Content());

        protected override void LoadViewState(object savedState)
        {
            var state = (Pair)savedState;
            base.LoadViewState(state.First);
            content = (string)state.Second;
        }

        protected override void RenderContents(HtmlTextWriter writer) => writer.Write(Content());
    }

    public class LocalReport
    {
        readonly List<ReportParameter> parameters = new List<ReportParameter>();

        public string ReportPath { get; set; }
        /// <summary>
        /// Stored but never read, whereas the real property decides whether hyperlink actions in
        /// the report work.
        /// </summary>
        public bool EnableHyperlinks { get; set; }
        public Collection<ReportDataSource> DataSources { get; } = new Collection<ReportDataSource>();

        internal string Name => string.IsNullOrEmpty(ReportPath) ? "Report" : Path.GetFileNameWithoutExtension(ReportPath);
        internal IEnumerable<ReportParameter> Parameters => parameters;

        public void SetParameters(IEnumerable<ReportParameter> parameters)
        {
            foreach (var p in parameters) SetParameters(p);
        }

        /// <summary>
        /// Any name is accepted, whereas the real LocalReport throws for a parameter that the
        /// report does not define.
        /// </summary>
        public void SetParameters(ReportParameter parameter)
        {
            parameters.RemoveAll(p => p.Name == parameter.Name);
            parameters.Add(parameter);
        }

        /// <summary>
        /// deviceInfo is ignored, so its page size, margins and other settings have no effect, and
        /// warnings and streams are always empty.
        /// </summary>
        public byte[] Render(string format, string deviceInfo, out string mimeType, out string encoding, out string fileNameExtension, out string[] streams, out Warning[] warnings)
        {
            streams = new string[0];
            warnings = new Warning[0];
            encoding = null;
            switch ((format ?? "").ToUpperInvariant())
            {
                case "PDF":
                    mimeType = "application/pdf"; fileNameExtension = "pdf";
                    return PdfRenderer.Render(this);
                case "HTML4.0":
                case "HTML5":
                case "HTML":
                    mimeType = "text/html"; fileNameExtension = "html"; encoding = "utf-8";
                    var sw = new StringWriter();
                    using (var w = new HtmlTextWriter(sw))
                    {
                        w.Write("<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>");
                        w.WriteEncodedText(Name);
                        w.Write("</title></head><body>");
                        WriteHtml(w);
                        w.Write("</body></html>");
                    }
                    return Encoding.UTF8.GetBytes(sw.ToString());
                // Excel, Word and image output throw here, although the real LocalReport renders
                // them.
                default:
                    throw new ArgumentException("Rendering extension '" + format + "' is not supported by this report viewer.", nameof(format));
            }
        }

        internal void WriteHtml(HtmlTextWriter w)
        {
            w.RenderBeginTag(HtmlTextWriterTag.H3);
            w.WriteEncodedText(Name);
            w.RenderEndTag();
            if (parameters.Count > 0)
            {
                w.RenderBeginTag(HtmlTextWriterTag.P);
                foreach (var p in parameters)
                {
                    w.RenderBeginTag(HtmlTextWriterTag.B);
                    w.WriteEncodedText(p.Name + ": ");
                    w.RenderEndTag();
                    w.WriteEncodedText(string.Join(", ", p.Values));
                    w.WriteBreak();
                }
                w.RenderEndTag();
            }
            foreach (var ds in DataSources)
            {
                var t = ReportTable.From(ds);
                w.AddAttribute(HtmlTextWriterAttribute.Border, "1");
                w.AddAttribute(HtmlTextWriterAttribute.Cellpadding, "3");
                w.AddStyleAttribute(HtmlTextWriterStyle.BorderCollapse, "collapse");
                w.RenderBeginTag(HtmlTextWriterTag.Table);
                w.RenderBeginTag(HtmlTextWriterTag.Caption);
                w.WriteEncodedText(ds.Name);
                w.RenderEndTag();
                w.RenderBeginTag(HtmlTextWriterTag.Tr);
                foreach (var c in t.Columns) { w.RenderBeginTag(HtmlTextWriterTag.Th); w.WriteEncodedText(c); w.RenderEndTag(); }
                w.RenderEndTag();
                foreach (var r in t.Rows)
                {
                    w.RenderBeginTag(HtmlTextWriterTag.Tr);
                    foreach (var v in r) { w.RenderBeginTag(HtmlTextWriterTag.Td); w.WriteEncodedText(v); w.RenderEndTag(); }
                    w.RenderEndTag();
                }
                w.RenderEndTag();
            }
        }
    }

    public class ReportDataSource
    {
        public ReportDataSource(string name, object value) { Name = name; Value = value; }
        public string Name { get; set; }
        public object Value { get; set; }
    }

    public class ReportParameter
    {
        public ReportParameter(string name, string value) { Name = name; Values.Add(value); }
        public string Name { get; set; }
        public List<string> Values { get; } = new List<string>();
    }

    public class Warning
    {
        public string Message { get; set; }
    }
}

namespace Microsoft.ReportingServices
{
    // Keeps the namespace in the assembly: callers import it but use nothing from it.
    internal static class NamespaceMarker { }
}
