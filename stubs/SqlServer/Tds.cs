// Stands in for Microsoft SQL Server: the TDS 7.4 wire format (packets, request parsing, response tokens).
using System.Globalization;
using System.Numerics;
using System.Text;

namespace SqlServerStandIn;

/// <summary>A result column as sent in COLMETADATA.</summary>
sealed class Col
{
    public string Name;
    public char Kind;      // i int, b bit, f float, d decimal, s nvarchar, x varbinary, T datetime, t time
    public int Len;        // bytes for i/f; for s/x: 0xFFFF means (max)
    public byte Scale;
    public string PgType;  // PostgreSQL type name, when the column comes from PostgreSQL
    public Col(string name, char kind, int len = 0, byte scale = 0) { Name = name; Kind = kind; Len = len; Scale = scale; }
}

/// <summary>A parameter of an RPC request.</summary>
sealed class RpcParam
{
    public string Name;    // as sent, with '@'
    public bool Output;
    public object Value;   // string, long, double, decimal, bool, DateTime, TimeSpan, byte[], Guid or null
}

/// <summary>Reads client messages (one or more packets) and writes server messages.</summary>
sealed class TdsStream
{
    readonly Stream s;
    byte packetId;
    public int PacketSize = 4096;
    public bool ResetRequested;   // RESETCONNECTION status bit of the last message

    public TdsStream(Stream stream) { s = stream; }

    public (byte type, byte[] data)? ReadMessage()
    {
        var body = new MemoryStream();
        var head = new byte[8];
        byte type = 0;
        ResetRequested = false;
        while (true)
        {
            if (!ReadExactly(head, 8)) return null;
            type = head[0];
            if ((head[1] & 0x18) != 0) ResetRequested = true;
            int len = (head[2] << 8) | head[3];
            var buf = new byte[len - 8];
            if (!ReadExactly(buf, buf.Length)) return null;
            body.Write(buf);
            if ((head[1] & 1) != 0) return (type, body.ToArray());
        }
    }

    bool ReadExactly(byte[] buf, int n)
    {
        int got = 0;
        while (got < n)
        {
            int r = s.Read(buf, got, n - got);
            if (r <= 0) return false;
            got += r;
        }
        return true;
    }

    public void WriteMessage(byte type, byte[] payload)
    {
        int chunk = PacketSize - 8, off = 0;
        do
        {
            int n = Math.Min(chunk, payload.Length - off);
            bool last = off + n >= payload.Length;
            var head = new byte[] { type, (byte)(last ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 0x34, ++packetId, 0 };
            s.Write(head);
            s.Write(payload, off, n);
            off += n;
        } while (off < payload.Length);
        s.Flush();
    }
}

/// <summary>Builds a tabular response out of tokens.</summary>
sealed class TokenWriter
{
    public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };   // SQL_Latin1_General_CP1_CI_AS
    readonly MemoryStream ms = new();
    readonly BinaryWriter w;
    public TokenWriter() { w = new BinaryWriter(ms, Encoding.Unicode); }
    public byte[] ToArray() => ms.ToArray();
    public bool IsEmpty => ms.Length == 0;

    void BVarChar(string v) { v ??= ""; w.Write((byte)v.Length); w.Write(Encoding.Unicode.GetBytes(v)); }
    void UsVarChar(string v) { v ??= ""; w.Write((ushort)v.Length); w.Write(Encoding.Unicode.GetBytes(v)); }

    /// <summary>Writes a token with a 2-byte length prefix around what body writes.</summary>
    void Sized(byte token, Action body)
    {
        w.Write(token);
        long at = ms.Position;
        w.Write((ushort)0);
        body();
        long end = ms.Position;
        ms.Position = at;
        w.Write((ushort)(end - at - 2));
        ms.Position = end;
    }

    public void EnvChange(byte type, string newValue, string oldValue) =>
        Sized(0xE3, () => { w.Write(type); BVarChar(newValue); BVarChar(oldValue); });

    public void EnvChangeBinary(byte type, byte[] newValue, byte[] oldValue) => Sized(0xE3, () =>
    {
        w.Write(type);
        w.Write((byte)newValue.Length); w.Write(newValue);
        w.Write((byte)oldValue.Length); w.Write(oldValue);
    });

