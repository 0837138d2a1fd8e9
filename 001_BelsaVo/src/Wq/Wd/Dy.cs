/*
 * Keeps the client-side cache of matches and online games and routes socket notices to them. Login
 * connects if needed, logs in, and then subscribes the negotiation, game and counting handlers to
 * So. Each handler finds its match by 赛事ID in Matches, or its game by 对局号 in OlGames, forwards the
 * packet, and drops it when nothing matches. A disconnected game, reported at login or by a
 * takeover notice, waits in 断线对局 until Run重新进入断线对局 resumes it. Logout marks every match destroyed,
 * removes the handlers, clears both lists and closes the socket.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
namespace BelsaVo.Wq.Wd {
    using static Gbl;
    using static ExtendedMethods;
    /// <summary>网络数据的处理<para/>
    /// 当前类只做数据缓存处理，不直接操作网络数据。
    /// </summary>
    public class Dy {
        #region 属性
        /// <summary>网络连接</summary>
        public static WdData So { get; private set; } = new WdData(Gbl.MainPage) { Is实时连接 = true };
        public static bool Is已登录 => So.Is已登录;
        /// <summary>
        /// This is set by LoginCore or On接管对局信息 and cleared inside the success callback of
        /// Run重新进入断线对局. Has断线对局 lets callers check it first.
        /// </summary>
        private static OlGame 断线对局;
        public static bool Has断线对局 => 断线对局 != null;
        /// <summary>
        /// Set when the login reply says the computer took over the game. Run重新进入断线对局 clears it.
        /// </summary>
        public static bool Is重新接管对局 { get; private set; } = false;
        /// <summary>不管这个比赛是在今天还是明天，只要有一场比赛可以签到了或赛事即将开始，图标就该跳动。注意，积分赛是常开的，不在这里处理</summary>
        public static bool AllowIcon { get; private set; } = false;
        /// <summary>
        /// The flag becomes true if any match allows the icon, and the event fires only on a
        /// change. For example, with two matches where only one allows it, the flag is true, and if
        /// it was already true nothing is raised.
        /// </summary>
        internal static void RefreshAllowIcon状态() {
            var currentAllow = Matches.Any(m => m.AllowIcon);
            if (AllowIcon != currentAllow) {
                AllowIcon = currentAllow;
                OnAllowIconChanged();
            }
        }
        #endregion

        #region 自定义事件
        /// <summary>
        /// Lookups by ID use SingleOrDefault, so two entries with one ID would make them throw.
        /// On比赛内容 prevents this by removing the old entry before adding the new one.
        /// </summary>
        public static List<MatchBase> Matches = new List<MatchBase>();
        /// <summary>
        /// Games are looked up by 编号. This class only removes entries from this list or clears it.
        /// </summary>
        public static List<OlGame> OlGames = new List<OlGame>();
        /// <summary>有新的赛事。若对局已经开始,该事件可能来不及侦听</summary>
        public static Action<Match积分赛> OnAddMatch积分赛;
        public static Action<Match对抗赛> OnAddMatch对抗赛;
        public static Action OnAllowIconChanged;
        public static Action OnIcon提示信息Changed;
        public static Action OnDlg提示信息Changed;
        /// <summary>
        /// On接管对局信息 calls this with the match and with Run重新进入断线对局 as the action that resumes play.
        /// </summary>
        public static Action<MatchBase, Action> On启动对弈界面;
        #endregion

        #region 数据通讯
        #region 系统事件
        private static string icon提示信息;
        /// <summary>主界面右下角显示的图标周围绘制的圆弧环上可以显示的一行消息内容</summary>
        public static string Icon提示信息 {
            get { return icon提示信息; }
            set {
                // 避免重复设置
                if (icon提示信息 == value) { return; }
                icon提示信息 = value;
                Gbl.Call(OnIcon提示信息Changed);
            }
        }
        private static string dlg提示信息;
        /// <summary>显示在主界面中间的比赛大厅对话框中的文本内容</summary>
        public static string Dlg提示信息 {
            get { return dlg提示信息; }
            set {
                // 避免重复设置
                if (dlg提示信息 == value) { return; }
                dlg提示信息 = value;
                Gbl.Call(OnDlg提示信息Changed);
            }
        }
        #endregion

        #region 登录和重新接管对局
        /// <summary>
        /// Single throws unless exactly one match is in one of the two prepared states, so call
        /// this only when such a match exists. The game is handed over once: clearing the match's
        /// reference makes a second call return null.
        /// </summary>
        public static OlGame 界面启动时获取正在匹配的对局() {
            var m = Matches.Single(mm => mm.Status.In(new Enum[] { MatchState.已准备_双方未就绪, MatchState.已准备_我方未就绪 }));
            // 避免在主页关闭时又创建新的对局对象
            var ret = m.正在匹配的对局;
            m.正在匹配的对局 = null;
            return ret;
        }
        /// <summary>1.用户登录</summary>
        public static void Login(string dzid, Action callbackIfSuccess, Action<string> callbackIfFail = null) {
            if (So.Status == SocketState.已登录) {
                Gbl.Call(callbackIfSuccess);
            } else if (So.Status == SocketState.已连接) {
                LoginCore(dzid, callbackIfSuccess, callbackIfFail);
            } else if (So.Status == SocketState.已关闭) {
                So.ConnectCore(() => LoginCore(dzid, callbackIfSuccess, callbackIfFail), () =>
                    Gbl.Call(callbackIfFail, "由于网络的原因，您目前未能通过网络连接到服务器，请稍后再重试。")
               );
            }
        }
        private static void LoginCore(string dzid, Action callbackIfSuccess, Action<string> callbackIfFail) {
            // The status is marked as logging in before the query. Success moves it to 已登录 and
            // subscribes the three handler groups, while failure returns it to 已连接 so Login can
            // log in again.
            So.Status = SocketState.正在登录;
            // This handler is taken off before it is added again, so a repeated or retried login
            // keeps a single subscription and each match notice is delivered once.
            So.On比赛内容 -= On比赛内容;
            So.On比赛内容 += On比赛内容;
            So.Query对弈登录(dzid, rv => {
                So.Status = SocketState.已登录;
                初始化协商事件();
                初始化对弈事件();
                初始化数棋事件();
                // This reply carries a game still in progress. The cached game with the same
                // number is dropped, the new game is set up for our colour in the negotiating
                // state, and it is parked in 断线对局 for Run重新进入断线对局.
                if (rv.Type == "通知断线对局") {
                    // 删除旧对局
                    OlGames.Remove(OlGames.SingleOrDefault(gg => gg.编号 == rv.对局号));
                    var g = rv.对局;
                    g.设置网络对局PlayerType(rv.本方颜色);
                    g.Status = OgState.对局协商中;
                    g.Match.正在匹配的对局 = g;
                    g.Match.Status = MatchState.已准备_我方未就绪;
                    断线对局 = g;
                    Gbl.Call(callbackIfSuccess);
                } else if (rv.Type == "通知断线对局_电脑接管") {
                    // 删除旧对局
                    OlGames.Remove(OlGames.SingleOrDefault(g => g.编号 == rv.对局号));
                    // When the computer took over, only the cached game is dropped and the flag
                    // set. No game is parked in 断线对局.
                    Is重新接管对局 = true;
                    Gbl.Call(callbackIfSuccess);
                } else {
                    Gbl.Call(callbackIfSuccess);
                }
            }, errorMsg => {
                So.Status = SocketState.已连接;
                // 未设置 登录失败 事件
                if (callbackIfFail == null) {
                    // With no failure callback, the error goes to So.Error instead.
                    So.Error(errorMsg);
                } else {
                    Gbl.Call(callbackIfFail, errorMsg);
                }
            });
        }
        /// <summary>收到比赛内容</summary>
        private static void On比赛内容(WdData.Pk比赛内容 rv) {
            // Match可能已经存在，我们先销毁过时数据
            var oldM = Matches.SingleOrDefault(mm => mm.ID == rv.赛事ID);
            // An existing match with the same ID is marked destroyed and dropped, so the list
            // keeps one entry per ID.
            if (oldM != null) {
                oldM.Status = MatchState.已销毁;
                Matches.Remove(oldM);     // 解除与老对象的引用
            }
            // Only 积分赛 and 对抗赛 are accepted, and any other Type throws.
            if (rv.比赛内容.Type == "积分赛") {
                var m = new Match积分赛(rv.比赛内容);
                Matches.Add(m);
                OnAddMatch积分赛?.Invoke(m);
            } else if (rv.比赛内容.Type == "对抗赛") {
                var m = new Match对抗赛(rv.比赛内容);
                Matches.Add(m);
                OnAddMatch对抗赛?.Invoke(m);
                // The starting round is set after subscribers have been told about the new match,
                // using the server time carried in the packet.
                m.设置开赛轮次(rv.开赛轮次, rv.服务器当前时间);
            } else { throw Gbl.Exception(); }
        }
        /// <summary>2.重新进入断线对局</summary>
        public static void Run重新进入断线对局() {
            if (Is重新接管对局) {
                Is重新接管对局 = false;
            }
            // This requires 断线对局 to be set. The match is marked as starting before the query. The
            // success callback moves it to one of the two playing states according to
            // Is对局开始后不允许报名, sets the game playing, prepares the next move and clears 断线对局. No
            // failure callback is passed.
            断线对局.Match.Status = MatchState.已就绪_正在开始对弈;
            So.Query同意重新进入对局(断线对局.编号, rv => {
                断线对局.Match.Status = 断线对局.Match.Is对局开始后不允许报名 ? MatchState.对弈中_不允许报名 : MatchState.对弈中_允许报名;
                断线对局.Status = OgState.对弈中;
                断线对局.Np.Gpm.准备下一手();
                断线对局 = null;
            }, null);
        }
        /// <summary>5.同意对手接管对局</summary>
        public static void Run同意对手接管对局(string 对局编号, string 对手丹朱号) {
            // Both callbacks are null, so the reply is not acted on here.
            So.Query同意对手接管对局(对局编号, 对手丹朱号, null, null);
        }
        /// <summary>退出登录</summary>
        public static void Logout() {
            // Matches are marked destroyed before the lists are cleared. On比赛内容 stays subscribed,
            // and the remove-then-add in LoginCore keeps it single on the next login.
            foreach (var m in Matches) { m.Status = MatchState.已销毁; }
            移除所有事件();
            OlGames.Clear();
            Matches.Clear();
            So.Close();
        }
        #endregion

        #region 响应通讯
        /// <summary>通讯之协商事件初始化</summary>
        private static void 初始化协商事件() {
            // These negotiation notices are routed to the match whose ID is in the packet.
            So.On对手已签到 += On对手已签到;
            So.On创建对局 += On创建对局;
            So.On对手已准备 += On对手已准备;
            So.On对手已就绪 += On对手已就绪;
            So.On对手已取消对局 += On对手已取消对局;
            So.On对手已弃权 += On对手已弃权;
            So.On接管对局信息 += On接管对局信息;
            So.On对弈请求指定玩家_邀请你对弈 += On对弈请求指定玩家_邀请你对弈;
            So.On对弈请求指定玩家_对方已同意 += On对弈请求指定玩家_对方已同意;
            So.On对弈请求指定玩家_对方已拒绝 += On对弈请求指定玩家_对方已拒绝;
        }
        private static void On对手已弃权(WdData.Pk对手已弃权 rv) {
            // A missing match is skipped by the null check, but a match of any type other than 对抗赛
            // makes the cast throw.
            var m = Matches.SingleOrDefault(mm => mm.ID == rv.赛事ID);
            ((Match对抗赛)m)?.On对手已弃权(rv);
        }
        private static void On对手已签到(WdData.Pk对手已签到 rv) {
            // Like the other negotiation handlers, this one ignores the notice when no match has
            // the packet's 赛事ID.
            var m = Matches.SingleOrDefault(mm => mm.ID == rv.赛事ID);
            m?.On对手已签到(rv);
        }
        private static void On创建对局(WdData.Pk创建对局 rv) {
            var m = Matches.SingleOrDefault(mm => mm.ID == rv.赛事ID);
            m?.On创建对局(rv);
        }
        private static void On对手已准备(WdData.Pk对手已准备 rv) {
            var m = Matches.SingleOrDefault(mm => mm.ID == rv.赛事ID);
            m?.On对手已准备(rv);
        }
        private static void On对手已就绪(WdData.Pk对手已就绪 rv) {
            var m = Matches.SingleOrDefault(mm => mm.ID == rv.赛事ID);
            m?.On对手已就绪(rv);
        }
        private static void On对手已取消对局(WdData.Pk对手已取消对局 rv) {
            var m = Matches.SingleOrDefault(mm => mm.ID == rv.赛事ID);
            m?.On对手已取消对局(rv);
        }
        private static void On接管对局信息(WdData.Pk接管对局信息 rv) {
            // A takeover notice gets the same setup as the 通知断线对局 login reply. The UI is then
            // asked through On启动对弈界面 to open the board, with Run重新进入断线对局 as the action that
            // resumes play.
            var m = Matches.SingleOrDefault(mm => mm.ID == rv.赛事ID);
            if (m != null) {
                var g = rv.对局;
                g.设置网络对局PlayerType(rv.本方颜色);
                g.Status = OgState.对局协商中;
                g.Match.正在匹配的对局 = g;
                g.Match.Status = MatchState.已准备_我方未就绪;
                断线对局 = g;
                Gbl.Call(On启动对弈界面, m, (Action)Run重新进入断线对局);
            }
        }
        /// <summary>别的玩家要求与我指定对弈</summary>
        private static void On对弈请求指定玩家_邀请你对弈(WdData.Pk对弈请求指定玩家_邀请你对弈 rv) {
            var m = Matches.SingleOrDefault(mm => mm.ID == rv.赛事ID);
            // An invitation is forwarded only while the match is in the 已登录 state, and the match
            // is then treated as a 积分赛.
            if (m != null && m.Status == MatchState.已登录) { ((Match积分赛)m).On对弈请求指定玩家_邀请你对弈(rv); }
        }
        /// <summary>对方同意对弈请求</summary>
        private static void On对弈请求指定玩家_对方已同意(WdData.Pk对弈请求指定玩家_对方已同意 rv) {
            var m = Matches.SingleOrDefault(mm => mm.ID == rv.赛事ID);
            // Agreement counts only while the match is still inviting. A late reply for a match
            // that has moved to another state is ignored.
            if (m == null || m.Status != MatchState.正在邀请) { return; }
            //对方已同意（如果这个匹配还存在),将报名按钮变为正常状态
            m.Status = MatchState.已签到_对手未签到;
        }
        /// <summary>对方拒绝对弈请求</summary>
        private static void On对弈请求指定玩家_对方已拒绝(WdData.Pk对弈请求指定玩家_对方已拒绝 rv) {
            var m = Matches.SingleOrDefault(mm => mm.ID == rv.赛事ID);
            // A refusal returns the match to 已登录 whatever state it was in.
            if (m != null) { m.Status = MatchState.已登录; }
        }

        /// <summary>开始对弈之对弈事件初始化</summary>
        private static void 初始化对弈事件() {
            // These game-level notices are routed by 对局号 to the games in OlGames.
            So.On开始对局 += On开始对局;
            So.On对手已走子 += On对手已走子;
            So.On对手已超时 += On对手已超时;
            So.On对手已认输 += On对手已认输;
            So.On对手已断线 += On对手已断线;
            So.On对局结束 += On对局结束;
            So.On对局结束_观众 += On对局结束_观众;
            So.On对手请求再来一盘 += On对手请求再来一盘;
            So.On对手已离开 += On对手已离开;
        }

        /// <summary>开始对局</summary>
        private static void On开始对局(WdData.Pk开始对局 rv) {
            // Each game handler finds the game by 对局号 and forwards the packet to its Np. Unknown
            // numbers are dropped.
            var g = OlGames.SingleOrDefault(gg => gg.编号 == rv.对局号);
            g?.Np.On开始对局(rv);
        }
        /// <summary>对方已走子</summary>
        private static void On对手已走子(WdData.Pk对手已走子 rv) {
            var g = OlGames.SingleOrDefault(gg => gg.编号 == rv.对局号);
            g?.Np.On对手已走子(rv);
        }
        /// <summary>对方已超时</summary>
        private static void On对手已超时(WdData.Pk对手已超时 rv) {
            var g = OlGames.SingleOrDefault(gg => gg.编号 == rv.对局号);
            g?.Np.On对手已超时(rv);
        }
        /// <summary>对方已认输</summary>
        private static void On对手已认输(WdData.Pk对手已认输 rv) {
            var g = OlGames.SingleOrDefault(gg => gg.编号 == rv.对局号);
            g?.Np.On对手已认输(rv);
        }
        /// <summary>对弈结束</summary>
        private static void On对局结束(WdData.Pk对局结束 rv) {
            var g = OlGames.SingleOrDefault(gg => gg.编号 == rv.对局号);
            g?.Np.On对局结束(rv);
        }
        /// <summary>对弈结束（观摩者)</summary>
        private static void On对局结束_观众(WdData.Pk对局结束_观众 rv) {
            var g = OlGames.SingleOrDefault(gg => gg.编号 == rv.对局号);
            g?.Np.On对局结束_观众(rv);
        }
        /// <summary>对方断线</summary>
        private static void On对手已断线(WdData.Pk对手已断线 rv) {
            var g = OlGames.SingleOrDefault(gg => gg.编号 == rv.对局号);
            g?.Np.On对手已断线(rv);
        }
        /// <summary>对方请求再来一盘</summary>
        private static void On对手请求再来一盘(WdData.Pk对手请求再来一盘 rv) {
            var g = OlGames.SingleOrDefault(gg => gg.编号 == rv.对局号);
            g?.Np.On对手请求再来一盘(rv);
        }
        /// <summary>对方已经认为，我们之间的对局已经结束</summary>
        private static void On对手已离开(WdData.Pk对手已离开 rv) {
            var g = OlGames.SingleOrDefault(gg => gg.编号 == rv.对局号);
            g?.Np.On对手已离开(rv);
        }

        /// <summary>通讯之数棋事件初始化</summary>
        private static void 初始化数棋事件() {
            // These counting notices are routed by 对局号 to the game's Np, the same way as the
            // game-level handlers.
            So.On非强制局面对手请求数棋 += On非强制局面对手请求数棋;
            So.On非强制局面对手已同意数棋 += On非强制局面对手已同意数棋;
            So.On非强制局面对手已拒绝数棋 += On非强制局面对手已拒绝数棋;
            So.On强制局面对手请求数棋 += On强制局面对手请求数棋;
            So.On强制局面对手已同意数棋 += On强制局面对手已同意数棋;
            So.On强制局面对手已拒绝数棋 += On强制局面对手已拒绝数棋;
            So.On强制局面对手已同意继续对局 += On强制局面对手已同意继续对局;
            So.On强制局面对手已强制数棋 += On强制局面对手已强制数棋;
            So.On双方PASS对手已同意数棋 += On双方PASS对手已同意数棋;
            So.On双方PASS对手已拒绝数棋 += On双方PASS对手已拒绝数棋;
        }
        /// <summary>非强制局面对手请求数棋</summary>
        static void On非强制局面对手请求数棋(WdData.Pk非强制局面对手请求数棋 rv) {
            // A notice for a game not in OlGames is ignored here and in the other counting
            // handlers.
            var g = OlGames.SingleOrDefault(gg => gg.编号 == rv.对局号);
            g?.Np.On非强制局面对手请求数棋(rv);
        }
        /// <summary>非强制局面对手已同意数棋</summary>
        static void On非强制局面对手已同意数棋(WdData.Pk非强制局面对手已同意数棋 rv) {
            var np = OlGames.SingleOrDefault(gg => gg.编号 == rv.对局号);
            np?.Np.On非强制局面对手已同意数棋(rv);
        }
        /// <summary>非强制局面对手已拒绝数棋</summary>
        static void On非强制局面对手已拒绝数棋(WdData.Pk非强制局面对手已拒绝数棋 rv) {
            var g = OlGames.SingleOrDefault(gg => gg.编号 == rv.对局号);
            g?.Np.On非强制局面对手已拒绝数棋(rv);
        }
        /// <summary>强制局面对手请求数棋</summary>
        static void On强制局面对手请求数棋(WdData.Pk强制局面对手请求数棋 rv) {
            var g = OlGames.SingleOrDefault(gg => gg.编号 == rv.对局号);
            g?.Np.On强制局面对手请求数棋(rv);
        }
        /// <summary>强制局面对手已同意数棋</summary>
        static void On强制局面对手已同意数棋(WdData.Pk强制局面对手已同意数棋 rv) {
            var g = OlGames.SingleOrDefault(gg => gg.编号 == rv.对局号);
            g?.Np.On强制局面对手已同意数棋(rv);
        }
        /// <summary>强制局面对手已拒绝数棋</summary>
        static void On强制局面对手已拒绝数棋(WdData.Pk强制局面对手已拒绝数棋 rv) {
            var g = OlGames.SingleOrDefault(gg => gg.编号 == rv.对局号);
            g?.Np.On强制局面对手已拒绝数棋(rv);
        }
        /// <summary>强制局面对手已同意继续对局</summary>
        static void On强制局面对手已同意继续对局(WdData.Pk强制局面对手已同意继续对局 rv) {
            var g = OlGames.SingleOrDefault(gg => gg.编号 == rv.对局号);
            g?.Np.On强制局面对手已同意继续对局(rv);
        }
        /// <summary>强制局面对手已强制数棋</summary>
        static void On强制局面对手已强制数棋(WdData.Pk强制局面对手已强制数棋 rv) {
            var g = OlGames.SingleOrDefault(gg => gg.编号 == rv.对局号);
            g?.Np.On强制局面对手已强制数棋(rv);
        }
        /// <summary>双方PASS对手已同意数棋</summary>
        static void On双方PASS对手已同意数棋(WdData.Pk双方PASS对手已同意数棋 rv) {
            var np = OlGames.SingleOrDefault(gg => gg.编号 == rv.对局号);
            np?.Np.On双方PASS对手已同意数棋(rv);
        }
        /// <summary>双方PASS对手已拒绝数棋</summary>
        static void On双方PASS对手已拒绝数棋(WdData.Pk双方PASS对手已拒绝数棋 rv) {
            var g = OlGames.SingleOrDefault(gg => gg.编号 == rv.对局号);
            g?.Np.On双方PASS对手已拒绝数棋(rv);
        }
        /// <summary>
        /// Removes every handler that the three 初始化 methods add, so a later login starts with a
        /// single subscription each. On比赛内容 is not among them.
        /// </summary>
        static void 移除所有事件() {
            So.On对手已签到 -= On对手已签到;
            So.On创建对局 -= On创建对局;
            So.On对手已准备 -= On对手已准备;
            So.On对手已就绪 -= On对手已就绪;
            So.On对手已取消对局 -= On对手已取消对局;
            So.On对手已弃权 -= On对手已弃权;
            So.On接管对局信息 -= On接管对局信息;
            So.On对弈请求指定玩家_邀请你对弈 -= On对弈请求指定玩家_邀请你对弈;
            So.On对弈请求指定玩家_对方已同意 -= On对弈请求指定玩家_对方已同意;
            So.On对弈请求指定玩家_对方已拒绝 -= On对弈请求指定玩家_对方已拒绝;
            So.On开始对局 -= On开始对局;
            So.On对手已走子 -= On对手已走子;
            So.On对手已超时 -= On对手已超时;
            So.On对手已认输 -= On对手已认输;
            So.On对手已断线 -= On对手已断线;
            So.On对局结束 -= On对局结束;
            So.On对局结束_观众 -= On对局结束_观众;
            So.On对手请求再来一盘 -= On对手请求再来一盘;
            So.On对手已离开 -= On对手已离开;
            So.On非强制局面对手请求数棋 -= On非强制局面对手请求数棋;
            So.On非强制局面对手已同意数棋 -= On非强制局面对手已同意数棋;
            So.On非强制局面对手已拒绝数棋 -= On非强制局面对手已拒绝数棋;
            So.On强制局面对手请求数棋 -= On强制局面对手请求数棋;
            So.On强制局面对手已同意数棋 -= On强制局面对手已同意数棋;
            So.On强制局面对手已拒绝数棋 -= On强制局面对手已拒绝数棋;
            So.On强制局面对手已同意继续对局 -= On强制局面对手已同意继续对局;
            So.On强制局面对手已强制数棋 -= On强制局面对手已强制数棋;
            So.On双方PASS对手已同意数棋 -= On双方PASS对手已同意数棋;
            So.On双方PASS对手已拒绝数棋 -= On双方PASS对手已拒绝数棋;
        }
        #endregion
        #endregion
    }
}
