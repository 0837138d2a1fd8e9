/*
 * Describes a page to open and opens it as the current game screen. A starter is built either from
 * a page type with a text parameter, or from a task whose 页面参数 holds both. The constructor builds
 * the page object at once. Start later shows a wait cursor, defers briefly on the current screen,
 * and then StartCore installs the page and runs its construction, content loading and
 * initialisation. A static table lists Chinese names and parameter help for page types, and a
 * chain of ContinuePage starters decides what StartNext opens.
 */
namespace BelsaVo.Xna.Wn
{
    using System;
    using System.Collections.Generic;
    using BelsaVo;
    using BelsaVo.Xna.Wn.MiscPage;
    
    public class PageStarter
    {
        /// <summary>
        /// Filled once by the static constructor; Dictionary.Add throws if a page type is
        /// registered twice.
        /// </summary>
        public static Dictionary<PageType, Info> AllPageInfos = new Dictionary<PageType, Info>();
        public PageType 页面;
        public string 参数;
        
        public ITask Task;

        private static void Add(PageType p, string chnName, string help)
        {
            AllPageInfos.Add(p, new Info
            { ChnName = chnName, Help = help });
        }

        static PageStarter()
        {
            Add(PageType.Default, "未定义", null);
            Add(PageType.Movie, "全屏Wmv动画页", "参数可以是：BelsaVo(蓝海动画),Titles(丹朱动画),MonsterStart(怪物开始动画),MonsterEnd(怪物结束动画)");
            Add(PageType.Introduce, "介绍页", "没有参数");
            Add(PageType.Menu, "主菜单", "没有参数");
            Add(PageType.Maker, "制作人员", "没有参数");
            Add(PageType.TitlesOL, "在线登录前的片头", "没有参数");

            Add(PageType.Equipment, "装备专卖店", "没有参数");
            Add(PageType.ClassRoom, "教室用品", "没有参数");

            Add(PageType.RandomEvent, "随机事件", "参数格式：[参数1],[数字]。参数1是：Knowledge(知识题),Tao(棋道题),History(历史故事题，数字参数表示课程号),Stage(级位测试题，数字参数表示级位号)，知识题和棋道道题的数字参数代表随机产生的题目数量");
            Add(PageType.CourseAnimation, "动画课程", "参数：[课程号]");
            Add(PageType.Course, "课程知识", "参数：[课程号]");
            Add(PageType.CourseSong, "学习儿歌", "参数：[课程号]");
            Add(PageType.Problem, "基础练习", "参数格式：[参数1],[课程号],[题目范围]。参数1是：Course(课后练习),Tactics(兵法题),Stage(级位题),Extra(附加题),Random(随机题)");
            Add(PageType.DuiYi, "挑战超人", "参数格式：[参数1],[课程号]。参数1是：BelsaVo(与超人对弈),Monster(与大怪物对弈),Teacher(与教官对弈)");
            Add(PageType.InternetDuiYi, "网络对弈", "没有参数");
            Add(PageType.Question, "知识测试", "参数格式：[参数1],[数字]。参数1是：Knowledge(知识题),Tao(棋道题),History(历史故事题，数字参数表示课程号),Stage(级位测试题，数字参数表示级位号)，知识题和棋道道题的数字参数代表随机产生的题目数量");
            
            Add(PageType.Tao, "学习棋道", "参数：[编号]");
            Add(PageType.Emotion, "学弟子规", "参数：[编号]");
            Add(PageType.History, "历史故事", "参数：[课程号]");
            Add(PageType.Tactics, "兵书故事", "参数：[级位号]");
            Add(PageType.AnimalTactics, "动物故事", "参数：[级位号]");

            Add(PageType.StageMedal, "获奖界面", "没有参数");
            Add(PageType.Intelligent, "智力游戏", "参数：[编号]");
            Add(PageType.Game, "小游戏", "参数：[游戏名称]");
        }

        public class Info
        {
            public string ChnName, Help;
        }

        /// <summary>
        /// 动态创建新的页面。
        /// </summary>
        public static void Start(PageType page, string param)
        {
            new PageStarter(page, param).Start();
        }

        /// <summary>
        /// 动态创建新的页面。
        /// </summary>
        public static void Start(ITask task)
        {
            new PageStarter(task).Start();
        }

        public int ID
        {
            get
            {
                // Takes the whole parameter when there is no comma, otherwise the second field:
                // "7" gives 7, "Course,5" gives 5 and "x,3,9" gives 3. A non-number or a null
                // parameter gives 0.
                if (参数 == null) return 0;
                string[] ss = 参数.Split(',');
                int id;
                return int.TryParse(ss.Length == 1 ? 参数 : ss[1], out id) ? id : 0;
            }
        }

        /// <summary>
        /// 参数如果是：[启动参数1],[其它参数]格式，那么此方法返回[启动参数1]。
        /// </summary>
        public string 启动参数1
        {
            get
            {
                if (参数 == null) return null;

                int pos = 参数.IndexOf(',');
                // A leading comma (pos 0) is not treated as a separator, so ",5" returns ",5",
                // while "Course,5" returns "Course".
                return pos > 0 ? 参数.Substring(0, pos) : 参数;
            }
        }

