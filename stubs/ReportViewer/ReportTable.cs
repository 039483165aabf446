// Stand-in for Microsoft.Reporting.WebForms: turns a ReportDataSource's value (DataTable, DataView, DataSet or a list of objects) into rows of text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;

namespace Microsoft.Reporting.WebForms
{
    internal class ReportTable
    {
        public string[] Columns = new string[0];
        public List<string[]> Rows = new List<string[]>();

        public static ReportTable From(ReportDataSource ds)
        {
            var value = ds.Value is DataSet set && set.Tables.Count > 0 ? set.Tables[0] : ds.Value;
            if (value is DataTable dt) value = dt.DefaultView;
            var t = new ReportTable();
            if (value is IEnumerable items && !(value is string))
            {
                var list = items.Cast<object>().ToList();
                PropertyDescriptorCollection props = value is ITypedList typed ? typed.GetItemProperties(null)
                    : list.Count > 0 ? TypeDescriptor.GetProperties(list[0]) : new PropertyDescriptorCollection(null);
                var cols = props.Cast<PropertyDescriptor>().ToArray();
                t.Columns = cols.Select(c => c.Name).ToArray();
                // Every property the descriptors give becomes a column, whereas the real report
                // shows only the fields its definition names.
                foreach (var item in list) t.Rows.Add(cols.Select(c => Text(c.GetValue(item))).ToArray());
            }
            else if (value != null)
            {
                t.Columns = new[] { ds.Name };
                t.Rows.Add(new[] { Text(value) });
            }
            return t;
        }

        static string Text(object v) => v == null || v is DBNull ? "" : Convert.ToString(v, CultureInfo.CurrentCulture);
    }
}
