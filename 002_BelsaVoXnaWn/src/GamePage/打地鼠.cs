/*
 * Whack-a-mole played on a 9-line Go board. Update counts down 计时时间 and spawns pieces, each a
 * board stone plus an animal sprite named "animal:xy" and kept in xyList and 头像List under that
 * name. A piece ends either by a board click in GameBoard_ClickOnPoint or by the delayed check in
 * 撤销棋子头像, which treats it as escaped. Score, level, hits, misses and escapes live as TextBox text
 * and are parsed back on each read, and their setters chain into level-ups and lives. Losing the
 * last life runs 失败, task submission, the reward dialog and finally 初始化数据 for a fresh round.
 */
namespace BelsaVo.Xna.Wn.GamePage {
    using BelsaVo.Wq.Wp;
    using BelsaVo.Wq;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Drawing;
    
    public class 打地鼠 : Canvas, IInitializeItems {

        public Sprite z背景;
        public GameBoard zBoard;
        public Sprite z玩法;
        public Sprite z介绍;
        public Button z继续;
        public Button z暂停;
        public Button z开始;
        public Button z退出;
        public Sprite z总得分;
        public TextBox z得分;
        public Sprite z当前关;
        public TextBox z关卡;
        public 锤子StateCanvas z锤子;
        public Sprite z遮挡;
        public 生命值Canvas z生命值;
        public Sprite z游戏数据;
        public TextBox z逃跑;
        public TextBox z失误;
        public TextBox z命中;
        /// <summary>
        /// Holds the life icons, which the 生命值 setter shows or hides by index in Items.
        /// </summary>
        public class 生命值Canvas : Canvas, IInitializeItems {
            public Sprite z图层171副本13;
            public Sprite z图层171副本12;
            public Sprite z图层171副本9;
            public Sprite z图层171副本10;
            public Sprite z图层171副本11;

            public void InitializeItems() {
                this.z图层171副本13 = Invoker.Create<Sprite>(this, 	Elm.Child("图层171副本13"));
                this.z图层171副本12 = Invoker.Create<Sprite>(this, 	Elm.Child("图层171副本12"));
                this.z图层171副本9 = Invoker.Create<Sprite>(this, 	Elm.Child("图层171副本9"));
                this.z图层171副本10 = Invoker.Create<Sprite>(this, 	Elm.Child("图层171副本10"));
                this.z图层171副本11 = Invoker.Create<Sprite>(this, 	Elm.Child("图层171副本11"));
            }
        }
        public void InitializeItems() {
            this.z背景 = Invoker.Create<Sprite>(this, 	Elm.Child("背景"));
            this.zBoard = Invoker.Create<GameBoard>(this, 	Elm.Child("Board"));
            this.z玩法 = Invoker.Create<Sprite>(this, 	Elm.Child("玩法"));
            this.z介绍 = Invoker.Create<Sprite>(this, 	Elm.Child("介绍"));
            this.z继续 = Invoker.Create<Button>(this, 	Elm.Child("继续"));
            this.z暂停 = Invoker.Create<Button>(this, 	Elm.Child("暂停"));
            this.z开始 = Invoker.Create<Button>(this, 	Elm.Child("开始"));
            this.z退出 = Invoker.Create<Button>(this, 	Elm.Child("退出"));
            this.z总得分 = Invoker.Create<Sprite>(this, 	Elm.Child("总得分"));
            this.z得分 = Invoker.Create<TextBox>(this, 	Elm.Child("得分"));
            this.z当前关 = Invoker.Create<Sprite>(this, 	Elm.Child("当前关"));
            this.z关卡 = Invoker.Create<TextBox>(this, 	Elm.Child("关卡"));
            this.z锤子 = Invoker.Create<锤子StateCanvas>(this, 	Elm.Child("锤子"));
            this.z遮挡 = Invoker.Create<Sprite>(this, 	Elm.Child("遮挡"));
            this.z生命值 = Invoker.Create<生命值Canvas>(this, 	Elm.Child("生命值"));
            this.z游戏数据 = Invoker.Create<Sprite>(this, 	Elm.Child("游戏数据"));
            this.z逃跑 = Invoker.Create<TextBox>(this, 	Elm.Child("逃跑"));
            this.z失误 = Invoker.Create<TextBox>(this, 	Elm.Child("失误"));
            this.z命中 = Invoker.Create<TextBox>(this, 	Elm.Child("命中"));
        }



