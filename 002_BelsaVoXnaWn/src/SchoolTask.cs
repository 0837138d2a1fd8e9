/*
 * SchoolTask wraps a school homework element, taking most of its text from the "o内容" child object.
 * When 目标, 要求 or 描述 are absent, it builds fallbacks from the school's name. Completion is not read
 * from the element: Is全部完成 depends only on whether 完成情况 has been set. 页面参数 adds the r内容 key to the
 * page string, and 保存任务完成结果 appends a timestamped Result that holds the given text.
 */
using System;
using System.Linq;
using BelsaVo;
using BelsaVo.Xna;

namespace BelsaVo.Xna.Wn
{
    public class SchoolTask : PkElm, ITask
    {
        /// <summary>
        /// Cache for 棋院, filled on first access from the "o棋院" attribute object.
        /// </summary>
        School _棋院;
        public int Lv
        {
            get { return 1; }
        }
        public string Title
        {
            get { return Attr("Title"); }
        }
        public TaskLineType 任务线
        {
            get { return TaskLineType.学校; }
        }
        public int ID
        {
            get { return Int("ID"); }
        }


        public 任务类型 类型
        {
            get { return Enum<任务类型>("类型"); }
        }

        public bool Is题目闯关
        {
            get { return 页面参数.Contains("Stage"); }
        }


        public PkElm 任务内容
        {
            get { return AttrObj("o内容"); }
        }

        public string 名称
        {
            get { return 任务内容.Attr("Name"); }
        }


        public string 标题
        {
            get { return 任务内容.Attr("标题") ?? 名称; }
        }

        public bool Is允许
        {
            get { return true; }
        }

        public bool Is允许下一级
        {
            get { return false; }
        }

        public bool Is全部完成
        {
            // Any assigned value, even an empty string, marks the task as done; only null leaves
            // it open.
            get { return 完成情况 != null; }
        }

        public string 完成情况
        {
            get;
            set;
        }

        public ResKey r内容
        {
            get { return (ResKey)任务内容.Attr("r内容"); }
        }

        public Prize 显示奖励
        {
            get { return new Prize(任务内容.Attr("Prize")); }
        }
        public Prize 奖励
        {
            get { return new Prize(任务内容.Attr("Prize")); }
        }

        public School 棋院
        {
            // After the first call, the same School instance is returned even if "o棋院" changes
            // later.
            get { return _棋院 ?? (_棋院 = Create<School>("o棋院")); }
        }

        public PkElm 杂项
        {
            get { return AttrObj("o杂项"); }
        }

        public PkList 结果
        {
            get { return AttrList("l结果"); }
        }

        public string 目标
        {
            get { return 任务内容.Attr("目标") ?? "完成作业"; }
        }

        public string 要求
        {
            get { return 任务内容.Attr("要求") ?? "完成" + 棋院.名称 + "的作业"; }
        }

        public string 描述
        {
            get { return 任务内容.Attr("描述") ?? "这是" + 棋院.名称 + "为学生布置的作业"; }
        }

        public string 页面参数
        {
            get
            {
                var s = 任务内容.Attr("Page");
                // The first ":" starts the page arguments, and later arguments are comma
                // separated. For example, "Stage" with r内容 k becomes "Stage:k", while "Stage:a"
                // becomes "Stage:a,k".
                if (r内容 != null)
                {
                    if (s.Contains(":"))
                    {
                        s += "," + r内容;
                    }
                    else
                    {
                        s += ":" + r内容;
                    }
                }
                return s;
            }
        }

        public string Name
        {
            get { return 任务内容.Attr("Name"); }
        }

        public string 依赖
        {
            get { return 任务内容.Attr("Depend"); }
        }

        public string 课程
        {
            get { return 任务内容.Attr("课程"); }
        }

        public string 章节
        {
            get { return 任务内容.Attr("章节"); }
        }

        public void 保存任务完成结果(string result)
        {
            var p = GetOrAppendChild("l结果").AppendChild("Result");
            // Unlike daily tasks, the stamp is the actual current date and time.
            p.SetAttr("时间", DateTime.Now.ToString(Def.TimeDataTypeFormat));
            p.SetAttr("结果", result);
        }
    }
}