    /// <summary>
    /// The acknowledgement always reports the same interface, TDS version, program name and program
    /// version, whatever the client's LOGIN7 asked for. SQL Server instead answers with the TDS
    /// version it agrees on with that client.
    /// </summary>
    public void LoginAck() => Sized(0xAD, () =>
    {
        w.Write((byte)1);
        w.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });
        BVarChar("Microsoft SQL Server");
        w.Write(new byte[] { 16, 0, 0x03, 0xE8 });
    });

    public void Error(string message, int number = 50000, byte cls = 16) => Sized(0xAA, () =>
    {
        w.Write(number); w.Write((byte)1); w.Write(cls);
        UsVarChar(message.Length > 4000 ? message[..4000] : message);
        // The state, server name and line number are fixed here, with the line always 1 and no
        // procedure name. SQL Server reports the real state, its own name and the line of the
        // batch or procedure that raised the error.
        BVarChar("hrms"); BVarChar(""); w.Write(1);
    });

    public const ushort More = 0x1, IsError = 0x2, Count = 0x10, Attn = 0x20;
    public const ushort CmdSelect = 0xC1, CmdInsert = 0xC3, CmdDelete = 0xC4, CmdUpdate = 0xC5;

    /// <summary>DONE (0xFD), DONEPROC (0xFE) or DONEINPROC (0xFF).</summary>
    public void Done(byte token, ushort status, ushort curCmd = 0, long rows = 0)
    {
        w.Write(token); w.Write(status); w.Write(curCmd); w.Write(rows);
    }

    public void ReturnStatus(int value) { w.Write((byte)0x79); w.Write(value); }

    public void ReturnValue(int ordinal, string name, Col type, object value)
    {
        w.Write((byte)0xAC); w.Write((ushort)ordinal); BVarChar(name); w.Write((byte)1);
        w.Write(0); w.Write((ushort)1);
        TypeInfo(type);
        Value(type, value);
    }

    public void Result(List<Col> cols, List<object[]> rows)
    {
        w.Write((byte)0x81); w.Write((ushort)cols.Count);
        foreach (var c in cols)
        {
            // Every column is flagged nullable whatever its source, whereas SQL Server sets the
            // nullable and other flags per column.
            w.Write(0); w.Write((ushort)1);   // user type, flags: nullable
            TypeInfo(c);
            BVarChar(c.Name);
        }
        foreach (var row in rows)
        {
            w.Write((byte)0xD1);
            for (int i = 0; i < cols.Count; i++) Value(cols[i], row[i]);
        }
    }

    void TypeInfo(Col c)
    {
        switch (c.Kind)
        {
            case 'i': w.Write((byte)0x26); w.Write((byte)c.Len); break;
            case 'b': w.Write((byte)0x68); w.Write((byte)1); break;
            case 'f': w.Write((byte)0x6D); w.Write((byte)c.Len); break;
            // A decimal column is always described with precision 38 and only its scale comes from
            // Col, whereas SQL Server sends the column's declared precision.
            case 'd': w.Write((byte)0x6A); w.Write((byte)17); w.Write((byte)38); w.Write(c.Scale); break;
            case 's': w.Write((byte)0xE7); w.Write((ushort)c.Len); w.Write(Collation); break;
            case 'x': w.Write((byte)0xA5); w.Write((ushort)c.Len); break;
            case 'T': w.Write((byte)0x6F); w.Write((byte)8); break;
            case 't': w.Write((byte)0x29); w.Write((byte)7); break;
        }
    }

    void Value(Col c, object v)
    {
        bool isNull = v == null || v is DBNull;
        switch (c.Kind)
        {
            case 'i':
                if (isNull) { w.Write((byte)0); break; }
                w.Write((byte)c.Len);
                long l = Convert.ToInt64(v, CultureInfo.InvariantCulture);
                if (c.Len == 2) w.Write((short)l); else if (c.Len == 4) w.Write((int)l); else w.Write(l);
                break;
            case 'b':
                if (isNull) w.Write((byte)0); else { w.Write((byte)1); w.Write((byte)(Convert.ToBoolean(v) ? 1 : 0)); }
                break;
            case 'f':
                if (isNull) { w.Write((byte)0); break; }
                w.Write((byte)c.Len);
                if (c.Len == 4) w.Write(Convert.ToSingle(v)); else w.Write(Convert.ToDouble(v));
                break;
            case 'd':
                if (isNull) { w.Write((byte)0); break; }
                decimal d = Convert.ToDecimal(v, CultureInfo.InvariantCulture);
                var mag = BigInteger.Parse(Math.Round(Math.Abs(d), c.Scale).ToString("F" + c.Scale, CultureInfo.InvariantCulture).Replace(".", ""));
                var bytes = new byte[16];
                mag.ToByteArray(isUnsigned: true).CopyTo(bytes, 0);
                w.Write((byte)17); w.Write((byte)(d < 0 ? 0 : 1)); w.Write(bytes);
                break;
            case 's':
            case 'x':
                byte[] data = isNull ? null : c.Kind == 's' ? Encoding.Unicode.GetBytes(Convert.ToString(v, CultureInfo.InvariantCulture)) : (byte[])v;
                if (c.Len != 0xFFFF)
                {
                    if (data == null) w.Write((ushort)0xFFFF); else { w.Write((ushort)data.Length); w.Write(data); }
                }
                else if (data == null) w.Write(ulong.MaxValue);
                else
                {
                    w.Write((ulong)data.Length);
                    if (data.Length > 0) { w.Write(data.Length); w.Write(data); }
                    w.Write(0);
                }
                break;
            case 'T':
                if (isNull) { w.Write((byte)0); break; }
                var dt = (DateTime)v;
                w.Write((byte)8);
                w.Write((int)(dt.Date - new DateTime(1900, 1, 1)).TotalDays);
                w.Write((uint)Math.Round(dt.TimeOfDay.Ticks * 300.0 / TimeSpan.TicksPerSecond));
                break;
            case 't':
                if (isNull) { w.Write((byte)0); break; }
                long ticks = ((TimeSpan)v).Ticks;
                w.Write((byte)5);
                for (int i = 0; i < 5; i++) w.Write((byte)(ticks >> (8 * i)));
                break;
        }
    }
}

