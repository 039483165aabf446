// Stands in for Microsoft SQL Server: listens on 127.0.0.1 (HRMS_SQL_PORT, default 1433), speaks TDS 7.4 to
// System.Data.SqlClient and runs the work on PostgreSQL (HRMS_PG, an Npgsql connection string).
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Npgsql;
using NpgsqlTypes;

namespace SqlServerStandIn;

static class Program
{
    public static string PgConnection = Environment.GetEnvironmentVariable("HRMS_PG")
        ?? "Host=127.0.0.1;Port=5432;Database=hrms;Username=hrms;Password=hrms";

    static void Main()
    {
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        int port = int.TryParse(Environment.GetEnvironmentVariable("HRMS_SQL_PORT"), out var p) ? p : 1433;
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine($"SQL Server stand-in listening on 127.0.0.1,{port}");
        while (true)
        {
            var client = listener.AcceptTcpClient();
            new Thread(() => new Session(client).Run()) { IsBackground = true }.Start();
        }
    }
}

/// <summary>One client connection: its TDS stream and its PostgreSQL connection.</summary>
sealed class Session
{
    readonly TcpClient client;
    readonly TdsStream tds;
    NpgsqlConnection pg;
    NpgsqlTransaction tx;
    long txId;
    volatile NpgsqlCommand running;   // the statement an attention cancels
    readonly System.Collections.Concurrent.BlockingCollection<(byte type, byte[] data, bool reset)> inbox = new();

    public Session(TcpClient c) { client = c; client.NoDelay = true; tds = new TdsStream(c.GetStream()); }

    public void Run()
    {
        new Thread(ReadLoop) { IsBackground = true }.Start();
        try
        {
            foreach (var (type, data, reset) in inbox.GetConsumingEnumerable())
            {
                // A reset only rolls back the open transaction, whereas SQL Server's connection
                // reset also drops temporary tables and restores session settings, which the
                // PostgreSQL connection here keeps.
                if (reset && tx != null) { tx.Rollback(); tx = null; }
                var w = new TokenWriter();
                switch (type)
                {
                    case 0x12: tds.WriteMessage(4, PreLogin()); continue;
                    case 0x10:
                        // Only the packet size is read from the login record. The user name,
                        // password and database in it are ignored, and every login opens the
                        // configured PostgreSQL connection, whereas SQL Server checks the
                        // credentials and opens the database asked for.
                        int size = BitConverter.ToInt32(data, 8) is var n and >= 512 and <= 32767 ? n : 4096;
                        Login(w, size);
                        tds.WriteMessage(4, w.ToArray());
                        tds.PacketSize = size;
                        continue;
                    case 0x01: Guard(w, () => Batch(w, Encoding.Unicode.GetString(data, SkipHeaders(data), data.Length - SkipHeaders(data)))); break;
                    case 0x03: Guard(w, () => Rpc(w, data)); break;
                    case 0x0E: Guard(w, () => Transaction(w, data)); break;
                    case 0x06: w.Done(0xFD, TokenWriter.Attn); break;
                    // Bulk load and any other message type not listed get an error, whereas SQL
                    // Server carries out a bulk load.
                    default: w.Error($"TDS message type {type} is not supported"); w.Done(0xFD, TokenWriter.IsError); break;
                }
                tds.WriteMessage(4, w.ToArray());
            }
        }
        catch (Exception e) when (e is IOException or SocketException) { }
        catch (Exception e) { Console.Error.WriteLine(e); }
        finally { pg?.Dispose(); client.Dispose(); }
    }

    /// <summary>Reads requests as they come, so that an attention cancels the statement that is running.</summary>
    void ReadLoop()
    {
        try
        {
            while (tds.ReadMessage() is var (type, data))
            {
                if (type == 0x06) { Log("attention", running?.CommandText); try { running?.Cancel(); } catch (Exception) { } }
                inbox.Add((type, data, tds.ResetRequested));
            }
        }
        catch (Exception) { }
        finally { inbox.CompleteAdding(); }
    }

    static int SkipHeaders(byte[] d) => BitConverter.ToInt32(d, 0);

    static byte[] PreLogin()
    {
        // VERSION, ENCRYPTION (NOT_SUP: the session stays in clear), INSTOPT, MARS
        var opts = new (byte token, byte[] data)[] { (0, new byte[] { 16, 0, 0x03, 0xE8, 0, 0 }), (1, new byte[] { 2 }), (2, new byte[] { 0 }), (4, new byte[] { 0 }) };
        var head = new List<byte>();
        var body = new List<byte>();
        int offset = opts.Length * 5 + 1;
        foreach (var (token, d) in opts)
        {
            head.AddRange(new[] { token, (byte)((offset + body.Count) >> 8), (byte)(offset + body.Count), (byte)0, (byte)d.Length });
            body.AddRange(d);
        }
        head.Add(0xFF);
        return head.Concat(body).ToArray();
    }

