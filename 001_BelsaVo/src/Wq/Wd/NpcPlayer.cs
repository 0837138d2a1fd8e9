/*
 * Runs a computer-controlled opponent on its own connection. It looks for the one match in
 * Dy.Matches waiting as 已签到_对手未签到, gets an NPC login ID, then opens a separate WdData connection
 * that joins that match. Event handlers are wired in stages. Negotiation events come first; when
 * the opponent is ready, play and counting events are bound to the game's Np object. After each
 * game ends, it waits a random delay and then either closes the connection or invites a rematch,
 * closing later if none starts.
 */
namespace BelsaVo.Wq.Wd
{
    using BelsaVo;
    using BelsaVo.Xna;
    using System;
    using System.Linq;

    public class NpcPlayer
    {
        private WdData So;
        private MatchBase CurrentMatch;
        private OlGame Og;
        private PlayManager pm;

        public static void 启动NPC玩家匹配当前请求()
        {
            // Single throws unless exactly one match has this status.
            MatchBase match = Dy.Matches.Single<MatchBase>(m => m.Status == MatchState.已签到_对手未签到);
            Dy.So.Query获取NPC登录ID(rv => {
                // The status is checked again inside the callback, so a match whose state moved on
                // while the query ran gets no NPC.
                if (match.Status == MatchState.已签到_对手未签到)
                {
                    new NpcPlayer().启动新连接登录平台(rv.丹朱号, match);
                }
            }, null);
        }

        private void 初始化对弈事件()
        {
            // Every yes/no question put to the NPC is answered yes at once.
            Og.Np.AskYesNo = (msg, callback) => BelsaVo.Gbl.Call(callback, true);
            So.On开始对局 += new Action<WdData.Pk开始对局>(this.On开始对局);
            So.On对手已走子 += new Action<WdData.Pk对手已走子>(Og.Np.On对手已走子);
            So.On对手已超时 += new Action<WdData.Pk对手已超时>(Og.Np.On对手已超时);
            So.On对手已认输 += new Action<WdData.Pk对手已认输>(Og.Np.On对手已认输);
            So.On对手已断线 += new Action<WdData.Pk对手已断线>(Og.Np.On对手已断线);
            So.On对局结束 += delegate (WdData.Pk对局结束 rv) {
                Og.Np.On对局结束(rv);
                if (pm != null)
                {
                    pm.Dispose();
                }
                // After a delay from Gbl.Rand(5000, 10000), a draw of 8 or more from Gbl.Rand(0,
                // 10), or an opponent who has left, closes the connection. Otherwise a rematch is
                // offered.
                BelsaVo.Gbl.Sleep(BelsaVo.Gbl.Rand(0x1388, 0x2710), () => {
                    int num = BelsaVo.Gbl.Rand(0, 10);
                    if (num >= 8)
                    {
                        So.Close();
                    }
                    else if (Og.Status == OgState.对弈结束_对手已离开)
                    {
                        So.Close();
                    }
                    else
                    {
                        So.Query邀请对方再来一盘(Og.编号, delegate (PkElm pk) {
                            // If the opponent has not already asked, the request is marked as
                            // ours. After a second delay from Rand(4000, 16000), the NPC cancels
                            // and closes unless the opponent asked meanwhile or a new game is in
                            // progress.
                            if (Og.Status != OgState.对弈结束_对手请求再来一盘)
                            {
                                Og.Status = OgState.对弈结束_我方请求再来一盘;
                                BelsaVo.Gbl.Sleep(BelsaVo.Gbl.Rand(0xfa0, 0x3e80), delegate {
                                    if ((Og.Status != OgState.对弈结束_对手请求再来一盘) && !Og.Status.IsBelong("对弈中"))
                                    {
                                        Og.Np.Run取消再来一局(new Action(So.Close));
                                    }
                                });
                            }
                        }, null);
                    }
                });
            };
            So.On对手请求再来一盘 += new Action<WdData.Pk对手请求再来一盘>(Og.Np.On对手请求再来一盘);
            So.On对手已离开 += delegate (WdData.Pk对手已离开 rv) {
                Og.Np.On对手已离开(rv);
                So.Close();
            };
        }

