/*
 * SysTask is one level of a system task line. WnData.SysTaskInfoRoot holds the lines, and each
 * line's children are its levels. Attr falls back to the parent, so levels inherit line
 * attributes, and 调整大括号的内容 copies the listed attributes down and expands {name} placeholders.
 * 计算完成度 grades a 结果 answer string into stars, and 奖励 pays only when a result first reaches the
 * reward threshold. Is允许 combines level, card and earlier-task dependencies, and Has未完成关卡 searches
 * every line for the first task that is locked or below three stars.
 */
using System;
using System.Linq;
using BelsaVo;

namespace BelsaVo.Xna.Wn
{
    public class SysTask : ElmBase<SysTask>, ITask
    {
        static SysTask()
        {
            EditableChineseAttrNamesCollection.Add("SysTask", Gbl.CreateCollection("Line:任务线")); 
        }

        public void 调整大括号的内容()
        {
            // Attributes copied from each line p down to each of its levels a before placeholders
            // are expanded.
            var Array = new string[] { "Name", "任务线", "标题", "目标", "要求", "描述", "Prize", "Depend", "Page" };
            foreach (var p in this)
            {
                foreach (var a in p)
                {
                    foreach (var attrName in Array)
                    {
                        if (!a.HasAttr(attrName)) a.SetAttr(attrName, p.Attr(attrName));

                        string attrValue = a.Attr(attrName);
                            
                        if (attrValue == null)
                        {
                            
                            // When Depend is missing and Lv is not 1, the level is made to depend
                            // on the previous level of its own line. For example, line key "题目3"
                            // at Lv 2 gets "题目3:1".
                            if (attrName == "Depend" && a.HasAttr("Lv") && (a.Int("Lv") != 1))
                            {
                                a.SetAttr(attrName, p.Key + ":" + (a.Int("Lv") - 1));
                            }
                            continue;                            
                        }

                        // Each {name} is replaced with the level's own attribute. For example,
                        // "{Name}-{Lv}" with Name "A" and Lv "2" becomes "A-2". A missing
                        // attribute removes the placeholder, and inserted values are not scanned
                        // again because the matches are collected first.
                        var mc = System.Text.RegularExpressions.Regex.Matches(attrValue, @"\{(?<Key>.*?)\}");
                        if (mc.Count > 0)
                        {
                            foreach (System.Text.RegularExpressions.Match m in mc)
                            {
                                string keyName = m.Groups["Key"].Value;
                                attrValue = attrValue.Replace("{" + keyName + "}", a.Attr(keyName));
                            }
                            a.SetAttr(attrName, attrValue);
                        }

                        
                    }
                }
            }
        }

        public override string Attr(string attrName)
        {
            var fromAttr = base.Attr(attrName);
            // Only the direct parent is consulted when the level itself lacks the attribute.
            return fromAttr == null ? (Parent == null ? null : AttrCore(Parent.E, attrName)) : fromAttr;
        }

        public int Lv
        {
            get { return Int("Lv"); }
        }

        public int MainLv
        {
            get { return Int("MainLv"); }
        }

        public string Title
        {
            get { return Attr("Title"); }
        }

        public string 标题
        {
            get { return Attr("标题") ?? Key + Lv; }
        }

        public string 目标
        {
            get { return Attr("目标"); }
        }

        public string 描述
        {
            get { return Attr("描述"); }
        }

        public string Name
        {
            get { return Attr("Name"); }
        }

        public string 结果
        {
            get { return Attr("结果"); }
        }


        public string 依赖
        {
            get { return Attr("Depend"); }
        }

        public string 要求
        {
            get { return Attr("要求"); }
        }

        public string 课程
        {
            get { return Attr("课程"); }
        }

        public string 章节
        {
            get { return Attr("章节"); }
        }

        public 完成度State 完成度
        {
            get { return 计算完成度(结果); }
        }

        public
            bool
            Is完成 { get { return 完成度 != 完成度State.未完成; } }

        public TaskLineType 任务线
        {
            get { return Enum<TaskLineType>("Line"); }
        }

        NameList _Depend;
        /// <summary>
        /// A new NameList is parsed from "Depend" on every read, so later edits to the attribute
        /// are always picked up.
        /// </summary>
        public NameList Depend { get { return _Depend = new NameList(Attr("Depend")); } }

        public Prize 显示奖励
        {
            get
            {
                // Once the current result reaches the threshold, the displayed prize is empty.
                if (完成度 >= 获得奖励的完成度) return new Prize(null);
                return new Prize(Attr("Prize"));
            }
        }

