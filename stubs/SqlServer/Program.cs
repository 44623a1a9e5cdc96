// Stand-in for SQL Server: a small TDS server (not the real product) that answers Mono's SqlClient
// (PRELOGIN, LOGIN7, SQL batch, RPC sp_executesql, transaction manager, attention) and runs the SQL,
// rewritten by Translator, on SQLite with one SQLite connection per client connection.
// Usage: SqlServer <database file> <schema script> [port]   (port 14330 by default, 127.0.0.1 only)
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Numerics;
using System.Text;
using Microsoft.Data.Sqlite;

static class Program
{
    static string dbPath;

    static int Main(string[] args)
    {
        if (args.Length < 2)
        {
            Console.Error.WriteLine("usage: SqlServer <database file> <schema script> [port]");
            return 2;
        }
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        dbPath = Path.GetFullPath(args[0]);
        int port = args.Length > 2 ? int.Parse(args[2]) : 14330;
        if (!File.Exists(dbPath))
        {
            try
            {
                CreateDatabase(File.ReadAllText(args[1]));
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("schema script failed: " + e.Message);
                SqliteConnection.ClearAllPools();
                foreach (var f in new[] { "", "-wal", "-shm" }) File.Delete(dbPath + f);
                return 1;
            }
        }
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine($"SQL Server stand-in listening on 127.0.0.1:{port}, database {dbPath}");
        while (true)
        {
            var client = listener.AcceptTcpClient();
            new Thread(() => new Session(client).Run()) { IsBackground = true }.Start();
        }
    }

    public static SqliteConnection Open()
    {
        var conn = new SqliteConnection(new SqliteConnectionStringBuilder
            { DataSource = dbPath, Pooling = false, DefaultTimeout = 30 }.ToString());
        conn.Open();
        Exec(conn, "PRAGMA journal_mode=WAL; PRAGMA foreign_keys=ON; PRAGMA busy_timeout=30000;");
        return conn;
    }

    public static void Exec(SqliteConnection conn, string sql)
    {
        using var cmd = conn.CreateCommand();
        cmd.CommandText = sql;
        cmd.ExecuteNonQuery();
    }

    static void CreateDatabase(string script)
    {
        using var conn = Open();
        Exec(conn, "BEGIN");
        foreach (var batch in Translator.SplitGo(script))
            foreach (var statement in Translator.SplitStatements(batch))
                Exec(conn, Translator.Translate(statement));
        Exec(conn, "COMMIT");
    }
}

/// <summary>One client connection.</summary>
class Session
{
    static readonly byte[] Collation = { 0x04, 0x08, 0xD0, 0x00, 0x00 }; // Chinese_PRC_CI_AS
    static readonly DateTime Epoch = new DateTime(1900, 1, 1);
    static readonly Encoding Gbk = Encoding.GetEncoding(936);
    static long transactions;

    readonly TcpClient client;
    readonly NetworkStream stream;
    SqliteConnection db;
    byte[] descriptor = new byte[8];
    byte packetId;

    public Session(TcpClient client)
    {
        this.client = client;
        stream = client.GetStream();
    }

    public void Run()
    {
        try
        {
            while (ReadMessage(out byte type, out byte[] data)) // status 0x08 (reset connection) is ignored
            {
                switch (type)
                {
                    case 0x12: Send(PreloginAnswer()); break;
                    // Any LOGIN7 is accepted without reading its contents, unlike SQL Server,
                    // which checks the login before answering.
                    case 0x10: db = Program.Open(); Send(LoginAnswer()); break;
                    case 0x01: Batch(data); break;
                    case 0x03: Rpc(data); break;
                    case 0x0E: TransactionManager(data); break;
                    // Attention is acknowledged at once and nothing is cancelled, since each
                    // request is answered in full before the next is read; SQL Server instead
                    // stops the running request.
                    case 0x06: { var w = new Tds(); w.Done(0xFD, 0x20, 0); Send(w.ToArray()); break; }
                    default: throw new InvalidDataException($"unknown packet type 0x{type:X2}");
                }
            }
        }
        catch (Exception e)
        {
            if (e is not IOException && e is not SocketException) Console.Error.WriteLine("connection dropped: " + e.Message);
        }
        finally
        {
            db?.Dispose();
            client.Dispose();
        }
    }

