/*
 * Runs a Go spot-the-difference game. Both boards load the same SGF record, then random setup
 * changes on board 1 create differences that the player finds by clicking either board. Construct
 * resets data and wires events. The start button asks for confirmation, charges the start cost,
 * then 继续下一关 pauses the game, raises the level, loads a record (fetching a new list from the
 * server when needed), plants the differences and sets 游戏中. The shared state machine _游戏状态 gates
 * clicks, the countdown in Update and the time bar in OnDraw. When the time runs out, 游戏失败 submits
 * tasks, shows prizes and resets everything.
 */
using System;
using System.Drawing;
using BelsaVo;
using BelsaVo.Wq;
using BelsaVo.Wq.Wp;
using BelsaVo.Wq.Wd;
using System.Linq;
using Wp_Game = BelsaVo.Wq.Wp.Game;
using Wd_Game = BelsaVo.Wq.Wd.Game;

namespace BelsaVo.Xna.Wn.GamePage
{
    public partial class 找不同 : Canvas, IInitializeItems
    {
        /// <summary>
        /// Prize configuration node for this minigame; it supplies the per-level prizes and the
        /// "开始消耗" start cost.
        /// </summary>
        private static PrizeElm PrizeRoot = WnData.PrizeRoot.Child("小游戏-找不同");


        private int _得分;
        private PkList _棋谱列表;
        /// <summary>
        /// Clock shake stage: 0 is none, 1 is slow shake, 2 is fast shake; it stops 闹钟震动 from
        /// restarting the same stage on every tick.
        /// </summary>
        private int _闹钟阶段;


        /// <summary>
        /// Circles marking found differences, all added under the same key "圈"; 刷新界面 disposes them.
        /// </summary>
        private NameObjectCollection<Sprite> _圈 = new NameObjectCollection<Sprite>();

  
        private StateMechine<GameState> _游戏状态 = new StateMechine<GameState>();
        private int _时间 = 60;
        /// <summary>
        /// Seconds left in the current level; Update subtracts 速度 once per second of game time, and
        /// each wrong click subtracts a penalty.
        /// </summary>
        private int _剩余时间 = 60;
        private int _关卡 = 1;
        private int _每关题目数 = 10;

        /// <summary>
        /// Game time left until the next countdown tick; Update subtracts frame time from it and
        /// adds 1 back when a tick fires, so any leftover fraction carries over.
        /// </summary>
        private float _计时时间 = 1;

        private CourseBoardComponent GameBoard1
        {
            get { return zBoard1; }
        }

        private CourseBoardComponent GameBoard2
        {
            get { return zBoard2; }
        }

        private int 难度
        {
            // Ten levels per difficulty step: levels 1–10 give 1 and 11–20 give 2. Level 0 also
            // gives 1 because integer division truncates toward zero.
            get { return ((_关卡 - 1) / _每关题目数) + 1; }
        }

        private int 速度
        {
            // Difficulty 1 or 2 gives speed 1, and 3 or 4 gives speed 2.
            get { return (难度 + 1) / 2; }
        }

        private int 棋谱棋子数
        {
            // Number of record moves to show: 13 at difficulty 1, capped at 40 from difficulty 10.
            get { return Math.Min(40, 10 + 难度 * 3); }
        }

        private int 不同数量
        {
            // The remaining-difference count lives only in the text box and is parsed back on
            // every read.
            get { return int.Parse(z不同.Text); }
            set { z不同.Text = value.ToString(); }
        }

        public 找不同()
        {
            _游戏状态.Set(GameState.正在初始化);
        }

        /// <summary>
        /// Sets the level to 0 so that the first 继续下一关 call starts at level 1.
        /// </summary>
        private void 初始化数据()
        {
            _闹钟阶段 = 0;
            _时间 = 60;
            _剩余时间 = _时间;
            _关卡 = _得分 = 0;
            不同数量 = 0;
            z开始.Visible = true;
            z继续.Visible = false;
            z暂停.Enabled = false;
            _游戏状态.Set(GameState.正在初始化);
        }


