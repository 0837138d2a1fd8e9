/*
 * SysTaskManager turns a results packet into the list of played system-task levels and tracks the
 * highest open chapter. GetFromPacket keeps the packet as Source. For each child naming a known
 * line, it splits the comma-separated "结果" and writes up to four per-level results onto the
 * matching level elements. CreateSource完成任务 later merges one finished task into a copy of Source
 * for sending.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BelsaVo.Xna.Wn
{
    public class SysTaskManager : List<SysTask>, IPacketData
    {
        PkElm Source;
        /// <summary>
        /// Starts at 1 and only grows; it keeps its value across packets.
        /// </summary>
        int maxSetion = 1;
        public int MaxSetion
        {
            get { return maxSetion; }
        }

        void IPacketData.GetFromPacket(PkElm rv)
        {
            Source = rv;
            foreach (var r in rv)
            {
                var xmlData = WnData.SysTaskInfoRoot.Child(r.NodeName);
                if (xmlData == null) continue;
                if (r.HasAttr("结果"))
                {
                    if (xmlData.Int("章节") > maxSetion) maxSetion = xmlData.Int("章节");
                    var ss = r.Attr("结果").Split(',');
                    var count = ss.Count();
                    // For example, "a,b,c" sets levels 1 to 3; entries past the fourth are
                    // ignored.
                    for (int i = 1; i <= count; i++)
                    {
                        if (i > 4) continue;
                        var task = xmlData.FindChild(p => p.Int("Lv") == i);
                        task.SetAttr("结果", ss[i - 1]);
                        this.Add(task);
                    }
                }
            }

            // Chapter 6 is the cap. The next chapter opens when every line in the current highest
            // chapter has its level 1 done, for example 2 becomes 3.
            if (maxSetion != 6)
            {
                if (
                    WnData.SysTaskInfoRoot.FindChildren(elm1 => elm1.章节 == maxSetion.ToString())
                    .All(elm2 => elm2.FindChild(elm3 => elm3.Lv == 1).Is完成))
                {
                    maxSetion++;
                }
            }
        }

        public PkList CreateSource完成任务(SysTask task)
        {
            // Working on a clone leaves Source unchanged; without a packet, the merge starts from
            // an empty "l系统任务".
            var clone = Source == null ? PkElm.CreateAsEmpty("l系统任务") : Source.Clone<PkElm>();
            var parent = clone.GetOrAppendChild(task.Name);

            if (parent.HasAttr("结果"))
            {
                var ss = parent.Attr("结果").Split(',');

                // A level beyond the recorded count is appended, so "a,b" with Lv 3 becomes
                // "a,b,new"; this assumes levels are finished in order.
                if (ss.Count() < task.Lv)
                {
                    parent.SetAttr("结果", parent.Attr("结果") + "," + task.结果);
                }
                else
                {
                    // The stored result is replaced only by one with more correct answers; a tie
                    // keeps the old one.
                    if (Gbl.Get答题正确数(task.结果) > Gbl.Get答题正确数(ss[task.Lv - 1]))
                    {
                        ss[task.Lv - 1] = task.结果;
                        string desc = null;
                        foreach (var s in ss)
                        {
                            if (desc == null) desc = s;
                            else desc += "," + s;
                        }
                        parent.SetAttr("结果", desc);
                    }
                }
            }
            else
            {
                parent.SetAttr("结果", task.结果);
            }
            return clone.Clone<PkList>();
        }
    }
}