        public enum 锤子State {
            下,
            上,
        }
        /// <summary>
        /// The getter parses base.Status, so the base string must match a 锤子State name.
        /// </summary>
        public class 锤子StateCanvas : StateCanvas {
            public new 锤子State Status {
                get{return Parser.ToEnum<锤子State>(base.Status);}
                set{base.Status = value.ToString();}
            }
        }
        
        private int _生命值;
        private bool 暂停;
        /// <summary>
        /// Seconds a piece stays before it escapes. Integer division makes (关卡 - 1) / 3 step:
        /// levels 1 to 3 give 2.5, level 4 gives 2.0, and level 10 and above gives the 1.0 floor.
        /// </summary>
        private float 出现速度 {
            get {
                return Math.Max(2.5f - (关卡 - 1) / 3 * 0.5f, 1.0f);
            }
        }
        /// <summary>
        /// Seconds between spawn attempts, 0.05 less per level with a 0.5 floor: level 1 gives
        /// 0.95, and level 10 and above gives 0.5.
        /// </summary>
        private float 出现间隔 {
            get {
                return Math.Max(1.0f - 关卡 * 0.05f, 0.5f);
            }
        }
        
        private int 生命值 {
            get {
                return _生命值;
            }
            set {
                // A gain shows the icon at Count - value and a loss hides the icon at Count - 1 -
                // value. With five Items, going from 5 to 4 hides index 0, 4 to 3 hides index 1,
                // and 3 to 4 shows index 1 again. The choice reads the old _生命值, so this must run
                // before the backing field is written.
                z生命值.Items[value > _生命值? z生命值.Items.Count - value : -value + z生命值.Items.Count - 1].Visible = _生命值 > value? false : true;
                _生命值 = value;
            }
        }
        
        /// <summary>
        /// The level is stored only as z关卡.Text and parsed on every read.
        /// </summary>
        private int 关卡 {
            get {
                return int.Parse(z关卡.Text);
            }
            set {
                z关卡.Text = value.ToString();
                // Every level that is a multiple of 3 grants a life while below 5; this reads 关卡
                // back from the text just written.
                if(关卡 % 3 == 0 && 生命值 < 5) {
                    生命值 += 1;
                }
            }
        }
        
        private int 得分 {
            get {
                return int.Parse(z得分.Text);
            }
            set {
                z得分.Text = value.ToString();
            }
        }
        /// <summary>
        /// Gives 1 at level 1, 2 at level 2, 3 at level 5 and 11 from level 20 on; it serves as the
        /// score multiplier and in the experience base.
        /// </summary>
        private int 难度 {
            get {
                return 1 + Math.Min(关卡 / 2, 10);
            }
        }
        /// <summary>
        /// Same formula as 难度: the most pieces allowed on the board at once.
        /// </summary>
        private int 出现数量 {
            get {
                return 1 + Math.Min(关卡 / 2, 10);
            }
        }

        private int 命中 {
            get {
                return int.Parse(z命中.Text);
            }
            set {
                z命中.Text = value.ToString();
                // Only during play does a change recount resolved pieces, which can advance the
                // level through 每关怪物数.
                if(游戏状态 == GameState.游戏中) {
                    每关怪物数 = 命中 + 失误 + 逃跑;
                }
            }
        }
        private int 失误 {
            get {
                return int.Parse(z失误.Text);
            }
            set {
                z失误.Text = value.ToString();
                if(游戏状态 == GameState.游戏中) {
                    每关怪物数 = 命中 + 失误 + 逃跑;
                }
            }
        }
        private int 逃跑 {
            get {
                return int.Parse(z逃跑.Text);
            }
            set {
                z逃跑.Text = value.ToString();
                if(游戏状态 == GameState.游戏中) {
                    每关怪物数 = 命中 + 失误 + 逃跑;
                }
            }
        }

