// Plain stand-in for SQL Server, which can't be had here. It listens on SQL Server's default port 1433 on
// 127.0.0.1 (and on the addresses this machine's name resolves to, where the client's Data Source "." goes)
// and speaks as much of the TDS protocol as Mono's System.Data.SqlClient uses for the library's AsyncSql and
// Sql: prelogin (no encryption), login7, SQL batches, RPC sp_executesql with parameters, attention, and the
// SMUX session multiplexing that MultipleActiveResultSets=true asks for. Every login is accepted; each
// catalog is an in-memory SQLite database (Engine.cs) that does the real work.
// Start: mono SqlServer.exe
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SqlServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            using (Server.Start())
            {
                Console.WriteLine("SqlServer: TDS on 127.0.0.1:1433, catalogs in SQLite");
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }

    /// <summary>The listeners; every connection runs on its own thread.</summary>
    public sealed class Server : IDisposable
    {
        public const int Port = 1433;
        public readonly Engine Engine = new Engine();
        readonly List<TcpListener> listeners = new List<TcpListener>();
        readonly List<TcpClient> clients = new List<TcpClient>();

        public static Server Start()
        {
            var s = new Server();
            var addresses = new List<IPAddress> { IPAddress.Loopback };
            try { addresses.AddRange(Dns.GetHostAddresses(Environment.MachineName).Where(a => a.AddressFamily == AddressFamily.InterNetwork)); }
            catch (SocketException) { }
            foreach (var a in addresses.Distinct())
            {
                var l = new TcpListener(a, Port);
                try { l.Start(); } catch (SocketException) { continue; }
                s.listeners.Add(l);
                new Thread(() => s.Accept(l)) { IsBackground = true }.Start();
            }
            return s;
        }

        void Accept(TcpListener l)
        {
            try
            {
                while (true)
                {
                    var c = l.AcceptTcpClient();
                    c.NoDelay = true;
                    lock (clients) clients.Add(c);
                    new Thread(() => new Connection(this, c.GetStream()).Run()) { IsBackground = true }.Start();
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
            catch (Exception e) { Console.WriteLine("SqlServer: " + e); }
        }

        public void Dispose()
        {
            foreach (var l in listeners) l.Stop();
            lock (clients) foreach (var c in clients) c.Close();
        }
    }

    /// <summary>One client connection: TDS messages, and after a MARS login the SMUX sessions carrying them.</summary>
    class Connection
    {
        const int PacketSize = 4096;
        readonly Server server;
        readonly Stream stream;
        readonly object writeLock = new object();
        public string Catalog = "master";
        public bool FmtOnly, Browse;
        // MARS as the prelogin agreed; SMUX starts after the login reply.
        bool loginMars, mars;

        class Session { public ushort Id; public uint SendSeq, Received; public MemoryStream Message = new MemoryStream(); public byte[] Pending = new byte[0]; }
        readonly Dictionary<ushort, Session> sessions = new Dictionary<ushort, Session>();

        public Connection(Server server, Stream stream) { this.server = server; this.stream = stream; }

        public void Run()
        {
            try
            {
                // Plain TDS until the login; with MARS the rest comes in SMUX packets.
                var plain = new Session();
                while (true)
                {
                    if (!mars)
                    {
                        var header = ReadExactly(8);
                        if (header == null) return;
                        var body = ReadExactly((header[2] << 8 | header[3]) - 8);
                        if (body == null) return;
                        plain.Message.Write(body, 0, body.Length);
                        if ((header[1] & 1) != 0) Handle(plain, header[0]);
                        continue;
                    }
                    var smux = ReadExactly(16);
                    if (smux == null) return;
                    ushort sid = BitConverter.ToUInt16(smux, 2);
                    int length = BitConverter.ToInt32(smux, 4);
                    var data = ReadExactly(length - 16);
                    if (data == null) return;
                    Session s;
                    switch (smux[1])
                    {
                        case 0x01: // SYN
                            sessions[sid] = new Session { Id = sid };
                            break;
                        case 0x04: // FIN
                            sessions.Remove(sid);
                            break;
                        case 0x08: // DATA: TDS packets of this session's stream
                            if (!sessions.TryGetValue(sid, out s)) break;
                            s.Received++;
                            SendSmux(s, 0x02, null);
                            s.Pending = s.Pending.Concat(data).ToArray();
                            while (s.Pending.Length >= 8 && s.Pending.Length >= (s.Pending[2] << 8 | s.Pending[3]))
                            {
                                int plen = s.Pending[2] << 8 | s.Pending[3];
                                byte type = s.Pending[0], status = s.Pending[1];
                                s.Message.Write(s.Pending, 8, plen - 8);
                                s.Pending = s.Pending.Skip(plen).ToArray();
                                if ((status & 1) != 0) Handle(s, type);
                            }
                            break;
                    }
                }
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
            catch (Exception e) { Console.WriteLine("SqlServer: " + e); }
            finally { stream.Close(); }
        }

        byte[] ReadExactly(int n)
        {
            var b = new byte[n];
            for (int got = 0; got < n;)
            {
                int r = stream.Read(b, got, n - got);
                if (r <= 0) return null;
                got += r;
            }
            return b;
        }

        /// <summary>One whole client message of the given TDS packet type.</summary>
        void Handle(Session s, byte type)
        {
            var msg = s.Message.ToArray();
            s.Message = new MemoryStream();
            var w = new Tds();
            switch (type)
            {
                case 0x12: // PRELOGIN: version, no encryption, default instance, MARS as the client asked
                    bool wantMars = false;
                    for (int i = 0; msg[i] != 0xFF; i += 5)
                        if (msg[i] == 4) wantMars = msg[msg[i + 1] << 8 | msg[i + 2]] != 0;
                    var options = new byte[][] { new byte[] { 11, 0, 0x0B, 0xB8, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[0], new byte[] { (byte)(wantMars ? 1 : 0) } };
                    int offset = options.Length * 5 + 1;
                    for (int i = 0; i < options.Length; i++)
                    {
                        w.Byte((byte)i);
                        w.Byte((byte)(offset >> 8)); w.Byte((byte)offset);
                        w.Byte(0); w.Byte((byte)options[i].Length);
                        offset += options[i].Length;
                    }
                    w.Byte(0xFF);
                    foreach (var o in options) w.Bytes(o);
                    Send(s, w.ToArray());
                    loginMars = wantMars;
                    return;
                case 0x10: // LOGIN7: any login is accepted; the catalog is the database asked for
                    string db = Login7String(msg, 68);
                    if (db != "") Catalog = db;
                    w.EnvChange(1, Catalog, "master");
                    w.Byte(0xE3); w.UShort(8); w.Byte(7); w.Byte(5); w.Bytes(Tds.Collation); w.Byte(0);
                    w.Byte(0xAD);
                    var prog = "Microsoft SQL Server";
                    w.UShort((ushort)(1 + 4 + 1 + prog.Length * 2 + 4));
                    w.Byte(1); w.Bytes(new byte[] { 0x74, 0, 0, 4 }); w.BVarChar(prog); w.Bytes(new byte[] { 11, 0, 0x0B, 0xB8 });
                    w.EnvChange(4, PacketSize.ToString(), PacketSize.ToString());
                    w.Done(0xFD, 0, 0, 0);
                    Send(s, w.ToArray());
                    mars = loginMars;
                    return;
                case 0x06: // ATTENTION: results are always sent whole, so only the acknowledgement is left
                    w.Done(0xFD, 0x20, 0, 0);
                    Send(s, w.ToArray());
                    return;
                case 0x01: // SQL batch: ALL_HEADERS, then the text
                {
                    int h = BitConverter.ToInt32(msg, 0);
                    server.Engine.Run(this, Encoding.Unicode.GetString(msg, h, msg.Length - h), null, w);
                    Send(s, w.ToArray());
                    return;
                }
                case 0x03: // RPC: sp_executesql with the statement, the declarations and the parameter values
                {
                    var r = new Tds.Reader(msg, BitConverter.ToInt32(msg, 0));
                    if (r.UShort() == 0xFFFF) r.UShort(); else r.Skip(r.Pos);
                    r.UShort();
                    var values = new List<KeyValuePair<string, object>>();
                    while (!r.End)
                    {
                        string name = r.BVarChar();
                        r.Byte();
                        values.Add(new KeyValuePair<string, object>(name, r.Value()));
                    }
                    var ps = values.Skip(2).ToDictionary(p => p.Key.StartsWith("@") ? p.Key : "@" + p.Key, p => p.Value);
                    server.Engine.Run(this, (string)values[0].Value, ps, w);
                    Send(s, w.ToArray());
                    return;
                }
            }
        }

        static string Login7String(byte[] msg, int at)
        {
            int ib = BitConverter.ToUInt16(msg, at), cch = BitConverter.ToUInt16(msg, at + 2);
            return Encoding.Unicode.GetString(msg, ib, cch * 2);
        }

        /// <summary>The reply as TDS packets of type 4 (tabular result), each in its own SMUX DATA packet under MARS.</summary>
        void Send(Session s, byte[] tokens)
        {
            lock (writeLock)
            {
                int at = 0, id = 1;
                do
                {
                    int n = Math.Min(PacketSize - 8, tokens.Length - at);
                    var p = new byte[n + 8];
                    p[0] = 4;
                    p[1] = (byte)(at + n == tokens.Length ? 1 : 0);
                    p[2] = (byte)((n + 8) >> 8); p[3] = (byte)(n + 8);
                    p[6] = (byte)id++;
                    Buffer.BlockCopy(tokens, at, p, 8, n);
                    at += n;
                    if (mars) SendSmux(s, 0x08, p); else stream.Write(p, 0, p.Length);
                } while (at < tokens.Length);
                stream.Flush();
            }
        }

        /// <summary>SMUX header: SMID, flags, session, length, sequence number, and the client's send window.</summary>
        void SendSmux(Session s, byte flags, byte[] data)
        {
            lock (writeLock)
            {
                var w = new Tds();
                w.Byte(0x53); w.Byte(flags); w.UShort(s.Id);
                w.Int(16 + (data == null ? 0 : data.Length));
                w.Int((int)(flags == 0x08 ? s.SendSeq++ : s.SendSeq));
                w.Int((int)(s.Received + 4));
                if (data != null) w.Bytes(data);
                var b = w.ToArray();
                stream.Write(b, 0, b.Length);
            }
        }
    }
}