        public Prize 奖励
        {
            get
            {
                // A prize is given only when the result newly crosses the threshold. For example,
                // with threshold 一星, an old 二星 gives nothing, while an old 未完成 and a new 一星 gives
                // the prize. 清理旧结果 removes the old result.
                if (旧结果 == null)
                {
                    if (完成度 < 获得奖励的完成度) return new Prize(null);
                    return new Prize(Attr("Prize"));
                }
                else
                {
                    if (计算完成度(旧结果) < 获得奖励的完成度)
                    {
                        if (完成度 < 获得奖励的完成度) return new Prize(null);
                        return new Prize(Attr("Prize"));
                    }
                    else
                    {
                        return new Prize(null);
                    }
                }
                
            }
        }
        public 完成度State 获得奖励的完成度
        {
            get
            {
                // Levels 4 and above require three stars for a reward; lower levels need one.
                if (Lv >= 4) return 完成度State.三星;
                return 完成度State.一星;
            }
        }

        public void 清理旧结果()
        {
            RemoveAttr("旧结果");
        }

        public string 旧结果
        {
            get { return Attr("旧结果"); }
        }

        public 完成度State 计算完成度(string result)
        {
            // Worked example with a 5-character result: 5 correct gives 三星, 4 gives 0.8 and so 二星,
            // 3 gives 0.6 and so 一星, and fewer gives 未完成.
            if (result == null) return 完成度State.未完成;
            var r = Gbl.Get答题正确数(result);
            if (r == result.Length) return 完成度State.三星;
            var rs = ((double)r) / result.Length;
            if (rs >= 0.8d) return 完成度State.二星;
            if (rs >= 0.6d) return 完成度State.一星;
            return 完成度State.未完成;
        }

        public bool Is允许
        {
            get
            {
                var r = true;
                // Every dependency must pass; a task with no dependencies is allowed.
                foreach (string key in Depend.Keys)
                {
                    if (key == "等级")
                    {
                        r = r && Is等级允许();
                    }
                    else if (key == "Card")
                    {
                        r = r && Is卡片允许();
                    }
                    else
                    {
                        r = r && Is题目允许(key);
                    }
                }

                return r;
            }
        }

        public bool Is题目允许(string key)
        {
            bool r = false;
            var lv = Depend.Int(key);

            // A later level needs its previous sibling done. It is then allowed if it is already
            // done or if the required lv is not above its own Lv. A first level instead needs
            // level lv of the named line done, and Single throws unless exactly one such level
            // exists.
            if (PreviousSibling != null)
            {
                if (PreviousSibling.Is完成)
                {
                    r = Is完成 ? true : (lv > Lv ? false : true);
                }
                else
                {
                    r = false;
                }
            }
            else
            {
                r = WnData.SysTaskInfoRoot.Child(key).Children.Single(st => st.Lv == lv).Is完成;
            }

            return r;
        }

        public bool Is卡片允许(string key = "Card")
        {
            return WnData.Player.拥有卡片.Exists(c => c.名称 == Depend.Val(key));
        }

        public bool Is等级允许(string key = "等级")
        {
            bool r = false;
            var lv = Depend.Int(key);
            if (PreviousSibling == null)
            {
                // A player level requirement alone decides for a first level; later levels also
                // need the previous sibling done.
                r = WnData.Player.等级 >= lv;
            }
            else
            {
                r = PreviousSibling.Is完成 ? WnData.Player.等级 >= lv : false;
            }
            return r;
        }

        public bool Is允许下一级
        {
            get { return NextSibling == null ? false : NextSibling.Is允许; }
        }

        public bool Is全部完成
        {
            get
            {
                // Only the last level of a line reports 全部完成, whatever its result.
                return NextSibling == null;
            }
        }

        public string 页面参数
        {
            get { return Attr("Page"); }
        }

        public int 关卡总数
        {
            get
            {
                // Four levels are counted for each line whose key starts with "题目".
                return WnData.SysTaskInfoRoot.FindChildren(t => t.Key.StartsWith("题目")).Count() * 4;
            }
        }

        public static SysTask Has未完成关卡(ref string depend)
        {
        	foreach (var taskLine in WnData.SysTaskInfoRoot.Children) 
        	{
        		foreach (var task in taskLine) 
        		{
        			// An unlocked task is returned with depend unchanged. A locked one gets a
        			// message listing only its unmet card and 题目 dependencies, with lv padded so
        			// that 3 shows as "03".
        			if (task.Is允许 == false || task.完成度 != 完成度State.三星)
        			{
        				if (task.Is允许)
        				{
        					return task;
        				}
        				else
        				{
        					depend = "需要";
        					foreach (string key in task.Depend.Keys)
        					{
        						if (key == "Card")
								{
									depend += task.Is卡片允许() ? "" : "购买" + task.Depend.Val(key) + "，";
        						}
								else if (key.Contains("题目"))
								{
									var lv = task.Depend.Int(key);
									var tn = taskLine.Attr("Title");
									depend += task.Is题目允许(key) ? "" : "通关 " + tn + "-" + lv.ToString("00") ?? key;
								}
        					}
        					depend += "才能执行此任务。";
        					return task;
	        			}
        				
        			}
        		}
        	}
        	
        	// Reached only when every task is unlocked and has three stars.
        	return null;
        }
        

    }
}
