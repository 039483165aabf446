// Stand-in for the Jet OLE DB provider that System.Data.OleDb reaches (Mono has no OLE DB): the workbook named by the
// connection string's Data Source (.xls or .xlsx, whatever its extension) is read by ExcelDataReader. Each sheet is a
// table "Name$" whose first row holds the column names, as Jet reads Excel by default (HDR=YES); a blank name is Fn;
// cells come as text.
// Compiled into the portal, so these types stand before System.Data's (warning CS0436); the members the portal calls.
using System.Data.Common;
using System.IO;
using System.Text.RegularExpressions;
using ExcelDataReader;

namespace System.Data.OleDb
{
    public static class OleDbSchemaGuid
    {
        public static readonly Guid Tables = new Guid("c8b52229-5cf3-11ce-ade5-00aa0044773d");
    }

    public sealed class OleDbConnection : IDisposable
    {
        internal DataSet Sheets;
        public OleDbConnection(string connectionString) { ConnectionString = connectionString; }
        public string ConnectionString { get; set; }
        public ConnectionState State { get; private set; }

        public void Open()
        {
            var cs = new DbConnectionStringBuilder { ConnectionString = ConnectionString };
            Sheets = new DataSet();
            using (var file = File.OpenRead((string)cs["Data Source"]))
            using (var reader = ExcelReaderFactory.CreateReader(file))
                do
                {
                    var sheet = Sheets.Tables.Add(reader.Name + "$");
                    for (bool header = true; reader.Read(); header = false)
                    {
                        if (header)
                        {
                            for (int i = 0; i < reader.FieldCount; i++)
                            {
                                string name = Convert.ToString(reader.GetValue(i));
                                sheet.Columns.Add(name == "" || sheet.Columns.Contains(name) ? "F" + (i + 1) : name);
                            }
                            continue;
                        }
                        var row = sheet.NewRow();
                        for (int i = 0; i < Math.Min(reader.FieldCount, sheet.Columns.Count); i++) row[i] = reader.GetValue(i) == null ? (object)DBNull.Value : Convert.ToString(reader.GetValue(i));
                        sheet.Rows.Add(row);
                    }
                } while (reader.NextResult());
            State = ConnectionState.Open;
        }

        /// <summary>The sheets as Jet lists them for OleDbSchemaGuid.Tables.</summary>
        public DataTable GetOleDbSchemaTable(Guid schema, object[] restrictions)
        {
            var tables = new DataTable("Tables");
            tables.Columns.Add("TABLE_NAME");
            tables.Columns.Add("TABLE_TYPE");
            foreach (DataTable sheet in Sheets.Tables) tables.Rows.Add(sheet.TableName, "TABLE");
            return tables;
        }

        public void Close() { State = ConnectionState.Closed; }
        public void Dispose() { Close(); }
    }

    public sealed class OleDbCommand
    {
        public OleDbCommand(string commandText, OleDbConnection connection) { CommandText = commandText; Connection = connection; }
        public string CommandText { get; set; }
        public OleDbConnection Connection { get; set; }
        public CommandType CommandType { get; set; }
    }

    public sealed class OleDbDataAdapter
    {
        readonly OleDbCommand command;
        public OleDbDataAdapter(OleDbCommand selectCommand) { command = selectCommand; }

        /// <summary>SELECT * FROM [Sheet$]: the sheet's rows into the table.</summary>
        public int Fill(DataTable table)
        {
            var m = Regex.Match(command.CommandText, @"^\s*SELECT\s+\*\s+FROM\s+\[([^\]]+)\]\s*$", RegexOptions.IgnoreCase);
            if (!m.Success || !command.Connection.Sheets.Tables.Contains(m.Groups[1].Value))
                throw new InvalidOperationException("The Excel stand-in reads SELECT * FROM [Sheet$] only: " + command.CommandText);
            table.Merge(command.Connection.Sheets.Tables[m.Groups[1].Value], false, MissingSchemaAction.Add);
            return table.Rows.Count;
        }
    }
}