/// <summary>Reads the parts of a client message.</summary>
sealed class TdsParser
{
    readonly byte[] b;
    public int Pos;
    public TdsParser(byte[] data, int pos = 0) { b = data; Pos = pos; }
    public bool AtEnd => Pos >= b.Length;
    public byte Peek => b[Pos];
    public byte U8() => b[Pos++];
    public ushort U16() { var v = BitConverter.ToUInt16(b, Pos); Pos += 2; return v; }
    public int I32() { var v = BitConverter.ToInt32(b, Pos); Pos += 4; return v; }
    public byte[] Bytes(int n) { var v = b[Pos..(Pos + n)]; Pos += n; return v; }
    public string Chars(int n) { var v = Encoding.Unicode.GetString(b, Pos, n * 2); Pos += n * 2; return v; }

    /// <summary>Skips ALL_HEADERS (TDS 7.2+) at the start of SQLBatch, RPC and transaction requests.</summary>
    public void SkipAllHeaders() { int total = BitConverter.ToInt32(b, Pos); Pos += total; }

    static readonly Encoding Ansi = CodePagesEncodingProvider.Instance.GetEncoding(1252) ?? Encoding.Latin1;

    /// <summary>One RPC: procedure name (or "sp_executesql" for proc id 10) and its parameters.</summary>
    public (string proc, List<RpcParam> args) ReadRpc()
    {
        ushort nameLen = U16();
        // Procedure id 10 becomes sp_executesql and every other id gets one shared name, while SQL
        // Server runs the distinct system procedure that each id selects.
        string proc = nameLen == 0xFFFF ? (U16() == 10 ? "sp_executesql" : "sp_proc_id") : Chars(nameLen);
        U16();   // option flags
        var args = new List<RpcParam>();
        while (!AtEnd && Peek != 0x80 && Peek != 0xFF && Peek != 0xFE)
        {
            var p = new RpcParam { Name = Chars(U8()) };
            p.Output = (U8() & 1) != 0;
            p.Value = ReadTypedValue();
            args.Add(p);
        }
        if (!AtEnd) Pos++;   // batch separator
        return (proc, args);
    }