    // ---- packets ----

    bool ReadMessage(out byte type, out byte[] data)
    {
        var body = new MemoryStream();
        type = 0;
        var header = new byte[8];
        for (bool first = true; ; first = false)
        {
            if (!ReadExact(header)) { data = null; return false; }
            if (first) type = header[0];
            var part = new byte[((header[2] << 8) | header[3]) - 8];
            if (!ReadExact(part)) { data = null; return false; }
            body.Write(part);
            if ((header[1] & 0x01) != 0) break;
        }
        data = body.ToArray();
        return true;
    }

    bool ReadExact(byte[] buffer)
    {
        for (int read = 0; read < buffer.Length;)
        {
            int n = stream.Read(buffer, read, buffer.Length - read);
            if (n == 0) return false;
            read += n;
        }
        return true;
    }

    // Answers in type-4 packets of at most 4096 bytes, the last with status 0x01.
    void Send(byte[] payload)
    {
        int offset = 0;
        do
        {
            int n = Math.Min(4096 - 8, payload.Length - offset);
            bool last = offset + n >= payload.Length;
            var packet = new byte[n + 8];
            packet[0] = 0x04;
            packet[1] = (byte)(last ? 0x01 : 0x00);
            packet[2] = (byte)((n + 8) >> 8);
            packet[3] = (byte)(n + 8);
            packet[6] = ++packetId;
            Array.Copy(payload, offset, packet, 8, n);
            stream.Write(packet);
            offset += n;
        } while (offset < payload.Length);
    }

    // ---- login ----

    static byte[] PreloginAnswer()
    {
        var options = new (byte token, byte[] data)[]
        {
            (0x00, new byte[] { 16, 0, 0x03, 0xE8, 0, 0 }), // VERSION
            (0x01, new byte[] { 0x02 }),                      // ENCRYPTION: not supported
            (0x02, new byte[] { 0x00 }),                      // INSTOPT
            (0x03, new byte[0]),                              // THREADID
            (0x04, new byte[] { 0x00 }),                      // MARS off
        };
        var head = new MemoryStream();
        var tail = new MemoryStream();
        int offset = options.Length * 5 + 1;
        foreach (var (token, data) in options)
        {
            head.Write(new[] { token, (byte)(offset >> 8), (byte)offset, (byte)(data.Length >> 8), (byte)data.Length });
            tail.Write(data);
            offset += data.Length;
        }
        head.WriteByte(0xFF);
        tail.WriteTo(head);
        return head.ToArray();
    }

