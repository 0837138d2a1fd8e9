using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using BelsaVo.Wf.Sp.Wn;
using GsDialog = BelsaVo.Xna.GsDialog;
using BelsaVo.Xna.Wn;
using Xunit;

namespace BelsaVo.Tests
{
    /// <summary>
    /// The lobby's account jobs: the program runs from its own Main as in StartTests, a user registered on the
    /// stand-in logs in, and the lobby's dialogs are driven through their own buttons on the UI thread. Every
    /// stand-in account is unpaid; a test that needs the lobby past the expiry notice gives its account paid
    /// days through Store.Set充值有效日期, the one way there is.
    /// </summary>
    public class LobbyTests
    {
        [Fact]
        public void Expiry_notice_level_gift_claims_seven_diamonds_and_top_up_opens_the_keypad()
        {
            var r = Run(a => a.等级 = 5, "LevelGiftAndTopUp");
            Assert.Equal("notice|gift|7|notice again, buildings blocked|TopUp", r.Item1);
            lock (StandIn.Server.Store) Assert.Equal(5, r.Item2.礼包.Int("i已领取等级"));
        }

        [Fact]
        public void Completed_profile_is_kept_by_the_stand_in_and_gives_the_gift_diamonds_without_days()
        {
            var r = Run(null, "CompleteProfile");
            Assert.Equal("form|refused|15|15|notice again, buildings blocked", r.Item1);
            lock (StandIn.Server.Store)
            {
                Assert.Equal("小明", r.Item2.Name);
                Assert.Equal("13800138000", r.Item2.Info.AttrObj("o杂项").Attr("电话"));
                Assert.True(r.Item2.礼包.Bool("Is已完善资料"));
                Assert.Null(r.Item2.充值有效日期);
            }
        }

        [Fact]
        public void Bought_card_s_success_text_fades_out_over_a_clear_background()
        {
            var r = Run(a => { Paid(a); a.金币 = 150; }, "BoughtText");
            Assert.Equal("clear", r.Item1);
        }

        [Fact]
        public void New_user_gift_of_a_paid_account_adds_diamonds_and_coins_once()
        {
            var r = Run(a => StandIn.Server.Store.Set充值有效日期(a.DzID, DateTime.Today.AddDays(30)), "NewUserGift");
            Assert.Equal("offered|30|800|not again", r.Item1);
            lock (StandIn.Server.Store) Assert.True(r.Item2.礼包.Bool("Is已领取新手礼包"));
        }

        [Fact]
        public void Top_up_keypad_refuses_a_short_code_and_the_stand_in_refuses_a_card()
        {
            var r = Run(null, "TopUpCard");
            Assert.Equal("充值卡密码为15位数字，请确认后重新输入！|12345|67890|12345|充值失败，充值卡密码错误|close disabled", r.Item1);
        }

        [Fact]
        public void Shop_sells_an_affordable_card_and_refuses_one_beyond_the_coins_and_one_whose_card_it_depends_on_is_not_owned()
        {
            var r = Run(a => { Paid(a); a.金币 = 150; a.钻石 = 5; }, "Shop");
            Assert.Equal("新手套装|提示卡,悔棋卡,智慧卡|购买卡片失败，您需要拥有 提示卡 才能购买此物品！|50|已拥有|金币不足，无法购买此物品！您可以通过过关小游戏或者对弈获得金币。", r.Item1);
            lock (StandIn.Server.Store)
            {
                Assert.Equal(50, r.Item2.金币);
                Assert.Equal(5, r.Item2.钻石);
                Assert.Equal(1, r.Item2.拥有卡片["提示卡"].Int("数量"));
                Assert.Null(r.Item2.拥有卡片["悔棋卡"]);
            }
        }

        [Fact]
        public void Player_information_shows_the_account_and_its_edit_button_opens_the_profile_form()
        {
            var r = Run(a => { Paid(a); a.金币 = 12; a.钻石 = 3; }, "Information");
            Assert.Equal("Lv 0|棋院：丹朱棋艺教室|12|3|电话：|完善资料Form", r.Item1);
        }