        private int _每关怪物数;
        /// <summary>
        /// Counts resolved pieces (hits, misses, escapes) in the run; each non-zero multiple of 15,
        /// such as the 15th and 30th, raises 关卡 by one. A harmless animal that escapes changes none
        /// of the three counters, so it is not counted.
        /// </summary>
        private int 每关怪物数 {
            get {
                return _每关怪物数;
            }
            set {
                _每关怪物数 = value;
                if (_每关怪物数 % 15 == 0 && _每关怪物数 != 0) {
                    关卡 += 1;
                }
            }
        }

        /// <summary>
        /// One state shared by the click handler, the escape timers and Update; each checks it
        /// before acting.
        /// </summary>
        private StateMechine<GameState> 游戏状态 = new StateMechine<GameState>();
        
        private int 得分倍数 {
            get {
                return 难度;
            }
        }
        private GameBoard GameBoard {
            get {
                return zBoard;
            }
        }
        /// <summary>
        /// Its 开始消耗 attribute is shown in the start dialog and charged in 开始游戏, and GetStagePrize
        /// supplies the end reward.
        /// </summary>
        private PrizeElm prizeRoot = WnData.PrizeRoot.Child("小游戏-打地鼠");

        /// <summary>
        /// z遮挡 is used only after base.Construct. 初始化事件 sets the state to 正在初始化 before 初始化数据 runs
        /// the counter setters.
        /// </summary>
        public override void Construct(Sprite cntr, PnxElm e) {
            this.Page.Snd.LoadBackground(RK.BackgroundMusic.Emotion);
            base.Construct(cntr, e);
            this.z遮挡.DrawOrder = 50;

            初始化事件();
            初始化数据();
        }
        private void 初始化事件() {
            z退出.Click += a => {
                GameBoard.隐藏鼠标 = false;
                PageStarter.Start(PageType.Menu, null);
            };
            z开始.Click += a => {
                显示初始对话框();
            };
            z继续.Click += a => {
                继续游戏();
            };
            z暂停.Click += a => {
                暂停游戏();
            };
            // Changed is subscribed after this Set, so that first transition does not reach
            // 游戏状态_Changed.
            游戏状态.Set(GameState.正在初始化);
            GameBoard.ClickOnPoint += this.GameBoard_ClickOnPoint;
            游戏状态.Changed += 游戏状态_Changed;
            
        }

        private void 游戏状态_Changed(GameState arg1, GameState arg2) {
        }
        private void 开始游戏() {
            // Play begins only in the Run调整数据 callback, after the start cost is charged; the start
            // button is hidden at once.
            WnData.Player.Run调整数据(new Prize(prizeRoot.Attr("开始消耗")), 继续下一关);
            z开始.Visible = false;
        }
        private void 继续下一关() {
            // Entering play resets the countdown, so the first piece appears one interval later.
            游戏状态.Set(GameState.游戏中);
            暂停 = false;
            z暂停.Enabled = true;
            计时时间 = 出现间隔;
        }

