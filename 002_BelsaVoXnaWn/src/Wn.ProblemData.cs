/*
 * Holds static state for the problem pages: the current starter, the rank-test policy and the
 * AnswerManager with the problems. 根据页面启动参数创建Am builds the manager from the starter's parameters.
 * When 根据缓存内容启动页面 has just restarted a page from cached data, it instead takes over the manager
 * saved by 缓存数据. 开始做题 then sets the starting position, restoring the saved one once. 发送答题结果
 * submits the outcome of the current problem.
 */
using System;
using BelsaVo;
using BelsaVo.Wq;
using BelsaVo.Wq.Wp;
using BelsaVo.Xna;

namespace BelsaVo.Xna.Wn
{
    /// <summary>
    /// 提供预加载题目，保持预加载和载入时的抽题顺序一致。
    /// </summary>
    public static class ProblemData
    {
        /// <summary>
        /// 开始的状态
        /// </summary>
        public static PageStarter Starter;
        /// <summary>
        /// 级别测试政策
        /// </summary>
        public static RankTestPolicyBase Policy;
        /// <summary>
        /// 答题管理器
        /// </summary>
        public static AnswerManager Am { get; private set; }
        public static string 启动参数1 { get { return Starter.启动参数1; } }

        #region 缓存

        /// <summary>
        /// Set by 缓存数据 and cleared once 根据页面启动参数创建Am takes over the cached manager.
        /// </summary>
        public static bool Has缓存数据 = false;
        static PageStarter OrgStarter;
        static AnswerManager OrgAm;
        static int pos = 0;
        /// <summary>
        /// True between a cache-driven start and 开始做题, which consumes it.
        /// </summary>
        static bool Is缓存数据启动页面 = false;

        /// <summary>
        /// 根据数据缓存页面的启动参数来启动页面
        /// </summary>
        /// <param name="启动页面">首页、打开课程时的传入页面类型</param>
        /// <returns>若根据缓存内容启动了页面，则返回 True ，否则返回 False</returns>
        public static bool 根据缓存内容启动页面(string 启动页面)
        {
            // Every exit returns the value it assigns, so the flag always matches the result.
            // Without cached data both are false.
            if (!Has缓存数据)
                return Is缓存数据启动页面 = false;

            switch (启动页面)
            {
                case "Homework":
                    // Each case restarts only when the cached task type matches the requested
                    // page; a mismatch falls through to false.
                    if (OrgStarter.Task is SchoolTask)
                    {
                        //用数据缓存的启动参数来启动作业页面
                        PageStarter.Start(OrgStarter.Task);
                        return Is缓存数据启动页面 = true;
                    }
                    break;
                case "Daily":
                    if (OrgStarter.Task is DailyTask)
                    {
                        //用数据缓存的启动参数来启动日常任务页面
                        PageStarter.Start(OrgStarter.Task);
                        return Is缓存数据启动页面 = true;
                    }
                    break;
                case "Course":
                    if (OrgStarter.Task is SysTask)
                    {
                        //用数据缓存的启动参数来启动课程页面
                        PageStarter.Start(OrgStarter.Task);
                        return Is缓存数据启动页面 = true;
                    }
                    break;
                case "RankTest":
                    if (OrgStarter.启动参数1 == "RankTest")
                    {
                        //用数据缓存的启动参数来启动级别测试页面
                        PageStarter.Start(PageType.Problem, OrgStarter.参数);
                        return Is缓存数据启动页面 = true;
                    }
                    break;
            }

            return Is缓存数据启动页面 = false;
        }
        #endregion