    static byte[] LoginAnswer()
    {
        var w = new Tds();
        w.EnvChange(1, Tds.BVarchar("JW"), Tds.BVarchar("master"));
        w.EnvChange(7, Tds.BVarbyte(Collation), Tds.BVarbyte(new byte[0]));
        w.Token(0xAD, b =>
        {
            b.Write((byte)1);
            b.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });
            b.Write(Tds.BVarchar("Microsoft SQL Server"));
            b.Write(new byte[] { 16, 0, 0x03, 0xE8 });
        });
        w.EnvChange(4, Tds.BVarchar("4096"), Tds.BVarchar("4096"));
        w.Done(0xFD, 0, 0);
        return w.ToArray();
    }

    // ---- requests ----

    static BinaryReader SkipAllHeaders(byte[] data)
    {
        var r = new BinaryReader(new MemoryStream(data));
        r.BaseStream.Position = r.ReadUInt32();
        return r;
    }

    void Batch(byte[] data)
    {
        var r = SkipAllHeaders(data);
        string sql = Encoding.Unicode.GetString(data, (int)r.BaseStream.Position, data.Length - (int)r.BaseStream.Position);
        Execute(sql, new List<SqliteParameter>(), false);
    }

    void Rpc(byte[] data)
    {
        var r = SkipAllHeaders(data);
        int nameLength = r.ReadUInt16();
        string proc = nameLength == 0xFFFF ? "#" + r.ReadUInt16() : Encoding.Unicode.GetString(r.ReadBytes(nameLength * 2));
        r.ReadUInt16(); // option flags
        var values = new List<SqliteParameter>();
        while (r.BaseStream.Position < data.Length)
        {
            string name = Encoding.Unicode.GetString(r.ReadBytes(r.ReadByte() * 2));
            r.ReadByte(); // status
            values.Add(new SqliteParameter(name, ReadValue(r)));
        }
        // Only sp_executesql runs here and every other procedure gets error 50000, whereas SQL
        // Server executes any stored procedure.
        if ((proc != "#10" && !proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase)) || values.Count == 0)
        {
            var w = new Tds();
            w.Error(50000, "Only sp_executesql is supported (got " + proc + ")");
            w.Done(0xFD, 0x02, 0);
            Send(w.ToArray());
            return;
        }
        // The declaration list in the second value is skipped, so declared types and OUTPUT
        // parameters have no effect and no output values come back, unlike SQL Server.
        Execute((string)values[0].Value, values.Skip(2).ToList(), true);
    }

    // A parameter: TYPE_INFO, then its value (as SQLite stores it).
    static object ReadValue(BinaryReader r)
    {
        byte type = r.ReadByte();
        switch (type)
        {
            case 0x24: case 0x26: case 0x68: case 0x6D: case 0x6F:
            {
                r.ReadByte(); // max length
                int length = r.ReadByte();
                if (length == 0) return DBNull.Value;
                var b = r.ReadBytes(length);
                switch (type)
                {
                    case 0x24: return new Guid(b).ToString();
                    case 0x68: return b[0] != 0 ? 1L : 0L;
                    case 0x6D: return length == 4 ? BitConverter.ToSingle(b) : BitConverter.ToDouble(b);
                    case 0x6F:
                        var time = Epoch.AddDays(BitConverter.ToInt32(b)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(b, 4) / 0.3));
                        return time.ToString("yyyy-MM-dd HH:mm:ss.fff");
                    default: return length switch { 1 => b[0], 2 => BitConverter.ToInt16(b), 4 => BitConverter.ToInt32(b), _ => BitConverter.ToInt64(b) };
                }
            }
            case 0x6A: case 0x6C:
            {
                r.ReadByte(); r.ReadByte(); // max length, precision
                int scale = r.ReadByte(), length = r.ReadByte();
                if (length == 0) return DBNull.Value;
                var b = r.ReadBytes(length);
                decimal value = (decimal)new BigInteger(b.AsSpan(1), isUnsigned: true);
                for (int i = 0; i < scale; i++) value /= 10;
                // Decimal parameters become double, so exact values can lose digits, whereas SQL
                // Server keeps them exact.
                return (double)(b[0] == 1 ? value : -value);
            }
            case 0xE7: case 0xEF: case 0xA7: case 0xAF:
            {
                int max = r.ReadUInt16();
                r.ReadBytes(5); // collation
                byte[] bytes;
                if (max == 0xFFFF) bytes = ReadPlp(r);
                else
                {
                    int length = r.ReadUInt16();
                    bytes = length == 0xFFFF ? null : r.ReadBytes(length);
                }
                if (bytes == null) return DBNull.Value;
                return (type == 0xE7 || type == 0xEF ? Encoding.Unicode : Gbk).GetString(bytes);
            }
            case 0x23: case 0x63:
            {
                r.ReadInt32(); // max length
                r.ReadBytes(5); // collation
                int length = r.ReadInt32();
                if (length == -1) return DBNull.Value;
                return (type == 0x63 ? Encoding.Unicode : Gbk).GetString(r.ReadBytes(length));
            }
            // This exception escapes Rpc and drops the whole connection, where SQL Server would
            // answer with an error message.
            default: throw new InvalidDataException($"parameter type 0x{type:X2} not supported");
        }
    }

    static byte[] ReadPlp(BinaryReader r)
    {
        if (r.ReadUInt64() == ulong.MaxValue) return null;
        var data = new MemoryStream();
        for (int chunk; (chunk = r.ReadInt32()) > 0;) data.Write(r.ReadBytes(chunk));
        return data.ToArray();
    }

    void TransactionManager(byte[] data)
    {
        var r = SkipAllHeaders(data);
        int request = r.ReadUInt16();
        var w = new Tds();
        try
        {
            switch (request)
            {
                case 5: // begin
                    // BEGIN IMMEDIATE takes SQLite's write lock on the whole database, so another
                    // connection's transaction waits up to the busy timeout, unlike SQL Server's
                    // row and page locking.
                    Program.Exec(db, "BEGIN IMMEDIATE");
                    descriptor = BitConverter.GetBytes(Interlocked.Increment(ref transactions));
                    w.EnvChange(8, Tds.BVarbyte(descriptor), Tds.BVarbyte(new byte[0]));
                    break;
                case 7: // commit
                    Program.Exec(db, "COMMIT");
                    w.EnvChange(9, Tds.BVarbyte(new byte[0]), Tds.BVarbyte(descriptor));
                    break;
                case 8: // rollback
                    try { Program.Exec(db, "ROLLBACK"); } catch (SqliteException) { } // SQLite may have ended it already
                    w.EnvChange(10, Tds.BVarbyte(new byte[0]), Tds.BVarbyte(descriptor));
                    break;
                default: throw new NotSupportedException($"transaction manager request {request} not supported");
            }
            w.Done(0xFD, 0, 0);
        }
        catch (Exception e)
        {
            w.Error(e);
            w.Done(0xFD, 0x02, 0);
        }
        Send(w.ToArray());
    }

    // ---- statements and results ----

    void Execute(string sql, List<SqliteParameter> parameters, bool rpc)
    {
        var w = new Tds();
        var statements = Translator.SplitStatements(sql);
        byte done = rpc ? (byte)0xFF : (byte)0xFD;
        try
        {
            for (int i = 0; i < statements.Count; i++)
            {
                ushort more = (ushort)(rpc || i < statements.Count - 1 ? 0x01 : 0x00);
                var (status, count, command) = Statement(w, statements[i], parameters);
                w.Done(done, (ushort)(status | more), count, command);
            }
            if (statements.Count == 0 && !rpc) w.Done(0xFD, 0, 0);
            if (rpc)
            {
                w.Writer.Write((byte)0x79); // RETURNSTATUS
                w.Writer.Write(0);
                w.Done(0xFE, 0, 0);
            }
        }
        catch (Exception e)
        {
            Console.Error.WriteLine("error: " + e.Message + "\n  in: " + sql.Trim());
            w.Error(e);
            w.Done(0xFD, 0x02, 0);
        }
        Send(w.ToArray());
    }

    enum Kind { Int, BigInt, Bit, Float, DateTime, Guid, Decimal, NVarChar, NVarCharMax }

    // Runs one statement, writes its result set; returns the DONE status, row count and command (0xC1 SELECT).
    (ushort, long, ushort) Statement(Tds w, string statement, List<SqliteParameter> parameters)
    {
        using var cmd = db.CreateCommand();
        cmd.CommandText = Translator.Translate(statement);
        foreach (var p in parameters) cmd.Parameters.Add(new SqliteParameter(p.ParameterName, p.Value));
        using var reader = cmd.ExecuteReader();
        if (reader.FieldCount == 0)
        {
            string first = statement.TrimStart().Split(' ', '\t', '\r', '\n')[0].ToUpperInvariant();
            // Only statements whose first word is INSERT, UPDATE or DELETE report an affected-row
            // count, whereas SQL Server also counts other data-changing statements such as MERGE.
            return first is "INSERT" or "UPDATE" or "DELETE" ? ((ushort)0x10, reader.RecordsAffected, (ushort)0) : ((ushort)0, 0, (ushort)0);
        }
        int n = reader.FieldCount;
        var declared = new string[n];
        for (int i = 0; i < n; i++)
        {
            try { declared[i] = reader.GetDataTypeName(i).ToLowerInvariant(); } catch (InvalidOperationException) { declared[i] = ""; }
        }
        var rows = new List<object[]>();
        while (reader.Read())
        {
            var row = new object[n];
            reader.GetValues(row);
            rows.Add(row);
        }
        var kinds = new Kind[n];
        for (int i = 0; i < n; i++) kinds[i] = ColumnKind(declared[i], rows.Select(row => row[i]).ToList());

        w.Writer.Write((byte)0x81);
        w.Writer.Write((ushort)n);
        for (int i = 0; i < n; i++)
        {
            w.Writer.Write(0);                 // user type
            w.Writer.Write((ushort)0x0001);    // nullable
            WriteTypeInfo(w.Writer, kinds[i]);
            string name = reader.GetName(i);
            w.Writer.Write(Tds.BVarchar(name.Length > 128 ? name.Substring(0, 128) : name));
        }
        foreach (var row in rows)
        {
            w.Writer.Write((byte)0xD1);
            for (int i = 0; i < n; i++) WriteValue(w.Writer, kinds[i], row[i]);
        }
        return (0x10, rows.Count, 0xC1);
    }

    // From the declared type (SQLite keeps it, also through derived tables), else from the values.
    static Kind ColumnKind(string declared, List<object> values)
    {
        switch (declared) // "integer", "real", "text" and "blob" may also stand for no declared type
        {
            case "int": return Kind.Int;
            case "bigint": return Kind.BigInt;
            case "bit": return Kind.Bit;
            case "float": return Kind.Float;
            case "decimal": case "numeric": return Kind.Decimal;
            case "datetime": return Kind.DateTime;
            case "uniqueidentifier": return Kind.Guid;
            case "char": case "varchar": case "nchar": case "nvarchar": case "text": case "ntext": return TextKind(values);
        }
        var present = values.Where(v => v is not DBNull).ToList();
        if (present.Count == 0 || present.Any(v => v is string || v is byte[])) return TextKind(values);
        if (present.Any(v => v is double)) return Kind.Float;
        return present.All(v => (long)v >= int.MinValue && (long)v <= int.MaxValue) ? Kind.Int : Kind.BigInt;
    }

    static Kind TextKind(List<object> values) =>
        values.Any(v => v is not DBNull && System.Convert.ToString(v).Length > 4000) ? Kind.NVarCharMax : Kind.NVarChar;

    static void WriteTypeInfo(BinaryWriter b, Kind kind)
    {
        switch (kind)
        {
            case Kind.Int: b.Write(new byte[] { 0x26, 4 }); break;
            case Kind.BigInt: b.Write(new byte[] { 0x26, 8 }); break;
            case Kind.Bit: b.Write(new byte[] { 0x68, 1 }); break;
            case Kind.Float: b.Write(new byte[] { 0x6D, 8 }); break;
            case Kind.DateTime: b.Write(new byte[] { 0x6F, 8 }); break;
            case Kind.Guid: b.Write(new byte[] { 0x24, 16 }); break;
            // Every decimal column is described as decimal(18,2) and its values are rounded to two
            // places, whatever the column declares, unlike SQL Server, which keeps the declared
            // precision and scale.
            case Kind.Decimal: b.Write(new byte[] { 0x6A, 9, 18, 2 }); break;
            case Kind.NVarChar: b.Write((byte)0xE7); b.Write((ushort)8000); b.Write(Collation); break;
            case Kind.NVarCharMax: b.Write((byte)0xE7); b.Write((ushort)0xFFFF); b.Write(Collation); break;
        }
    }

    static void WriteValue(BinaryWriter b, Kind kind, object v)
    {
        bool isNull = v is DBNull;
        switch (kind)
        {
            case Kind.NVarChar:
                if (isNull) { b.Write((ushort)0xFFFF); return; }
                var text = Encoding.Unicode.GetBytes(System.Convert.ToString(v));
                b.Write((ushort)text.Length);
                b.Write(text);
                return;
            case Kind.NVarCharMax:
                if (isNull) { b.Write(ulong.MaxValue); return; }
                var big = Encoding.Unicode.GetBytes(System.Convert.ToString(v));
                b.Write((ulong)big.Length);
                if (big.Length > 0) { b.Write(big.Length); b.Write(big); }
                b.Write(0);
                return;
        }
        if (isNull) { b.Write((byte)0); return; }
        switch (kind)
        {
            case Kind.Int: b.Write((byte)4); b.Write(System.Convert.ToInt32(v)); break;
            case Kind.BigInt: b.Write((byte)8); b.Write(System.Convert.ToInt64(v)); break;
            case Kind.Float: b.Write((byte)8); b.Write(System.Convert.ToDouble(v)); break;
            case Kind.Bit:
                b.Write((byte)1);
                b.Write((byte)(v is string s ? (s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase) ? 1 : 0) : System.Convert.ToInt64(v) != 0 ? 1 : 0));
                break;
            case Kind.Guid:
                b.Write((byte)16);
                b.Write((v is byte[] raw ? new Guid(raw) : Guid.Parse(System.Convert.ToString(v))).ToByteArray());
                break;
            case Kind.DateTime:
                var time = v is string str ? DateTime.Parse(str, CultureInfo.InvariantCulture) : System.Convert.ToDateTime(v);
                int days = (int)(time.Date - Epoch).TotalDays;
                uint ticks = (uint)Math.Round((time - time.Date).TotalMilliseconds * 0.3);
                if (ticks >= 25920000) { days++; ticks = 0; }
                b.Write((byte)8); b.Write(days); b.Write(ticks);
                break;
            case Kind.Decimal:
                decimal d = Math.Round(System.Convert.ToDecimal(v), 2);
                b.Write((byte)9);
                b.Write((byte)(d < 0 ? 0 : 1));
                b.Write((ulong)Math.Abs(d * 100));
                break;
        }
    }
}