        [Fact]
        public void Settings_switch_animation_and_screen_mode_open_the_volume_and_close_on_a_second_press()
        {
            var r = Run(Paid, "Settings");
            Assert.Equal("animation switched and kept|mode changed|closed|VolSetting|exits", r.Item1);
        }

        [Fact]
        public void Relogin_in_the_settings_restarts_from_the_next_frame_and_not_inside_the_click()
        {
            var r = Run(Paid, "Relogin");
            Assert.Equal("open|restart waits for the frame", r.Item1);
        }

        [Fact]
        public void Volume_steps_are_kept_in_the_config_and_hotkeys_toggle_volume_animation_screen_mode_and_end_the_page()
        {
            var r = Run(Paid, "VolumeAndHotkeys");
            Assert.Equal("VolSetting|60|6|50|closed|animation switched|mode changed|page ended|StagePage.Layout ended|GamePage.GamesPage ended", r.Item1);
        }

        [Fact]
        public void Logo_opens_the_club_website_through_the_browser_stand_in()
        {
            // The browser stand-in on PATH as start.sh puts it, and an xdg-open of this test's own that notes the address.
            var dir = Path.Combine(Path.GetTempPath(), "LobbyTests-xdg");
            Directory.CreateDirectory(dir);
            var opened = Path.Combine(dir, "opened");
            File.Delete(opened);
            File.WriteAllText(Path.Combine(dir, "xdg-open"), "#!/bin/sh\necho \"$1\" > '" + opened + "'\n");
            Process.Start("chmod", "+x " + Path.Combine(dir, "xdg-open")).WaitForExit();
            var path = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", Path.GetFullPath(Path.Combine(Root(), "stubs", "browser")) + ":" + dir + ":" + path);
            try
            {
                Run(Paid, "Website");
                StartTests.Until(() => File.Exists(opened) ? opened : null);
                Assert.Equal("www.chessteam.example/", File.ReadAllText(opened).Trim());
            }
            finally { Environment.SetEnvironmentVariable("PATH", path); }
        }

        static string Root([System.Runtime.CompilerServices.CallerFilePath] string here = null)
        {
            return Path.Combine(Path.GetDirectoryName(here), "..", "..");
        }

        /// <summary>Paid for 30 days, its new-user gift already taken (so the lobby offers none).</summary>
        static void Paid(GameServer.Account a)
        {
            StandIn.Server.Store.Set充值有效日期(a.DzID, DateTime.Today.AddDays(30));
            a.礼包 = PkElm.FromCommand("Gift", "Is已领取新手礼包", "T");
        }

        /// <summary>Registers 小明 on the stand-in (changed by setup), logs in and runs the Driver method named steps.</summary>
        static Tuple<string, GameServer.Account> Run(Action<GameServer.Account> setup, string steps)
        {
            GameServer.Account a;
            lock (StandIn.Server.Store)
            {
                a = StandIn.Server.Store.Register(PkElm.FromCommand("StudentInfo",
                    "姓名", "小明", "性别", "男", "省份", "广东省", "地区", "广州市", "密码", "123456"));
                if (setup != null) setup(a);
            }
            StartTests.Install();
            var bin = Path.GetDirectoryName(typeof(LobbyTests).Assembly.Location);
            var domain = AppDomain.CreateDomain("BelsaVo.Xna.Wn", null, new AppDomainSetup { ApplicationBase = bin });
            var driver = (Driver)domain.CreateInstanceFromAndUnwrap(typeof(Driver).Assembly.Location, typeof(Driver).FullName);
            try { return Tuple.Create(driver.Run(typeof(GameForm).Assembly.Location, a.DzID, "123456", steps), a); }
            finally { driver.ReleaseMutex(); }
        }

        /// <summary>Runs in the program's AppDomain.</summary>
        public class Driver : MarshalByRefObject
        {
            BelsaVo.Xna.Wn.MainPage.Layout lobby;