        public WnPageBase Screen { get; private set; }

        public PageStarter ContinuePage { get; set; }

        public void AddContinuePage(PageStarter ps)
        {
            // Walks to the end of the chain recursively, so starters run in the order they were
            // added.
            if (ContinuePage == null)
                ContinuePage = ps;
            else
                ContinuePage.AddContinuePage(ps);
        }

        public PageStarter(PageType page, string param)
        {
            this.页面 = page;
            this.参数 = param;
            this.Screen = BuildPage();
            this.Screen.PageStarter = this;
        }

        public PageStarter(ITask task)
        {
            this.Task = task;
            string pageAndParam = task.页面参数;

            // Splits at the first colon: "Problem:Course,3" gives page Problem and parameter
            // "Course,3". Without a colon the whole text is the page name and 参数 stays null.
            int pos = pageAndParam.IndexOf(':');
            if (pos < 0)
            {
                页面 = Parser.ToEnum<PageType>(pageAndParam);
            }
            else
            {
                页面 = Parser.ToEnum<PageType>(pageAndParam.Substring(0, pos));
                参数 = pageAndParam.Substring(pos + 1);
            }
            
            // The page object is created here, before Start, and linked back to this starter.
            this.Screen = BuildPage();
            this.Screen.PageStarter = this;
        }

        public void Start(Action callback = null)
        {
            // The wait cursor goes on the screen being left, not on the new page.
            this.当前页面上显示等待图标(GameForm.Screen);
            if (GameForm.Screen == null)
            {
                StartCore();
                callback.Call();
            }
            else
            {
                // With a current screen, the switch waits 100 ms through its Sleep and then
                // installs the page and runs the callback; without one, both happen immediately.
                GameForm.Screen.Sleep(100, () =>
                {
                    StartCore();
                    callback.Call();
                });
            }
        }
        
        private void StartCore()
        {
            // The new page is published to User.So, WnData.So and GameFormBase.Screen before
            // Construct runs.
            User.So.Page = Screen.Page;
            WnData.So.Page = Screen.Page;
            GameFormBase.Screen = Screen;
            Screen.Construct(null, null);
            // The enum name becomes the screen name, which also selects Pages\<name>.xml as the
            // read-only page config.
            Screen.Name = 页面.ToString();

            // Construct or LoadContent may already mark the page finished; each of these checks
            // then stops the remaining steps.
            if (Screen.InitializeFinished)
            {
                return;
            }
            Screen.Page.Config = PageConfigElm.PageConfigDoc.LoadAsReadOnly(AppData.GetProductPath(@"Pages\" + Screen.Name + ".xml"));
            Screen.LoadContent();

            if (Screen.InitializeFinished)
            {
                return;
            }
            Screen.Initialize();

            // GameForm.Screen is marked finished before OnInitFinished is called, so this block
            // runs once per screen.
            if (GameForm.Screen.InitializeFinished == false)
            {
                GameForm.Screen.InitializeFinished = true;
                GameForm.Screen.OnInitFinished();
                GameForm.Screen.Page.InvaCursorSprite();
            }
        }

        private WnPageBase BuildPage()
        {
            // Tao, History and Tactics share one 课件播放Page type; any page type not listed yields
            // null.
            switch (页面)
            {
                case PageType.Menu: return new MainPage.Layout();
                case PageType.Problem: return new Wp.Layout();
                case PageType.InternetDuiYi: return new InternetDuiYi.Layout();
                case PageType.Stage: return new StagePage.Layout();
                case PageType.Game: return new GamePage.GamesPage();
                case PageType.Movie: return new MovieScreen();
                case PageType.MpxPlay: return new MpxPlayPage.Layout();
                case PageType.SgfPlay: return new SgfPlayPage.Layout();
                
                case PageType.Tao: return new 课件播放Page.课件播放Page();
                case PageType.History: return new 课件播放Page.课件播放Page();
                case PageType.Tactics: return new 课件播放Page.课件播放Page();
                case PageType.Course: return new 课件播放Page.Course();
            }
            return null;
        }
        
        private void 当前页面上显示下载资源图标(PageBase scrn)
        {
        }

        private void 当前页面上显示等待图标(PageBase scrn)
        {
            if (scrn != null)
            {
                scrn.Page.Cursor.SetWait();
            }
        }

        /// <summary>
        /// 重新启动当前页面
        /// </summary>
        public void Restart()
        {
            // Restarting builds the page again through a new starter, which re-parses the task's
            // 页面参数 when there is a task; the new starter has no ContinuePage.
            if (this.Task != null)
            {
                Start(Task);
            }
            else
            {
                Start(页面, 参数);            
            }
        }

        public void StartNext()
        {
            // The end of a chain returns to the main menu.
            if (ContinuePage == null)
            {
                Start(PageType.Menu, null);
            }
            else
            {
                ContinuePage.Start();
            }
        }
        
        public override string ToString()
        {
            // Example: "页面=Problem,参数=Course,3", or just "页面=Menu" when there is no parameter.
            return "页面=" + 页面 + (参数 == null ? null : ",参数=" + 参数);
        }
    }
}
