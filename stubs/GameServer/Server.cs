// Plain stand-in for the game server. The real server can't be had, so this console program answers the
// program's six TCP services on 127.0.0.1 (ports 60000 + the offset each socket class passes) from state it
// keeps in memory. Framing, encryption and packets are the library's own (TransferPacket, Crypto2, PkElm).
// Billing answers unpaid: no paid days, no top-up card, no gift adds days (see Store.Set充值有效日期).
// Start: mono GameServer.exe [resourceDir]   (default: its Resources folder; host names: stubs/GameServer/hosts.sh)
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using BelsaVo;

namespace GameServer
{
    using System.Collections.Generic;

    public static class Program
    {
        public static void Main(string[] args)
        {
            using (Server.Start(args.Length > 0 ? args[0] : null))
            {
                Console.WriteLine("GameServer: 64431 Sd, 64432 Su, 64435 Sr, 64455 Wn, 64461 Wd, 64463 Wp on 127.0.0.1");
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }

    /// <summary>The six listeners; every connection is handled on its own thread under the store's lock.</summary>
    public sealed class Server : IDisposable
    {
        public readonly Store Store;
        readonly List<TcpListener> listeners = new List<TcpListener>();
        readonly List<Conn> conns = new List<Conn>();

        Server(Store store) { Store = store; }

        public static Server Start(string resourceDir, Store store = null)
        {
            var s = new Server(store ?? new Store(resourceDir));
            s.Listen(4431, new Sd(s.Store));
            s.Listen(4432, new Su(s.Store));
            s.Listen(4435, new Sr(s.Store));
            s.Listen(4455, new Wn(s.Store));
            s.Listen(4461, new Wd(s.Store));
            s.Listen(4463, new Wp(s.Store));
            return s;
        }

        void Listen(int offset, Service svc)
        {
            var l = new TcpListener(IPAddress.Loopback, 60000 + offset);
            l.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            l.Start();
            listeners.Add(l);
            new Thread(() =>
            {
                while (true)
                {
                    Socket so;
                    try { so = l.AcceptSocket(); } catch { return; }
                    var c = new Conn(so, svc, conns);
                    lock (conns) conns.Add(c);
                    c.Start();
                }
            }) { IsBackground = true, Name = "GameServer " + svc.GetType().Name }.Start();
        }

        public void Dispose()
        {
            foreach (var l in listeners) l.Stop();
            Conn[] all;
            lock (conns) all = conns.ToArray();
            foreach (var c in all) c.Close();
        }
    }

    /// <summary>One client connection: reads GWXV frames with TransferPacket.FromBuffer, answers queries in order.</summary>
    public sealed class Conn
    {
        readonly Socket so;
        readonly List<Conn> all;
        public readonly Service Svc;
        /// <summary>The account this connection speaks for (from its first query carrying 丹朱号).</summary>
        public string DzID;
        public bool IsClosed { get; private set; }
        byte[] buf;

        public Conn(Socket so, Service svc, List<Conn> all) { this.so = so; Svc = svc; this.all = all; }

        public void Start() { new Thread(Run) { IsBackground = true }.Start(); }

        void Run()
        {
            var chunk = new byte[SocketBase.BufferLength];
            try
            {
                int n;
                while ((n = so.Receive(chunk)) > 0)
                {
                    var old = buf ?? new byte[0];
                    buf = new byte[old.Length + n];
                    old.CopyTo(buf, 0);
                    Array.Copy(chunk, 0, buf, old.Length, n);
                    while (buf != null && buf.Length >= 8)
                    {
                        if (Gbl.Bytes2Int(buf) != TransferPacket.DefaultHead) { buf = null; break; }
                        var rest = buf;
                        var tp = TransferPacket.FromBuffer(ref rest);
                        if (tp.Is数据长度不足 || tp.Is正在下载资源) break;
                        buf = tp.Is解释数据错误 ? null : rest;
                        if (tp.Is退出) { Close(); return; }
                        if (tp.Is系统包)
                        {
                            Console.WriteLine(Svc.Name + " " + tp);
                            // A client logged in names its account as the 4th field of c登录请求.
                            var f = tp.Is登录请求 ? tp.ToString().TrimEnd(')').Split('|') : new string[0];
                            if (DzID == null && f.Length > 3) DzID = f[3];
                            continue;
                        }
                        Dispatch(tp.Root);
                    }
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
            Close();
        }

        void Dispatch(PkElm q)
        {
            var cmd = q.Doc.Cmd;
            Console.WriteLine(Svc.Name + " <- " + cmd + (DzID == null ? null : " (" + DzID + ")"));
            lock (Svc.Store)
            {
                PkElm rv;
                try
                {
                    if (DzID == null && q.HasAttr("丹朱号")) DzID = q.Attr("丹朱号");
                    rv = Svc.Handle(this, q);
                    if (rv == null && q.IsQuery) rv = Service.Fail(q, "服务器不处理此请求");
                }
                catch (Exception e)
                {
                    Console.WriteLine(Svc.Name + " " + cmd + ": " + e);
                    rv = q.IsQuery ? Service.Fail(q, e.Message) : null;
                    Svc.Store.Outbox.Clear();
                }
                if (rv != null) Send(rv);
                var pushes = Svc.Store.Outbox.ToArray();
                Svc.Store.Outbox.Clear();
                foreach (var p in pushes) p.Key.Send(p.Value);
            }
        }

        public void Send(PkElm pk)
        {
            if (IsClosed) return;
            var data = new TransferPacket(pk).ToBuffer();
            try { lock (so) so.Send(data); } catch (SocketException) { } catch (ObjectDisposedException) { }
        }

        public void Close()
        {
            lock (Svc.Store)
            {
                if (IsClosed) return;
                IsClosed = true;
                try { so.Shutdown(SocketShutdown.Both); } catch { }
                so.Close();
                lock (all) all.Remove(this);
                Svc.Closed(this);
                var pushes = Svc.Store.Outbox.ToArray();
                Svc.Store.Outbox.Clear();
                foreach (var p in pushes) p.Key.Send(p.Value);
            }
        }
    }

    /// <summary>A service answers one query with a reply (null: none) and queues pushes to other connections.</summary>
    public abstract class Service
    {
        public readonly Store Store;
        protected Service(Store store) { Store = store; }
        public string Name { get { return "(" + GetType().Name + ")"; } }
        public abstract PkElm Handle(Conn c, PkElm q);
        public virtual void Closed(Conn c) { }

        public static PkElm Ok(PkElm q, params string[] namesAndValues) { return PkElm.FromCommand(q.Doc.Cmd + "成功", namesAndValues); }
        public static PkElm Fail(PkElm q, string error) { return PkElm.FromCommand(q.Doc.Cmd + "失败", "Error", error); }
        /// <summary>Sent after the reply of the query being handled.</summary>
        protected void Push(Conn to, PkElm pk) { if (to != null && !to.IsClosed) Store.Outbox.Add(new KeyValuePair<Conn, PkElm>(to, pk)); }
        protected void Push(Conn to, string cmd, params string[] namesAndValues) { Push(to, PkElm.FromCommand(cmd, namesAndValues)); }
        protected static string Str(int i) { return i.ToString(); }
    }

    /// <summary>An account made by registration: password, profile as the client sent it, player data.</summary>
    public sealed class Account
    {
        public string DzID, 密码;
        /// <summary>StudentInfo / TeacherInfo element (no password), the form Sd returns in o用户信息.</summary>
        public PkElm Info;
        public int 等级, 经验, 金币, 钻石, 胜局数, 败局数;
        public DateTime 注册时间 = DateTime.Now;
        /// <summary>Paid-until date; null = no paid days. Set only through Store.Set充值有效日期.</summary>
        public DateTime? 充值有效日期;
        public PkElm 拥有卡片 = PkElm.CreateAsEmpty("l拥有卡片");
        public PkElm 系统任务 = PkElm.CreateAsEmpty("l系统任务");
        public PkElm 礼包 = PkElm.CreateAsEmpty("Gift");
        public List<PkElm> 学校任务 = new List<PkElm>();
        public List<PkElm> 日常任务 = new List<PkElm>();
        public List<PkElm> 信息 = new List<PkElm>();
        public string Name { get { return Info.Attr("姓名"); } }
        public int 等级分 { get { return Info.Int("i等级分"); } set { Info.SetInt("i等级分", value); } }
    }

    /// <summary>Everything the stand-in knows; all access happens under lock(store).</summary>
    public sealed partial class Store
    {
        public readonly string ResourceDir;
        public readonly Dictionary<string, Account> Accounts = new Dictionary<string, Account>();
        /// <summary>Clubs as School elements (丹朱号 简称 名称 省份 地区); no 省份 = every region.</summary>
        public readonly List<PkElm> Clubs = new List<PkElm>();
        public readonly Dictionary<string, byte[]> Uploads = new Dictionary<string, byte[]>();
        public readonly List<PkElm> Feedback = new List<PkElm>(), Answers = new List<PkElm>(), ErrorReports = new List<PkElm>();
        /// <summary>SGF of finished online games (Wd), handed out with the resource folder's .sgf files as small-game lists.</summary>
        public readonly List<string> 对局棋谱 = new List<string>();
        /// <summary>Daily task templates (DailyTask elements of DailyTasks.xml in the resource folder), copied to each player per day.</summary>
        public readonly List<PkElm> 日常任务模板 = new List<PkElm>();
        public string 默认省份 = "广东省", 默认地区 = "广州市";
        public readonly List<KeyValuePair<Conn, PkElm>> Outbox = new List<KeyValuePair<Conn, PkElm>>();
        int nextStudent = 2000001, nextTeacher = 200001;

        public Store(string resourceDir)
        {
            ResourceDir = resourceDir ?? Path.Combine(Path.GetDirectoryName(typeof(Store).Assembly.Location), "Resources");
            AddClub("201", "丹朱棋战队", null, null);
            var f = Path.Combine(ResourceDir, "DailyTasks.xml");
            if (File.Exists(f))
                foreach (var t in PkElm.FromXml(File.ReadAllText(f))) 日常任务模板.Add(t.Clone<PkElm>());
        }

        public PkElm AddClub(string dzid, string name, string 省份, string 地区)
        {
            var e = PkElm.FromCommand("School", "丹朱号", dzid, "简称", name, "名称", name, "省份", 省份, "地区", 地区);
            Clubs.Add(e);
            return e;
        }

        /// <summary>New account from a registration's o用户信息; the number follows the kind (7 digits student, 6 teacher).</summary>
        public Account Register(PkElm info)
        {
            var a = new Account { Info = info.Clone<PkElm>(), 密码 = info.Attr("密码") };
            a.DzID = info.Bool("IsTeacher") ? Str(nextTeacher++) : Str(nextStudent++);
            a.Info.RemoveAttr("密码");
            a.Info.SetAttr("丹朱号", a.DzID);
            if (!a.Info.HasAttr("i等级分")) a.等级分 = 0;
            Accounts.Add(a.DzID, a);
            return a;
        }

        public Account Find(string dzidOrEmail)
        {
            if (dzidOrEmail == null) return null;
            Account a;
            if (Accounts.TryGetValue(dzidOrEmail, out a)) return a;
            return Accounts.Values.FirstOrDefault(x => x.Info.Attr("邮箱") == dzidOrEmail);
        }

        /// <summary>For tests only: the one way an account gets paid days.</summary>
        public void Set充值有效日期(string dzid, DateTime date) { lock (this) Accounts[dzid].充值有效日期 = date; }

        /// <summary>Resource bytes: uploads first, then the resource folder (file named key.*); null = not found.</summary>
        public byte[] FindResource(string key)
        {
            byte[] data;
            if (Uploads.TryGetValue(key, out data)) return data;
            if (ResourceDir == null || !Directory.Exists(ResourceDir) || key.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0) return null;
            var f = Directory.GetFiles(ResourceDir, key + ".*", SearchOption.AllDirectories)
                .FirstOrDefault(p => Path.GetFileNameWithoutExtension(p) == key);
            return f == null ? null : File.ReadAllBytes(f);
        }

        static string Str(int i) { return i.ToString(); }
    }
}