        #region 计时器震动效果

        private void 闹钟震动(int n)
        {
            // Example with difficulty 1, speed 1 and 60 seconds: n=16 gives 18/60=0.3, which
            // enters stage 1; n=10 gives 12/60=0.2, which enters stage 2.
            var rate = (float)(n + 难度 + 速度) / _时间;
            if (rate <= 0.3f && rate > 0.2f)
            {
                _闹钟阶段 = 1;
                // This runs on every tick while in range, so the movers are only attached when the
                // clock has none.
                if (z时间框.z钟.Managements.Count() == 0)
                {
                    new LoopMoveManagerHorizental(
                        comp: z时间框.z钟, deltaX: 3, duration: 0.1f, callback: null);
                    new LoopMoveManagerVertical(
                        comp: z时间框.z钟, deltaY: 3, duration: 0.1f);
                }

            }
            else if (rate <= 0.2f && _闹钟阶段 == 1)
            {
                // Old movers are removed and the clock is put back at its layout position before
                // the faster movers start; otherwise the offsets would pile up.
                z时间框.z钟.ClearManagements();
                z时间框.z钟.V2 = z时间框.z钟.Elm.V2;
                new LoopMoveManagerHorizental(
                    comp: z时间框.z钟, deltaX: 3, duration: 0.08f, callback: null);
                new LoopMoveManagerVertical(
                    comp: z时间框.z钟, deltaY: 3, duration: 0.08f);
                _闹钟阶段 = 2;
            }
        }

        /// <summary>
        /// Stops the shake and restores the clock position; it is called when a level ends or the
        /// game fails.
        /// </summary>
        private void 清理闹钟震动()
        {
            _闹钟阶段 = 0;
            z时间框.z钟.ClearManagements();
            z时间框.z钟.V2 = z时间框.z钟.Elm.V2;
        }
        #endregion

        #region 游戏事件

        /// <summary>
        /// Both boards send clicks here. A point that already matches costs time: at difficulty 1,
        /// 1/2=0 plus speed 1 gives a one-second penalty.
        /// </summary>
        private void GameBoard_ClickOnPoint(XY xy)
        {
            if (_游戏状态 == GameState.游戏中)
            {
                //判定
                if (GameBoard1[xy] == GameBoard2[xy])
                {
                    _剩余时间 -= (难度 / 2 + 速度);
                    return;
                }
                else if (GameBoard1[xy].IsEmpty)
                {
                    GameBoard2.Game.AddMiscNode().AddSetup(xy, ST.空);

                    GameBoard2.Game.Current.AddMark("MA", xy);
                    GameBoard1.Game.Current.AddMark("MA", xy);

                    不同数量 -= 1;
                    创建圆圈(GameBoard1, xy);
                    创建圆圈(GameBoard2, xy);
                }
                else
                {
                    GameBoard2.Game.AddMiscNode().AddSetup(xy, GameBoard1[xy]);

                    GameBoard2.Game.Current.AddMark("GLAD", xy);
                    GameBoard1.Game.Current.AddMark("GLAD", xy);

                    不同数量 -= 1;
                    创建圆圈(GameBoard1, xy);
                    创建圆圈(GameBoard2, xy);
                }

                
                // The next step is delayed by Sleep(1000, ...) so the last circle stays visible
                // before the board changes.
                if (不同数量 == 0)
                {
                    Sleep(1000, On做题完毕);
                }
            }


        }

        /// <summary>
        /// Draws a circle over the point on a board, scaled so the sprite width equals the stone
        /// diameter and placed at the point's top-left corner. It is drawn just below the pause
        /// cover so pausing hides it.
        /// </summary>
        private void 创建圆圈(CourseBoardComponent board, XY xy)
        {
            var ss = Invoker.Create<Sprite>(this, GetElm(RK.GamesPage.找不同, "圈"));

            ss.Scale = board.Rad * board.Scale / (ss.Width / 2f);

            ss.V2 = new PointF(board.X + (board.CX(xy.x) - board.Rad) * board.Scale,
                                  board.Y + (board.CY(xy.y) - board.Rad) * board.Scale);
            ss.DrawOrder = z遮挡.DrawOrder - 1;
            _圈.Add("圈", ss);
        }