            /// <summary>The program's single-instance mutex, closed so that the next test can start it again (its domain stays loaded).</summary>
            public void ReleaseMutex()
            {
                ((Mutex)typeof(ProgramStarter).GetField("GlobalMutex", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).GetValue(null)).Close();
            }

            public string Run(string exe, string dzid, string password, string steps)
            {
                lobby = StartTests.LogIn(exe, dzid, password);
                try
                {
                    return (string)GetType().GetMethod(steps).Invoke(this, null);
                }
                finally
                {
                    foreach (var f in Application.OpenForms.OfType<BelsaVo.Wf.完善资料Form>().ToArray()) f.Invoke(new Action(f.Close));
                    if (!Gbl.MainForm.IsDisposed) Ui(() =>
                    {
                        WnData.So.Close(); User.LogOut(); Dy.Logout();
                        BelsaVo.Xna.GameFormBase.Screen = null;
                        Gbl.MainForm.Close();
                    });
                }
            }

            public string LevelGiftAndTopUp()
            {
                var notice = Dialog<到期Dialog>(null);
                Ui(() => notice.z等级礼包按钮.z等级礼包.OnClick());
                Until(() => Ui(() => GameForm.Screen.Items.OfType<BelsaVo.Xna.Wn.PlayerInfo.GiftDialog>().FirstOrDefault()));
                var s = "notice|gift|" + Until(() => Ui(() => GameForm.Screen.PlayerInfo.z角色数据框.z钻石.Text == "7" ? "7" : null));
                s += "|" + NoticeAgain(ref notice);
                Ui(() => notice.z立即充值.OnClick());
                return s + "|" + Dialog<TopUp>(null).Name;
            }

            /// <summary>The gift gave no days: a new expiry notice in front of the lobby, whose buildings take no input
            /// (the cursor finds only sprites that SupportUI).</summary>
            string NoticeAgain(ref 到期Dialog notice)
            {
                var first = notice;
                notice = Until(() => Ui(() => GameForm.Screen.Items.OfType<到期Dialog>().LastOrDefault(d => d != first && !d.IsDisposed)));
                return "notice again, buildings " + Ui(() => lobby.z建筑.Items.Any(b => b.SupportUI) ? "open" : "blocked");
            }

            public string CompleteProfile()
            {
                var notice = Dialog<到期Dialog>(null);
                Ui(() => notice.z完善资料按钮.z完善资料.OnClick());
                var form = Until(() => Application.OpenForms.OfType<BelsaVo.Wf.完善资料Form>().FirstOrDefault(f => f.InvokeRequired && f.Visible));
                // The phone left empty: the form's message box, and nothing goes to the stand-in.
                form.BeginInvoke(new Action(() =>
                {
                    form.tb姓名.Text = "小明";
                    ((Button)form.Controls.Find("btn立即验证", true)[0]).PerformClick();
                }));
                var box = Until(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.InvokeRequired && f.Modal && f.Visible && f != form));
                box.Invoke(new Action(() => box.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick()));
                var refused = Ui(() => form.Visible && !WnData.Player.礼包.Is已完善资料) ? "refused|" : "sent|";
                form.Invoke(new Action(() =>
                {
                    form.tb联系电话.Text = "13800138000";
                    ((Button)form.Controls.Find("btn立即验证", true)[0]).PerformClick();
                }));
                return "form|" + refused + Until(() => Ui(() => GameForm.Screen.PlayerInfo.z角色数据框.z钻石.Text == "15" ? "15" : null))
                    + "|" + Ui(() => WnData.Player.礼包.Is已完善资料 ? "15" : "0") + "|" + NoticeAgain(ref notice);
            }

