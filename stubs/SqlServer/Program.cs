// Stand-in for SQL Server, which can't be had here: a small TDS 7.4 server on 127.0.0.1 that keeps
// its data in SQLite (Microsoft.Data.Sqlite). It answers what Mono's System.Data.SqlClient sends
// (PRELOGIN without encryption, LOGIN7, SQL batches, RPC to sp_executesql, transaction requests)
// and understands just the T-SQL that WelvaNex's schema script and procedures use: CREATE TABLE
// with IDENTITY, CREATE PROCEDURE with parameters, EXEC, plain SELECT/INSERT/UPDATE/DELETE and
// SCOPE_IDENTITY(). Procedures are kept in the table __procedures of the database file.
// Usage: SqlServer <port> <database file> [<schema script, run when the database file is new>]
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

public static class Program
{
    public static int Main(string[] args)
    {
        if (args.Length < 2)
        {
            Console.Error.WriteLine("usage: SqlServer <port> <database file> [<schema script>]");
            return 2;
        }
        string connectionString = new SqliteConnectionStringBuilder { DataSource = args[1] }.ToString();
        bool isNew = !File.Exists(args[1]);
        using (var db = new SqliteConnection(connectionString))
        {
            db.Open();
            new Sql(db).Run("PRAGMA journal_mode=WAL; CREATE TABLE IF NOT EXISTS __procedures (Name TEXT PRIMARY KEY, Parameters TEXT, Body TEXT)", null);
            if (isNew && args.Length > 2)
            {
                foreach (string batch in Regex.Split(File.ReadAllText(args[2]), @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
                    if (batch.Trim() != "")
                        new Sql(db).Run(batch, null);
            }
        }
        var listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
        listener.Start();
        Console.WriteLine("SqlServer stand-in listening on 127.0.0.1:" + args[0]);
        while (true)
        {
            TcpClient client = listener.AcceptTcpClient();
            new Thread(() => new Session(client, connectionString).Serve()) { IsBackground = true }.Start();
        }
    }
}

/// <summary>One result set: column names, their TDS types, and the rows.</summary>
public class ResultSet
{
    public List<string> Names = new List<string>();
    public List<string> Types = new List<string>();
    public List<object[]> Rows = new List<object[]>();
}

/// <summary>Runs T-SQL text on SQLite.</summary>
public class Sql
{
    private readonly SqliteConnection db;
    public Sql(SqliteConnection db) { this.db = db; }

    /// <summary>Runs one batch or statement; args are the values of its @parameters.</summary>
    public List<ResultSet> Run(string text, Dictionary<string, object> args)
    {
        args = args ?? new Dictionary<string, object>();
        Match m = Regex.Match(text, @"^\s*CREATE\s+PROC(?:EDURE)?\s+\[?(\w+)\]?(.*?)\bAS\b(.*)$", RegexOptions.Singleline | RegexOptions.IgnoreCase);
        if (m.Success)
        {
            string parameters = string.Join(",", Regex.Matches(m.Groups[2].Value, @"@(\w+)").Select(p => p.Groups[1].Value));
            return Query("INSERT OR REPLACE INTO __procedures VALUES (@name, @parameters, @body)",
                new Dictionary<string, object> { ["name"] = m.Groups[1].Value.ToLowerInvariant(), ["parameters"] = parameters, ["body"] = m.Groups[3].Value });
        }
        m = Regex.Match(text, @"^\s*EXEC(?:UTE)?\s+\[?(\w+)\]?\s*(.*?)\s*;?\s*$", RegexOptions.Singleline | RegexOptions.IgnoreCase);
        if (m.Success)
        {
            var procedure = Query("SELECT Parameters, Body FROM __procedures WHERE Name = @name",
                new Dictionary<string, object> { ["name"] = m.Groups[1].Value.ToLowerInvariant() })[0].Rows;
            if (procedure.Count == 0)
                throw new SqliteException("Could not find stored procedure '" + m.Groups[1].Value + "'.", 2812);
            string[] names = ((string)procedure[0][0]).Split(',', StringSplitOptions.RemoveEmptyEntries);
            string[] values = m.Groups[2].Value == "" ? new string[0] : Regex.Split(m.Groups[2].Value, @",(?=(?:[^']*'[^']*')*[^']*$)");
            var procedureArgs = new Dictionary<string, object>();
            // Values pair with parameters by position. A missing value becomes NULL and values
            // past the parameter count are dropped, whereas SQL Server raises an error for a
            // parameter with no default that was not supplied, and for too many arguments.
            for (int i = 0; i < names.Length; i++)
                procedureArgs[names[i]] = i < values.Length ? Literal(values[i].Trim(), args) : DBNull.Value;
            return Query((string)procedure[0][1], procedureArgs);
        }
        return Query(text, args);
    }

    private static object Literal(string value, Dictionary<string, object> args)
    {
        if (value.StartsWith("@"))
            return args.TryGetValue(value.Substring(1), out object arg) ? arg : DBNull.Value;
        if (value.StartsWith("'"))
            return value.Substring(1, value.Length - 2).Replace("''", "'");
        if (value.Equals("NULL", StringComparison.OrdinalIgnoreCase))
            return DBNull.Value;
        // Any other value goes through long.Parse, so a decimal constant such as 1.5 throws
        // FormatException here, while SQL Server accepts it as a procedure argument.
        return long.Parse(value);
    }

    /// <summary>T-SQL that SQLite says otherwise.</summary>
    private static string Translate(string text)
    {
        text = Regex.Replace(text, @"\bint\s+IDENTITY\s*\(\s*\d+\s*,\s*\d+\s*\)\s*(NOT\s+NULL\s+)?PRIMARY\s+KEY", "INTEGER PRIMARY KEY AUTOINCREMENT", RegexOptions.IgnoreCase);
        return Regex.Replace(text, @"\bSCOPE_IDENTITY\s*\(\s*\)", "last_insert_rowid()", RegexOptions.IgnoreCase);
    }

    private List<ResultSet> Query(string text, Dictionary<string, object> args)
    {
        var results = new List<ResultSet>();
        using var command = db.CreateCommand();
        command.CommandText = Translate(text);
        foreach (var arg in args)
            command.Parameters.AddWithValue("@" + arg.Key, arg.Value ?? DBNull.Value);
        using var reader = command.ExecuteReader();
        do
        {
            // A statement with no result columns, such as INSERT or UPDATE, adds no result set
            // here. No DONE with a row count is sent for it, so the client gets no rows-affected
            // count and SqlCommand.ExecuteNonQuery gives -1, unlike SQL Server, which reports the
            // count.
            if (reader.FieldCount == 0)
                continue;
            var result = new ResultSet();
            for (int i = 0; i < reader.FieldCount; i++)
                result.Names.Add(reader.GetName(i));
            while (reader.Read())
            {
                var row = new object[reader.FieldCount];
                reader.GetValues(row);
                if (result.Rows.Count == 0)
                    ColumnTypes(reader, result);
                result.Rows.Add(row);
            }
            if (result.Rows.Count == 0)
                ColumnTypes(reader, result);
            // Text of more than 4000 characters goes as nvarchar(max), in PLP chunks.
            for (int i = 0; i < result.Types.Count; i++)
                if (result.Types[i] == "nvarchar" && result.Rows.Any(row => row[i] is string text && text.Length > 4000))
                    result.Types[i] = "nvarchar(max)";
            results.Add(result);
        } while (reader.NextResult());
        return results;
    }

    /// <summary>
    /// The declared type of a column read straight from a table; for an expression, the type of
    /// its value in the first row.
    /// </summary>
    private static void ColumnTypes(SqliteDataReader reader, ResultSet result)
    {
        for (int i = 0; i < reader.FieldCount; i++)
        {
            string declared;
            try { declared = reader.GetDataTypeName(i).ToLowerInvariant(); }
            catch (InvalidOperationException) { declared = "text"; }
            // Only five TDS types come out. A column declared bigint, decimal or varchar(n), for
            // instance, is sent as nvarchar, whereas SQL Server sends each column in its own type.
            result.Types.Add(declared.StartsWith("int") ? "int" : declared.StartsWith("bit") ? "bit"
                : declared.StartsWith("datetime") ? "datetime" : declared == "real" || declared.StartsWith("float") ? "float" : "nvarchar");
        }
    }
}

/// <summary>One client connection, with its own SQLite connection and transaction.</summary>
public class Session
{
    private readonly NetworkStream stream;
    private readonly SqliteConnection db;
    private int packetSize = 4096;
    private bool inTransaction;

    public Session(TcpClient client, string connectionString)
    {
        stream = client.GetStream();
        db = new SqliteConnection(connectionString);
        db.Open();
    }

    public void Serve()
    {
        try
        {
            while (true)
            {
                byte status;
                byte type;
                byte[] message = ReadMessage(out type, out status);
                if (message == null)
                    break;
                if ((status & 0x08) != 0 && inTransaction)
                    Transaction("ROLLBACK", false);
                var reply = new Tds();
                switch (type)
                {
                    case 0x12: PreLogin(reply); break;
                    case 0x10: Login(message, reply); break;
                    case 0x01: Batch(Encoding.Unicode.GetString(message, AllHeaders(message), message.Length - AllHeaders(message)), null, reply, false); break;
                    case 0x03: Rpc(message, reply); break;
                    case 0x0E: TransactionRequest(message, reply); break;
                    case 0x06: reply.Done(0xFD, 0x20, 0); break;
                }
                Send(reply.ToArray());
            }
        }
        catch (Exception ex)
        {
            if (!(ex is IOException))
                Console.Error.WriteLine(ex);
        }
        finally
        {
            db.Dispose();
            stream.Dispose();
        }
    }

    private byte[] ReadMessage(out byte type, out byte status)
    {
        var message = new MemoryStream();
        var header = new byte[8];
        type = status = 0;
        do
        {
            if (!ReadFully(header))
                return null;
            type = header[0];
            status = (byte)(status | header[1]);
            var body = new byte[(header[2] << 8 | header[3]) - 8];
            if (!ReadFully(body))
                return null;
            message.Write(body);
        } while ((header[1] & 0x01) == 0);
        return message.ToArray();
    }

    private bool ReadFully(byte[] buffer)
    {
        for (int read = 0, n; read < buffer.Length; read += n)
            if ((n = stream.Read(buffer, read, buffer.Length - read)) == 0)
                return false;
        return true;
    }

    /// <summary>Sends a reply (type 0x04) in packets no larger than the agreed packet size.</summary>
    private void Send(byte[] data)
    {
        byte packetId = 1;
        int offset = 0;
        do
        {
            int length = Math.Min(packetSize - 8, data.Length - offset);
            bool last = offset + length == data.Length;
            stream.Write(new byte[] { 0x04, (byte)(last ? 1 : 0), (byte)((length + 8) >> 8), (byte)(length + 8), 0, 0, packetId++, 0 });
            stream.Write(data, offset, length);
            offset += length;
        } while (offset < data.Length);
    }

    private static int AllHeaders(byte[] message) { return BitConverter.ToInt32(message, 0); }

    /// <summary>VERSION, ENCRYPTION = 2 (not supported), INSTOPT and MARS, so no TLS follows.</summary>
    private static void PreLogin(Tds reply)
    {
        reply.Bytes(0x00, 0, 21, 0, 6, 0x01, 0, 27, 0, 1, 0x02, 0, 28, 0, 1, 0x04, 0, 29, 0, 1, 0xFF);
        reply.Bytes(15, 0, 0x07, 0xD0, 0, 0, 2, 0, 0);
    }

    private void Login(byte[] message, Tds reply)
    {
        // The login's user name and password are never checked, and its database is ignored. Every
        // LOGIN7 succeeds and the reply always names the database WelvaNex, where SQL Server
        // authenticates and switches to the requested database.
        packetSize = BitConverter.ToInt32(message, 8);
        reply.EnvChange(1, Tds.BVarChar("WelvaNex"), Tds.BVarChar("master"));
        reply.EnvChange(7, new byte[] { 5 }.Concat(Tds.Collation).ToArray(), new byte[] { 0 });
        var ack = new Tds();
        ack.Bytes(1, 0x74, 0x00, 0x00, 0x04);
        ack.Bytes(Tds.BVarChar("Microsoft SQL Server"));
        ack.Bytes(15, 0, 0x07, 0xD0);
        reply.Bytes(0xAD);
        reply.UShort(ack.Length);
        reply.Bytes(ack.ToArray());
        reply.EnvChange(4, Tds.BVarChar(packetSize.ToString()), Tds.BVarChar("4096"));
        reply.Done(0xFD, 0, 0);
    }

    /// <summary>Only sp_executesql (procedure id 10): @stmt, @params, then the values by name.</summary>
    private void Rpc(byte[] message, Tds reply)
    {
        var r = new TdsReader(message, AllHeaders(message));
        int nameLength = r.UShort();
        // A procedure id (0xFFFF, then the id) or a procedure name is skipped without checking, so
        // every RPC runs as sp_executesql, while SQL Server runs the procedure the request names.
        if (nameLength == 0xFFFF)
            r.UShort();
        else
            r.Skip(nameLength * 2);
        r.UShort();
        string statement = null;
        var args = new Dictionary<string, object>();
        for (int i = 0; !r.End; i++)
        {
            string name = r.BVarChar().TrimStart('@');
            r.Byte();
            object value = r.Value();
            if (i == 0)
                statement = (string)value;
            else if (i > 1)
                args[name] = value;
        }
        Batch(statement, args, reply, true);
    }

    private void Batch(string text, Dictionary<string, object> args, Tds reply, bool inProcedure)
    {
        byte more = inProcedure ? (byte)0xFF : (byte)0xFD;
        try
        {
            foreach (ResultSet result in new Sql(db).Run(text, args))
            {
                reply.ColumnMetadata(result);
                foreach (object[] row in result.Rows)
                    reply.Row(result, row);
                reply.Done(more, 0x11, result.Rows.Count);
            }
            if (inProcedure)
            {
                reply.Bytes(0x79);
                reply.Int(0);
            }
            reply.Done(inProcedure ? (byte)0xFE : (byte)0xFD, 0, 0);
        }
        catch (Exception ex)
        {
            // Every failure except 2812 is reported as number 50000 with severity 16 and state 1,
            // not as the number SQL Server would give for that error.
            reply.Error(ex is SqliteException sqlite && sqlite.SqliteErrorCode == 2812 ? 2812 : 50000, ex.Message);
            reply.Done(inProcedure ? (byte)0xFE : (byte)0xFD, 0x02, 0);
        }
    }

    /// <summary>Begin (5), commit (7) and rollback (8), answered with ENVCHANGE 8, 9 and 10.</summary>
    private void TransactionRequest(byte[] message, Tds reply)
    {
        int request = BitConverter.ToUInt16(message, AllHeaders(message));
        // The descriptor is always 1, whereas SQL Server hands out a distinct descriptor for each
        // transaction.
        byte[] descriptor = { 8, 1, 0, 0, 0, 0, 0, 0, 0 };
        if (request == 5)
        {
            Transaction("BEGIN", true);
            reply.EnvChange(8, descriptor, new byte[] { 0 });
        }
        else if (request == 7 || request == 8)
        {
            Transaction(request == 7 ? "COMMIT" : "ROLLBACK", false);
            reply.EnvChange(request == 7 ? (byte)9 : (byte)10, new byte[] { 0 }, descriptor);
        }
        reply.Done(0xFD, 0, 0);
    }

    private void Transaction(string statement, bool begins)
    {
        if (begins || inTransaction)
            new Sql(db).Run(statement, null);
        inTransaction = begins;
    }
}

/// <summary>Builds the tokens of a reply.</summary>
public class Tds
{
    public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
    private static readonly DateTime Epoch = new DateTime(1900, 1, 1);
    private readonly MemoryStream data = new MemoryStream();

    public int Length { get { return (int)data.Length; } }
    public byte[] ToArray() { return data.ToArray(); }
    public void Bytes(params byte[] bytes) { data.Write(bytes); }
    public void UShort(int value) { Bytes((byte)value, (byte)(value >> 8)); }
    public void Int(int value) { Bytes(BitConverter.GetBytes(value)); }

    public static byte[] BVarChar(string text)
    {
        return new[] { (byte)text.Length }.Concat(Encoding.Unicode.GetBytes(text)).ToArray();
    }

    public void EnvChange(byte type, byte[] newValue, byte[] oldValue)
    {
        Bytes(0xE3);
        UShort(1 + newValue.Length + oldValue.Length);
        Bytes(type);
        Bytes(newValue);
        Bytes(oldValue);
    }

    public void Done(byte token, int status, long rowCount)
    {
        Bytes(token);
        UShort(status);
        UShort(0xC1);
        Bytes(BitConverter.GetBytes(rowCount));
    }

    public void Error(int number, string text)
    {
        var body = new Tds();
        body.Int(number);
        body.Bytes(1, 16);
        body.UShort(text.Length);
        body.Bytes(Encoding.Unicode.GetBytes(text));
        body.Bytes(BVarChar("WelvaNex"));
        body.Bytes(0);
        body.Int(1);
        Bytes(0xAA);
        UShort(body.Length);
        Bytes(body.ToArray());
    }

    public void ColumnMetadata(ResultSet result)
    {
        Bytes(0x81);
        UShort(result.Names.Count);
        for (int i = 0; i < result.Names.Count; i++)
        {
            Int(0);
            UShort(0x0001);
            switch (result.Types[i])
            {
                case "int": Bytes(0x26, 4); break;
                case "bit": Bytes(0x68, 1); break;
                case "float": Bytes(0x6D, 8); break;
                case "datetime": Bytes(0x6F, 8); break;
                default: Bytes(0xE7); UShort(result.Types[i] == "nvarchar(max)" ? 0xFFFF : 8000); Bytes(Collation); break;
            }
            Bytes(BVarChar(result.Names[i]));
        }
    }

    public void Row(ResultSet result, object[] row)
    {
        Bytes(0xD1);
        for (int i = 0; i < row.Length; i++)
        {
            object value = row[i];
            bool isNull = value == null || value is DBNull;
            switch (result.Types[i])
            {
                case "int":
                    if (isNull) Bytes(0); else { Bytes(4); Int(Convert.ToInt32(value)); }
                    break;
                case "bit":
                    if (isNull) Bytes(0); else Bytes(1, Convert.ToInt64(value) != 0 ? (byte)1 : (byte)0);
                    break;
                case "float":
                    if (isNull) Bytes(0); else { Bytes(8); Bytes(BitConverter.GetBytes(Convert.ToDouble(value))); }
                    break;
                case "datetime":
                    if (isNull) { Bytes(0); break; }
                    DateTime time = DateTime.Parse(Convert.ToString(value), System.Globalization.CultureInfo.InvariantCulture);
                    Bytes(8);
                    Int((time.Date - Epoch).Days);
                    Int((int)Math.Round(time.TimeOfDay.TotalMilliseconds * 0.3));
                    break;
                default:
                    byte[] text = isNull ? null : Encoding.Unicode.GetBytes(Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture));
                    if (result.Types[i] != "nvarchar(max)")
                    {
                        UShort(isNull ? 0xFFFF : text.Length);
                        if (!isNull) Bytes(text);
                    }
                    else if (isNull)
                        Bytes(BitConverter.GetBytes(ulong.MaxValue));
                    else
                    {
                        Bytes(BitConverter.GetBytes((long)text.Length));
                        Int(text.Length);
                        Bytes(text);
                        Int(0);
                    }
                    break;
            }
        }
    }
}

/// <summary>Reads the parameter values of an RPC request.</summary>
public class TdsReader
{
    private readonly byte[] data;
    private int position;

