// Stands in for Microsoft SQL Server's T-SQL parser: rewrites just the T-SQL syntax the portal's text uses
// into PostgreSQL (functions PostgreSQL can be taught live in sqlserver_compat.sql instead).
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServerStandIn;

/// <summary>A procedure call found in a text batch (EXEC name args, or name args alone).</summary>
sealed class ProcCall
{
    public string Name;
    public List<RpcParam> Args = new();
}

static class Translator
{
    enum TokKind { Ws, Str, Ident, Quoted, Num, Var, Op }
    record struct Tok(TokKind Kind, string Text);

    static readonly Regex Lexer = new(
        @"\G(?:(?<ws>\s+|--[^\n]*|/\*.*?\*/)|(?<str>[Nn]?'(?:[^']|'')*')|(?<q>\[[^\]]*\]|""[^""]*"")|(?<num>\d+(?:\.\d+)?)" +
        @"|(?<var>@@?[\w$#]+)|(?<id>[\p{L}_#][\w$#]*)|(?<op><=|>=|<>|!=|!<|!>|::|.))",
        RegexOptions.Singleline | RegexOptions.Compiled);

    static List<Tok> Lex(string sql)
    {
        var list = new List<Tok>();
        for (var m = Lexer.Match(sql); m.Success && m.Length > 0; m = m.NextMatch())
        {
            TokKind k = m.Groups["ws"].Success ? TokKind.Ws : m.Groups["str"].Success ? TokKind.Str : m.Groups["q"].Success ? TokKind.Quoted
                : m.Groups["num"].Success ? TokKind.Num : m.Groups["var"].Success ? TokKind.Var : m.Groups["id"].Success ? TokKind.Ident : TokKind.Op;
            list.Add(new Tok(k, m.Value));
        }
        return list;
    }

    static readonly HashSet<string> Statements = new(StringComparer.OrdinalIgnoreCase)
    {
        "select", "insert", "update", "delete", "with", "create", "drop", "alter", "truncate", "begin", "commit", "rollback",
        "set", "declare", "if", "merge", "grant", "revoke", "values", "table", "call", "do", "explain", "show", "fetch", "end",
    };

