// Stand-in for Microsoft SQL Server, which these machines lack and no registry serves. It speaks just
// enough TDS 7.4 on 127.0.0.1 for Mono's SqlClient: PRELOGIN without encryption, LOGIN7 with SQL
// Server authentication against the login and password of its command line, SQL batches, and the
// "use [name]" of SqlConnection.ChangeDatabase. The SQL runs for real in SQLite: each database is made
// at start from <name>.sql in the data folder, and master's SysDatabases(name) lists them all.
// Column values go back as nvarchar text.
// Usage: SqlServerStandIn <port> <login> <password> <data folder>
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

if (args.Length != 4)
{
    Console.Error.WriteLine("usage: SqlServerStandIn <port> <login> <password> <data folder>");
    return 2;
}
string login = args[1], password = args[2];

var databases = new Dictionary<string, SqliteConnection>(StringComparer.OrdinalIgnoreCase);
databases["master"] = Open("create table SysDatabases(name nvarchar(128))");
foreach (string script in Directory.GetFiles(args[3], "*.sql"))
    databases[Path.GetFileNameWithoutExtension(script)] = Open(File.ReadAllText(script));
foreach (string name in databases.Keys)
{
    using var insert = databases["master"].CreateCommand();
    insert.CommandText = "insert into SysDatabases(name) values ($name)";
    insert.Parameters.AddWithValue("$name", name);
    insert.ExecuteNonQuery();
}

var listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
listener.Start();
Console.WriteLine("SqlServerStandIn listening on 127.0.0.1:{0}", args[0]);
while (true)
{
    TcpClient client = await listener.AcceptTcpClientAsync();
    _ = Task.Run(() => Serve(client));
}

SqliteConnection Open(string script)
{
    var conn = new SqliteConnection("Data Source=:memory:");
    conn.Open();
    using var cmd = conn.CreateCommand();
    cmd.CommandText = script;
    cmd.ExecuteNonQuery();
    return conn;
}

void Serve(TcpClient client)
{
    using (client)
    using (NetworkStream stream = client.GetStream())
    {
        string loginDb = "master", db = "master";
        try
        {
            while (ReadMessage(stream, out byte type, out byte status, out byte[] data))
            {
                var reply = new BinaryWriter(new MemoryStream(), Encoding.Unicode);
                if (type == 0x12)
                {
                    // PRELOGIN: VERSION 15.0.2000, ENCRYPTION 2 (not supported).
                    reply.Write(new byte[] { 0, 0, 11, 0, 6, 1, 0, 17, 0, 1, 0xFF, 15, 0, 0x07, 0xD0, 0, 0, 2 });
                }
                else if (type == 0x10)
                {
                    string user = LoginString(data, 40), pass = LoginString(data, 44, true), initial = LoginString(data, 68);
                    if (user != login || pass != password)
                    {
                        Error(reply, 18456, 14, String.Format("Login failed for user '{0}'.", user));
                    }
                    else if (initial.Length > 0 && !databases.ContainsKey(initial))
                    {
                        Error(reply, 4060, 11, String.Format("Cannot open database \"{0}\" requested by the login. The login failed.", initial));
                    }
                    else
                    {
                        loginDb = db = initial.Length > 0 ? initial : "master";
                        EnvChange(reply, 1, db);
                        WriteToken(reply, 0xAD, w =>
                        {
                            w.Write((byte)1);
                            w.Write(new byte[] { 0x74, 0, 0, 4 });
                            BVarChar(w, "SqlServerStandIn");
                            w.Write(new byte[] { 15, 0, 0x07, 0xD0 });
                        });
                        Done(reply, 0, 0);
                    }
                }
                else if (type == 0x01)
                {
                    // Reset-connection flags bring back the login's database, as a pooled connection expects.
                    if ((status & 0x18) != 0)
                        db = loginDb;
                    string sql = Encoding.Unicode.GetString(data, BitConverter.ToInt32(data, 0), data.Length - BitConverter.ToInt32(data, 0));
                    db = Batch(reply, db, sql);
                }
                else
                {
                    // Attention and anything else: acknowledged and done.
                    Done(reply, type == 0x06 ? (ushort)0x20 : (ushort)0, 0);
                }
                Send(stream, ((MemoryStream)reply.BaseStream).ToArray());
            }
        }
        catch (IOException)
        {
        }
    }
}