        /// <summary>
        /// Yes starts the game; no goes back to the menu.
        /// </summary>
        private void 显示初始对话框() {
            string tipText = "欢迎来到《围棋保卫战》" + Environment.NewLine;
            tipText += "在本游戏中，您挑战关卡越高，获得金币数量越多。更有机会获得宝贵的钻石！" + Environment.NewLine;
            tipText += "注意：开始游戏将扣除您 " + (new Prize(prizeRoot.Attr("开始消耗"))).ToString_扣除值文本() + "。";
            tipText += Environment.NewLine + Environment.NewLine;
            tipText += "确定开始游戏吗？";
            DialogService.ShowYesNo(tipText, answerYes => {
                if(answerYes) {
                    开始游戏();
                } else {
                    PageStarter.Start(PageType.Menu, null);
                }
            });
        }
        private void 暂停游戏() {
            // Pieces stay on the board while paused: Update stops spawning, and 撤销棋子头像 re-arms
            // their timers.
            游戏状态.Set(GameState.暂停游戏);
            z暂停.Visible = false;
            z继续.Visible = z遮挡.Visible = true;
        }
        private void 继续游戏() {
            游戏状态.Set(GameState.游戏中);
            z暂停.Visible = true;
            z继续.Visible = z遮挡.Visible = false;
        }
        /// <summary>
        /// An empty point is ignored. The piece is found by reverse lookup of the point in xyList;
        /// positive animals score a hit and negative ones count as a miss. The stone, both list
        /// entries and the sprite are then removed, so the pending escape check finds nothing.
        /// </summary>
        private void GameBoard_ClickOnPoint(XY xy) {
            string name = null;
            if (判断是否击中(xy)) {
                name = xyList.ValueToKey(xy);
                if (判断击中(name) > 0) {
                    奖励(name);
                } else {
                    惩罚();
                }
                GameBoard.Game.AddMiscNode().AddSetup(xy, ST.空);
                xyList.Remove(name);
                头像List[name].Dispose();
                头像List.Remove(name);
            }
        }
        /// <summary>
        /// Every third miss, and separately every third escape, costs a life: 失误 going from 2 to 3
        /// drops a life and 3 to 4 does not. Once lives reach 0 further penalties return early, so
        /// 失败 is not reached again.
        /// </summary>
        private void 惩罚(bool is逃走 = false) {
            if (生命值 == 0) return;
            if (!is逃走) {
                失误 += 1;
                if (失误 > 0 && 失误 % 3 == 0) {
                    生命值 -= 1;
                }
            } else {
                逃跑 += 1;
                if (逃跑 > 0 && 逃跑 % 3 == 0) {
                    生命值 -= 1;
                }
            }
            if (生命值 == 0) {
                失败();
            }
        }
        /// <summary>
        /// One of three paths reaches 结束效果: after submitting the current 围棋保卫战 daily task, after
        /// saving and submitting a SchoolTask held by the container page, or directly.
        /// </summary>
        private void 失败() {
            游戏状态.Set(GameState.游戏失败);
            z暂停.Enabled = false;
            if (WnData.Player.日常任务.当前日常任务("围棋保卫战") != null) {
                WnData.Player.Run提交日常任务(WnData.Player.日常任务.当前日常任务("围棋保卫战"), 结束效果);
                return;
            }
            SchoolTask task = ((WnPageBase)this.Cntr).Task as SchoolTask;
            if (task != null) {
                task.保存任务完成结果("已完成");
                WnData.Player.Run提交学校任务(task, 结束效果);
                return;
            }
            结束效果();
        }
        /// <summary>
        /// Runs after the failure dialog is disposed. A score of 10 or more earns the stage prize
        /// for the reached level with experience base 10 + 难度 * 5 (level 5: 难度 3, base 25), listed
        /// two entries per line. Data is reset only after the prize is applied, or at once below 10
        /// points.
        /// </summary>
        private void 结束效果() {
            PlayerInfo.失败Dialog.Run(this).Disposed += (a, b) => {
                string tipText;
                int i;
                if(得分 >= 10) {
                    tipText = "您获得了以下奖励： " + Environment.NewLine;
                    var p = prizeRoot.GetStagePrize(关卡);
                    p.Set经验Base(10 + 难度 * 5);
                    for(i = 0; i < p.Keys.Count; i++) {
                        tipText += "    " + p.Keys[i] + "Ｘ" + p[i];
                        if(i % 2 != 0) {
                            tipText += Environment.NewLine;
                        }
                    }
                    tipText += Environment.NewLine + "点击确定领取奖励";
                    DialogService.Show(tipText, () => {
                        WnData.Player.Run调整数据(p, 初始化数据);
                    });
                } else {
                    初始化数据();
                }
                
            };
        }
        /// <summary>
        /// Score grows by the animal's value times 得分倍数: a 鳄鱼 (5) at level 5, multiplier 3, adds
        /// 15.
        /// </summary>
        private void 奖励(string name) {
            int value = (int)Enum.Parse(typeof(头像得分), name.Split(':')[0]);
            得分 += value * 得分倍数;
            命中 += 1;
        }
        /// <summary>
        /// A scoring animal that escapes is a penalty, while a negative one adds its absolute value
        /// times the multiplier: a 小狗 escaping at level 1 adds 2.
        /// </summary>
        private void 判断逃跑(string name) {
            int value = (int)Enum.Parse(typeof(头像得分), name.Split(':')[0]);
            if (value > 0) {
                惩罚(is逃走: true);
            } else {
                得分 += Math.Abs(value) * 得分倍数;
            }
        }