            public string NewUserGift()
            {
                var offer = Dialog<GsDialog>("MessageDialog");
                Ui(() => offer["确定"].OnClick());
                var box = GameForm.Screen.PlayerInfo.z角色数据框;
                var s = "offered|" + Until(() => Ui(() => box.z钻石.Text == "30" && box.z金币.Text == "800" ? "30|800" : null));
                Thread.Sleep(1000);
                return s + "|" + Ui(() => GameForm.Screen.Items.OfType<GsDialog>().Any(d => d.Name == "MessageDialog" && !d.IsDisposed) ? "again" : "not again");
            }

            public string TopUpCard()
            {
                Ui(() => lobby.z工具栏.z充值.OnClick());
                var t = Dialog<TopUp>(null);
                Ui(() => { Digits(t, "12345"); t.z确定.OnClick(); });
                var msg = Dialog<GsDialog>("MessageDialog");
                var s = Ui(() => msg["文本"].Text);
                Ui(() => { msg["确定"].OnClick(); Digits(t, "6789012345"); t.z确定.OnClick(); });
                s += "|" + Ui(() => t.z密码1.Text + "|" + t.z密码2.Text + "|" + t.z密码3.Text);
                msg = Until(() => Ui(() => GameForm.Screen.Items.OfType<GsDialog>().FirstOrDefault(d => d.Name == "MessageDialog" && d != msg && !d.IsDisposed)));
                return s + "|" + Ui(() => msg["文本"].Text) + "|" + Ui(() => t.z关闭.Enabled ? "close enabled" : "close disabled");
            }

            static void Digits(TopUp t, string digits)
            {
                foreach (var ch in digits) t["数字" + ch].OnClick();
            }

            public string Shop()
            {
                Ui(() => lobby.z建筑.z商城.OnClick());
                var shop = Dialog<MallDialog>(null);
                var s = Ui(() => shop.z分类列表.SelectedItem["分类名称"].Text + "|"
                    + string.Join(",", Goods(shop).Select(g => g.CardInfo.名称)));
                // 智慧卡 asked for before its 提示卡 is owned: the stand-in refuses it, shown in the lobby's message box.
                Ui(() => WnData.Player.Run购买卡片("智慧卡", 1, null));
                s += "|" + Until(() => Ui(() => { var t = GameForm.Screen.DisplayBox["文字"].Text ?? ""; return t.Contains("购买卡片失败") ? t.Substring(t.IndexOf("购买卡片失败")).Trim() : null; }));
                Ui(() => Goods(shop).First(g => g.CardInfo.名称 == "提示卡").OnClick());
                s += "|" + Until(() => Ui(() => GameForm.Screen.PlayerInfo.z角色数据框.z金币.Text == "50" ? "50" : null));
                s += "|" + Until(() => Ui(() => Goods(shop).First(g => g.CardInfo.名称 == "提示卡")["已拥有"].Visible ? "已拥有" : null));
                Ui(() => Goods(shop).First(g => g.CardInfo.名称 == "悔棋卡").OnClick());
                var msg = Dialog<GsDialog>("MessageDialog");
                return s + "|" + Ui(() => msg["文本"].Text);
            }

            /// <summary>The corner of 购买成功 (clear in the text's bitmap) as the fade-out draws it.</summary>
            public string BoughtText()
            {
                Ui(() => lobby.z建筑.z商城.OnClick());
                var shop = Dialog<MallDialog>(null);
                var card = Ui(() => Goods(shop).First(g => g.CardInfo.名称 == "提示卡"));
                Ui(() => card.OnClick());
                var text = Until(() => Ui(() => card.Items.OfType<BelsaVo.Xna.TextBox>().FirstOrDefault(t => t.Text == "购买成功"
                    && t.Managements.OfType<BelsaVo.Xna.Display减淡渐隐Manager>().Any())));
                Thread.Sleep(300);
                return Ui(() => GameForm.GetSd(text).Bmp.GetPixel(0, 0).A == 0 ? "clear" : "opaque");
            }

            static MallDialog.GoodInfoCard[] Goods(MallDialog shop)
            {
                return shop.z商品列表.Items.SelectMany(i => i.Items).OfType<MallDialog.GoodInfoCard>().ToArray();
            }