/// <summary>A TDS token stream under construction.</summary>
class Tds
{
    readonly MemoryStream data = new MemoryStream();
    public readonly BinaryWriter Writer;

    public Tds() { Writer = new BinaryWriter(data, Encoding.Unicode); }

    public byte[] ToArray() => data.ToArray();

    public static byte[] BVarchar(string s) => new[] { (byte)s.Length }.Concat(Encoding.Unicode.GetBytes(s)).ToArray();
    public static byte[] BVarbyte(byte[] b) => new[] { (byte)b.Length }.Concat(b).ToArray();

    public void Token(byte token, Action<BinaryWriter> body)
    {
        var content = new MemoryStream();
        body(new BinaryWriter(content));
        Writer.Write(token);
        Writer.Write((ushort)content.Length);
        Writer.Write(content.ToArray());
    }

    public void EnvChange(byte type, byte[] newValue, byte[] oldValue) =>
        Token(0xE3, b => { b.Write(type); b.Write(newValue); b.Write(oldValue); });

    public void Done(byte token, ushort status, long count, ushort command = 0)
    {
        Writer.Write(token);
        Writer.Write(status);
        Writer.Write(command);
        Writer.Write(count);
    }

    /// <summary>
    /// Every error carries state 1 and class 16, and all but one mapped case get number 50000,
    /// unlike SQL Server, which reports each error's own number and severity.
    /// </summary>
    public void Error(Exception e) =>
        Error(e is SqliteException s && s.SqliteExtendedErrorCode == 787 ? 547 : 50000, e.Message);

    public void Error(int number, string message)
    {
        if (message.Length > 2000) message = message.Substring(0, 2000);
        Token(0xAA, b =>
        {
            b.Write(number);
            b.Write((byte)1);  // state
            b.Write((byte)16); // class
            b.Write((ushort)message.Length);
            b.Write(Encoding.Unicode.GetBytes(message));
            b.Write(BVarchar("JW"));
            b.Write(BVarchar(""));
            b.Write(0);        // line
        });
    }
}