    public TdsReader(byte[] data, int position) { this.data = data; this.position = position; }

    public bool End { get { return position >= data.Length; } }
    public byte Byte() { return data[position++]; }
    public int UShort() { position += 2; return BitConverter.ToUInt16(data, position - 2); }
    public void Skip(int count) { position += count; }

    public string BVarChar()
    {
        int length = Byte() * 2;
        position += length;
        return Encoding.Unicode.GetString(data, position - length, length);
    }

    private byte[] Take(int count)
    {
        position += count;
        return data.Skip(position - count).Take(count).ToArray();
    }

    /// <summary>TYPE_INFO, then the value, for the types that the client sends.</summary>
    public object Value()
    {
        byte type = Byte();
        switch (type)
        {
            case 0xE7: case 0xA7: case 0xEF: case 0xAF: case 0xA5: case 0xAD:
                int maxLength = UShort();
                if (type != 0xA5 && type != 0xAD)
                    Skip(5);
                byte[] bytes;
                if (maxLength == 0xFFFF)
                {
                    if (BitConverter.ToUInt64(Take(8), 0) == ulong.MaxValue)
                        return DBNull.Value;
                    var chunks = new MemoryStream();
                    for (int length; (length = BitConverter.ToInt32(Take(4), 0)) != 0;)
                        chunks.Write(Take(length));
                    bytes = chunks.ToArray();
                }
                else
                {
                    int length = UShort();
                    if (length == 0xFFFF)
                        return DBNull.Value;
                    bytes = Take(length);
                }
                if (type == 0xA5 || type == 0xAD)
                    return bytes;
                return type == 0xE7 || type == 0xEF ? Encoding.Unicode.GetString(bytes) : Encoding.Latin1.GetString(bytes);
            default:
                Byte();
                int n = Byte();
                if (n == 0)
                    return DBNull.Value;
                byte[] fixedValue = Take(n);
                switch (type)
                {
                    case 0x26: return n == 8 ? BitConverter.ToInt64(fixedValue, 0) : n == 4 ? BitConverter.ToInt32(fixedValue, 0) : n == 2 ? BitConverter.ToInt16(fixedValue, 0) : fixedValue[0];
                    case 0x68: return fixedValue[0] != 0;
                    case 0x6D: return n == 8 ? BitConverter.ToDouble(fixedValue, 0) : BitConverter.ToSingle(fixedValue, 0);
                    case 0x6F:
                        if (n == 4)
                            return new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(fixedValue, 0)).AddMinutes(BitConverter.ToUInt16(fixedValue, 2));
                        return new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(fixedValue, 0)).AddMilliseconds(Math.Round(BitConverter.ToInt32(fixedValue, 4) / 0.3));
                    default: throw new IOException("TDS type " + type + " is not understood");
                }
        }
    }
}