            public string Information()
            {
                Ui(() => GameForm.Screen.PlayerInfo.z角色数据框.z信息.OnClick());
                var info = Dialog<BelsaVo.Xna.Wn.MainPage.InfoDialog>(null);
                var s = Ui(() => info.z等级.Text + "|" + info.z棋院.Text + "|" + info.z金币数量.Text + "|" + info.z钻石数量.Text + "|" + info.z电话.Text);
                Gbl.MainForm.BeginInvoke(new Action(() => info.z修改资料.OnClick())); // the form is shown modal
                var form = Until(() => Application.OpenForms.OfType<BelsaVo.Wf.完善资料Form>().FirstOrDefault(f => f.InvokeRequired && f.Visible));
                form.Invoke(new Action(form.Close));
                Until(() => Ui(() => form.Visible ? null : "closed"));
                return s + "|" + form.Name;
            }

            public string Settings()
            {
                Ui(() => lobby.z工具栏.z设置.OnClick());
                var set = Dialog<Setting>(null);
                var animation = Ui(() => set.z动画效果.Status);
                var mode = Ui(() => BelsaVo.Xna.Scrn.Mode);
                Ui(() => set.z动画效果.Items.First(i => i.Visible).OnClick());
                var s = Ui(() => set.z动画效果.Status != animation && AppData.Config.BoolDefTrue("AnimationEffect") == (set.z动画效果.Status == Setting.动画效果State.开) ? "animation switched and kept" : "same");
                Ui(() => set.z显示方式.Items.First(i => i.Visible).OnClick());
                s += "|" + Ui(() => BelsaVo.Xna.Scrn.Mode != mode ? "mode changed" : "same mode");
                // The second press a click of the mouse, which has to reach the toolbar past the open panel.
                Ui(() => { foreach (var m in new[] { "OnMouseMove", "OnMouseDown", "OnMouseUp", "OnMouseClick" }) StartTests.Mouse(m, lobby.z工具栏.z设置); });
                s += "|" + Until(() => Ui(() => set.IsDisposed ? "closed" : null));
                Ui(() => lobby.z工具栏.z设置.OnClick());
                set = Dialog<Setting>(null);
                Ui(() => set.z音量调整.OnClick());
                s += "|" + Dialog<VolSetting>(null).Name;
                Ui(() => lobby.z工具栏.z设置.OnClick());
                set = Until(() => Ui(() => GameForm.Screen.Items.OfType<Setting>().FirstOrDefault(d => d != set && !d.IsDisposed)));
                Ui(() => set.z退出平台.OnClick());
                return s + "|" + Until(() => Gbl.MainForm.IsDisposed ? "exits" : null);
            }

            /// <summary>重新登录. A click mostly comes from the frame's DoEvents (OnDrawCore), which under Mono goes on
            /// pumping after Application.Restart and takes its quit message, so the old program ran on: the restart waits
            /// for the next frame's update. It is not let run (it would start the test host again): should the click
            /// close the program, the main form's FormClosing throws before Restart starts anything, and the dialog that
            /// holds the waiting restart is disposed in the same call, which drops it.</summary>
            public string Relogin()
            {
                Ui(() => lobby.z工具栏.z设置.OnClick());
                var set = Dialog<Setting>(null);
                FormClosingEventHandler inClick = (o, e) => throw new InvalidOperationException("restarted inside the click");
                return Ui(() =>
                {
                    Gbl.MainForm.FormClosing += inClick;
                    try
                    {
                        set.z重新登录.OnClick();
                        return (Gbl.MainForm.IsDisposed ? "closed" : "open") + "|"
                            + (set.Managements.OfType<BelsaVo.Xna.SleepManager>().Any() ? "restart waits for the frame" : "no restart");
                    }
                    finally { set.Dispose(); Gbl.MainForm.FormClosing -= inClick; }
                });
            }

