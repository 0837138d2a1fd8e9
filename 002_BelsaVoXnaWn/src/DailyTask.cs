/*
 * DailyTaskManager rebuilds its list from a packet, one DailyTask clone per child element, and
 * answers whether any tasks exist, whether any dated task belongs to another day, and how many are
 * still unfinished. Each DailyTask reads its details from the "o内容" child object. It counts
 * completions by matching "时间" entries under "l结果" against its task date. 保存任务完成结果 adds such an
 * entry, so 完成次数 and Is全部完成 change after it is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BelsaVo;

namespace BelsaVo.Xna.Wn
{
    public class DailyTaskManager : List<DailyTask>, IPacketData
    {
        public bool Has日常任务
        {
            get { return this.Count > 0; }
        }
        public bool Is过期
        {
            get
            {
                // Returns true at the first task whose "日期" differs from today. Tasks without "日期"
                // are skipped, so an empty list or an undated list is never expired.
                foreach (var dt in this)
                {
                    if (dt.HasAttr("日期"))
                    {
                        if (DateTime.Today.Date != DateTime.Parse(dt.Attr("日期"))) return true;
                    }
                }
                return false;
            }
        }

        public int 未完成日常任务数量
        {
            get
            {
                if (!Has日常任务) return 0;
                return this.FindAll(dt => !dt.Is全部完成).Count;
            }
        }
        public bool Has未完成日常任务
        {
            get { return 未完成日常任务数量 != 0; }
        }

        public DailyTask 当前日常任务(string name)
        {
            if (!Has日常任务)
            {
                return null;
            }
            // Only an unfinished task with a matching name is returned, so a name whose tasks are
            // all done yields null, just like an unknown name.
            return this.Find(dt => (dt.Name == name) && (!dt.Is全部完成));
        }

        void IPacketData.GetFromPacket(PkElm rv)
        {
            // Clearing first makes each packet replace the previous list instead of appending to
            // it.
            this.Clear();
            foreach (var e in rv)
            {
                this.Add(e.Clone<DailyTask>());
            }
        }
    }

    public class DailyTask : PkElm, ITask
    {
        public TaskLineType 任务线
        {
            get { return TaskLineType.日常; }
        }

        public PkElm 任务内容
        {
            get { return AttrObj("o内容"); }
        }

        public PkList 结果
        {
            get { return AttrList("l结果"); }
        }

        public string ID
        {
            get { return Attr("ID"); }
        }

        public 任务类型 类型
        {
            get { return Enum<任务类型>("类型"); }
        }

        public DateTime 任务日期
        {
            get { return Parser.ToDateTime(Attr("日期")); }
        }

        public string Title
        {
            get { return 任务内容.Attr("Title"); }
        }
        //等级
        public int Lv
        {
            get { return 任务内容.Int("Lv"); }
        }
        //最大等级
        public int MaxLv
        {
            get { return 任务内容.Int("MaxLv", 1); }
        }

        public bool Is对弈任务
        {
            get { return 页面参数.Contains("InternetDuiYi"); }
        }

        public bool Is题目闯关
        {
            get { return 页面参数.Contains("Stage"); }
        }


        public string Name
        {
            get { return 任务内容.Attr("Name"); }
        }
        
        public string 标题
        {
            // Falls back to Key followed by Lv, for example Key "X" with Lv 3 gives "X3".
            get { return 任务内容.Attr("标题") ?? Key + Lv; }
        }
        
        public string 目标
        {
            get { return 任务内容.Attr("目标"); }
        }

        public string 描述
        {
            get { return 任务内容.Attr("描述"); }
        }

        public string 依赖
        {
            get { return 任务内容.Attr("Depend"); }
        }

        public string 要求
        {
            get { return 任务内容.Attr("要求"); }
        }

        public string 课程
        {
            get { return 任务内容.Attr("课程"); }
        }

        public string 章节
        {
            get { return 任务内容.Attr("章节"); }
        }
        //允许完成次数
        public int 允许次数
        {
            get { return 任务内容.Int("允许次数"); }
        }

        public int 完成次数
        {
            get
            {
                if (结果 != null)
                {
                    // Only results stamped on the task's own date count. This relies on
                    // Def.TimeDataTypeFormat starting with the text that Def.DateDataTypeFormat
                    // produces. Results from other days are ignored, and a missing "l结果" list
                    // gives 0.
                    return 结果.FindChildren(elm => elm.HasAttr("时间") && 
                        elm.Attr("时间").StartsWith(任务日期.ToString(Def.DateDataTypeFormat))).Count();
                }
                return 0;
            }
        }

        public Prize 显示奖励
        {
            get { return new Prize(任务内容.Attr("Prize")); }
        }

        public Prize 奖励
        {
            get { return new Prize(任务内容.Attr("Prize")); }
        }

        public bool Is允许
        {
            get { return true; }
        }

        public bool Is允许下一级
        {
            // Lv 1 with MaxLv 1 is still true; only Lv greater than MaxLv stops the next level.
            get { return Lv <= MaxLv; }
        }

        public bool Is全部完成
        {
            // An 允许次数 of 0 makes the task count as done before any result is saved.
            get { return 完成次数 >= 允许次数; }
        }


        public string 页面参数
        {
            get { return 任务内容.Attr("Page"); }
        }

        //保存结果
        public void 保存任务完成结果()
        {
            // 结果/记录/时间 结果
            // l结果
            //     Result 时间
            //     Result 时间
            var p = GetOrAppendChild("l结果").AppendChild("Result");
            // The stamp combines the task's date with the current time of day rather than using
            // DateTime.Now. The saved entry therefore always matches 完成次数's date prefix, even
            // after midnight has passed.
            p.SetAttr("时间", 任务日期.Add(DateTime.Now.TimeOfDay).ToString(Def.TimeDataTypeFormat));
        }
    }
}