    object ReadTypedValue()
    {
        byte t = U8();
        switch (t)
        {
            case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F: case 0x24:   // INTN BITN FLTN MONEYN DATETIMN GUIDN
            {
                U8();
                int n = U8();
                if (n == 0) return null;
                var v = Bytes(n);
                return t switch
                {
                    0x26 => n == 1 ? v[0] : n == 2 ? BitConverter.ToInt16(v) : n == 4 ? BitConverter.ToInt32(v) : (object)BitConverter.ToInt64(v),
                    0x68 => v[0] != 0,
                    0x6D => n == 4 ? BitConverter.ToSingle(v) : BitConverter.ToDouble(v),
                    0x6E => n == 4 ? BitConverter.ToInt32(v) / 10000m : (((long)BitConverter.ToInt32(v, 0) << 32) | BitConverter.ToUInt32(v, 4)) / 10000m,
                    0x6F => n == 4 ? new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(v, 0)).AddMinutes(BitConverter.ToUInt16(v, 2))
                                   : new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(v, 0)).AddTicks((long)Math.Round(BitConverter.ToUInt32(v, 4) * (TimeSpan.TicksPerSecond / 300.0))),
                    _ => new Guid(v),
                };
            }
            case 0x30: return U8();
            case 0x32: return U8() != 0;
            case 0x34: return (short)U16();
            case 0x38: return I32();
            case 0x7F: { var v = BitConverter.ToInt64(b, Pos); Pos += 8; return v; }
            case 0x3E: { var v = BitConverter.ToDouble(b, Pos); Pos += 8; return v; }
            case 0x3B: { var v = BitConverter.ToSingle(b, Pos); Pos += 4; return v; }
            case 0x6A: case 0x6C:   // DECIMALN NUMERICN
            {
                U8(); U8(); int scale = U8();
                int n = U8();
                if (n == 0) return null;
                bool positive = U8() == 1;
                var mag = new BigInteger(Bytes(n - 1), isUnsigned: true);
                var digits = mag.ToString().PadLeft(scale + 1, '0');
                var text = scale == 0 ? digits : digits[..^scale] + "." + digits[^scale..];
                return decimal.Parse((positive ? "" : "-") + text, CultureInfo.InvariantCulture);
            }
            case 0x28:   // DATEN
            {
                int n = U8();
                if (n == 0) return null;
                var v = Bytes(3);
                return DateTime.MinValue.AddDays(v[0] | (v[1] << 8) | (v[2] << 16));
            }
            case 0x29: case 0x2A: case 0x2B:   // TIMEN DATETIME2N DATETIMEOFFSETN
            {
                int scale = U8();
                int n = U8();
                if (n == 0) return null;
                var v = Bytes(n);
                int tlen = scale <= 2 ? 3 : scale <= 4 ? 4 : 5;
                long units = 0;
                for (int i = tlen - 1; i >= 0; i--) units = (units << 8) | v[i];
                var time = TimeSpan.FromTicks(units * (long)Math.Pow(10, 7 - scale));
                if (t == 0x29) return time;
                var date = DateTime.MinValue.AddDays(v[tlen] | (v[tlen + 1] << 8) | (v[tlen + 2] << 16)) + time;
                // For DATETIMEOFFSET the offset minutes are added to the UTC time on the wire and
                // then dropped, so a local DateTime comes back, while SQL Server keeps the value
                // with its offset.
                return t == 0x2B ? date.AddMinutes(BitConverter.ToInt16(v, tlen + 3)) : date;
            }
            case 0xE7: case 0xEF: case 0xA7: case 0xAF: case 0xA5: case 0xAD:   // (N)VARCHAR (N)CHAR VARBINARY BINARY
            {
                ushort max = U16();
                bool text = t != 0xA5 && t != 0xAD;
                // The collation bytes are skipped unread, so CHAR and VARCHAR data is always
                // decoded with code page 1252 or Latin-1, while SQL Server decodes it by the
                // collation the client sent.
                if (text) Bytes(5);
                byte[] data;
                if (max == 0xFFFF)
                {
                    ulong total = BitConverter.ToUInt64(b, Pos); Pos += 8;
                    if (total == ulong.MaxValue) return null;
                    var ms = new MemoryStream();
                    for (int n = I32(); n != 0; n = I32()) ms.Write(Bytes(n));
                    data = ms.ToArray();
                }
                else
                {
                    ushort n = U16();
                    if (n == 0xFFFF) return null;
                    data = Bytes(n);
                }
                if (!text) return data;
                return t == 0xE7 || t == 0xEF ? Encoding.Unicode.GetString(data) : Ansi.GetString(data);
            }
            case 0x63: case 0x23: case 0x22:   // NTEXT TEXT IMAGE
            {
                I32();
                if (t != 0x22) Bytes(5);
                int n = I32();
                if (n == -1) return null;
                var data = Bytes(n);
                return t == 0x63 ? Encoding.Unicode.GetString(data) : t == 0x23 ? Ansi.GetString(data) : data;
            }
            default:
                // Types outside this switch, such as XML, sql_variant, UDTs and table-valued
                // parameters, are refused with an exception, while SQL Server accepts them.
                throw new NotSupportedException($"parameter type 0x{t:X2} is not supported by the stand-in");
        }
    }
}