string Batch(BinaryWriter reply, string db, string sql)
{
    // A batch switches database here only when it is a single use statement. SQL Server also obeys
    // USE inside a longer batch, which this stub passes to SQLite as written.
    Match use = Regex.Match(sql, @"^\s*use\s+\[?(.+?)\]?\s*;?\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
    if (use.Success)
    {
        string name = use.Groups[1].Value.Replace("]]", "]");
        if (!databases.ContainsKey(name))
        {
            Error(reply, 911, 16, String.Format("Database '{0}' does not exist. Make sure that the name is entered correctly.", name));
            return db;
        }
        EnvChange(reply, 1, name, db);
        Done(reply, 0, 0);
        return name;
    }

    SqliteConnection conn = databases[db];
    lock (conn)
    {
        try
        {
            using SqliteCommand cmd = conn.CreateCommand();
            cmd.CommandText = sql;
            using SqliteDataReader reader = cmd.ExecuteReader();
            if (reader.FieldCount == 0)
            {
                Done(reply, 0x10, (ulong)Math.Max(reader.RecordsAffected, 0));
                return db;
            }
            WriteColumns(reply, reader);
            ulong rows = 0;
            // Only the first result set of the batch is sent back, while SQL Server returns every
            // result set a batch produces.
            for (; reader.Read(); rows++)
            {
                reply.Write((byte)0xD1);
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    if (reader.IsDBNull(i))
                    {
                        reply.Write((ushort)0xFFFF);
                        continue;
                    }
                    byte[] value = Encoding.Unicode.GetBytes(Convert.ToString(reader.GetValue(i), System.Globalization.CultureInfo.InvariantCulture));
                    reply.Write((ushort)value.Length);
                    reply.Write(value);
                }
            }
            Done(reply, 0x10, rows);
        }
        catch (SqliteException exc)
        {
            // Every SQLite error becomes error 50000 with SQLite's message, unlike SQL Server,
            // which reports the number of the particular error.
            Error(reply, 50000, 16, exc.Message);
        }
    }
    return db;
}

// COLMETADATA: every column as a nullable nvarchar(4000), collation Latin1_General_CI_AS.
void WriteColumns(BinaryWriter w, SqliteDataReader reader)
{
    w.Write((byte)0x81);
    w.Write((ushort)reader.FieldCount);
    for (int i = 0; i < reader.FieldCount; i++)
    {
        w.Write(0u);
        w.Write((ushort)1);
        w.Write((byte)0xE7);
        w.Write((ushort)8000);
        w.Write(new byte[] { 0x09, 0x04, 0xD0, 0x00, 0x34 });
        BVarChar(w, reader.GetName(i));
    }
}

// The LOGIN7 string whose offset and length stand at pos; a password's bytes are XORed with 0xA5
// and their nibbles swapped, as TDS asks.
string LoginString(byte[] data, int pos, bool isPassword = false)
{
    int offset = BitConverter.ToUInt16(data, pos), length = BitConverter.ToUInt16(data, pos + 2) * 2;
    byte[] text = data.Skip(offset).Take(length).ToArray();
    if (isPassword)
        for (int i = 0; i < text.Length; i++)
            text[i] = (byte)(((text[i] ^ 0xA5) << 4 | (text[i] ^ 0xA5) >> 4) & 0xFF);
    return Encoding.Unicode.GetString(text);
}

void WriteToken(BinaryWriter w, byte token, Action<BinaryWriter> body)
{
    var part = new BinaryWriter(new MemoryStream(), Encoding.Unicode);
    body(part);
    byte[] bytes = ((MemoryStream)part.BaseStream).ToArray();
    w.Write(token);
    w.Write((ushort)bytes.Length);
    w.Write(bytes);
}

void BVarChar(BinaryWriter w, string s)
{
    w.Write((byte)s.Length);
    w.Write(Encoding.Unicode.GetBytes(s));
}

void EnvChange(BinaryWriter w, byte type, string value, string old = "")
{
    WriteToken(w, 0xE3, e =>
    {
        e.Write(type);
        BVarChar(e, value);
        BVarChar(e, old);
    });
}

void Error(BinaryWriter w, int number, byte severity, string message)
{
    WriteToken(w, 0xAA, e =>
    {
        e.Write(number);
        e.Write((byte)1);
        e.Write(severity);
        e.Write((ushort)message.Length);
        e.Write(Encoding.Unicode.GetBytes(message));
        BVarChar(e, "SqlServerStandIn");
        BVarChar(e, "");
        e.Write(1);
    });
    Done(w, 0x02, 0);
}

void Done(BinaryWriter w, ushort status, ulong rows)
{
    w.Write((byte)0xFD);
    w.Write(status);
    w.Write((ushort)0xC1);
    w.Write(rows);
}

// One message, from as many packets as its sender split it into.
bool ReadMessage(Stream stream, out byte type, out byte status, out byte[] data)
{
    var message = new MemoryStream();
    byte[] header = new byte[8];
    type = status = 0;
    do
    {
        if (!ReadExactly(stream, header))
        {
            data = null;
            return false;
        }
        if (message.Length == 0)
        {
            type = header[0];
            status = header[1];
        }
        byte[] body = new byte[(header[2] << 8 | header[3]) - 8];
        if (!ReadExactly(stream, body))
        {
            data = null;
            return false;
        }
        message.Write(body);
    } while ((header[1] & 1) == 0);
    data = message.ToArray();
    return true;
}

bool ReadExactly(Stream stream, byte[] buffer)
{
    int read = 0, n;
    while (read < buffer.Length && (n = stream.Read(buffer, read, buffer.Length - read)) > 0)
        read += n;
    return read == buffer.Length;
}

// A tabular result, in packets of at most 4096 bytes.
void Send(Stream stream, byte[] payload)
{
    byte packet = 1;
    for (int pos = 0; pos == 0 || pos < payload.Length; pos += 4088)
    {
        int size = Math.Min(4088, payload.Length - pos);
        stream.Write(new byte[] { 0x04, (byte)(pos + size >= payload.Length ? 1 : 0), (byte)((size + 8) >> 8), (byte)(size + 8), 0, 0, packet++, 0 });
        stream.Write(payload, pos, size);
    }
}