        public static void 根据页面启动参数创建Am(PageStarter starter)
        {
            Starter = starter;
            // Both flags are needed: cached data must exist and the page must have been started
            // from it.
            if (Has缓存数据 && Is缓存数据启动页面)
            {
                Am = OrgAm;
                OrgAm = null;
                // Clearing the cache makes the next start build its data fresh.
                Has缓存数据 = false;
                OrgStarter = null;
                return;
            }

            根据参数启动相应内容();
        }
        private static void 根据参数启动相应内容()
        {
            if (启动参数1 == "RankTest")
            {
                Starter.ContinuePage = new PageStarter(PageType.Menu, null);
                // Unrated players get the first-test policy; others get a policy built from their
                // rating score.
                if (WnData.Player.Is未评测)
                    Policy = new RankTestPolicy第一次考级();
                else
                    Policy = new RankTestPolicy升降级(WnData.Player.等级分);
                Policy.Make下一个级别();

                Game game = Policy.RandomLoad();
                Am = new AnswerManager(game.SgfText);
                // Only the first problem receives the game's resource key.
                Am[0].Rk = game.Rk;
            }
            else
            {
                通过页面启动参数装载题目内容();
            }
            // Clears the current game on the resulting manager; 开始做题 later sets CurrentPos.
            Am.Game = null;
        }
        /// <summary>
        /// 通过页面启动参数装载题目内容
        /// </summary>
        public static void 通过页面启动参数装载题目内容()
        {
            switch (启动参数1)
            {
                case "Homework":
                    Starter.ContinuePage = new PageStarter(PageType.Menu, null);
                    // 参数 is comma separated: element 0 is a marker, element 1 is the resource key,
                    // and an optional element 2 is a start-end range applied below.
                    ResKey homeworkResKey = Starter.参数.Split(',')[1];
                    // System resources resolve through ResElm; other keys resolve through Res8 by
                    // RID.
                    string homeworkFilePath = homeworkResKey.Is系统资源 ? ResElm.GetPath(homeworkResKey) : Res8.GetPath(homeworkResKey.RID);
                    string homeworkText = EncodingHelper.ReadAllTextPrompt(homeworkFilePath);
                    Am = new AnswerManager(homeworkText);
                    foreach (Game item in Am)
                        item.Rk = homeworkResKey;
                    break;
                case "Course":
                    Starter.ContinuePage = new PageStarter(PageType.Stage, null);
                    解析启动参数();
                    // Course returns early and skips the range adjustment, because each set
                    // carries its own range.
                    return;
                // Any other parameter loads nothing and leaves Am unchanged.
                default: return;
            }

            if (Am == null)
                throw new Exception(SJ.未能找到题目数据文件);
            通过页面启动参数调整题目内容(Am);
        }
        /// <summary>
        /// 解析并加载打开课程时的启动参数
        /// </summary>
        private static void 解析启动参数()
        {
            AnswerManager am;
            AnswerManager am_temp = null;
            string[] setData = Starter.参数.Split(',');

            for (int j = 1; j <= setData.Length - 1; j++)	//跳过标记
            {
                // Each entry has the form key:start-end. The set is loaded, tagged with its key,
                // trimmed, then appended to the first set's manager.
                string[] setset = setData[j].Split(':');
                ResKey setSgfResKey = setset[0];
                string setFilePath = setSgfResKey.Is系统资源 ? ResElm.GetPath(setSgfResKey) : Res8.GetPath(setSgfResKey.RID);
                string setText = EncodingHelper.ReadAllTextPrompt(setFilePath);

                am = new AnswerManager(setText);
                if (am == null)
                    throw new Exception(SJ.未能找到题目数据文件 + setText);
                foreach (Game item in am)
                    item.Rk = setSgfResKey;

                抽取题目(am, setset[1]);
                if (am_temp == null)
                    am_temp = am;
                else
                {
                    foreach (Game item in am)
                        am_temp.Add(item);
                }
            }

            Am = am_temp;
            if (Am == null)
                throw new Exception(SJ.未能找到题目数据文件);
        }
        private static void 抽取题目(AnswerManager Pm, string 参数)
        {
            int offset = 参数.IndexOf('-');
            if (offset < 0)
                return;
            int start, count;
            if (!int.TryParse(参数.Substring(0, offset), out start))
                return;
            if (!int.TryParse(参数.Substring(offset + 1), out count))
                return;
            // Converts start to zero-based. Example "3-5": start 2, end 5. Items from index 5
            // onward are removed, then the first two, which keeps problems 3 to 5. A start of 0,
            // an end not above start, or unparsable numbers leave the set untouched.
            start--;
            if (start < 0 || count <= start)
                return;
            while (Pm.Count > count)
                Pm.RemoveAt(count);
            while (start-- != 0)
                Pm.RemoveAt(0);
        }
        private static void 通过页面启动参数调整题目内容(AnswerManager Pm)
        {
            string[] data = Starter.参数.Split(',');
            // Applies the same start-end trimming as 抽取题目, read from the third comma-separated
            // element. With fewer elements nothing is trimmed.
            if (data.Length < 3)
                return;
            string setting = data[2];
            int offset = setting.IndexOf('-');
            if (offset < 0)
                return;
            int start, end;
            if (!int.TryParse(setting.Substring(0, offset), out start))
                return;
            if (!int.TryParse(setting.Substring(offset + 1), out end))
                return;
            start--;
            if (start < 0 || end <= start)
                return;
            while (Pm.Count > end)
                Pm.RemoveAt(end);
            while (start-- != 0)
                Pm.RemoveAt(0);
        }

        /// <summary>
        /// 发送答题结果
        /// </summary>
        /// <param name="success">是否做对了</param>
        public static void 发送答题结果(bool success)
        {
            // Nothing is sent without a rated player, a resource key and answer flags.
            if (WnData.Player == null || WnData.Player.棋力.IsUnknown)
                return;
            if (Am.Game.Rk == null)
                return;
            if (Am.Game.AnswerFlags == null)
                return;
            // A failure sends the flags after their first two characters; with two or fewer
            // characters there is nothing to send.
            if (!success && Am.Game.AnswerFlags.Length <= 2)
                return;

            string processes = success ? null : Am.Game.AnswerFlags.Substring(2);
            WpData wpd;
            (wpd = new WpData(null)).请求完成时自动关闭 = true;
            wpd.Query提交答题结果(User.DzID, WnData.Player.棋力.Val, Am.Game.Rk.RID, Am.Game.Position, processes, null);
        }

        /// <summary>
        /// 缓存题目数据
        /// </summary>
        public static void 缓存数据()
        {
            // Saves the starter, the current position and the manager for a later cache-driven
            // start.
            Has缓存数据 = true;
            OrgStarter = Starter;
            Am.Items.Clear();
            pos = Am.CurrentPos;
            Am.Game = null;
            OrgAm = Am;
        }

        /// <summary>
        /// 页面启动做题
        /// </summary>
        public static void 开始做题()
        {
            if (Is缓存数据启动页面)
            {
                // The saved position is used once and then reset; any other start begins at the
                // first problem.
                Am.CurrentPos = pos;
                pos = 0;
                Is缓存数据启动页面 = false;
            }
            else
                Am.CurrentPos = 0;
        }
    }
}