        private void On做题完毕()
        {
            清理闹钟震动();
            // Example: 40 seconds left at speed 1 and difficulty 1 adds 200; the score always
            // grows by at least 1.
            _得分 += Math.Max(1, (_剩余时间 * 速度 * 难度 * 5));
            // If time ran out during the delay, the state is 游戏失败 and the game does not advance.
            if (_游戏状态 == GameState.游戏中)
            {
                继续下一关();
            }

        }

        private void 继续下一关()
        {
            // Pausing while the record loads keeps Update and clicks idle until 加载棋谱 sets 游戏中.
            _游戏状态.Set(GameState.暂停游戏);
            _剩余时间 = _时间;
            _关卡 += 1;
            不同数量 = (难度);
            刷新界面();

            var pos = _关卡 - 1;
            // Takes the last digit of pos. Example: level 13 gives pos 12, which gives index 2.
            var 棋谱pos = pos.ToString().Length >= 2 ? int.Parse(pos.ToString().Substring(pos.ToString().Length - 1, 1)) : pos;
            // A fresh record list is fetched at levels 1, 11, 21 and so on, or when none has been
            // loaded yet.
            if ((_关卡 - 1) % 10 == 0 || _棋谱列表 == null)
            {
                加载棋谱数据(new Action<PkList>((PkList list) =>
                {
                    _棋谱列表 = list;
                    加载棋谱(棋谱pos);
                }));
            }
            else
            {
                加载棋谱(棋谱pos);
            }
        }

        private void 加载棋谱(int 棋谱pos)
        {
            // The order matters: the record must be built before differences are planted on it,
            // and play only starts after both.
            初始化棋谱(_棋谱列表.Child(棋谱pos).Attr("Sgf"));
            设置不同点(难度);
            _游戏状态.Set(GameState.游戏中);
        }

        /// <summary>
        /// The state is set first so Update stops counting. Every branch below ends in 结束效果.
        /// </summary>
        private void 游戏失败()
        {
            _游戏状态.Set(GameState.游戏失败);
            清理闹钟震动();
            z暂停.Enabled = false;


            if (WnData.Player.日常任务.当前日常任务("围棋找不同") != null)
            {
                WnData.Player.Run提交日常任务(WnData.Player.日常任务.当前日常任务("围棋找不同"), 结束效果);
            }
            else if (((WnPageBase)Cntr).Task is SchoolTask task)
            {
                task.保存任务完成结果("已完成");
                WnData.Player.Run提交学校任务(task, 结束效果);
            }
            else
            {
                结束效果();
            }
        }

        private void 结束效果()
        {
            // Runs after the failure dialog closes. A score of 10 or more earns the prize for the
            // level reached, with an experience base of 10+难度*5. The message lists two items per
            // line.
            PlayerInfo.失败Dialog.Run(this).Disposed += (a, b) =>
            {
                if (_得分 >= 10)
                {
                    var anyi关 = _关卡;
                    var 弹框消息 = "您获得了以下奖励： " + Environment.NewLine;

                    var tp = PrizeRoot.GetStagePrize(anyi关);

                    tp.Set经验Base(10 + 难度 * 5);

                    for (int i = 0; i < tp.Keys.Count; i++)
                    {
                        弹框消息 += "    " + tp.Keys[i] + "Ｘ" + tp[i];

                        if (i % 2 != 0)
                        {
                            弹框消息 += Environment.NewLine;
                        }
                    }

                    弹框消息 += Environment.NewLine + "点击确定领取奖励";

                    DialogService.Show(弹框消息, () =>
                    {
                        // Data is reset only after the prize has been applied.
                        WnData.Player.Run调整数据(tp, 清理数据);
                    });
                }
                else
                {
                    清理数据();
                }
            };
        }