    void Login(TokenWriter w, int size)
    {
        try
        {
            pg = new NpgsqlConnection(Program.PgConnection);
            pg.Open();
        }
        catch (Exception e)
        {
            w.Error("Login failed: " + e.Message, 18456, 14);
            w.Done(0xFD, TokenWriter.IsError);
            return;
        }
        w.EnvChange(1, pg.Database, "master");
        w.EnvChangeBinary(7, TokenWriter.Collation, Array.Empty<byte>());
        w.EnvChange(2, "us_english", "");
        w.LoginAck();
        w.EnvChange(4, size.ToString(CultureInfo.InvariantCulture), "4096");
        w.Done(0xFD, 0);
    }

    /// <summary>Runs a request; a failure becomes an ERROR token and a final DONE.</summary>
    void Guard(TokenWriter w, Action work)
    {
        try { work(); }
        catch (Exception e) when (e is not IOException and not SocketException)
        {
            running = null;
            if (tx == null) ResetIfBroken();
            w.Error(e is PostgresException pe ? pe.MessageText : e.Message);
            w.Done(0xFD, TokenWriter.IsError);
        }
    }

    void ResetIfBroken()
    {
        if (pg.FullState.HasFlag(System.Data.ConnectionState.Broken) || pg.State != System.Data.ConnectionState.Open)
        {
            pg.Dispose();
            pg = new NpgsqlConnection(Program.PgConnection);
            pg.Open();
        }
    }

    // ---- SQLBatch ----

    void Batch(TokenWriter w, string text)
    {
        var (sql, call, names) = Translator.Translate(text);
        if (call != null)
        {
            Call(w, call.Name, call.Args, 0xFD);
            w.Done(0xFD, 0);
            return;
        }
        Log("batch", sql);
        Run(w, sql, names, new List<object>());
    }

    /// <summary>Runs translated SQL, one result set per SELECT, then a DONE with the affected row count.</summary>
    void Run(TokenWriter w, string sql, Dictionary<string, string> names, List<object> args)
    {
        using var cmd = new NpgsqlCommand(sql, pg, tx);
        foreach (var a in args) cmd.Parameters.Add(new NpgsqlParameter { NpgsqlDbType = NpgsqlDbType.Unknown, Value = a ?? DBNull.Value });
        var results = new List<(List<Col>, List<object[]>)>();
        int affected;
        running = cmd;
        using (var r = cmd.ExecuteReader())
        {
            do { if (r.FieldCount > 0) results.Add(Read(r, names)); } while (r.NextResult());
            affected = r.RecordsAffected;
        }
        running = null;
        foreach (var (cols, rows) in results)
        {
            w.Result(cols, rows);
            w.Done(0xFD, TokenWriter.More | TokenWriter.Count, TokenWriter.CmdSelect, rows.Count);
        }
        // The kind of count comes only from the first word of the translated text, and one final
        // DONE covers the whole batch, whereas SQL Server sends a DONE for each statement.
        string verb = sql.TrimStart().Split(' ', '\t', '\r', '\n')[0].ToLowerInvariant();
        ushort cur = verb switch { "insert" => TokenWriter.CmdInsert, "update" => TokenWriter.CmdUpdate, "delete" => TokenWriter.CmdDelete, _ => 0 };
        if (cur != 0 && affected >= 0) w.Done(0xFD, TokenWriter.Count, cur, affected);
        else w.Done(0xFD, 0);
    }

    /// <summary>Reads a whole result set and chooses the TDS type of each column.</summary>
    static (List<Col>, List<object[]>) Read(NpgsqlDataReader r, Dictionary<string, string> names)
    {
        var rows = new List<object[]>();
        while (r.Read())
        {
            var row = new object[r.FieldCount];
            for (int i = 0; i < row.Length; i++)
            {
                if (r.IsDBNull(i)) continue;
                row[i] = r.GetValue(i) switch
                {
                    DateOnly d => d.ToDateTime(TimeOnly.MinValue),
                    TimeOnly t => t.ToTimeSpan(),
                    var v when v is string || IsKnown(v.GetType()) => v,
                    var v => Convert.ToString(v, CultureInfo.InvariantCulture),
                };
            }
            rows.Add(row);
        }
        var cols = new List<Col>();
        for (int i = 0; i < r.FieldCount; i++)
        {
            string name = r.GetName(i);
            if (name == "?column?") name = "";
            if (names != null && names.TryGetValue(name, out var spelled)) name = spelled;
            var ft = r.GetFieldType(i);
            string pgType = r.GetDataTypeName(i);
            Col c = ft == typeof(short) ? new Col(name, 'i', 2) : ft == typeof(int) ? new Col(name, 'i', 4) : ft == typeof(long) ? new Col(name, 'i', 8)
                : ft == typeof(bool) ? new Col(name, 'b') : ft == typeof(float) ? new Col(name, 'f', 4) : ft == typeof(double) ? new Col(name, 'f', 8)
                : ft == typeof(decimal) ? new Col(name, 'd', 17, (byte)Math.Min(20, rows.Select(x => x[i] is decimal d ? (int)d.Scale : 0).DefaultIfEmpty(0).Max()))
                : ft == typeof(DateTime) || ft == typeof(DateOnly) ? new Col(name, 'T') : ft == typeof(TimeSpan) || ft == typeof(TimeOnly) ? new Col(name, 't')
                : ft == typeof(byte[]) ? new Col(name, 'x', rows.Any(x => x[i] is byte[] b && b.Length > 8000) ? 0xFFFF : 8000)
                : new Col(name, 's', rows.Any(x => x[i] is string s && s.Length > 4000) ? 0xFFFF : 8000);
            c.PgType = pgType;
            cols.Add(c);
        }
        return (cols, rows);
    }