        private void 初始化协商事件()
        {
            So.On对手已签到 += new Action<WdData.Pk对手已签到>(this.CurrentMatch.On对手已签到);
            So.On创建对局 += new Action<WdData.Pk创建对局>(this.CurrentMatch.On创建对局);
            So.On对手已准备 += new Action<WdData.Pk对手已准备>(this.CurrentMatch.On对手已准备);
            // The pending game is taken from the match and cleared there, and bound to this
            // connection. Play and counting handlers are wired only now because they bind to
            // Og.Np.
            So.On对手已就绪 += delegate (WdData.Pk对手已就绪 rv) {
                Og = CurrentMatch.正在匹配的对局;
                CurrentMatch.正在匹配的对局 = null;
                Og.Np.So = So;
                this.初始化对弈事件();
                this.初始化数棋事件();
                this.CurrentMatch.On对手已就绪(rv);
            };
            So.On与相同对手重新开始对局 += new Action<WdData.Pk与相同对手重新开始对局>(this.On与相同对手重新开始对局);
            So.On对手已取消对局 += delegate (WdData.Pk对手已取消对局 rv) {
                this.CurrentMatch.On对手已取消对局(rv);
                So.Close();
            };
        }

        private void 初始化数棋事件()
        {
            So.On非强制局面对手请求数棋 += new Action<WdData.Pk非强制局面对手请求数棋>(Og.Np.On非强制局面对手请求数棋);
            So.On非强制局面对手已同意数棋 += new Action<WdData.Pk非强制局面对手已同意数棋>(Og.Np.On非强制局面对手已同意数棋);
            So.On非强制局面对手已拒绝数棋 += new Action<WdData.Pk非强制局面对手已拒绝数棋>(Og.Np.On非强制局面对手已拒绝数棋);
            So.On强制局面对手请求数棋 += new Action<WdData.Pk强制局面对手请求数棋>(Og.Np.On强制局面对手请求数棋);
            So.On强制局面对手已同意数棋 += new Action<WdData.Pk强制局面对手已同意数棋>(Og.Np.On强制局面对手已同意数棋);
            So.On强制局面对手已拒绝数棋 += new Action<WdData.Pk强制局面对手已拒绝数棋>(Og.Np.On强制局面对手已拒绝数棋);
            So.On强制局面对手已同意继续对局 += new Action<WdData.Pk强制局面对手已同意继续对局>(Og.Np.On强制局面对手已同意继续对局);
            So.On强制局面对手已强制数棋 += new Action<WdData.Pk强制局面对手已强制数棋>(Og.Np.On强制局面对手已强制数棋);
            So.On双方PASS对手已同意数棋 += new Action<WdData.Pk双方PASS对手已同意数棋>(Og.Np.On双方PASS对手已同意数棋);
            So.On双方PASS对手已拒绝数棋 += new Action<WdData.Pk双方PASS对手已拒绝数棋>(Og.Np.On双方PASS对手已拒绝数棋);
        }

        private void On开始对局(WdData.Pk开始对局 rv)
        {
            // rv is not read, which lets the rematch path pass null. Status becomes 对弈中 before the
            // first move is prepared.
            pm = new PlayManager(BelsaVo.Gbl.MainPage, null, Og.Np);
            pm.AddItem(Og.Np);
            pm.对弈双方PassOccupied += delegate {
                Og.Np.Run对弈双方PassOccupied();
            };
            pm.Initialize(Og.Game);
            Og.Status = OgState.对弈中;
            pm.准备下一手();
        }

        private void On与相同对手重新开始对局(WdData.Pk与相同对手重新开始对局 rv)
        {
            // A rematch keeps the same NetPlayer but swaps in the new game object. Links are
            // rebound both ways and the connection is reattached before play restarts.
            NetPlayer np = Og.Np;
            Og = rv.对局;
            Og.设置网络对局PlayerType(rv.本方颜色);
            Og.Np = np;
            Og.Np.Og = Og;
            Og.Np.So = So;
            On开始对局(null);
        }

        private void 启动新连接登录平台(string dzid, MatchBase srcMatch)
        {
            So = new WdData(null) { MessageUI = new ConsoleDisplayBox(), AssociatedDzID = dzid };
            // The NPC's match has the same kind as the source: 积分赛 stays 积分赛, and anything else
            // becomes 对抗赛.
            if (srcMatch is Match积分赛)
            {
                CurrentMatch = new Match积分赛(srcMatch.Root);
            }
            else
            {
                CurrentMatch = new Match对抗赛(srcMatch.Root);
            }
            CurrentMatch.So = So;
            初始化协商事件();
            // When the login reply arrives, the NPC's own match is marked as signed in and waiting
            // for the opponent.
            So.Query对弈登录NPC自动匹配当前玩家(dzid, User.DzID, rv => CurrentMatch.Status = MatchState.已签到_对手未签到, null);
        }
    }
}
