/*
 * Keeps an on-screen player status panel (name, avatar, level, rank, coins, diamonds) in step with
 * WnData.Player and plays the reward effects when that data changes. Construct subscribes to the
 * player's PrizeDataChanged and DependDataChanged events, fills the panel from the player, and
 * parks it above the screen. The handlers then walk each changed stat in a fixed order. For each
 * one they slide the panel in, optionally fly an icon out of the task dialog, float a delta label,
 * write the new value after 500 ms, and continue the chain once the label is disposed. Private
 * backing fields hold the values currently shown, so every delta is the player's live value minus
 * the displayed one. Update hides the panel when a stored deadline passes, and nested dialog
 * classes draw the task-complete, level-up, failure and gift effects.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using BelsaVo.Wq;
using System.Linq;
using kolib = BelsaVo.Xna;

namespace BelsaVo.Xna.Wn
{
    public class PlayerInfo : kolib.Canvas, kolib.IInitializeItems
    {
        public 角色数据框Canvas z角色数据框;

        public void InitializeItems()
        {
            // Every status setter below writes into z角色数据框, so this child must exist before any of
            // them runs.
            z角色数据框 = Invoker.Create<角色数据框Canvas>(this, Elm.Child("角色数据框"));
        }

        /// <summary>
        /// Game-time second at which Update slides the panel out; float.MaxValue means no hide is
        /// pending.
        /// </summary>
        private float AutoHideSecond角色栏 = float.MaxValue;

        #region Status

        /// <summary>
        /// These hold what the panel currently displays, not the live player data; each adjustment
        /// method takes its delta against them and only catches up after its label has shown.
        /// </summary>
        private int _等级;
        private int _等级分;
        private int _金币;
        private int _经验;
        private int _钻石;

        private int 等级
        {
            get { return _等级; }
            set
            {
                _等级 = value;
                z角色数据框.z等级.Text = 等级.ToString();
            }
        }

        private int 等级分
        {
            get { return _等级分; }
            set
            {
                _等级分 = value;
                // A null DispMsg falls back to "学员". The last character becomes the unit text box
                // and the rest the rank text, so "学员" shows "学" with unit "员". A non-null DispMsg
                // must be at least one character long, or the Substring calls throw.
                var rankText = Rank.From等级分(_等级分).DispMsg ?? "学员";
                var rankName = rankText.Substring(0, rankText.Length - 1);
                var rankSuffix = rankText.Substring(rankText.Length - 1, 1);

                z角色数据框.z棋力.Text = rankName;
                z角色数据框.z棋力单位.Text = rankSuffix;
            }
        }

        private int 金币
        {
            get { return _金币; }
            set
            {
                _金币 = value;
                z角色数据框.z金币.Text = 金币.ToString();
            }
        }

        private int 经验
        {
            get { return _经验; }
            set
            {
                // Experience has no text box of its own; it appears only through the floating
                // "exp" labels.
                _经验 = value;
            }
        }

        private int 钻石
        {
            get { return _钻石; }
            set
            {
                _钻石 = value;
                z角色数据框.z钻石.Text = 钻石.ToString();
            }
        }
        #endregion

        #region 角色数据框动画

        /// <summary>
        /// Counts as visible whenever the bottom edge lies below the top of the screen. Both the
        /// hidden spot used by Animate角色栏 (-Height) and the one used by Show角色栏 (-MapHeight) are
        /// meant to fail this test.
        /// </summary>
        private bool Is角色数据框Visible => z角色数据框.Y > -z角色数据框.Height;

        #endregion

        #region Construct
        public override void Construct(kolib.Sprite cntr, PnxElm e)
        {
            // The passed container is ignored; the panel always attaches to GameForm.Screen.
            base.Construct(GameForm.Screen, e);

            // The two OnDataChanged overloads are chosen by each event's delegate type: the Prize
            // one for prize changes and the NameList one for dependent-data changes.
            WnData.Player.PrizeDataChanged += OnDataChanged;
            WnData.Player.DependDataChanged += OnDataChanged;
            // Runs through the setters, so every text box is written once and the stored values
            // match the player's, leaving later deltas at zero until real changes arrive.
            初始化数据(WnData.Player);

            // Starts parked off screen without animation; it only appears when a change is
            // animated.
            Show角色栏(false);

            // Detaches both handlers on disposal so the player object stops calling into a
            // disposed panel.
            Disposed += (a, b) =>
            {
                WnData.Player.PrizeDataChanged -= OnDataChanged;
                WnData.Player.DependDataChanged -= OnDataChanged;
            };

            z角色数据框.z信息.Click += delegate(kolib.Sprite a)
            {
                // Opens the info dialog at the centre of the info button, its position plus its
                // centre offset.
                new MainPage.InfoDialog(z角色数据框.z信息.V2.Add(z角色数据框.z信息.CenterPoint));
            };
        }

        private void 初始化数据(PlayerData player)
        {
            z角色数据框.z姓名.Text = WnData.Player.Name;
            z角色数据框.z角色头像.Status = WnData.Player.User.IsMale ? 角色数据框Canvas.角色头像State.男 : 角色数据框Canvas.角色头像State.女;
            等级 = player.等级;
            金币 = player.金币;
            经验 = player.经验;
            钻石 = player.钻石;
            等级分 = player.User.等级分;
        }

        public override void Update()
        {
            base.Update();

            // Fires the hide once, then clears the deadline so later frames do nothing until a new
            // show sets it again.
            if (kolib.Sprite.TotalGameSeconds >= AutoHideSecond角色栏)
            {
                Animate角色栏(false);
                AutoHideSecond角色栏 = float.MaxValue;
            }
        }
        #endregion

        #region Public Animation
        /// <summary>
        /// If the panel is already up, the callback runs at once and the existing hide deadline is
        /// kept. Otherwise it slides in and hides 5 s from now; for example, shown at 12.0 s,
        /// Update hides it once TotalGameSeconds reaches 17.0.
        /// </summary>
        private void Show角色栏Core(Action callback)
        {
            if (Is角色数据框Visible)
            {
                callback.Call();
                return;
            }
            Animate角色栏(callback: callback);
            AutoHideSecond角色栏 = kolib.Sprite.TotalGameSeconds + 5;
        }

        /// <summary>
        /// Jumps straight to a position with no animation. Shown restores the layout position from
        /// Elm.V2; hidden keeps X and puts the panel one MapHeight above the top edge.
        /// </summary>
        public void Show角色栏(bool shown = true)
        {
            if (shown)
            {
                z角色数据框.V2 = z角色数据框.Elm.V2;
                return;
            }
            z角色数据框.V2 = new PointF(z角色数据框.X, -z角色数据框.MapHeight);
        }

        /// <summary>
        /// Does nothing but run the callback when the panel is already in the requested state.
        /// Showing moves it down by its own Height from where it stands over 0.3 s, so it assumes
        /// the panel starts from the hidden spot. Showing raises DrawOrder to 800 and hiding drops
        /// it back to 10 after the 0.2 s slide.
        /// </summary>
        public void Animate角色栏(bool shown = true, Action callback = null)
        {
            if (Is角色数据框Visible == shown)
            {
                callback.Call();
                return;
            }
            if (shown)
            {
                z角色数据框.Visible = true;
                DrawOrder = 800;
                z角色数据框.MoveTo(z角色数据框.V2.Add(0, z角色数据框.Height), 0.3f, callback);
                return;
            }
            z角色数据框.MoveTo(new PointF(z角色数据框.X, -z角色数据框.Height), 0.2f, () =>
            {
                z角色数据框.Visible = false;
                DrawOrder = 10;
                callback.Call();
            });
        }
        #endregion

        #region Private Animation
        #region 显示角色栏Core

        /// <summary>
        /// Shared by all adjustment steps of one prize. Each step flies its icon out of the dialog
        /// only while the dialog is alive and not yet disposed.
        /// </summary>
        private 完成任务Dialog 完成任务对话框 { get; set; }

        /// <summary>
        /// A null prize just continues. During a task submission the task-complete dialog drops in
        /// first, and the stat chain starts from its Run callback, after its intro effects and a 2
        /// s pause.
        /// </summary>
        private void OnDataChanged(Prize prize, Action callback)
        {
            if (prize == null)
            {
                callback.Call();
                return;
            }
            if (Global.Is提交日常任务 || Global.Is提交任务)
            {
                完成任务对话框 = new 完成任务Dialog(this);
                完成任务对话框.Run(() => OnDataChanged奖励(prize, callback));
            }
            else
            {
                OnDataChanged奖励(prize, callback);
            }
        }

        /// <summary>
        /// Each Gbl.ConditionCall receives a prize flag, the matching adjustment method and the
        /// rest of the chain as its continuation. Experience therefore runs last, after rank
        /// points, coins and diamonds, and only then is the task dialog disposed and the caller's
        /// callback run.
        /// </summary>
        private void OnDataChanged奖励(Prize prize, Action callback)
        {
            // 计算等级分放在最前面，如果变升级则优先放在经验之前
            Gbl.ConditionCall(prize.Has等级分, OnDataChanged调整等级分, () =>
            {
                Gbl.ConditionCall(prize.Has金币, OnDataChanged调整金币, () =>
                {
                    Gbl.ConditionCall(prize.Has钻石, OnDataChanged调整钻石, () =>
                    {
                        Gbl.ConditionCall(prize.Has经验, OnDataChanged调整经验, () =>
                        {
                            if (完成任务对话框 != null)
                            {
                                完成任务对话框.Dispose();
                            }
                            callback.Call();
                        });
                    });
                });
            });
        }

        private void OnDataChanged(NameList Depend, Action callback)
        {
            // Only the "金币" and "钻石" keys are looked at, coins before diamonds; any other key in
            // the list is ignored.
            Gbl.ConditionCall(Depend.ContainsKey("金币"), OnDataChanged调整金币, () => Gbl.ConditionCall(Depend.ContainsKey("钻石"), OnDataChanged调整钻石, callback));
        }

        private void OnDataChanged调整金币(Action callback)
        {
            // Live minus shown; a zero delta skips the step without showing the panel. For
            // example, live 150 and shown 120 gives 30, displayed as "+30".
            var delta = WnData.Player.金币 - 金币;
            if (delta == 0)
            {
                callback.Call();
                return;
            }
            Show角色栏Core(() =>
            {
                if (完成任务对话框 != null && !完成任务对话框.IsDisposed)
                {
                    完成任务对话框.抛出金币(() =>
                    {
                        调整金币文字效果(callback, delta);
                    });
                }
                else
                {
                    调整金币文字效果(callback, delta);
                }
            });
        }

        /// <summary>
        /// The label sits just right of the coin text. After 500 ms the real value is written and
        /// the label disposed. Its Disposed handler waits another 500 ms before continuing, so each
        /// stat takes about a second after any icon flight. The handler is attached before the
        /// Sleep so that the disposal is what moves the chain on.
        /// </summary>
        private void 调整金币文字效果(Action callback, int delta)
        {
            var 加分 = z角色数据框.CreateItems("金币加分");
            加分.V2 = z角色数据框.z金币.V2.Add(z角色数据框.z金币.MapWidth, 0);
            // A negative delta carries its own minus sign, so only positives get a prefix: -5
            // shows "-5" and 5 shows "+5".
            加分.Text = (delta < 0 ? "" : "+") + delta;
            加分.Disposed += (a, b) => Sleep(500, callback);
            Sleep(500, () =>
            {
                金币 = WnData.Player.金币;
                加分.Dispose();
            });
        }

        private void OnDataChanged调整钻石(Action callback)
        {
            // Same flow as coins, anchored to the diamond text and using the dialog's diamond
            // flight.
            var delta = WnData.Player.钻石 - 钻石;
            if (delta == 0)
            {
                callback.Call();
                return;
            }
            Show角色栏Core(() =>
            {
                if (完成任务对话框 != null && !完成任务对话框.IsDisposed)
                {
                    完成任务对话框.抛出钻石(() =>
                    {
                        调整钻石文字效果(callback, delta);
                    });
                }
                else
                {
                    调整钻石文字效果(callback, delta);
                }
            });
        }

        private void 调整钻石文字效果(Action callback, int delta)
        {
            var 加分 = z角色数据框.CreateItems("钻石加分");
            加分.V2 = z角色数据框.z钻石.V2.Add(z角色数据框.z钻石.MapWidth, 0);
            加分.Text = (delta < 0 ? "" : "+") + delta;
            加分.Disposed += (a, b) => Sleep(500, callback);
            Sleep(500, () =>
            {
                钻石 = WnData.Player.钻石;
                加分.Dispose();
            });
        }

        private void OnDataChanged调整等级分(Action callback)
        {
            // Writing the new value back goes through the 等级分 setter, which recomputes both rank
            // texts from Rank.From等级分.
            var delta = WnData.Player.等级分 - 等级分;
            if (delta == 0)
            {
                callback.Call();
                return;
            }
            Show角色栏Core(() =>
            {
                var 加分 = z角色数据框.CreateItems("等级分加分");
                加分.V2 = z角色数据框.z棋力.V2.Add(z角色数据框.z棋力.MapWidth, 0);
                // Concatenating a null string with the number yields just the number, so this
                // matches the "" prefix used for coins.
                加分.Text = (delta < 0 ? null : "+") + delta;
                加分.Disposed += (a, b) => Sleep(500, callback);
                Sleep(500, () =>
                {
                    等级分 = WnData.Player.等级分;
                    加分.Dispose();
                });
            });
        }

        private void OnDataChanged调整经验(Action callback)
        {
            var delta = WnData.Player.经验 - 经验;
            if (delta == 0)
            {
                callback.Call();
                return;
            }
            // Reaches the second step only with a non-zero delta, so there the live and shown
            // values always differ.
            Show角色栏Core(() => OnDataChanged调整经验2(() => callback.Call()));
        }

        private void OnDataChanged调整经验2(Action callback)
        {
            // A live value not above the shown one means the gain wrapped past the level
            // threshold. The label then counts up to the current level's requirement from
            // DzData.等级Need经验Table, and the level-up sequence follows. For example, shown 80 of
            // 100 and live 20 shows "+20exp" (100 − 80) before levelling. The table must hold an
            // entry for the current 等级.
            if (WnData.Player.经验 <= 经验)
            {
                var 等级需要经验 = DzData.等级Need经验Table[等级];
                OnDataChanged调整经验3(等级需要经验, () => OnDataChanged等级(callback));
            }
            else
            {
                OnDataChanged调整经验3(WnData.Player.经验, callback);
            }
        }

        private void OnDataChanged调整经验3(int val, Action callback)
        {
            // Captured before the flight, because the text effect sets 经验 to val only later and
            // needs the old value to compute the label.
            var 当前经验 = 经验;
            var max = DzData.等级Need经验Table[等级];
            if (完成任务对话框 != null && !完成任务对话框.IsDisposed)
            {
                完成任务对话框.抛出经验(() =>
                {
                    调整经验文字效果(val, callback, 当前经验, max);
                });
            }
            else
            {
                调整经验文字效果(val, callback, 当前经验, max);
            }
        }

        private void 调整经验文字效果(int val, Action callback, float 当前经验, int max)
        {
            var 加分 = z角色数据框.CreateItems("经验加分");
            加分.V2 = z角色数据框.z等级.V2.Add(z角色数据框.z等级.MapWidth, 0);
            // Shows the gain toward val with an "exp" suffix, for example val 100 and current 80
            // gives "+20exp".
            加分.Text = (val - 当前经验 < 0 ? null : "+") + (val - 当前经验) + "exp";
            加分.Disposed += (a, b) =>
            {
                if (经验 > max)
                {
                    callback.Call();
                }
                else
                {
                    callback.Call();
                }
            };
            Sleep(500, () =>
            {
                经验 = val;
                加分.Dispose();
            });
        }

        private void OnDataChanged等级(Action callback)
        {
            // Holds the panel for 16 s. This only sticks because the panel is already visible
            // here, since the experience step just showed it; if it were hidden, Show角色栏Core would
            // overwrite the deadline with now + 5.
            AutoHideSecond角色栏 = TotalGameSeconds + 16;
            Show角色栏Core(调整等级文字效果0);
            return;

            #region FuncDefine
            // Clears any task dialog, opens the level-up dialog on the PlayerInfo panel, and runs
            // the "+1" label only when that dialog is disposed at the end of its star animation.
            void 调整等级文字效果0()
            {
                if (完成任务对话框 != null) 完成任务对话框.Dispose();
                new 升级Dialog(GameForm.Screen.PlayerInfo).Disposed += 调整等级文字效果1;
            }

            void 调整等级文字效果1(object a, EventArgs b)
            {
                调整等级文字效果(() =>
                {
                    callback.Call();
                });
            }
            #endregion

        }

        /// <summary>
        /// The label text is fixed at "+1". After 500 ms both level and experience are copied from
        /// the live player, so the shown experience jumps to its post-level value here.
        /// </summary>
        private void 调整等级文字效果(Action callback)
        {
            var 加分 = z角色数据框.CreateItems("经验加分");
            加分.V2 = z角色数据框.z等级.V2.Add(z角色数据框.z等级.MapWidth, 0);
            加分.Text = "+1";
            加分.Disposed += (a, b) => Sleep(500, callback);
            Sleep(500, () =>
            {
                等级 = WnData.Player.等级;
                经验 = WnData.Player.经验;
                加分.Dispose();
            });
        }

        private void 调整经验线星星位置(int exp)
        {

        }
        #endregion
        #endregion

        #region ActionClasses
        #region 角色数据框Canvas
        /// <summary>
        /// The panel's content; each child is created from the same-named child of its layout
        /// element.
        /// </summary>
        public class 角色数据框Canvas : Canvas, IInitializeItems
        {
            public kolib.Sprite z背景;
            public Button z信息;
            public 角色头像StateCanvas z角色头像;
            public TextBox z棋力单位;
            public TextBox z棋力;
            public TextBox z姓名;
            public TextBox z金币;
            public TextBox z钻石;
            public TextBox z等级;

            public void InitializeItems()
            {
                z背景 = Invoker.Create<kolib.Sprite>(this, Elm.Child("背景"));
                z信息 = Invoker.Create<Button>(this, Elm.Child("信息"));

                z角色头像 = Invoker.Create<角色头像StateCanvas>(this, Elm.Child("角色头像"));
                z棋力单位 = Invoker.Create<TextBox>(this, Elm.Child("棋力单位"));
                z棋力 = Invoker.Create<TextBox>(this, Elm.Child("棋力"));
                z姓名 = Invoker.Create<TextBox>(this, Elm.Child("姓名"));
                z金币 = Invoker.Create<TextBox>(this, Elm.Child("金币"));
                z钻石 = Invoker.Create<TextBox>(this, Elm.Child("钻石"));
                z等级 = Invoker.Create<TextBox>(this, Elm.Child("等级"));
            }

            public enum 角色头像State { 男, 女 }

            public class 角色头像StateCanvas : kolib.StateCanvas
            {
                /// <summary>
                /// Hides the base string status behind the enum, storing the enum member's name and
                /// parsing it back on read.
                /// </summary>
                public new 角色头像State Status
                {
                    get => Parser.ToEnum<角色头像State>(base.Status);
                    set => base.Status = value.ToString();
                }
            }
        }
        #endregion

        #region 失败Dialog
        public class 失败Dialog : GsDialog
        {
            public static 失败Dialog Run(Canvas cntr)
            {
                // Disposes any child already found under "失败" before creating another, so repeated
                // calls replace rather than stack, provided the dialog is registered under that
                // name.
                if (cntr["失败"] != null) cntr["失败"].Dispose();
                return new 失败Dialog(cntr);
            }

            private 失败Dialog(Canvas cntr)
            {
                Construct(cntr, cntr.GetElm(RK.Misc.PrizeEffect, "失败"));
                // Target is centred horizontally with the bottom edge at mid-screen. The dialog
                // falls there from just above the top, waits 2 s, fades out over 2 s and disposes
                // itself.
                PointF e = new PointF((Scrn.Width - Width) / 2, Scrn.Height / 2 - Height);
                new MoveManager自由落体(this, new PointF(e.X, -Height), e, 200f, 200f, () =>
                {

                    Sleep(2000, () =>
                    {
                        new Display渐显Manager(this, Display渐显Type.透明渐隐, 2f, delegate
                        {
                            Dispose();
                        });
                    });
                });

            }

            private void kb()
            {
                Sleep(2000, () =>
                {
                    new Display渐显Manager(this, Display渐显Type.透明渐隐, 2f, delegate
                    {
                        Dispose();
                    });
                });
            }


        }
        #endregion

        #region 升级Dialog
        public class 升级Dialog : GsDialog
        {
            public 升级Dialog(Canvas cntr)
            {
                // The constructor starts the whole effect, so creating the dialog is enough;
                // callers learn it has finished through its Disposed event.
                Construct(cntr, cntr.GetElm(RK.Misc.PrizeEffect, "升级"));
                Run();
            }

            public void Run()
            {
                Page.Snd.Effect.人物升级();
                var 转动星开始位置 = Elm.Child("转动星开始位置");
                this["文字.星星1"].Visible = this["文字.星星2"].Visible = this["文字.背景"].Visible = false;
                var 等级 = GameForm.Screen.PlayerInfo["角色数据框.等级"];
                // Centre of the panel's level text box expressed relative to this dialog: its
                // screen location minus the dialog position, plus half its size. This is where the
                // stars fly at the end.
                var 星星终点 = Scrn.GetLocation(等级).Minus(V2).Add(等级.Width / 2f, 等级.Height / 2f);
                var m = new MoveManager自由落体(this, new PointF(V2.X, -Height), V2, 10f, 300f, null);
                // The drop's duration decides when the star phase begins.
                var 文字动画 = m.TotalSecond;
                var stars = 创建转动星(转动星开始位置.V2);
                this["文字.星星1"].Visible = this["文字.星星2"].Visible = this["文字.背景"].Visible = true;
                // After the drop, the stars grow to scale 1 over 0.2 s while the text fades in
                // over 1 s. The stars then spin and the two text stars sparkle, and after 3 s the
                // text fades out and is disposed. Each star then flies to the level box, shrinking
                // to 0.3 and fading, and its fade callback disposes both the star and the dialog.
                Sleep((int)(文字动画 * 1000), () =>
                {
                    foreach (var star in stars)
                    {
                        star.ClearManagements();
                        new Display缩放Manager(star, 1, 0.2f, null);
                    }
                    new Display渐显Manager(this["文字"], Display渐显Type.透明渐显, 1, () =>
                    {
                        foreach (var star in stars)
                        {
                            star.ClearManagements();
                            var v = 20f;
                            new Display旋转Manager(star, v * 20 * 2 * PI, v, null);
                        }

                        new LoopDisplay随机渐显Manager(this["文字.星星1"]);
                        new LoopDisplay随机渐显Manager(this["文字.星星2"]);

                        Sleep(3000, () =>
                        {
                            new Display渐显Manager(this["文字"], Display渐显Type.透明渐隐, 1, () =>
                            {
                                this["文字"].Dispose();
                                foreach (var star in stars)
                                {
                                    star.ClearManagements();
                                    var stM = new MoveManagerAcce(star, 星星终点, 200, 300, null);
                                    var 目标文字动画 = stM.TotalSecond;
                                    new Display缩放Manager(star, 0.3f, 目标文字动画, null);
                                    new Display渐显Manager(star, Display渐显Type.透明渐隐, 目标文字动画 + 1, () =>
                                    {
                                        star.Dispose();
                                        Dispose();
                                    });
                                }
                            });
                        });


                    });
                });


            }

            /// <summary>
            /// Places 9 stars 40° apart on a circle whose radius is half the text background's
            /// width, centred on v2; 9 × 40 = 360, so they are evenly spaced. For example, star 2
            /// sits at 80°, offset by (cos 80°·w, sin 80°·w).
            /// </summary>
            private List<kolib.Sprite> 创建转动星(PointF v2)
            {
                var ls = new List<kolib.Sprite>();
                var w = this["文字.背景"].Width / 2f;
                for (int i = 0; i < 9; i++)
                {
                    var radAngle = 40 * i * 2 * Math.PI / 360;
                    var v = new PointF((float)Math.Cos(radAngle) * w, (float)Math.Sin(radAngle) * w);
                    var star = CreateItems("转动星");
                    star.Scale = 0.2f;
                    star.V2 = v2.Add(v);
                    ls.Add(star);
                }
                return ls;
            }
        }
        #endregion

        #region 完成任务Dialog

        public class 完成任务Dialog : GsDialog
        {
            /// <summary>
            /// A random ordering of the coloured star numbers 1..彩色星星数量, and the index of the next
            /// one to reveal, starting at 0.
            /// </summary>
            private List<int> 星星乱序;
            private int 星星序号;

            #region 完成任务方法
            private void 初始化()
            {
                show元素("", false);
                show元素("", false);
                show元素("", false);
                生成星星乱序();
            }

            /// <summary>
            /// Draws repeatedly until it gets a number not yet taken. This relies on Gbl.Rand(1, n
            /// + 1) producing each of 1..n, and with n = 8 it ends with all eight in random order.
            /// </summary>
            private void 生成星星乱序()
            {
                星星乱序 = new List<int>();
                for (int i = 1; i <= 彩色星星数量; i++)
                {
                    var rd = Gbl.Rand(1, 彩色星星数量 + 1);
                    while (星星乱序.Contains(rd))
                    {
                        rd = Gbl.Rand(1, 彩色星星数量 + 1);
                    }
                    星星乱序.Add(rd);
                }
            }


            /// <summary>
            /// Sets visibility on every child whose Name contains the given text.
            /// </summary>
            private void show元素(string name, bool isShow)
            {
                foreach (var item in this)
                {
                    if (item.Name.Contains(name)) item.Visible = isShow;
                }
            }
            #endregion

            /// <summary>
            /// Drops the dialog from above to the centred spot, starts the two sparkle stars, then
            /// runs the effects; the callback comes from 展示效果.
            /// </summary>
            public void Run(Action callback)
            {
                var 初始位置 = new PointF((Scrn.Width - Width) / 2, Scrn.Height / 2 - Height);
                new MoveManager自由落体(this, new PointF(初始位置.X, -Height), 初始位置, 200f, 200f, () =>
                {
                    this["星1"].Visible = this["星2"].Visible = true;
                    new LoopDisplay随机渐显Manager(this["星1"]);
                    new LoopDisplay随机渐显Manager(this["星2"]);
                    展示效果(() => callback.Call());
                });
            }

            public void 完成任务Dispose()
            {
                // Called in the constructor before Construct, so it can only find an earlier task
                // dialog on the screen and never the one being built.
                if (GameForm.Screen["完成任务"] != null) (GameForm.Screen["完成任务"] as 完成任务Dialog).Dispose();
            }

            private string 标题()
            {
                // Task submission wins over the start parameter; otherwise the page start mode
                // picks a game-win, assessment or level-cleared title state, with any unlisted
                // mode treated as level-cleared.
                if (Global.Is提交日常任务 || Global.Is提交任务) return "完成任务";
                switch (GameForm.Screen.PageStarter.启动参数1)
                {
                    case "DuiYi":
                    case "Game":
                        return "对弈胜利";
                    case "Register":
                    case "RankTest":
                        return "评测完成";
                    default:
                        return "闯关成功";
                }
            }

            public 完成任务Dialog(Canvas cntr)
            {
                // Set before 初始化, because building the star order reads 彩色星星数量.
                烟花数量 = 8;
                彩色星星数量 = 8;
                烟花序号 = 1;
                完成任务Dispose();
                Construct(cntr, cntr.GetElm(RK.Misc.PrizeEffect, "完成任务"));
                初始化();
                Page.Snd.Effect.任务完成();
                this["星1"].Visible = this["星2"].Visible = false;
                this["标题"].Status = 标题();
            }


            private int 烟花数量;
            private int 彩色星星数量;
            private int 烟花序号;

            private void 展示效果(Action callback)
            {
                var 效果集合1 = new Action<Action>[]
                {
                    顺序显示烟花,
                    王冠掉落,
                    错序显示彩色星星
                };
                // Counts the non-null effects so the helper knows how many completions to wait
                // for. All effects start together, and once the last one reports, a 2 s pause
                // precedes the callback.
                var 展示元素数量 = 效果集合1.Count(c => c != null);
                if (展示元素数量 == 0)
                {
                    callback.Call();
                    return;
                }
                var cbhlp = new ActionCallBackHelper(展示元素数量, () => Sleep(2000, callback));
                for (int i = 0; i < 效果集合1.Length; i++)
                {
                    var temp效果动画 = 效果集合1[i];
                    if (temp效果动画 != null) 效果集合1[i](() => cbhlp.计数并尝试回调());
                }
            }
            /// <summary>
            /// Resets the crown to full scale, then after 200 ms moves it to the "王冠位置" layout
            /// point while shrinking it to 0.8, both over 0.2 s.
            /// </summary>
            private void 王冠掉落(Action callback)
            {
                var gc = this["王冠"];
                gc.Scale = 1f;
                gc.Visible = true;
                var obj_v2 = Elm.Child("王冠位置").V2;
                Sleep(200, () =>
                {
                    new Display缩放Manager(gc, 0.8f, 0.2f, null);
                    new MoveManager(gc, obj_v2, 0.2f, () =>
                    {
                        callback.Call();
                    });
                });
            }
            /// <summary>
            /// Reveals 烟花1, 烟花2 and so on, one every 100 ms, by rescheduling itself. With 8
            /// fireworks the ninth tick, about 900 ms in, reports completion. It stops silently if
            /// the dialog is disposed meanwhile.
            /// </summary>
            private void 顺序显示烟花(Action callback)
            {
                Sleep(100, () =>
                {
                    if (IsDisposed) return;
                    if (烟花序号 > 烟花数量)
                    {
                        callback.Call();
                        return;
                    }
                    this["烟花" + 烟花序号].Visible = true;
                    烟花序号++;
                    顺序显示烟花(callback);
                });
            }
            /// <summary>
            /// Same 100 ms cadence, but shows 彩色星星N in the shuffled order and stops after 彩色星星数量
            /// stars.
            /// </summary>
            private void 错序显示彩色星星(Action callback)
            {
                Sleep(100, () =>
                {
                    if (星星序号 >= 彩色星星数量)
                    {
                        callback.Call();
                        return;
                    }
                    this["彩色星星" + 星星乱序[星星序号]].Visible = true;
                    星星序号++;
                    错序显示彩色星星(callback);
                });
            }

            private static void 获得奖励效果声(MoveManagerAcce m)
            {
                // Schedules the reward sound on the screen's timer, based on the flight's
                // Duration.
                GameForm.Screen.Sleep((int)(m.Duration * 1000 - 0.15f), () =>
                {
                    m.Comp.Page.Snd.Effect.获得奖励();
                });
            }

            /// <summary>
            /// Creates a coin sprite on the screen above the panel (900 versus the panel's 800). It
            /// flies from the title position to the panel's coin text, shifted left by
            /// Scrn.ViewLeft, and shrinks to 0.5 over the flight time. When the shrink ends it is
            /// disposed and the chain continues.
            /// </summary>
            public void 抛出金币(Action callback)
            {
                var 金币 = Invoker.Create(GameForm.Screen, Elm.Child("金币"));
                金币.DrawOrder = 900;
                var t = GameForm.Screen.PlayerInfo["角色数据框.金币"];
                var m = new MoveManagerAcce(金币, this["标题"].V2, t.V2.Minus(Scrn.ViewLeft, 0), 200f, 400f, null);
                获得奖励效果声(m);
                new Display缩放Manager(金币, 0.5f, m.TotalSecond, () =>
                {
                    金币.Dispose();
                    callback.Call();
                });
            }
            /// <summary>
            /// Same flight as the coin, aimed at the panel's level text.
            /// </summary>
            public void 抛出经验(Action callback)
            {
                var 经验 = Invoker.Create(GameForm.Screen, Elm.Child("经验"));
                经验.DrawOrder = 900;
                var t = GameForm.Screen.PlayerInfo["角色数据框.等级"];
                var m = new MoveManagerAcce(经验, this["标题"].V2, t.V2.Minus(Scrn.ViewLeft, 0), 200f, 400f, null);
                获得奖励效果声(m);
                new Display缩放Manager(经验, 0.5f, m.TotalSecond, () =>
                {
                    经验.Dispose();
                    callback.Call();
                });
            }
            /// <summary>
            /// Same flight as the coin, aimed at the panel's diamond text.
            /// </summary>
            public void 抛出钻石(Action callback)
            {
                var 钻石 = Invoker.Create(GameForm.Screen, Elm.Child("钻石"));
                钻石.DrawOrder = 900;
                var t = GameForm.Screen.PlayerInfo["角色数据框.钻石"];
                var m = new MoveManagerAcce(钻石, this["标题"].V2, t.V2.Minus(Scrn.ViewLeft, 0), 200f, 400f, null);
                获得奖励效果声(m);
                new Display缩放Manager(钻石, 0.5f, m.TotalSecond, () =>
                {
                    钻石.Dispose();
                    callback.Call();
                });
            }
        }

        #endregion

        #region GiftDialog
        public class GiftDialog : GsDialog
        {
            private kolib.Sprite 礼包;
            private PkElm 礼包elm;
            private Action callback;
            private TextBox tb;
            /// <summary>
            /// Pauses the gift animation until the gift lands, hooks the last-frame event, builds
            /// the reward element for the gift type, and starts the gift centred horizontally just
            /// above the screen.
            /// </summary>
            public GiftDialog(Canvas cntr, GiftType type, Action callback)
            {

                Construct(cntr, cntr.GetElm(RK.Dialog.GiftDialog));
                this.callback = callback;
                礼包 = this["礼包"];
                礼包.Animator.IsPause = true;
                礼包.Animator.FrameCountReached += 礼包_FrameCountReached;

                礼包elm = Gift.创建奖励Elm(type);
                礼包.V2 = new PointF((Scrn.Width - 礼包.Width) / 2, -礼包.Height);
                礼包掉落();
            }
            /// <summary>
            /// 用于提交成功
            /// </summary>
            private void 提交成功派发礼包()
            {
                new Display渐显Manager(this, Display渐显Type.透明渐显, 2, () =>
                {
                    礼包.Visible = true;
                    礼包掉落();
                });
            }


            private void 礼包掉落()
            {
                // Falls until its bottom edge reaches mid-screen, then lets the opening animation
                // play. With no reward attributes nothing further is scheduled here, so the dialog
                // stays and the callback does not run from this path.
                new MoveManager自由落体(礼包, new PointF(礼包.X, -礼包.Height), new PointF(礼包.X, Scrn.Height / 2 - 礼包.Height), 200f, 200, () =>
                {
                    礼包.Animator.IsPause = false;
                    if (礼包elm.AttrCount > 0)
                    {
                        tb = new TextBox { Cntr = GameForm.Screen, Color = System.Drawing.Color.White, Font = Fonts.Large, Visible = false };
                        foreach (var n in 礼包elm.AttrNames)
                        {
                            // Each attribute name loses its first character. For example, a name
                            // "x金币" with value 3 becomes "获得 金币×3", one line per attribute.
                            tb.Text += "获得 " + n.Substring(1, n.Length - 1) + "×" + 礼包elm.Attr(n) + Environment.NewLine;
                        }
                        // Centres the reward text under the gift, 5 units below its bottom edge.
                        tb.V2 = 礼包.V2.Add((礼包.Width - tb.MapWidth) / 2, 礼包.Height + 5);
                        tb.Visible = true;
                        new Display渐显Manager(tb, Display渐显Type.透明渐显, 1, 礼包消失);
                    }
                });
            }

            /// <summary>
            /// Holds the animation on its final frame once the frame count is reached.
            /// </summary>
            private void 礼包_FrameCountReached(kolib.Sprite obj)
            {
                礼包.CurrentFrame = 礼包.Items.Count - 1;
                礼包.Animator.IsPause = true;
            }

            private void 礼包消失()
            {
                // Two seconds after the text has faded in, removes the text and the dialog, then
                // continues.
                Sleep(2000, () =>
                {
                    tb.Dispose();
                    Dispose();
                    callback.Call();
                });
            }
        }

        #endregion
        #endregion
    }
}