    static bool IsKnown(Type t) => t == typeof(short) || t == typeof(int) || t == typeof(long) || t == typeof(bool) || t == typeof(float)
        || t == typeof(double) || t == typeof(decimal) || t == typeof(DateTime) || t == typeof(TimeSpan) || t == typeof(byte[]);

    // ---- RPC ----

    void Rpc(TokenWriter w, byte[] data)
    {
        var p = new TdsParser(data);
        p.SkipAllHeaders();
        while (!p.AtEnd)
        {
            var (proc, args) = p.ReadRpc();
            if (proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
            {
                // @stmt, @params, then the values named in @params
                var values = args.Skip(2).ToList();
                var (sql, call, names) = Translator.Translate((string)args[0].Value, values.Select(a => a.Name).ToList());
                Log("sp_executesql", sql);
                // Values go to PostgreSQL as text of unknown type for it to infer, so the types
                // declared in @params are not applied as SQL Server applies them.
                Run(w, sql, names, values.Select(a => (object)ToPgText(a.Value)).ToList());
            }
            else
            {
                Call(w, proc, args, 0xFF);
                w.Done(0xFE, 0);
            }
        }
    }

    /// <summary>
    /// A stored procedure: the PostgreSQL function of that name, arguments by name (or by position), each as
    /// text of unknown type. Refcursor results give one result set each; INOUT parameters come back as output
    /// parameters; any other result is one result set.
    /// </summary>
    void Call(TokenWriter w, string proc, List<RpcParam> args, byte doneToken)
    {
        // The schema part is dropped and only functions in the public schema are looked up, so
        // dbo.x and any other owner's x reach the same function.
        string fn = proc.Split('.')[^1].Trim('[', ']').ToLowerInvariant();
        bool outRow = false, isVoid = false;
        string[] declared; bool packs;
        using (var meta = new NpgsqlCommand(
            "SELECT p.prorettype = 'void'::regtype, NOT p.proretset AND coalesce(p.proargmodes && '{o,b}'::\"char\"[], false), " +
            "coalesce(p.proargnames, '{}'), coalesce(p.proargtypes[0] = 'jsonb'::regtype AND p.proargnames[1] = 'params', false) " +
            "FROM pg_proc p WHERE p.proname = $1 AND p.pronamespace = 'public'::regnamespace LIMIT 1", pg, tx))
        {
            meta.Parameters.Add(new NpgsqlParameter { Value = fn });
            using var r = meta.ExecuteReader();
            if (!r.Read()) throw new Exception($"Could not find stored procedure '{proc}'.");
            isVoid = r.GetBoolean(0);
            outRow = r.GetBoolean(1);
            declared = r.GetFieldValue<string[]>(2);
            packs = r.GetBoolean(3);
        }
        // PostgreSQL takes at most 100 arguments: a call with more passes only those the function declares, and a
        // function whose first parameter is "params jsonb" gets all of them in it as one JSON object (name without '@',
        // lower case -> text), those it declares also by name.
        static string Key(RpcParam a) => a.Name.Trim().TrimStart('@').ToLowerInvariant();
        var callArgs = args.Count > 100 || packs ? args.Where(a => declared.Contains(Key(a))).ToList() : args;
        if (packs)
            callArgs.Insert(0, new RpcParam { Name = "@params", Value = System.Text.Json.JsonSerializer.Serialize(args
                .GroupBy(Key).ToDictionary(g => g.Key, g => ToPgText(g.Last().Value))) });
        var list = string.Join(", ", callArgs.Select((a, i) =>
            (a.Name.Length > 1 ? "\"" + Key(a).Replace("\"", "") + "\" => " : "") + "$" + (i + 1)));
        Log("call", $"{fn}({list}) [{string.Join(", ", args.Select(a => a.Name + "=" + ToPgText(a.Value)))}]");
        var own = tx == null ? pg.BeginTransaction() : null;   // refcursors live until the transaction ends
        using var cmd = new NpgsqlCommand($"SELECT * FROM \"{fn}\"({list})", pg, tx ?? own);
        foreach (var a in callArgs) cmd.Parameters.Add(new NpgsqlParameter { NpgsqlDbType = NpgsqlDbType.Unknown, Value = (object)ToPgText(a.Value) ?? DBNull.Value });

        try
        {
            var sets = new List<(List<Col> cols, List<object[]> rows)>();
            running = cmd;
            if (isVoid) cmd.ExecuteNonQuery();
            else
            {
                List<Col> cols; List<object[]> rows;
                using (var r = cmd.ExecuteReader()) (cols, rows) = Read(r, null);
                var cursorCols = Enumerable.Range(0, cols.Count).Where(i => cols[i].PgType == "refcursor").ToList();
                if (outRow || cursorCols.Count > 0)
                {
                    foreach (var row in rows)
                        foreach (int i in cursorCols)
                            if (row[i] is string cur)
                            {
                                using var fetch = new NpgsqlCommand($"FETCH ALL FROM \"{cur.Replace("\"", "\"\"")}\"", pg, tx ?? own);
                                running = fetch;
                                using var r = fetch.ExecuteReader();
                                sets.Add(Read(r, null));
                            }
                    if (outRow && rows.Count > 0)
                        for (int i = 0; i < cols.Count; i++)
                            foreach (var (a, n) in args.Select((a, n) => (a, n)))
                                if (a.Output && a.Name.TrimStart('@').Equals(cols[i].Name, StringComparison.OrdinalIgnoreCase) && !cursorCols.Contains(i))
                                    a.Value = new object[] { cols[i], rows[0][i] };
                }
                else sets.Add((cols, rows));
            }
            running = null;
            own?.Commit();
            foreach (var (cols, rows) in sets)
            {
                w.Result(cols, rows);
                w.Done(doneToken, TokenWriter.More | TokenWriter.Count, TokenWriter.CmdSelect, rows.Count);
            }
            // The return status is always 0, whereas SQL Server returns the procedure's RETURN
            // value.
            w.ReturnStatus(0);
            foreach (var (a, n) in args.Select((a, n) => (a, n)).Where(x => x.a.Output))
            {
                if (a.Value is object[] typed) w.ReturnValue(n, a.Name, (Col)typed[0], typed[1]);
                else w.ReturnValue(n, a.Name, new Col(a.Name, 's', 8000), ToPgText(a.Value));
            }
        }
        catch
        {
            running = null;
            own?.Rollback();
            throw;
        }
    }

    /// <summary>A parameter value as PostgreSQL text input.</summary>
    static string ToPgText(object v) => v switch
    {
        null => null,
        string s => s,
        bool b => b ? "1" : "0",
        DateTime d => d.ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF", CultureInfo.InvariantCulture),
        byte[] bytes => "\\x" + Convert.ToHexString(bytes),
        double f => f.ToString("R", CultureInfo.InvariantCulture),
        float f => f.ToString("R", CultureInfo.InvariantCulture),
        IFormattable f => f.ToString(null, CultureInfo.InvariantCulture),
        _ => v.ToString(),
    };

    // ---- transaction manager requests (SqlConnection.BeginTransaction, Commit, Rollback) ----

    void Transaction(TokenWriter w, byte[] data)
    {
        var p = new TdsParser(data);
        p.SkipAllHeaders();
        ushort kind = p.U16();
        var id = BitConverter.GetBytes(txId);
        switch (kind)
        {
            case 5:   // begin
                // The isolation level and name in the begin request are not read, so the
                // transaction runs at the connection's default level.
                tx = pg.BeginTransaction();
                id = BitConverter.GetBytes(++txId);
                w.EnvChangeBinary(8, id, Array.Empty<byte>());
                break;
            case 7:   // commit
                tx?.Commit(); tx = null;
                w.EnvChangeBinary(9, Array.Empty<byte>(), id);
                break;
            case 8:   // rollback
                tx?.Rollback(); tx = null;
                w.EnvChangeBinary(10, Array.Empty<byte>(), id);
                break;
            // Save points and distributed-transaction requests fall here and fail, although SQL
            // Server supports them.
            default: throw new NotSupportedException($"transaction request {kind} is not supported");
        }
        w.Done(0xFD, 0);
    }

    static readonly bool Verbose = Environment.GetEnvironmentVariable("HRMS_SQL_LOG") == "1";
    static void Log(string what, string text) { if (Verbose) Console.WriteLine($"{what}: {text}"); }
}
