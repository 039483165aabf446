// Stand-in for Spire.Xls (Workbook, Worksheet, ExcelVersion): the sheets are ClosedXML worksheets and ClosedXML writes the .xlsx file.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ClosedXML.Excel;

namespace Spire.Xls
{
    /// <summary>
    /// Only Version2010 exists here, whereas Spire.Xls has members for other Excel formats as well.
    /// </summary>
    public enum ExcelVersion { Version2010 }

    public class Workbook
    {
        readonly XLWorkbook book = new XLWorkbook();

        public Workbook()
        {
            Worksheets = new[] { "Sheet1", "Sheet2", "Sheet3" }.Select(n => new Worksheet(book.Worksheets.Add(n))).ToList();
        }

        public IList<Worksheet> Worksheets { get; }

        /// <summary>
        /// The version argument is ignored: ClosedXML always writes the .xlsx format, whatever the
        /// file name, whereas Spire.Xls writes the format that the version names.
        /// </summary>
        public void SaveToFile(string fileName, ExcelVersion version) => book.SaveAs(fileName);
    }

    public class Worksheet
    {
        readonly IXLWorksheet sheet;

        internal Worksheet(IXLWorksheet sheet) { this.sheet = sheet; }

        public void InsertDataTable(DataTable dataTable, bool columnHeaders, int firstRow, int firstColumn)
        {
            var row = firstRow;
            if (columnHeaders)
            {
                for (int c = 0; c < dataTable.Columns.Count; c++) sheet.Cell(row, firstColumn + c).Value = dataTable.Columns[c].ColumnName;
                row++;
            }
            foreach (DataRow r in dataTable.Rows)
            {
                for (int c = 0; c < dataTable.Columns.Count; c++) sheet.Cell(row, firstColumn + c).Value = Cell(r[c]);
                row++;
            }
        }

        static XLCellValue Cell(object v)
        {
            switch (v)
            {
                case null: case DBNull _: return Blank.Value;
                case string s: return s;
                case bool b: return b;
                case DateTime d: return d;
                case TimeSpan t: return t;
                case byte _: case sbyte _: case short _: case ushort _: case int _: case uint _: case long _: case ulong _:
                case float _: case double _: case decimal _: return Convert.ToDouble(v);
                default: return v.ToString();
            }
        }
    }
}

namespace Spire.Xls.Core.Spreadsheet
{
    // Keeps the namespace in the assembly: callers import it but use nothing from it.
    internal static class NamespaceMarker { }
}