        private void 清理数据()
        {
            初始化数据();
            刷新界面();

            // Puts both boards back to empty 9x9 boards.
            GameBoard1.Initialize(boardSize: 9);
            GameBoard2.Initialize(boardSize: 9);
        }

        #endregion

        public override void Update()
        {
            base.Update();
            if (_游戏状态 == GameState.游戏中)
            {
                if (_计时时间 <= 0)
                {
                    _计时时间 += 1;
                    _剩余时间 -= 速度;
                    闹钟震动(_剩余时间);
                    if (_剩余时间 <= 0)
                    {
                        游戏失败();
                    }
                }
                else
                {
                    _计时时间 -= Sprite.ElapsedGameSeconds;
                }
            }
        }

        public override void OnDraw(ScrnData sd)
        {
            if (_游戏状态 == GameState.游戏中)
            {
                float sum = _时间;
                var sd_白条 = GameFormBase.GetSd(z时间框.z白条);
                // The white bar width is the share of time elapsed: 45 seconds left of 60 gives
                // 25% of MapWidth.
                sd_白条.Viewport.Width = Gbl.Round(z时间框.z白条.MapWidth * ((sum - _剩余时间) / sum));
            }
            base.OnDraw(sd);
        }

        #region 按钮

        private void 开始游戏()
        {
            z开始.Visible = false;
            z暂停.Enabled = true;
            // The start cost is charged first; the first level only begins in its callback.
            WnData.Player.Run调整数据((Prize)PrizeRoot.Attr("开始消耗"), () =>
            {
                继续下一关();
            });
        }

        private void 暂停游戏()
        {
            _游戏状态.Set(GameState.暂停游戏);
            z暂停.Visible = false;
            z继续.Visible = true;
            z遮挡.Visible = true;
        }

        private void 继续游戏()
        {
            _游戏状态.Set(GameState.游戏中);
            z暂停.Visible = true;
            z继续.Visible = z遮挡.Visible = false;
        }

        #endregion

        #region 完成画面

        public override void Construct(Sprite cntr, PnxElm e)
        {
            Page.Snd.LoadBackground(RK.BackgroundMusic.Emotion);
            base.Construct(cntr, e);
            z遮挡.DrawOrder = 50;
            初始化数据();
            // Both boards share one empty 9x9 game until the first record is loaded.
            Wp_Game game = new Wp_Game();
            game.Info.Size = 9;
            game.Initialize();
            GameBoard1.SetGame(game);
            GameBoard2.SetGame(game);

            初始化事件();
        }

        /// <summary>
        /// Plants num differences on board 1 through setup nodes. A repeated point, or an illegal
        /// stone on an empty point, retries the same slot with i--. An occupied point loses its
        /// stone unless it holds the current standard move.
        /// </summary>
        private void 设置不同点(int num)
        {
            XY[] points = new XY[num];
            for (var i = 0; i < num; i++)
            {
                var xy = new XY(Gbl.Rand(1, 10), Gbl.Rand(1, 10));

                if (points.Contains(xy))
                {
                    i--;
                    continue;
                }
                else
                {
                    points[i] = xy;
                }

                if (GameBoard1.Board[xy].IsEmpty)
                {
                    // The empty point gets a stone of random colour, which must be legal there.
                    var color = Gbl.Rand(2) == 0 ? ST.黑 : ST.白;

                    if (!GameBoard1.Board.CanPlay(xy, color))
                    {
                        i--; continue;
                    }

                    GameBoard1.Game.AddMiscNode().AddSetup(xy, color);
                }
                else
                {
                    if (GameBoard1.Game.Current.IsStandard && GameBoard1.Game.Current.Xy == xy)
                    {
                        i--; continue;
                    }
                    GameBoard1.Game.AddMiscNode().AddSetup(xy, ST.空);
                }
            }
        }