            public string VolumeAndHotkeys()
            {
                Key(Keys.F4);
                var vol = Dialog<VolSetting>(null);
                var s = vol.Name;
                Ui(() => { Sound.BackgroundVolume = 50; vol["音乐.音量加"].OnClick(); });
                s += "|" + Ui(() => AppData.Config.Attr("BackgroundVolume") + "|" + vol.z音乐.z音量.Items.Count(i => i.Visible));
                Ui(() => vol["音乐.音量减"].OnClick());
                s += "|" + Ui(() => Sound.BackgroundVolume);
                Key(Keys.F4);
                s += "|" + Until(() => Ui(() => vol.IsDisposed ? "closed" : null));
                var mode = Ui(() => BelsaVo.Xna.Scrn.Mode);
                var animation = Ui(() => Global.演示动画);
                Key(Keys.F6);
                s += "|" + Ui(() => Global.演示动画 != animation && AppData.Config.BoolDefTrue("AnimationEffect") == Global.演示动画 ? "animation switched" : "same");
                Key(Keys.F8);
                s += "|" + Ui(() => BelsaVo.Xna.Scrn.Mode != mode ? "mode changed" : "same mode");
                Key(Keys.Escape);
                s += "|" + Until(() => Ui(() => lobby.IsDisposed ? "page ended" : null));
                // Esc on the stage page (习题过关室) and on a mini-game page (欢乐操场: 找不同) ends it as its 退出 does.
                foreach (var building in new[] { "习题过关室", "欢乐操场" })
                {
                    var menu = Until(() => Ui(() => GameForm.Screen is BelsaVo.Xna.Wn.MainPage.Layout l && l.InitializeFinished ? l : null));
                    Ui(() => menu.z建筑.Button_Click(building == "欢乐操场" ? menu.z建筑.z欢乐操场 : menu.z建筑.z习题过关室));
                    var page = Until(() => Ui(() => GameForm.Screen != menu && GameForm.Screen.InitializeFinished ? GameForm.Screen : null));
                    Key(Keys.Escape);
                    s += "|" + Until(() => Ui(() => page.IsDisposed ? page.GetType().FullName.Replace("BelsaVo.Xna.Wn.", "") + " ended" : null));
                }
                return s;
            }

            /// <summary>A key pressed on the main form, as its KeyDown receives it (also a key that the frame's DoEvents
            /// dispatches, which under Mono gets no PreviewKeyDown).</summary>
            static void Key(Keys key)
            {
                Ui(() => typeof(Control).GetMethod("OnKeyDown", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(Gbl.MainForm, new object[] { new KeyEventArgs(key) }));
            }

            public string Website()
            {
                // The pointer rests on the LOGO (the page's Cursor takes the main form's mouse move) while its frames
                // step; a button with no frame marked IsMouseOn spins the UI thread there, and the click never returns.
                var logo = lobby.z工具栏.zLOGO;
                Until(() => Ui(() =>
                {
                    if (BelsaVo.Xna.Cursor.BindingSprite == logo) return "on";
                    Cursor.Position = Gbl.MainForm.PointToScreen(new System.Drawing.Point((int)BelsaVo.Xna.Scrn.GetX(logo) + 10, (int)BelsaVo.Xna.Scrn.GetY(logo) + 10));
                    return null;
                }));
                Thread.Sleep(1000);
                Ui(() => logo.OnClick());
                return "clicked";
            }

            /// <summary>The open dialog of type T (and name, when given) on the screen.</summary>
            static T Dialog<T>(string name) where T : GsDialog
            {
                return Until(() => Ui(() => GameForm.Screen.Items.OfType<T>().FirstOrDefault(d => !d.IsDisposed && (name == null || d.Name == name))));
            }

            static T Until<T>(Func<T> get) where T : class { return StartTests.Until(get); }
            static T Ui<T>(Func<T> f) { return (T)Gbl.MainForm.Invoke(f); }
            static void Ui(Action f) { Gbl.MainForm.Invoke(f); }
        }
    }
}