    static bool Is(Tok t, string word) => t.Kind == TokKind.Ident && t.Text.Equals(word, StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Returns the PostgreSQL text of a T-SQL batch, or a procedure call when the batch is one. Names maps each
    /// identifier's lower-case form to its spelling in the T-SQL, for giving result columns back their case.
    /// Parameters (@name) listed in paramNames become $1, $2, ... in that order.
    /// </summary>
    public static (string sql, ProcCall call, Dictionary<string, string> names) Translate(string tsql, IList<string> paramNames = null)
    {
        var toks = Lex(tsql);
        var names = new Dictionary<string, string>();
        Tok prev = default;
        foreach (var t in toks)
        {
            string n = t.Kind == TokKind.Ident ? t.Text : t.Kind == TokKind.Quoted ? t.Text[1..^1] : t.Kind == TokKind.Str && t.Text.StartsWith('\'') ? t.Text[1..^1] : null;
            if (n != null && (Is(prev, "as") || t.Kind == TokKind.Quoted)) names[n.ToLowerInvariant()] = n;   // aliases and [names] first
            else if (n != null) names.TryAdd(n.ToLowerInvariant(), n);
            if (t.Kind != TokKind.Ws) prev = t;
        }
        var call = AsProcCall(toks);
        if (call != null) return (null, call, names);

        // 1. token by token: N'..', [name], dbo., AS 'alias', @param
        var o = new List<Tok>();
        for (int i = 0; i < toks.Count; i++)
        {
            var t = toks[i];
            if (t.Kind == TokKind.Str && t.Text[0] != '\'') t = t with { Text = t.Text[1..] };
            else if (t.Kind == TokKind.Quoted && t.Text[0] == '[') t = t with { Text = "\"" + t.Text[1..^1].ToLowerInvariant() + "\"" };
            if ((t.Kind == TokKind.Ident || t.Kind == TokKind.Quoted) && t.Text.Trim('"', '[', ']').Equals("dbo", StringComparison.OrdinalIgnoreCase)
                && i + 1 < toks.Count && toks[i + 1].Text == ".") { i++; continue; }
            if (t.Kind == TokKind.Str && Prev(o) is int p && Is(o[p], "as")) t = new Tok(TokKind.Quoted, "\"" + t.Text[1..^1].Replace("\"", "") + "\"");
            if (t.Kind == TokKind.Var && paramNames != null)
            {
                int idx = paramNames.ToList().FindIndex(n => n.Equals(t.Text, StringComparison.OrdinalIgnoreCase));
                if (idx >= 0) t = new Tok(TokKind.Op, "$" + (idx + 1));
            }
            if (t.Text == "''" && Prev(o) is int q && o[q].Text == "=") t = t with { Text = "''::text" };   // = '': a number column reads it as 0
            if (t.Kind == TokKind.Ident && o.Count > 0 && o[^1].Kind == TokKind.Num) o.Add(new Tok(TokKind.Ws, " "));   // "2and": T-SQL ends a number there
            o.Add(t);
        }
        // 2. TOP n -> LIMIT n at the end of its query block
        for (int i = 0; i < o.Count; i++)
        {
            if (!Is(o[i], "select")) continue;
            int j = Next(o, i);
            if (j < o.Count && (Is(o[j], "distinct") || Is(o[j], "all"))) j = Next(o, j);
            if (j >= o.Count || !Is(o[j], "top")) continue;
            int k = Next(o, j);
            string n;
            int after;
            // The count is taken as one token, so TOP (@n + 1), TOP n PERCENT and TOP n WITH TIES,
            // all valid in SQL Server, do not become the limit SQL Server would apply.
            if (k < o.Count && o[k].Text == "(") { int c = Next(o, k); n = o[c].Text; after = Next(o, c) + 1; }
            else { n = o[k].Text; after = k + 1; }
            int depth = 0, end = after;
            for (; end < o.Count; end++)
            {
                var s = o[end].Text;
                if (s == "(") depth++;
                else if (s == ")") { if (--depth < 0) break; }
                else if (depth == 0 && (s == ";" || Is(o[end], "union") || Is(o[end], "except") || Is(o[end], "intersect"))) break;
            }
            o.Insert(end, new Tok(TokKind.Op, " LIMIT " + n + " "));
            o.RemoveRange(j, after - j);
        }
        // 3. function calls
        var sb = new StringBuilder();
        foreach (var t in Rewrite(o)) sb.Append(t.Text);
        return (sb.ToString(), null, names);
    }

    static int? Prev(List<Tok> o)
    {
        for (int i = o.Count - 1; i >= 0; i--) if (o[i].Kind != TokKind.Ws) return i;
        return null;
    }

    static int Next(List<Tok> o, int i)
    {
        for (i++; i < o.Count && o[i].Kind == TokKind.Ws; i++) { }
        return i;
    }

    static List<Tok> Rewrite(List<Tok> o)
    {
        var r = new List<Tok>();
        for (int i = 0; i < o.Count; i++)
        {
            var t = o[i];
            int open = Next(o, i);
            if (t.Kind != TokKind.Ident || open >= o.Count || o[open].Text != "(") { r.Add(t); continue; }
            string name = t.Text.ToUpperInvariant();
            if (name is not ("CONVERT" or "DATEADD" or "DATEDIFF" or "DATEPART" or "DATENAME" or "FORMAT" or "CAST"))
            {
                r.Add(t); continue;
            }
            // split the arguments at top-level commas
            var args = new List<List<Tok>> { new() };
            int depth = 0, close = open + 1;
            for (; close < o.Count; close++)
            {
                var s = o[close].Text;
                if (s == "(") depth++;
                else if (s == ")" && depth-- == 0) break;
                if (s == "," && depth == 0) args.Add(new()); else args[^1].Add(o[close]);
            }
            args = args.Select(a => Rewrite(Trim(a))).ToList();
            string A(int n) => string.Concat(args[n].Select(x => x.Text));
            string Date(int n) => A(n) == "0" ? "'1900-01-01'" : A(n);
            string text;
            switch (name)
            {
                case "CONVERT":
                {
                    string type = A(0).Replace(" ", "").ToUpperInvariant();
                    string style = args.Count > 2 ? A(2) : "NULL";
                    var m = Regex.Match(type, @"^N?(VAR)?CHAR(\((\d+|MAX)\))?$");
                    if (m.Success) text = $"tsql_cvt_text({A(1)}, {style}, {(m.Groups[3].Success && m.Groups[3].Value != "MAX" ? m.Groups[3].Value : "NULL")})";
                    else if (type == "DATE") text = $"tsql_cvt_date({A(1)}, {style})";
                    else text = $"CAST({A(1)} AS {PgType(A(0))})";
                    break;
                }
                case "CAST":
                {
                    int asAt = args[0].FindLastIndex(x => Is(x, "as"));
                    if (asAt < 0) goto default;
                    string expr = string.Concat(args[0].Take(asAt).Select(x => x.Text));
                    text = $"CAST({expr} AS {PgType(string.Concat(args[0].Skip(asAt + 1).Select(x => x.Text)).Trim())})";
                    break;
                }
                case "DATEADD": text = $"dateadd('{A(0)}', {A(1)}, {Date(2)})"; break;
                case "DATEDIFF": text = $"datediff('{A(0)}', {Date(1)}, {Date(2)})"; break;
                case "DATEPART": case "DATENAME": text = $"{name.ToLowerInvariant()}('{A(0)}', {A(1)})"; break;
                case "FORMAT": text = $"tsql_format({A(0)}, {A(1)})"; break;
                default: text = t.Text + "(" + string.Join(",", args.Select((_, n) => A(n))) + ")"; break;
            }
            r.Add(new Tok(TokKind.Op, text));
            i = close;
        }
        return r;
    }

    static List<Tok> Trim(List<Tok> a)
    {
        int s = 0, e = a.Count;
        while (s < e && a[s].Kind == TokKind.Ws) s++;
        while (e > s && a[e - 1].Kind == TokKind.Ws) e--;
        return a.GetRange(s, e - s);
    }

    /// <summary>SQL Server type names that PostgreSQL spells otherwise.</summary>
    static string PgType(string type)
    {
        var m = Regex.Match(type.Trim(), @"^(\w+)\s*(\(.*\))?$");
        if (!m.Success) return type;
        string args = m.Groups[2].Value;
        return m.Groups[1].Value.ToUpperInvariant() switch
        {
            "NVARCHAR" or "NCHAR" or "VARCHAR" or "CHAR" => args.Contains("MAX", StringComparison.OrdinalIgnoreCase) ? "text" : "varchar" + args,
            "DATETIME" or "DATETIME2" or "SMALLDATETIME" => "timestamp",
            "BIT" => "boolean",
            "TINYINT" => "smallint",
            "MONEY" or "SMALLMONEY" => "numeric(19,4)",
            "FLOAT" => "double precision",
            "UNIQUEIDENTIFIER" => "uuid",
            "NTEXT" => "text",
            _ => type,
        };
    }

    /// <summary>EXEC name args / name args: a batch that is one procedure call with literal arguments.</summary>
    static ProcCall AsProcCall(List<Tok> toks)
    {
        var t = toks.Where(x => x.Kind != TokKind.Ws).ToList();
        while (t.Count > 0 && t[^1].Text == ";") t.RemoveAt(t.Count - 1);
        if (t.Count == 0) return null;
        int i = 0;
        if (Is(t[0], "exec") || Is(t[0], "execute")) i = 1;
        else if (t[0].Kind != TokKind.Ident || Statements.Contains(t[0].Text)) return null;
        if (i >= t.Count || (t[i].Kind != TokKind.Ident && t[i].Kind != TokKind.Quoted)) return null;
        var call = new ProcCall { Name = t[i].Text.Trim('[', ']', '"') };
        // Only the last dotted part is kept, so a database or schema other than dbo is dropped,
        // while SQL Server looks the procedure up in the schema named.
        for (i++; i + 1 < t.Count && t[i].Text == "."; i += 2) call.Name = t[i + 1].Text.Trim('[', ']', '"');   // dbo.name
        while (i < t.Count)
        {
            var p = new RpcParam { Name = "" };
            if (t[i].Kind == TokKind.Var && i + 1 < t.Count && t[i + 1].Text == "=") { p.Name = t[i].Text; i += 2; }
            if (i >= t.Count) return null;
            var v = t[i++];
            bool neg = v.Text == "-" && i < t.Count;
            if (neg) v = t[i++];
            if (v.Kind == TokKind.Str) p.Value = v.Text[(v.Text.IndexOf('\'') + 1)..^1].Replace("''", "'");
            else if (v.Kind == TokKind.Num) p.Value = (neg ? "-" : "") + v.Text;
            else if (Is(v, "null")) p.Value = null;
            else return null;
            if (i < t.Count && (Is(t[i], "output") || Is(t[i], "out"))) { p.Output = true; i++; }
            call.Args.Add(p);
            if (i < t.Count && t[i].Text != ",") return null;
            i++;
        }
        return call;
    }
}