        private void 初始化棋谱(string sgf)
        {
            // The same SGF is parsed twice so the two boards get independent games that start
            // identical.
            Wd_Game Game1 = SgfHelper.ParseGame<Wd_Game>(sgf),
                Game2 = SgfHelper.ParseGame<Wd_Game>(sgf);

            GameBoard1.SetGame(Game1);
            GameBoard2.SetGame(Game2);

            Game1.BoardSequence = BoardSequenceType.不显示;
            Game2.BoardSequence = BoardSequenceType.不显示;

            Game1.RaiseCurrentChanged(CurrentChangedType.Reset, null);
            Game2.RaiseCurrentChanged(CurrentChangedType.Reset, null);

            // Steps both games through the record. If the record runs short, it adds random legal
            // moves of the next colour to both games.
            for (int i = 0; i < 棋谱棋子数; i++)
            {
                if (Game1.HasNext)
                {
                    Game1.MoveNext();
                    Game2.MoveNext();
                }
                else
                {
                    XY xy;
                    do
                    {
                        xy = new XY(Gbl.Rand(1, 10), Gbl.Rand(1, 10));
                    } while (!GameBoard1.Board.CanPlay(xy, (ST)Game1.NextColor));
                    Game1.AddStandardNode(xy);
                    Game2.AddStandardNode(xy);
                }
            }
            // Moves past the shown position are deleted so both games end here.
            Game1.删除后续着手();
            Game2.删除后续着手();
        }

        /// <summary>
        /// Fetches the record list from the server. On error it offers a retry, which calls this
        /// again with the same callback; declining returns to the menu.
        /// </summary>
        private void 加载棋谱数据(Action<PkList> callback)
        {
            WnData.So.Query获取找不同游戏棋谱(
                rv => { callback(rv.Sgf); },
                err =>
                {
                    DialogService.ShowYesNo("由于网络原因，暂时无法连接对弈平台进行游戏，是否重试？", answerYes =>
                    {
                        if (answerYes)
                        {
                            加载棋谱数据(callback);
                        }
                        else
                        {
                            PageStarter.Start(PageType.Menu, null);
                        }
                    });
                });
        }

        private void 初始化事件()
        {
            z退出.Click += a => { PageStarter.Start(PageType.Menu, null); };
            z开始.Click += a => { 显示初始对话框(); };
            z继续.Click += a => { 继续游戏(); };
            z暂停.Click += a => { 暂停游戏(); };

            GameBoard1.ClickOnPoint += GameBoard_ClickOnPoint;
            GameBoard2.ClickOnPoint += GameBoard_ClickOnPoint;
        }

        /// <summary>
        /// Confirms the start and shows the start cost. Declining returns to the menu.
        /// </summary>
        private void 显示初始对话框()
        {
            var str = "欢迎来到《围棋趣味找不同》" + Environment.NewLine;
            str += "在本游戏中，您挑战关卡越高，获得金币数量越多。更有机会获得宝贵的钻石！" + Environment.NewLine;
            str += "注意：开始游戏将扣除您 " + new Prize(PrizeRoot.Attr("开始消耗")).ToString_扣除值文本();
            str += "。" + Environment.NewLine + Environment.NewLine;
            str += "确定开始游戏吗？";

            DialogService.ShowYesNo(str, answerYes =>
            {
                if (answerYes)
                {
                    开始游戏();
                }
                else
                {
                    PageStarter.Start(PageType.Menu, null);
                }
            });
        }

        /// <summary>
        /// Resets level and score text and refills the time bar. It also disposes each circle in
        /// _圈.
        /// </summary>
        private void 刷新界面()
        {
            z关卡.Text = _关卡.ToString();
            z得分.Text = _得分.ToString();

            var sd_白条 = GameFormBase.GetSd(z时间框.z白条);
            sd_白条.Viewport.Width = z时间框.z白条.MapWidth;

            foreach (Sprite item in _圈)
            {
                item.Dispose();
            }
        }

        #endregion
    }
}
