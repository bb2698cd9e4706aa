// Stand-in for the SQL Server that holds the RS database, which MeldaLia.Tokentjek reads.
// It speaks just enough TDS for Mono's System.Data.SqlClient: pre-login (no encryption), login,
// and the RPC call of sp_executesql that runs Tokentjek's query on table Bruger, loaded from Bruger.json.
// It answers the rows whose Token and Initialer equal @token and @initialer (case-insensitive, as the
// collation it announces) and whose TokenEndDate is later than now less one day.
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;

static class SqlServer
{
    record Bruger(string Initialer, string Token, DateTime TokenEndDate);

    static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

    public static void Run(string dataFile, int port)
    {
        var bruger = JsonSerializer.Deserialize<List<Bruger>>(File.ReadAllText(dataFile))!;
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        while (true)
        {
            var client = listener.AcceptTcpClient();
            new Thread(() => Serve(client, bruger)).Start();
        }
    }

    static void Serve(TcpClient client, List<Bruger> bruger)
    {
        using var stream = client.GetStream();
        try
        {
            while (true)
            {
                var (type, body) = ReadMessage(stream);
                Send(stream, type switch
                {
                    0x12 => new byte[] { 0x01, 0x00, 0x06, 0x00, 0x01, 0xFF, 0x02 },
                    0x10 => Login(),
                    0x03 => Query(body, bruger),
                    _ => Done(0x00, 0)
                });
            }
        }
        catch (Exception)
        {
            // the client closed the connection, or sent what this stand-in doesn't speak
        }
    }

    static (byte, byte[]) ReadMessage(Stream stream)
    {
        var body = new MemoryStream();
        var header = new byte[8];
        do
        {
            stream.ReadExactly(header);
            var part = new byte[(header[2] << 8 | header[3]) - 8];
            stream.ReadExactly(part);
            body.Write(part);
        } while ((header[1] & 0x01) == 0);
        return (header[0], body.ToArray());
    }

    static void Send(Stream stream, byte[] message)
    {
        const int most = 4096 - 8;
        byte packetId = 1;
        int offset = 0;
        do
        {
            int length = Math.Min(most, message.Length - offset);
            bool last = offset + length == message.Length;
            stream.Write(new byte[] { 0x04, (byte)(last ? 1 : 0), (byte)((length + 8) >> 8), (byte)(length + 8), 0, 0, packetId++, 0 });
            stream.Write(message, offset, length);
            offset += length;
        } while (offset < message.Length);
    }

    /// <summary>
    /// The login body is never read, so any user name and password connect, whereas SQL Server
    /// checks them.
    /// </summary>
    static byte[] Login()
    {
        const string program = "SqlServerStandIn";
        var w = new BinaryWriter(new MemoryStream());
        w.Write(new byte[] { 0xE3, 0x08, 0x00, 0x07, 0x05 });
        w.Write(Collation);
        w.Write((byte)0x00);
        w.Write((byte)0xAD);
        w.Write((ushort)(1 + 4 + 1 + 2 * program.Length + 4));
        w.Write((byte)0x01);
        w.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });
        WriteName(w, program);
        w.Write(new byte[] { 1, 0, 0, 0 });
        w.Write(Done(0x00, 0));
        return ((MemoryStream)w.BaseStream).ToArray();
    }

    static byte[] Done(ushort status, long rowCount)
    {
        var w = new BinaryWriter(new MemoryStream());
        w.Write((byte)0xFD);
        w.Write(status);
        w.Write((ushort)0xC1);
        w.Write(rowCount);
        return ((MemoryStream)w.BaseStream).ToArray();
    }

    static byte[] Query(byte[] rpc, List<Bruger> bruger)
    {
        var r = new BinaryReader(new MemoryStream(rpc));
        r.ReadBytes(r.ReadInt32() - 4); // ALL_HEADERS
        r.ReadBytes(4 + 2); // procedure id 10 (sp_executesql), option flags
        var parameters = new Dictionary<string, string?>();
        while (r.BaseStream.Position < r.BaseStream.Length)
        {
            string name = Encoding.Unicode.GetString(r.ReadBytes(r.ReadByte() * 2));
            r.ReadBytes(2); // status, type NVARCHAR
            ushort maxLength = r.ReadUInt16();
            r.ReadBytes(Collation.Length);
            parameters[name] = maxLength == 0xFFFF ? ReadPlp(r) : ReadValue(r);
        }
        var rows = bruger.Where(b => string.Equals(b.Token, parameters["@token"], StringComparison.OrdinalIgnoreCase)
            && string.Equals(b.Initialer, parameters["@initialer"], StringComparison.OrdinalIgnoreCase)
            && b.TokenEndDate > DateTime.Now.AddDays(-1)).ToList();

        var w = new BinaryWriter(new MemoryStream());
        w.Write((byte)0x81);
        w.Write((ushort)3);
        foreach (var column in new[] { "Initialer", "Token" })
        {
            w.Write(0);
            w.Write((ushort)0x0001);
            w.Write((byte)0xE7);
            w.Write((ushort)200);
            w.Write(Collation);
            WriteName(w, column);
        }
        w.Write(0);
        w.Write((ushort)0x0001);
        w.Write(new byte[] { 0x6F, 0x08 });
        WriteName(w, "TokenEndDate");
        foreach (var row in rows)
        {
            w.Write((byte)0xD1);
            foreach (var text in new[] { row.Initialer, row.Token })
            {
                w.Write((ushort)Encoding.Unicode.GetByteCount(text));
                w.Write(Encoding.Unicode.GetBytes(text));
            }
            w.Write((byte)8);
            w.Write((row.TokenEndDate.Date - new DateTime(1900, 1, 1)).Days);
            w.Write((uint)(row.TokenEndDate.TimeOfDay.Ticks * 300 / TimeSpan.TicksPerSecond));
        }
        w.Write(Done(0x10, rows.Count));
        return ((MemoryStream)w.BaseStream).ToArray();
    }

    static string? ReadValue(BinaryReader r)
    {
        ushort length = r.ReadUInt16();
        return length == 0xFFFF ? null : Encoding.Unicode.GetString(r.ReadBytes(length));
    }

    static string? ReadPlp(BinaryReader r)
    {
        if (r.ReadUInt64() == ulong.MaxValue)
            return null;
        var value = new StringBuilder();
        for (int chunk = r.ReadInt32(); chunk != 0; chunk = r.ReadInt32())
            value.Append(Encoding.Unicode.GetString(r.ReadBytes(chunk)));
        return value.ToString();
    }

    static void WriteName(BinaryWriter w, string name)
    {
        w.Write((byte)name.Length);
        w.Write(Encoding.Unicode.GetBytes(name));
    }
}