        /// <summary>
        /// Builds a fresh 9-line board and resets lives, level, counters and timer, with 计时时间
        /// taking the level-1 interval of 0.95. It then shows all icons, disposes sprites, clears
        /// both lists and the board setups, and restores the start button.
        /// </summary>
        private void 初始化数据() {
            var game = new Game();
            game.Info.Size = 9;
            game.Initialize();
            game.BoardSequence = BoardSequenceType.不显示;
            GameBoard.SetGame(game);
            
            生命值 = 5;
            关卡 = 1;
            得分 = 命中 = 失误 = 逃跑 = 0;
            计时时间 = 出现间隔;
            
            foreach(var item in z生命值.Items) {
                item.Visible = true;
            }
            foreach(Sprite sprite in 头像List) {
                sprite.Dispose();
            }
            头像List.Clear();
            xyList.Clear();

            if (GameBoard.Game != null) {
                GameBoard.Game.Current.Setups.Clear();
            }
            
            z开始.Visible = true;
            z继续.Visible = false;
            z暂停.Enabled = false;

            游戏状态.Set(GameState.正在初始化);
        }

        /// <summary>
        /// A click counts only on a point that holds a stone, which live pieces place.
        /// </summary>
        private bool 判断是否击中(XY xy) {
            if (GameBoard.Board[xy].IsEmpty) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Seconds left until the next spawn attempt.
        /// </summary>
        private float 计时时间;

        /// <summary>
        /// Adds at most one piece per call and none once 出现数量 are live. An occupied point makes it
        /// retry at a new random point; the escape timer gets the name that 添加棋子头像 fills in through
        /// ref.
        /// </summary>
        private void 设置棋子位置() {
            if(头像List.Count >= 出现数量) {
                return;
            }
            string name = null;
            XY xy = new XY(Gbl.Rand(1, 10), Gbl.Rand(1, 10));
            if (xyList.Contains(xy)) {
                设置棋子位置();
            } else {
                添加棋子头像(ref name, ref xy);
                撤销棋子头像(name, xy);
            }
        }
        private void 撤销棋子头像(string name, XY xy) {
            // The delay is read each time the timer is armed, so it follows the level at that
            // moment. An escaped piece leaves the board and both lists before 判断逃跑 scores it.
            Sleep((int)(出现速度 * 1000), () => {
                // Pieces hit first, or cleared by a reset, are skipped. While paused, the timer
                // is scheduled again so the piece can still escape after play resumes.
                if (游戏状态 == GameState.暂停游戏 && 头像List.ContainsKey(name)) {
                    撤销棋子头像(name, xy);
                    return;
                }
                if (游戏状态 == GameState.游戏中 && 头像List.ContainsKey(name)) {
                    头像List[name].Dispose();
                    头像List.Remove(name);
                    GameBoard.Game.AddMiscNode().AddSetup(xy, ST.空);
                    if (xyList.ContainsKey(name)) {
                        xyList.Remove(name);
                        判断逃跑(name);
                    }
                }
            });
        }
        /// <summary>
        /// Outside play or on an occupied point nothing is placed and name stays unset.
        /// </summary>
        private void 添加棋子头像(ref string name, ref XY xy) {
            if (游戏状态 != GameState.游戏中) {
                return;
            }
            if (GameBoard.Board[xy].IsEmpty) {
                // A random black or white stone marks the point so clicks and later spawns see it
                // as taken.
                ST st = Gbl.Rand(2) == 0 ? ST.黑 : ST.白;
                GameBoard.Game.AddMiscNode().AddSetup(xy, st);
                name = 生成头像ID(xy);
                添加头像(name, xy);
                xyList.Add(name, xy);
            }
        }
        private enum 头像得分 {
            犀牛 = -1,
            小狗 = -2,
            小象 = -3,
            小兔 = -4,
            小猴 = -5,
            小鹿 = -6,
            吸血虫 = 1,
            鹰怪 = 2,
            大灰狼 = 3,
            蚂蚁 = 4,
            鳄鱼 = 5,
            老虎 = 6,
        }

        /// <summary>
        /// The sign of the animal's value, taken from the part before ':', decides reward or
        /// penalty.
        /// </summary>
        private int 判断击中(string name) {
            return (int)Enum.Parse(typeof(头像得分), name.Split(':')[0]);
        }

        /// <summary>
        /// Both collections are keyed by the same piece name; xyList also gives the reverse lookup
        /// from a clicked point.
        /// </summary>
        NameObjectCollection<XY> xyList = new NameObjectCollection<XY>();
        NameObjectCollection<Sprite> 头像List = new NameObjectCollection<Sprite>();

        private void 添加头像(string name, XY xy) {
            Sprite img = Invoker.Create<Sprite>(this, GetElm(RK.GamesPage.打地鼠, name.Split(':')[0]));
            // Uses the smaller ratio of the board's current size to its designed Board size, then
            // centers the sprite on the point's screen position.
            img.Scale = Math.Min(GameBoard.Height / GetElm(RK.GamesPage.打地鼠, "Board").Size("Size").Height, GameBoard.Width / GetElm(RK.GamesPage.打地鼠, "Board").Size("Size").Width);
            img.V2 = new PointF(GameBoard.X + GameBoard.CX(xy.x) - img.MapWidth / 2, GameBoard.Y + GameBoard.CY(xy.y) - img.MapHeight / 2);
            头像List.Add(name, img);
        }
        private string 生成头像ID(XY xy) {
            int total = Enum.GetNames(typeof(头像得分)).Length;
            // With 12 names total / 2 is 6, so the draws are bounded by -6 and 6 like the enum
            // values. A first draw of at most 3 picks the negative range, otherwise the positive
            // range. The name is the animal, ':' and the point.
            int v = Gbl.Rand(1, 11) <= 3 ? Gbl.Rand(-total / 2, 0) : Gbl.Rand(1, total / 2 + 1);
            // No animal has value 0, so a zero is redrawn across the whole range.
            while (v == 0) {
                v = Gbl.Rand(-total / 2, total / 2 + 1);
            }
            return Enum.GetName(typeof(头像得分), v) + ":" + xy.ToString();
        }

        /// <summary>
        /// While in play the countdown drops by frame time; at zero one interval is added back,
        /// keeping the overshoot: with 0.95 and a timer at -0.02 the next wait is 0.93. The hammer
        /// is updated every frame.
        /// </summary>
        public override void Update() {
            base.Update();
            if(游戏状态 == GameState.游戏中) {
                if(计时时间 <= 0) {
                    计时时间 += 出现间隔;
                    设置棋子位置();
                } else {
                    计时时间 -= ElapsedGameSeconds;
                }
            }
            设置锤子状态();
        }
        public override void OnClick() {
        }
        /// <summary>
        /// Draws the hammer at DrawOrder 910 centered on the cursor, only in play and while the
        /// mouse is over the board; a press or touch plays the hit sound and shows 下, otherwise 上.
        /// </summary>
        private void 设置锤子状态() {
            if (暂停 == true) {
                return;
            }
            if (游戏状态 != GameState.游戏中) {
                return;
            }
            z锤子.DrawOrder = 910;
            z锤子.V2 = GetCursorV2().Minus(z锤子.Width / 2, z锤子.Height / 2);
            z锤子.Visible = GameBoard.MouseOn;
            if (z锤子.Visible) {
                if(Cursor.IsPressed || Cursor.IsTouchDown) {
                    if(游戏状态 == GameState.游戏中) {
                        this.Page.Snd.Effect.敲击();

                    }
                    z锤子.Status = 锤子State.下;
                } else {
                    z锤子.Status = 锤子State.上;
                }
            }
        }
    }
}
