/*
 * Wraps a set of server commands and the client-side records built from their replies. Each Query
 * method builds a PkElm command with FromCommand, sets its attributes and hands it to the
 * inherited Query. The reply is then converted to a nested Pk type whose properties read
 * attributes or build lists from the packet. The nested IPacketData classes fill their fields from
 * packets; Course and School decide what to list by checking User.Config entries keyed by course
 * name and 丹朱号. Ware chains the save, modify and copy flows: it adjusts its name against the local
 * WcConfig file, writes its Sgf to app data, checks and uploads embedded resources one at a time
 * through a SuData, calls the server, then mirrors the result into WcConfig.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BelsaVo.Wq;

namespace BelsaVo
{
    /// <summary>
    /// Every Query method here has the same shape: build the command packet, copy each argument
    /// into an attribute, then pass a lambda to Query that either forwards the raw reply or
    /// converts it with Convert to the matching Pk class. callbackIfFail is passed to Query
    /// unchanged, so what happens on failure is decided there. Replies are delivered through
    /// callbacks, so callers must chain follow-up requests inside them, as the Ware methods below
    /// do.
    /// </summary>
    public class WpData : ClientSocket
    {
        /// <summary>
        /// Passes the page and the fixed value 4463 to the ClientSocket constructor. The Ware
        /// helpers create a new WpData for each operation rather than sharing one instance.
        /// </summary>
        public WpData(PageServiceBase page)
            : base(page, 4463)
        {
        }

        /// <summary>
        /// Raised by OnPacketReceived when a packet whose command is s账号重复登录 arrives; handlers
        /// receive that packet unchanged.
        /// </summary>
        public event Action<PkElm> On账号重复登录;

        private void Run账号重复登录(PkElm rv)
        {
        }

        public override void OnPacketReceived(PkElm rv)
        {
            // The base class handles the packet first; only then is the command matched here.
            base.OnPacketReceived(rv);
            // Only s账号重复登录 is handled; any other command falls to the default branch and throws
            // the exception returned by Gbl.Exception().
            switch (rv.Doc.Cmd) {
                case "s账号重复登录":
                    On账号重复登录.Call(rv);
                    break;
                default:
                    throw BelsaVo.Gbl.Exception();
            }
        }

        #region 课件Api

        public void Query获取课程列表(bool Is题目管理员, string 学期, Action<Pk获取课程列表> callback, Action<string> callbackIfFail = null)
        {
            // Sends the bool and the 学期 string; the reply is read through Pk获取课程列表.
            var pk = PkElm.FromCommand("n获取课程列表");
            pk.SetBool("Is题目管理员", Is题目管理员);
            pk.SetAttr("学期", 学期);
            Query(pk, rv => callback.Call(rv.Convert<Pk获取课程列表>()), callbackIfFail);
        }

        /// <summary>
        /// Each list property is built on first read by Create from the child list with the
        /// matching "l" name and then cached in its backing field. Later reads return the same
        /// GsList instance, so changes made to the packet after the first read are not seen.
        /// </summary>
        public class Pk获取课程列表 : PkElm
        {
            GsList<Ware> _我的围棋文档;
            public GsList<Ware> 我的围棋文档 { get { return _我的围棋文档 ?? (_我的围棋文档 = Create<GsList<Ware>>("l我的围棋文档")); } }

            GsList<DuiJu> _我的对局;
            public GsList<DuiJu> 我的对局 { get { return _我的对局 ?? (_我的对局 = Create<GsList<DuiJu>>("l我的对局")); } }

            GsList<Ware> _最近赛事;
            public GsList<Ware> 最近赛事 { get { return _最近赛事 ?? (_最近赛事 = Create<GsList<Ware>>("l最近赛事")); } }

            GsList<School> _棋院课程;
            public GsList<School> 棋院课程 { get { return _棋院课程 ?? (_棋院课程 = Create<GsList<School>>("l棋院课程")); } }

            GsList<School> _下载课程;
            public GsList<School> 下载课程 { get { return _下载课程 ?? (_下载课程 = Create<GsList<School>>("l下载课程")); } }
        }

        public void Query获取课程列表_系统管理员(string 棋院号, string 学期, Action<Pk获取课程列表_系统管理员> callback, Action<string> callbackIfFail = null)
        {
            // Same reply shape as Query获取课程列表, but the request names a 棋院号 instead of sending the
            // admin flag.
            PkElm pk = PkElm.FromCommand("n获取课程列表_系统管理员");
            pk.SetAttr("棋院号", 棋院号);
            pk.SetAttr("学期", 学期);
            Query(pk, rv => callback.Call(rv.Convert<Pk获取课程列表_系统管理员>()), callbackIfFail);
        }

        /// <summary>
        /// A separate type with the same five cached lists as Pk获取课程列表, read from the same child
        /// list names.
        /// </summary>
        public class Pk获取课程列表_系统管理员 : PkElm
        {
            GsList<Ware> _我的围棋文档;
            public GsList<Ware> 我的围棋文档 { get { return _我的围棋文档 ?? (_我的围棋文档 = Create<GsList<Ware>>("l我的围棋文档")); } }

            GsList<DuiJu> _我的对局;
            public GsList<DuiJu> 我的对局 { get { return _我的对局 ?? (_我的对局 = Create<GsList<DuiJu>>("l我的对局")); } }

            GsList<Ware> _最近赛事;
            public GsList<Ware> 最近赛事 { get { return _最近赛事 ?? (_最近赛事 = Create<GsList<Ware>>("l最近赛事")); } }

            GsList<School> _棋院课程;
            public GsList<School> 棋院课程 { get { return _棋院课程 ?? (_棋院课程 = Create<GsList<School>>("l棋院课程")); } }

            GsList<School> _下载课程;
            public GsList<School> 下载课程 { get { return _下载课程 ?? (_下载课程 = Create<GsList<School>>("l下载课程")); } }
        }

        public void Query获取所有题目答题结果(string 棋院, string 期限, Action<Pk获取所有题目答题结果> callback, Action<string> callbackIfFail = null)
        {
            // Filters by 棋院 and 期限 strings; the reply exposes the raw 题目列表 PkList and does not
            // build typed records.
            PkElm pk = PkElm.FromCommand("n获取所有题目答题结果");
            pk.SetAttr("棋院", 棋院);
            pk.SetAttr("期限", 期限);
            Query(pk, rv => callback.Call(rv.Convert<Pk获取所有题目答题结果>()), callbackIfFail);
        }

        public class Pk获取所有题目答题结果 : PkElm
        {
            /// <summary>
            /// AttrList returns the packet's list node as is, so callers read each child's
            /// attributes themselves.
            /// </summary>
            public PkList 题目列表 { get { return AttrList("l题目列表"); } }
        }

        public void Query获取所有学生答题结果(string 棋院, Action<Pk获取所有学生答题结果> callback, Action<string> callbackIfFail = null)
        {
            // Only 棋院 is sent; the reply exposes the 学生列表 node.
            PkElm pk = PkElm.FromCommand("n获取所有学生答题结果");
            pk.SetAttr("棋院", 棋院);
            Query(pk, rv => callback.Call(rv.Convert<Pk获取所有学生答题结果>()), callbackIfFail);
        }

        public class Pk获取所有学生答题结果 : PkElm
        {
            public PkList 学生列表 { get { return AttrList("l学生列表"); } }
        }

        public void Query获取指定学生答题结果(string 丹朱号, string 棋院, Action<Pk获取指定学生答题结果> callback, Action<string> callbackIfFail = null)
        {
            // Narrows the results to one student, identified by 丹朱号, within one 棋院.
            PkElm pk = PkElm.FromCommand("n获取指定学生答题结果");
            pk.SetAttr("丹朱号", 丹朱号);
            pk.SetAttr("棋院", 棋院);
            Query(pk, rv => callback.Call(rv.Convert<Pk获取指定学生答题结果>()), callbackIfFail);
        }

        public class Pk获取指定学生答题结果 : PkElm
        {
            public PkList 题目列表 { get { return AttrList("l题目列表"); } }
        }

        public void Query获取指定题目答题结果(int ID, Action<Pk获取指定题目答题结果> callback, Action<string> callbackIfFail = null)
        {
            // The question is identified by its integer ID, which is sent with SetInt rather than
            // as a string attribute.
            PkElm pk = PkElm.FromCommand("n获取指定题目答题结果");
            pk.SetInt("ID", ID);
            Query(pk, rv => callback.Call(rv.Convert<Pk获取指定题目答题结果>()), callbackIfFail);
        }

        public class Pk获取指定题目答题结果 : PkElm
        {
            public PkList 题目列表 { get { return AttrList("l题目列表"); } }
        }

        public void Query获取班级学生答题结果(string 棋院, Action<Pk获取班级学生答题结果> callback, Action<string> callbackIfFail = null)
        {
            // The reply exposes the 班级学生列表 node as a raw PkList.
            PkElm pk = PkElm.FromCommand("n获取班级学生答题结果");
            pk.SetAttr("棋院", 棋院);
            Query(pk, rv => callback.Call(rv.Convert<Pk获取班级学生答题结果>()), callbackIfFail);
        }

        public class Pk获取班级学生答题结果 : PkElm
        {
            public PkList 班级学生列表 { get { return AttrList("l班级学生列表"); } }
        }

        public void Query提交答题结果(string 丹朱号, int i棋力, ResKey r题目, int i位置, string 内容, Action<PkElm> callback, Action<string> callbackIfFail = null)
        {
            // The callback receives the raw reply packet with no Convert step, because no reply
            // class is defined for this command. The question is sent as a ResKey through
            // SetResKey and the position as an int.
            PkElm pk = PkElm.FromCommand("q提交答题结果");
            pk.SetAttr("丹朱号", 丹朱号);
            pk.SetInt("i棋力", i棋力);
            pk.SetResKey("r题目", r题目);
            pk.SetInt("i位置", i位置);
            pk.SetAttr("内容", 内容);
            Query(pk, rv => callback.Call(rv), callbackIfFail);
        }

        public void Query获取答题结果(string 丹朱号, ResKey r题目, string 错题位置, Action<Pk获取答题结果> callback, Action<string> callbackIfFail = null)
        {
            // 错题位置 goes out as a plain string; the reply's 错误列表 is exposed as a raw PkList.
            PkElm pk = PkElm.FromCommand("n获取答题结果");
            pk.SetAttr("丹朱号", 丹朱号);
            pk.SetResKey("r题目", r题目);
            pk.SetAttr("错题位置", 错题位置);
            Query(pk, rv => callback.Call(rv.Convert<Pk获取答题结果>()), callbackIfFail);
        }

        public class Pk获取答题结果 : PkElm
        {
            public PkList 错误列表 { get { return AttrList("l错误列表"); } }
        }

        public void Query校验课件资源(string 内嵌资源, Action<Pk校验课件资源> callback, Action<string> callbackIfFail = null)
        {
            // Asks the server which of the listed embedded resources it still needs. The string
            // comes from the Ware save and modify flows, and the reply's 需上传的内嵌资源 is passed
            // straight to Ware.上传内嵌资源, which splits it on ',' and treats null as nothing to
            // upload.
            var pk = PkElm.FromCommand("q校验课件资源");
            pk.SetAttr("内嵌资源", 内嵌资源);
            Query(pk, rv => callback.Call(rv.Convert<Pk校验课件资源>()), callbackIfFail);
        }

        public class Pk校验课件资源 : PkElm
        {
            public string 需上传的内嵌资源 { get { return Attr("需上传的内嵌资源"); } }
        }

        public void Query添加课件(string 丹朱号, ResUploadText o内容, string 名称, string 分类, string 所属课程, int i水平, PkElm o杂项, Action<Pk添加课件> callback, Action<string> callbackIfFail = null)
        {
            // o内容 is attached as a packet with SetPacket, so the Sgf text travels inside this
            // request. 丹朱号, 名称, 分类 and 所属课程 are plain string attributes.
            var pk = PkElm.FromCommand("q添加课件");
            pk.SetAttr("丹朱号", 丹朱号);
            pk.SetPacket("o内容", o内容);
            pk.SetAttr("名称", 名称);
            pk.SetAttr("分类", 分类);
            pk.SetAttr("所属课程", 所属课程);
            // A level of zero is treated as "not set": for example, 水平.Val == 0 leaves i水平 out of
            // the packet entirely, while any other value, including negatives, is sent.
            if (i水平 != 0) {
                pk.SetInt("i水平", i水平);
            }
            pk.SetPacket("o杂项", o杂项);
            Query(pk, rv => callback.Call(rv.Convert<Pk添加课件>()), callbackIfFail);
        }

        /// <summary>
        /// ID is the server-assigned id that 保存课件列表 stores into Ware.ID before writing the local
        /// config. 学生 is read by 自动发布复盘 when the reply's Type is 自动发布复盘.
        /// </summary>
        public class Pk添加课件 : PkElm
        {
            public int ID { get { return Int("ID"); } }
            public PkList 学生 { get { return AttrList("l学生"); } }
        }

        public void Query修改课件(int ID, ResUploadText o内容, int i水平, string 内嵌资源, Action<Pk修改课件> callback, Action<string> callbackIfFail = null)
        {
            // Unlike Query添加课件, i水平 is always sent here, even when it is zero. 内嵌资源 is forwarded
            // as given, including when the caller found no embedded resources.
            PkElm pk = PkElm.FromCommand("q修改课件");
            pk.SetInt("ID", ID);
            pk.SetPacket("o内容", o内容);
            pk.SetInt("i水平", i水平);
            pk.SetAttr("内嵌资源", 内嵌资源);
            Query(pk, rv => callback.Call(rv.Convert<Pk修改课件>()), callbackIfFail);
        }

        public class Pk修改课件 : PkElm
        {
            public string 需上传的内嵌资源 { get { return Attr("需上传的内嵌资源"); } }
        }

        public void Query删除课件(string ID列表, Action<PkElm> callback, Action<string> callbackIfFail = null)
        {
            var pk = PkElm.FromCommand("q删除课件");
            // The whole id list goes out as one string attribute; the callback gets the raw reply.
            pk.SetAttr("ID列表", ID列表);
            Query(pk, rv => callback.Call(rv), callbackIfFail);
        }

        public void Query修改课件名称(int ID, string 新名称, Action<PkElm> callback, Action<string> callbackIfFail = null)
        {
            // Renames one courseware by integer ID; no reply class, so the raw packet is
            // forwarded.
            var pk = PkElm.FromCommand("q修改课件名称");
            pk.SetInt("ID", ID);
            pk.SetAttr("新名称", 新名称);
            Query(pk, rv => callback.Call(rv), callbackIfFail);
        }

        public void Query修改课程属性(string 丹朱号, string 原名称, string 新名称, string 阶段, string 描述, string 公开方式, PkElm o作业模板, Action<PkElm> callback, Action<string> callbackIfFail = null)
        {
            // The course is located by 丹朱号 and its current name 原名称. The 作业模板 packet is attached
            // with SetPacket alongside the new attribute values.
            var pk = PkElm.FromCommand("q修改课程属性");
            pk.SetAttr("丹朱号", 丹朱号);
            pk.SetAttr("原名称", 原名称);
            pk.SetAttr("新名称", 新名称);
            pk.SetAttr("阶段", 阶段);
            pk.SetAttr("描述", 描述);
            pk.SetAttr("公开方式", 公开方式);
            pk.SetPacket("o作业模板", o作业模板);
            Query(pk, rv => callback.Call(rv), callbackIfFail);
        }

        public void Query修改课件属性(int ID, string 名称, int i水平, Action<PkElm> callback, Action<string> callbackIfFail = null)
        {
            // Sends the id, the new name and i水平; unlike the add commands, a zero level is sent as
            // well.
            var pk = PkElm.FromCommand("q修改课件属性");
            pk.SetInt("ID", ID);
            pk.SetAttr("名称", 名称);
            pk.SetInt("i水平", i水平);
            Query(pk, rv => callback.Call(rv), callbackIfFail);
        }

        public void Query复制课件(string 源丹朱号, int ID, string 目标丹朱号, string 目标名称, string 目标课程, bool Is删除原来的课件, Action<Pk复制课件> callback, Action<string> callbackIfFail = null)
        {
            // The source is identified by 源丹朱号 and ID, the target by 目标丹朱号, 目标名称 and 目标课程. The
            // reply's ID is the new copy's id.
            PkElm pk = PkElm.FromCommand("n复制课件");
            pk.SetAttr("源丹朱号", 源丹朱号);
            pk.SetInt("ID", ID);
            pk.SetAttr("目标丹朱号", 目标丹朱号);
            pk.SetAttr("目标名称", 目标名称);
            pk.SetAttr("目标课程", 目标课程);
            // The flag is only added when true, so a false value reaches the server as an absent
            // attribute rather than an explicit false.
            if (Is删除原来的课件) {
                pk.SetBool("Is删除原来的课件", Is删除原来的课件);
            }
            Query(pk, rv => callback.Call(rv.Convert<Pk复制课件>()), callbackIfFail);
        }

        public class Pk复制课件 : PkElm
        {
            public int ID { get { return Int("ID"); } }
        }

        public void Query复制对局为课件(int 对局ID, string 丹朱号, string 名称, string 分类, string 所属课程, int i水平, PkElm o杂项, Action<Pk复制对局为课件> callback, Action<string> callbackIfFail = null)
        {
            // Turns a stored game, identified by 对局ID, into courseware placed under the given
            // owner and course. The reply carries the new id.
            var pk = PkElm.FromCommand("n复制对局为课件");
            pk.SetInt("对局ID", 对局ID);
            pk.SetAttr("丹朱号", 丹朱号);
            pk.SetAttr("名称", 名称);
            pk.SetAttr("分类", 分类);
            pk.SetAttr("所属课程", 所属课程);
            // Same zero rule as Query添加课件: i水平 is omitted when the level value is 0.
            if (i水平 != 0) {
                pk.SetInt("i水平", i水平);
            }
            pk.SetPacket("o杂项", o杂项);
            Query(pk, rv => callback.Call(rv.Convert<Pk复制对局为课件>()), callbackIfFail);
        }

        public class Pk复制对局为课件 : PkElm
        {
            public int ID { get { return Int("ID"); } }
        }

        #endregion

        #region 开课管理相关Api

        public void Query新建课程(bool Is题目管理员, string 学期, string 棋院号, string 名称, string 阶段, string 描述, Action<Pk新建课程> callback, Action<string> callbackIfFail = null)
        {
            // Creates a course under 棋院号 for the given 学期, sending the admin flag with it; the
            // reply returns refreshed lists.
            PkElm pk = PkElm.FromCommand("n新建课程");
            pk.SetBool("Is题目管理员", Is题目管理员);
            pk.SetAttr("学期", 学期);
            pk.SetAttr("棋院号", 棋院号);
            pk.SetAttr("名称", 名称);
            pk.SetAttr("阶段", 阶段);
            pk.SetAttr("描述", 描述);
            Query(pk, rv => callback.Call(rv.Convert<Pk新建课程>()), callbackIfFail);
        }

        /// <summary>
        /// 我的课程 and 棋院课程 are cached lists like the other reply classes. 丹朱课程 is a single School
        /// built with Create from the l丹朱课程 child, not a list.
        /// </summary>
        public class Pk新建课程 : PkElm
        {
            GsList<Ware> _我的课程;
            public GsList<Ware> 我的课程 { get { return _我的课程 ?? (_我的课程 = Create<GsList<Ware>>("l我的课程")); } }

            GsList<School> _棋院课程;
            public GsList<School> 棋院课程 { get { return _棋院课程 ?? (_棋院课程 = Create<GsList<School>>("l棋院课程")); } }

            School _丹朱课程;
            public School 丹朱课程 { get { return _丹朱课程 ?? (_丹朱课程 = Create<School>("l丹朱课程")); } }
        }

        public void Query删除课程(string 棋院号, string 名称, Action<PkElm> callback, Action<string> callbackIfFail = null)
        {
            // The course is identified by its 棋院号 and 名称 pair.
            PkElm pk = PkElm.FromCommand("n删除课程");
            pk.SetAttr("棋院号", 棋院号);
            pk.SetAttr("名称", 名称);
            Query(pk, rv => callback.Call(rv), callbackIfFail);
        }

        public void Query修改课程名称(string 棋院号, string 名称, string 新名称, Action<PkElm> callback, Action<string> callbackIfFail = null)
        {
            // Renames a course; 名称 locates it and 新名称 replaces it.
            PkElm pk = PkElm.FromCommand("n修改课程名称");
            pk.SetAttr("棋院号", 棋院号);
            pk.SetAttr("名称", 名称);
            pk.SetAttr("新名称", 新名称);
            Query(pk, rv => callback.Call(rv), callbackIfFail);
        }

        public void Query隐藏课程(string 棋院号, string 课程, Action<PkElm> callback, Action<string> callbackIfFail = null)
        {
            // Identifies the course by 棋院号 and 课程 name; no reply data is read.
            PkElm pk = PkElm.FromCommand("n隐藏课程");
            pk.SetAttr("棋院号", 棋院号);
            pk.SetAttr("课程", 课程);
            Query(pk, rv => callback.Call(rv), callbackIfFail);
        }

        public void Query发布任务(string 棋院号, string 类型, string 学生列表, PkElm o内容, Action<PkElm> callback, Action<string> callbackIfFail = null)
        {
            // 学生列表 is one string. 自动发布复盘 builds it from one student, or from two joined with ','
            // when both belong to the same 棋院. o内容 carries the task description packet.
            PkElm pk = PkElm.FromCommand("n发布任务");
            pk.SetAttr("棋院号", 棋院号);
            pk.SetAttr("类型", 类型);
            pk.SetAttr("学生列表", 学生列表);
            pk.SetPacket("o内容", o内容);
            Query(pk, rv => callback.Call(rv), callbackIfFail);
        }

        public void Query获取学生的对局(string 学生, Action<Pk获取学生的对局> callback, Action<string> callbackIfFail = null)
        {
            // The reply's 对局 list is built lazily as GsList<DuiJu>, so each game is parsed by
            // DuiJu.GetFromPacket on first read.
            PkElm pk = PkElm.FromCommand("n获取学生的对局");
            pk.SetAttr("学生", 学生);
            Query(pk, rv => callback.Call(rv.Convert<Pk获取学生的对局>()), callbackIfFail);
        }

        public class Pk获取学生的对局 : PkElm
        {
            GsList<DuiJu> _对局;
            public GsList<DuiJu> 对局 { get { return _对局 ?? (_对局 = Create<GsList<DuiJu>>("l对局")); } }
        }

        public void Query获取课件名称数量(string 丹朱号, string 所属课程, string 名称, Action<Pk获取课件名称数量> callback, Action<string> callbackIfFail = null)
        {
            // Returns how many courseware items under this owner and course carry this name. 保存课件
            // uses the count to decide whether to append a number to a 最近赛事 game record.
            PkElm pk = PkElm.FromCommand("n获取课件名称数量");
            pk.SetAttr("丹朱号", 丹朱号);
            pk.SetAttr("所属课程", 所属课程);
            pk.SetAttr("名称", 名称);
            Query(pk, rv => callback.Call(rv.Convert<Pk获取课件名称数量>()), callbackIfFail);
        }

        public class Pk获取课件名称数量 : PkElm
        {
            public int 数量 { get { return Int("数量"); } }
        }

        public void Query提交错题反馈意见(string 题目Rid, int i位置, string 答题结果, string 反馈意见, Action<PkElm> callback, Action<string> callbackIfFail = null)
        {
            // The question is identified by its RID string plus an int position; 答题结果 and 反馈意见 are
            // plain strings.
            PkElm pk = PkElm.FromCommand("q提交错题反馈意见");
            pk.SetAttr("题目Rid", 题目Rid);
            pk.SetInt("i位置", i位置);
            pk.SetAttr("答题结果", 答题结果);
            pk.SetAttr("反馈意见", 反馈意见);
            Query(pk, rv => callback.Call(rv), callbackIfFail);
        }

        /// <summary>
        /// Elm keeps the packet the School was read from. Course.更新Config文件 appends new course
        /// elements under it and saves its document, so it must be set before any course of this
        /// school is written back.
        /// </summary>
        public class School : IPacketData
        {
            public PkElm Elm
            {
                get;
                private set;
            }
            public BelsaVo.School 棋院;
            public GsList<Ware> 不属于任何课程的课件List;
            public GsList<Course> 课程List;
            public PkList 班级List;
            public bool Is只读;
            public bool Is我的棋院;

            void IPacketData.GetFromPacket(PkElm rv)
            {
                // oSchool is created as a BelsaVo.School, a different type from this nested class;
                // 棋院 holds that record.
                this.棋院 = rv.Create<BelsaVo.School>("oSchool");
                this.Is只读 = rv.Bool("Is只读");
                this.Is我的棋院 = rv.Bool("Is我的棋院");
                this.班级List = rv.AttrList("l学生的对局");
                this.课程List = rv.CreateOrEmpty<GsList<Course>>("l课程");
                // Each course is linked back to this School before any visibility property is
                // read, because Course.Is下载课程 reads 所属棋院.
                foreach (var child in 课程List) {
                    child.所属棋院 = this;
                }
                // Sorts in place by course name through Win7Comparer; display order therefore
                // follows 名称, not the packet order.
                this.课程List.Sort(new Win7Comparer());
                // Ware nodes that sit directly under this School node, outside any course's l课件
                // list, are collected here as courseware that belongs to no course.
                this.不属于任何课程的课件List = new GsList<Ware>();
                foreach (var child in rv.ChildrenByNodeName("Ware")) {
                    this.不属于任何课程的课件List.Add(child.Create<Ware>());
                }
                // Assigned last, after every child list has been read from the same packet.
                this.Elm = rv;
            }

            /// <summary>
            /// 获取应该在课程列表中显示的课程
            /// </summary>
            public Course[] Get应该在列表中显示的课程(bool is已校验资源)
            {
                // Chooses between three filters. With is已校验资源 true, each course's own Is应该在列表中显示
                // decides. Otherwise an admin also sees courses whose resources are all local.
                // Anyone else sees a course only if its User.Config entry exists and is not
                // hidden, or, when there is no entry, if it has at least one ware and all are
                // downloaded. For example, a non-admin course with three downloaded wares and no
                // config entry is listed, while one whose entry has Is隐藏 true is not.
                var r = new List<Course>();
                // A School whose course list was never filled yields an empty array rather than
                // throwing.
                if (课程List == null)
                    return r.ToArray();
                if (is已校验资源)
                    return 课程List.Where(c => c.Is应该在列表中显示).ToArray();
                //如果是管理员，可以显示已经取得的课程，有可能服务器校验失败
                if (User.Is题目管理员)
                    return 课程List.Where(c => c.Is应该在列表中显示 || c.Is所有资源已下载到本地).ToArray();
                return 课程List.Where(c => {
                    // The key joins name and 丹朱号, for example 名称 "A" and 丹朱号 "7" give 下载的课程:A@7.
                    // Course uses the same format, so renaming either field breaks the match.
                    var elm = User.Config.Child("下载的课程:" + c.名称 + "@" + c.丹朱号);
                    if (elm != null) {
                        return !elm.Bool("Is隐藏");
                    }
                    // Only reached when there is no config entry: an empty course is hidden even
                    // though Is所有资源已下载到本地 would report true for it.
                    return c.课件List.Count > 0 && c.Is所有资源已下载到本地;
                }).ToArray();
            }

            class Win7Comparer : IComparer<Course>
            {
                public int Compare(Course c1, Course c2)
                {
                    // Orders courses by 名称 only, using Gbl.Win7StringComparer; ties between equal
                    // names are left to that comparer.
                    return BelsaVo.Gbl.Win7StringComparer(c1.名称, c2.名称);
                }
            }
        }

        public class Course : IPacketData
        {
            /// <summary>
            /// Fields are filled by GetFromPacket, except 所属棋院, which School.GetFromPacket sets
            /// after creating the course list.
            /// </summary>
            public string 丹朱号;
            public string 名称;
            public string 阶段;
            public string 描述;
            public string 公开方式;
            public PkElm 作业模板;
            public bool Is认证;
            public DateTime 时间;
            public School 所属棋院;
            public PkElm Elm;
            public GsList<Ware> 课件List;
            public GsList<DuiJu> 对局List;
            public string Caption
            {
                get { return 名称; }
            }

            /// <summary>
            /// 发布方式，取作业模板的类型，没有作业模板时为空
            /// </summary>
            public string 发布方式 {
                // Returns the template's Type, or null when there is no 作业模板.
                get { return 作业模板?.Type; }
            }

            /// <summary>
            /// 不属于我的棋院的课程，需要下载到本地使用
            /// </summary>
            public bool Is下载课程
            {
                // Read from the owning School's Is我的棋院 flag, so it needs 所属棋院 to have been linked
                // first.
                get { return !所属棋院.Is我的棋院; }
            }

            /// <summary>
            /// 是棋院记录的对局与赛事
            /// </summary>
            public bool Is只读
            {
                // Exact comparison against the two fixed names; other names, even ones that
                // contain them, give false.
                get { return 名称 == "我的对局" || 名称 == "最近赛事"; }
            }

            public bool Is所有资源已下载到本地
            {
                // A null list counts as fully downloaded, and so does an empty one, since All is
                // true on an empty sequence. With two wares of which one reports Is已下载 false, the
                // result is false.
                get { return 课件List != null ? 课件List.All(w => w.Is已下载) : true; }
            }

            public bool Is本地配置下载
            {
                // True whenever the config holds an entry for this name and 丹朱号, whatever its Is隐藏
                // value.
                get { return User.Config.Child("下载的课程:" + 名称 + "@" + 丹朱号) != null; }
            }

            public bool Is已隐藏 {
                get {
                    // Hidden only when the entry exists and its Is隐藏 is true; a missing entry
                    // counts as not hidden.
                    var elm = User.Config.Child("下载的课程:" + 名称 + "@" + 丹朱号);
                    return elm != null && elm.Bool("Is隐藏");
                }
            }

            public bool Is套装课程
            {
                // Substring test on 名称, so any name that contains 全套 anywhere counts.
                get { return 名称.Contains("全套"); }
            }

            /// <summary>
            /// 是否应该在课程列表中显示
            /// </summary>
            public bool Is应该在列表中显示
            {
                get {
                    // Courses of the user's own school are always shown. Download courses go
                    // through separate rules for admins and for everyone else.
                    if (Is下载课程) {
                        if (User.Is题目管理员) {
                            // Admins see an empty download course at once, even without a config
                            // entry; a course with wares then needs an entry that is not hidden.
                            if (课件List.Count == 0) //如果没有课件，也显示
                                return true;
                            var elm = User.Config.Child("下载的课程:" + 名称 + "@" + 丹朱号);
                            if (elm == null) //如果本地没有下载配置，则不显示
                                return false;
                            return !elm.Bool("Is隐藏");
                        }
                        else {
                            // Non-admins never see 全套 courses or empty ones here; the remaining
                            // courses follow the same config rule as for admins.
                            if (Is套装课程) //如果是套装课程，就不再显示了
                                return false;
                            if (课件List.Count == 0) //如果没有课件，就不显示了
                                return false;
                            var elm = User.Config.Child("下载的课程:" + 名称 + "@" + 丹朱号);
                            if (elm == null) //如果课程被删除了，则不显示
                                return false;
                            return !elm.Bool("Is隐藏");
                        }
                    }
                    else {
                        return true;
                    }
                }
            }

            /// <summary>
            /// 是应该在下载课程中显示
            /// </summary>
            public bool Is应该在下载列表中显示 {
                get {
                    // Own-school courses and empty courses are excluded first.
                    if (!Is下载课程)
                        return false;
                    if (课件List.Count == 0) //如果没有课件，就不显示了
                        return false;
                    // The config rule is the reverse of Is应该在列表中显示. A missing entry or a hidden
                    // entry puts the course in the download list, while a visible entry keeps it
                    // out, so a course with wares is in exactly one of the two lists when the user
                    // is not an admin.
                    var elm = User.Config.Child("下载的课程:" + 名称 + "@" + 丹朱号);
                    if (elm == null) //如果课程被删除了，也显示
                        return true;
                    return elm.Bool("Is隐藏");
                }
            }

            /// <summary>
            /// 是否本地已经存在课程的课件资源，如果存在，则可以离线使用。
            /// 如果是成员课程，也就是自己的围棋文档，本地存在。如果是选修课程，需要下载
            /// </summary>
            public bool Is离线支持 {
                get {
                    // Own-school courses always count as usable offline; download courses only
                    // once every ware's resources are on disk.
                    return !Is下载课程 || Is所有资源已下载到本地;
                }
            }

            /// <summary>
            /// 获取描述标题，如果描述和名称相同，则省略描述
            /// </summary>
            /// <returns></returns>
            public string Get描述标题()
            {
                // A null 描述 returns null, and a 描述 equal to 名称 returns the description alone.
                // Otherwise, for 名称 "A" and 描述 "B", the result is "A——\r\nB".
                if (描述 == null || 描述 == 名称)
                    return 描述;
                return 名称 + "——\r\n" + 描述;
            }

            /// <summary>
            /// 查询课程包含的所有资源
            /// </summary>
            public List<ResKey> Get课程所有的资源()
            {
                // Keeps the first occurrence of each resource in ware order. A later ware whose
                // r内容 Matches one already collected is skipped, and each check scans the list
                // built so far.
                List<ResKey> r = new List<ResKey>();
                foreach (var item in 课件List) {
                    if (r.Find(r1 => r1.Match(item.r内容)) == null)
                        r.Add(item.r内容);
                }
                return r;
            }

            void IPacketData.GetFromPacket(PkElm rv)
            {
                // Reads plain attributes; missing ones become whatever Attr returns for an absent
                // name.
                丹朱号 = rv.Attr("丹朱号");
                名称 = rv.Attr("名称");
                阶段 = rv.Attr("阶段");
                描述 = rv.Attr("描述");
                公开方式 = rv.Attr("公开方式");
                Is认证 = rv.Bool("Is认证");
                // 时间 is parsed only when present, so courses without it keep default(DateTime).
                // DateTime.Parse throws if the text cannot be read.
                if (rv.HasAttr("时间")) {
                    时间 = DateTime.Parse(rv.Attr("时间"));
                }
                // 作业模板 and Elm are taken from the same packet, so later edits to Elm also affect
                // the source document.
                课件List = rv.CreateOrEmpty<GsList<Ware>>("l课件");
                作业模板 = rv.AttrObj("o作业模板");
                Elm = rv;
            }

            public void 更新Config文件()
            {
                // A course built without a packet gets a new Course node under the school's l课程
                // list, and the list node is created first when the school element lacks it. This
                // requires 所属棋院 and its Elm to be set.
                if (Elm == null) {
                    if (所属棋院.Elm.AttrList("l课程") != null) {
                        Elm = 所属棋院.Elm.AttrList("l课程").AppendChild("Course");
                    }
                    else {
                        Elm = 所属棋院.Elm.AppendChild("l课程").AppendChild("Course");
                    }
                }
                Elm.SetAttr("丹朱号", 丹朱号);
                Elm.SetAttr("名称", 名称);
                Elm.SetAttr("阶段", 阶段);
                Elm.SetAttr("描述", 描述);
                Elm.SetAttr("公开方式", 公开方式);
                Elm.SetBool("Is认证", Is认证);
                // The old template child is removed before the current one is written, so the node
                // does not keep both the previous and the new template.
                if (Elm["o作业模板"] != null) {
                    Elm.RemoveChild(Elm["o作业模板"]);
                }
                Elm.SetPacket("o作业模板", this.作业模板);
                // Saves the whole document that Elm belongs to, not just this course node.
                AppData.SaveProductFile(Elm.Doc.Root);
            }

            public override string ToString()
            {
                return 名称 + "(棋院号：" + 丹朱号 + ")" +
                    (课件List.Count == 0 ? null : "(课件数量=" + 课件List.Count) + ")" +
                    (对局List == null ? null : "(对局数量=" + 对局List.Count);
            }
        }

        #endregion

        #region 课件类

        /// <summary>
        /// Built only from packets: GetFromPacket fixes 分类 to 对局, marks the record read-only and
        /// composes 名称 from both players' names, for example 黑方 "X" and 白方 "Y" give "X和Y的对局".
        /// </summary>
        public class DuiJu : IPacketData
        {
            public int ID;
            public string 丹朱号;
            public WareType 分类; //一定等于WareType.对局
            public string 名称;
            public ResKey r内容;
            public string Sgf;
            public PkElm 杂项;
            public bool Is只读;
            public DateTime 时间;

            public string 编号;
            public DateTime 日期;
            public string 状态;
            public string 黑方;
            public string 黑方棋院;
            public string 白方;
            public string 白方棋院;
            public bool Is我的对局;

            public void GetFromPacket(PkElm rv)
            {
                this.ID = rv.Int("ID");
                this.编号 = rv.Attr("编号");
                // Unlike Course, both 日期 and 时间 are parsed without a presence check, so both
                // attributes must hold text that DateTime.Parse accepts.
                this.日期 = DateTime.Parse(rv.Attr("日期"));
                this.状态 = rv.Attr("状态");
                this.黑方 = rv.Attr("黑方");
                this.黑方棋院 = rv.Attr("黑方棋院");
                this.白方 = rv.Attr("白方");
                this.白方棋院 = rv.Attr("白方棋院");
                // The string attribute is assigned straight to the ResKey field.
                this.r内容 = rv.Attr("r内容");
                this.杂项 = rv.AttrObj("o杂项");
                this.时间 = DateTime.Parse(rv.Attr("时间"));
                this.Is只读 = true;
                // The Sgf text is loaded right away from r内容, not on first access as Ware.Sgf
                // does.
                this.Sgf = GblRes.LoadText(this.r内容);
                this.分类 = WareType.对局;
                this.名称 = this.黑方 + "和" + this.白方 + "的对局";
            }
        }

        /// <summary>
        /// Ware is both a record read from packets and the driver of the save, modify and copy
        /// flows. Those flows update ID, r内容 and sometimes 名称 in place as server replies arrive,
        /// and use su for the current resource upload.
        /// </summary>
        public class Ware : IPacketData
        {
            public int ID;
            public string 丹朱号;
            public WareType 分类;
            public string 名称;
            public ResKey r内容;
            string sgf;
            public PkElm 杂项;
            public bool Is只读;
            public string 所属课程;
            public Rank 水平;
            public bool Is认证;
            public int 源对局Id;
            public int 源棋谱Id;
            public Wq.Wd.Game 源对局;
            public int 棋盘大小;
            SuData su;

            public string Caption
            {
                // Only 题目 items show a count, for example 名称 "A" with 12 games in its Sgf gives
                // "A(12题)". The count re-parses the Sgf on every read.
                get { return 分类 == WareType.题目 ? 名称 + "(" + 题目数量 + "题)" : 名称; }
            }

            /// <summary>
            /// 课件的Sgf文本，未设置时从r内容指向的资源读取
            /// </summary>
            public string Sgf
            {
                get {
                    // The loaded text is cached in sgf. When r内容 is null, the type is 动画故事 or the
                    // resource does not exist, null is returned without caching, so a later read
                    // checks again.
                    string r = sgf;
                    if (r == null) {
                        if (r内容 == null || 分类 == WareType.动画故事 || !GblRes.IsExists(r内容)) {
                            return null;
                        }

                        r = sgf = GblRes.LoadText(r内容);
                    }
                    return r;
                }
                set {
                    // Setting null clears the cache, so the next read loads from r内容 again.
                    sgf = value;
                }
            }

            /// <summary>
            /// 检测是否全部资源已经下载到本地了
            /// </summary>
            public bool Is已下载
            {
                // Recomputed on every read and may read text files from disk each time.
                get { return Get未下载的资源().Count == 0; }
            }

            public DownloadResList Get未下载的资源()
            {
                // A null r内容 yields an empty list, so such a ware counts as downloaded.
                DownloadResList r = new DownloadResList();
                if (r内容 == null) {
                    return r;
                }
                // System resources are looked up through GblRes and others through Res8 by RID. In
                // both cases a missing entry adds r内容 itself. A present text resource is read from
                // disk so that the embedded resources it references, but that are not on disk, are
                // added too.
                if (r内容.Is系统资源) {
                    ResElm elm = GblRes.FindElm(r内容);
                    if (elm == null)
                        r.AddItem(r内容);
                    else if (Res8.Is文本(elm.ID)) {
                        string j = File.ReadAllText(elm.FullPath);
                        r.Add文本资源内嵌不存在的资源列表(j);
                    }
                }
                else {
                    if (!Res8.IsExists(r内容.RID)) {
                        r.AddItem(r内容);
                    }
                    else if (Res8.Is文本(r内容.RID)) {
                        string j = File.ReadAllText(Res8.GetPath(r内容.RID));
                        r.Add文本资源内嵌不存在的资源列表(j);
                    }
                }
                return r;
            }

            public int 题目数量
            {
                // Counts the games in Sgf with SgfHelperBase.检测棋局数量 on each read.
                get { return SgfHelperBase.检测棋局数量(Sgf); }
            }

            public void GetFromPacket(PkElm rv)
            {
                this.ID = rv.Int("ID");
                // Takes the first non-null of the three attribute names r内容, R内容 and 资源.
                this.r内容 = rv.Attr("r内容") ?? rv.Attr("R内容") ?? rv.Attr("资源");
                this.名称 = rv.Attr("名称");
                this.分类 = rv.Enum<WareType>("分类");
                // A missing i水平 falls back to -25 before Rank.From converts it.
                this.水平 = Rank.From(rv.Int("i水平", -25));
                this.Is认证 = rv.Bool("Is认证");
                this.杂项 = rv.AttrObj("o杂项");
                this.Is只读 = rv.Bool("Is只读");
                // The text is loaded now unless the item is 动画故事 or the resource is absent;
                // otherwise Sgf loads lazily later.
                if (this.分类 != WareType.动画故事 && GblRes.IsExists(r内容)) {
                    this.Sgf = GblRes.LoadText(r内容);
                }
                // Both source ids stay 0 when 杂项 is absent; 源棋谱Id is read from the ware node
                // itself, not from 杂项.
                if (this.杂项 != null) {
                    this.源对局Id = this.杂项.Int("源对局Id");
                    this.源棋谱Id = rv.Int("源棋谱Id");
                }

                // Owner and course are inferred from the name of the list holding this node. Nodes
                // under l我的围棋文档 belong to the current user, nodes under l最近赛事 get 丹朱号 "100" and
                // course 最近赛事, and nodes under PkSchool take the parent's 丹朱号. Any other parent
                // leaves both fields unchanged.
                switch (rv.Parent.NodeName) {
                    case "l我的围棋文档":
                        this.丹朱号 = User.DzID;
                        this.所属课程 = null;
                        break;
                    case "l最近赛事":
                        this.丹朱号 = "100";
                        this.所属课程 = "最近赛事";
                        break;
                    case "PkSchool":
                        this.丹朱号 = rv.Parent.Attr("丹朱号");
                        this.所属课程 = null;
                        break;
                    case "l课件": {
                            // Under l课件 the course node is the grandparent, so its 丹朱号 and 名称 give
                            // the owner and course.
                            var course = rv.Parent.Parent;
                            this.丹朱号 = course.Attr("丹朱号");
                            this.所属课程 = course.Attr("名称");
                        }
                        break;
                }
            }

            public void 保存课件(PageServiceBase page, Action callbackIfSuccess, Action<string> callbackIfFail = null)
            {
                // The name is adjusted against the local config before anything is sent, so the
                // server and the config entry receive the same name.
                确保名称不重复();
                var 内嵌资源列表 = Res8.GetSgf嵌入的资源(Sgf);
                // Stays null when the Sgf references no embedded resources, which selects the
                // simpler branch below.
                var 内嵌资源 = 内嵌资源列表 == null ? null : 内嵌资源列表.StrJoin<ResKey>(res => res.RID);

                WpData wp = new WpData(page) { 请求完成时自动关闭 = true };
                ResUploadText o内容 = new ResUploadText(Res8.Type.Sgf围棋, Sgf);
                // r内容 is replaced with the id of the upload object before saving, so the local
                // text file, the server request and the config entry written later all use that
                // id.
                this.r内容 = o内容.Id;

                // Writes the Sgf to app data under the new RID before any request is made, so the
                // local copy exists even if the server call then fails.
                Res8.SaveTextToAppData(this.r内容.RID, this.Sgf);

                if (内嵌资源 == null) {
                    // A 棋谱 saved into 最近赛事 first asks how many items share its name. A count other
                    // than 1 appends it, for example 数量 3 turns 名称 "A" into "A(3)", while a count
                    // of 1 leaves the name as is. The add request then uses the possibly changed
                    // name.
                    if (分类 == WareType.棋谱 && 所属课程 == "最近赛事") {
                        //正式赛时，如果发现已经存在相同名称的文档，则自动加上序号
                        wp.Query获取课件名称数量(
                            丹朱号: 丹朱号,
                            所属课程: 所属课程,
                            名称: 名称,
                            callback: rv1 => {
                                if (rv1.数量 != 1) {
                                    名称 = 名称 + "(" + rv1.数量 + ")";
                                }
                                wp.Query添加课件(丹朱号, o内容, 名称, 分类.ToString(), 所属课程, 水平.Val, 杂项,
                                    rv2 => {
                                        保存课件列表(callbackIfSuccess, rv2);
                                    },
                                    callbackIfFail: callbackIfFail
                                );
                            },
                            callbackIfFail: callbackIfFail
                        );
                    }
                    else {
                        wp.Query添加课件(丹朱号, o内容, 名称, 分类.ToString(), 所属课程, 水平.Val, 杂项,
                            rv2 => {
                                保存课件列表(callbackIfSuccess, rv2);
                            },
                            callbackIfFail: callbackIfFail
                        );
                    }
                }
                else {
                    // With embedded resources the flow is: ask which ones the server lacks, upload
                    // those one by one through su, add the courseware, then, if the reply's Type
                    // is 自动发布复盘, publish review tasks before updating the config.
                    wp.Query校验课件资源(内嵌资源, rv1 => {
                        // su is created here for this upload chain; 上传内嵌资源_Core closes it after
                        // the last file is sent.
                        su = new SuData(page) { 请求完成时自动关闭 = false };
                        上传内嵌资源(rv1.需上传的内嵌资源, () => {
                            wp.Query添加课件(丹朱号, o内容, 名称, 分类.ToString(), 所属课程, 水平.Val, 杂项,
                            rv2 => {
                                if (rv2.Type == "自动发布复盘") {
                                    自动发布复盘(page, rv2, () => {
                                        保存课件列表(callbackIfSuccess, rv2);
                                    });
                                }
                                else {
                                    保存课件列表(callbackIfSuccess, rv2);
                                }
                            },
                            callbackIfFail: callbackIfFail
                        );
                        }, callbackIfFail);
                    }, callbackIfFail);
                }
            }

            private void 自动发布复盘(PageServiceBase page, WpData.Pk添加课件 rv2, System.Action callback)
            {
                // Builds the description from the user's name, adding 老师 unless the name already
                // ends with it. For example, "X" gives "X老师发布的复盘", and "X老师" gives "X老师发布的复盘"
                // without a second suffix.
                string 发布说明 = (User.Name.EndsWith("老师") ? User.Name : User.Name + "老师") + "发布的复盘";
                // The task content is a fresh Info packet pointing at MpxPlay, with the course as
                // Name, the ware name as 标题, a fixed Prize value and the new r内容 RID.
                var pk发布信息 = PkDoc.CreateAsEmpty("Info").Root;
                pk发布信息.SetAttr("Page", "MpxPlay");
                pk发布信息.SetAttr("Name", 所属课程);
                pk发布信息.SetAttr("标题", 名称);
                pk发布信息.SetAttr("Prize", "金币:20");
                pk发布信息.SetAttr("描述", 发布说明);
                pk发布信息.SetAttr("r内容", r内容.RID);

                // This WpData does not have 请求完成时自动关闭 set; each finishing callback below calls
                // Close itself before continuing.
                WpData wp = new WpData(page);

                // With no students in the reply, the callback runs at once and no task is sent.
                if (rv2.学生 == null || rv2.学生.ChildCount == 0) {
                    BelsaVo.Gbl.Call(callback);
                    return;
                }

                // At most the first two children of 学生 are read. One child gives one task. Two
                // children in the same 棋院 give one task with both student values joined by ','.
                // Two children in different 棋院 give two tasks sent one after the other, the second
                // from inside the first's callback.
                PkElm elm = rv2.学生.FirstChild;
                if (rv2.学生.ChildCount == 1) {
                    wp.Query发布任务(
                        棋院号: elm.Attr("棋院"),
                        类型: "复盘",
                        学生列表: elm.Attr("学生"),
                        o内容: pk发布信息,
                        callback: rv => {
                            wp.Close();
                            BelsaVo.Gbl.Call(callback);
                        }
                    );
                }
                else {
                    var secondElm = rv2.学生.Child(1);
                    if (elm.Attr("棋院") == secondElm.Attr("棋院")) {
                        wp.Query发布任务(
                            棋院号: elm.Attr("棋院"),
                            类型: "复盘",
                            学生列表: elm.Attr("学生") + "," + secondElm.Attr("学生"),
                            o内容: pk发布信息,
                            callback: rv => {
                                wp.Close();
                                BelsaVo.Gbl.Call(callback);
                            }
                        );
                    }
                    else {
                        wp.Query发布任务(
                            棋院号: elm.Attr("棋院"),
                            类型: "复盘",
                            学生列表: elm.Attr("学生"),
                            o内容: pk发布信息,
                            callback: rv => {
                                wp.Query发布任务(
                                    棋院号: secondElm.Attr("棋院"),
                                    类型: "复盘",
                                    学生列表: secondElm.Attr("学生"),
                                    o内容: pk发布信息,
                                    callback: rv1 => {
                                        wp.Close();
                                        BelsaVo.Gbl.Call(callback);
                                    }
                                );
                            }
                        );
                    }
                }

                
            }

            private void 保存课件列表(Action callbackIfSuccess, Pk添加课件 rv2)
            {
                // The server id is stored first because 更新Config文件 writes ID into the new config
                // node.
                this.ID = rv2.ID;
                // The WcConfig file is found under a path built from User.DzID; it is loaded,
                // updated and saved back before the success callback runs.
                PkElm elm = AppData.LoadProductFile(User.DzID + "\\WcConfig");
                this.更新Config文件(elm);
                AppData.SaveProductFile(elm);
                BelsaVo.Gbl.Call(callbackIfSuccess);
            }

            public void 修改课件(PageServiceBase page, Action callbackIfSuccess, Action<string> callbackIfFail = null)
            {
                // Same preparation as 保存课件 (embedded resource list, new upload id, local save),
                // but without renaming, since the existing item is updated by its ID.
                var 内嵌资源列表 = Res8.GetSgf嵌入的资源(Sgf);
                string 内嵌资源 = 内嵌资源列表 == null ? null : 内嵌资源列表.StrJoin<ResKey>(res => res.RID);
                ResUploadText o内容 = new ResUploadText(Res8.Type.Sgf围棋, Sgf);
                this.r内容 = o内容.Id;

                Res8.SaveTextToAppData(this.r内容.RID, this.Sgf);
                WpData wp = new WpData(page) { 请求完成时自动关闭 = true };

                if (内嵌资源 == null) {
                    wp.Query修改课件(ID, o内容, 水平.Val, 内嵌资源,
                       rv2 => {
                           BelsaVo.Gbl.Call(callbackIfSuccess);
                       },
                       callbackIfFail: callbackIfFail
                    );
                }
                else {
                    wp.Query校验课件资源(内嵌资源, rv1 => {
                        // su is created with wp.Page and closed here once uploads finish, before
                        // the modify request is sent.
                        su = new SuData(wp.Page);
                        上传内嵌资源(rv1.需上传的内嵌资源, () => {
                            su.Close();
                            wp.Query修改课件(ID, o内容, 水平.Val, 内嵌资源,
                               rv2 => {
                                   BelsaVo.Gbl.Call(callbackIfSuccess);
                               },
                                 callbackIfFail: callbackIfFail
                            );
                        }, callbackIfFail);
                    }, callbackIfFail);
                }
            }

            public void 复制课件(PageServiceBase page, Ware orgWare, bool Is删除原来的课件, Action callbackIfSuccess, Action<string> callbackIfFail = null)
            {
                // Only the target name is adjusted locally; the copy itself happens on the server,
                // and the reply's ID replaces this ware's ID.
                确保名称不重复();
                WpData wp = new WpData(page) { 请求完成时自动关闭 = true };
                // The source is given by orgWare's 丹朱号 and ID, the target by this ware's owner,
                // name and course.
                wp.Query复制课件(orgWare.丹朱号, orgWare.ID, this.丹朱号, this.名称, this.所属课程, Is删除原来的课件,
                    rv => {
                        this.ID = rv.ID;
                        BelsaVo.Gbl.Call(callbackIfSuccess);
                    },
                    callbackIfFail: callbackIfFail
                 );
            }

            public void 复制对局为课件(PageServiceBase page, DuiJu dj, Action callbackIfSuccess, Action<string> callbackIfFail = null)
            {
                // The game is referenced by dj.ID; this ware supplies the target owner, name, type
                // text, course, level and 杂项, and the reply's ID becomes this ware's ID.
                确保名称不重复();
                WpData wp = new WpData(page) { 请求完成时自动关闭 = true };
                wp.Query复制对局为课件(dj.ID, this.丹朱号, this.名称, this.分类.ToString(), this.所属课程, this.水平.Val, this.杂项,
                    rv => {
                        this.ID = rv.ID;
                        BelsaVo.Gbl.Call(callbackIfSuccess);
                    },
                    callbackIfFail: callbackIfFail
                 );
            }

            /// <summary>
            /// 上传课件需要的文件资源
            /// </summary>
            private void 上传内嵌资源(string 需上传的内嵌资源, Action callbackIfSuccess, Action<string> callbackIfFail)
            {
                // A null list from the server means nothing needs uploading, so success is
                // reported at once.
                if (需上传的内嵌资源 == null) {
                    BelsaVo.Gbl.Call(callbackIfSuccess);
                    return;
                }

                List<ResUploadBase> list = new List<ResUploadBase>();
                // Each RID resolves to a file path through GblRes when it knows the id, otherwise
                // through Res8.GetPath. The file extension then decides between a text upload and
                // a byte upload.
                foreach (var rid in 需上传的内嵌资源.Split(',')) {
                    var path = GblRes.Contains(rid) ? GblRes.FindRID(rid).FullPath : Res8.GetPath(rid);
                    if (Res8.GetTypeFromFileExt(path).Is文本())
                        list.Add(new ResUploadText(path));
                    else
                        list.Add(new ResUploadByte(path));
                }
                上传内嵌资源_Core(list, 0, callbackIfSuccess, callbackIfFail);
            }

            private void 上传内嵌资源_Core(List<ResUploadBase> list, int count, Action callbackIfSuccess, Action<string> callbackIfFail)
            {
                // Uploads run strictly in sequence: each success callback starts the next index.
                // With three items, uploads 0, 1 and 2 go out in turn, then count 3 reaches the
                // list size, su is closed and success is reported. A failure calls callbackIfFail,
                // and the chain stops because the next step only runs on success.
                if (count >= list.Count) {
                    su.Close();
                    BelsaVo.Gbl.Call(callbackIfSuccess);
                    return;
                }

                // count is incremented as the item is taken, so the callbacks below continue from
                // the next index.
                ResUploadBase def = list[count++];
                if (def.Is文本)
                    su.Query上传文本资源(def.Id, ((ResUploadText)def).文本内容, rv => {
                        上传内嵌资源_Core(list, count, callbackIfSuccess, callbackIfFail);
                    }, callbackIfFail);
                else
                    su.Query上传字节资源(def.Id, ((ResUploadByte)def).字节压缩内容, rv => {
                        上传内嵌资源_Core(list, count, callbackIfSuccess, callbackIfFail);
                    }, callbackIfFail);
            }

            /// <summary>
            /// 检测本地配置中同一位置是否存在相同名称的课件，如果存在，则在名称加上序号
            /// </summary>
            public void 确保名称不重复()
            {
                // The user's own documents are checked against the names in l我的围棋文档. Other owners
                // are found by 丹朱号 in l棋院课程, then in l下载课程. When 所属课程 is set, the search narrows
                // to that course's children; otherwise the owner element's own children are used.
                // Gbl.确保名称不重复 may change 名称 through ref.
                PkElm elm = AppData.LoadProductFile(User.DzID + "\\WcConfig");
                if (this.丹朱号 == User.DzID) {
                    var list = elm.AttrList("l我的围棋文档");
                    // Without a local document list there is nothing to compare against, and the
                    // name stays unchanged.
                    if (list == null)
                        return;
                    BelsaVo.Gbl.确保名称不重复<PkElm>(ref 名称, list, p => p.Attr("名称"));
                }
                else {
                    PkElm parent = null;
                    if (elm.AttrList("l棋院课程") != null) {
                        parent = elm.AttrList("l棋院课程").FindChild(child => child.Attr("丹朱号") == this.丹朱号);
                    }
                    if (parent == null && elm.AttrList("l下载课程") != null) {
                        parent = elm.AttrList("l下载课程").FindChild(child => child.Attr("丹朱号") == this.丹朱号);
                    }
                    // An owner not found in either list leaves the name unchanged.
                    if (parent == null) {
                        return;
                    }
                    if (所属课程 != null) {
                        parent = parent.AttrList("l课程").FindChild(e => e.Attr("名称") == this.所属课程);
                    }
                    if (parent == null) {
                        return;
                    }
                    BelsaVo.Gbl.确保名称不重复(ref 名称, parent.Children, p => p.Attr("名称"));
                }
            }

            /// <summary>
            /// 之所以把文档写到Config里面，删除或者新添加的时候就不需要刷新了
            /// </summary>
            public void 更新Config文件(PkElm orgElm)
            {
                // Appends one Ware node holding ID, r内容, 名称, 分类 and i水平. The user's own items go
                // to l我的围棋文档, which is created if needed. For other owners, the 丹朱号 must be found
                // in l棋院课程 or l下载课程 first; otherwise nothing is written.
                if (this.丹朱号 == User.DzID) {
                    var list = orgElm["l我的围棋文档"];
                    if (list == null) {
                        list = orgElm.AppendChild("l我的围棋文档");
                    }
                    var wareElm = list.AppendChild("Ware");
                    wareElm.SetInt("ID", ID);
                    wareElm.SetResKey("r内容", r内容);
                    wareElm.SetAttr("名称", 名称);
                    wareElm.SetEnum<WareType>("分类", 分类);
                    wareElm.SetInt("i水平", 水平.Val);
                }
                else {
                    PkElm parent = null;
                    if (orgElm.AttrList("l棋院课程") != null) {
                        parent = orgElm.AttrList("l棋院课程").FindChild(child => child.Attr("丹朱号") == this.丹朱号);
                    }
                    if (parent == null && orgElm.AttrList("l下载课程") != null) {
                        parent = orgElm.AttrList("l下载课程").FindChild(child => child.Attr("丹朱号") == this.丹朱号);
                    }
                    if (parent == null) {
                        return;
                    }

                    if (所属课程 != null) {
                        // Even though the owner lookup above must succeed, 最近赛事 items are written
                        // to the top-level l最近赛事 list and inserted at its start, so the newest
                        // item comes first.
                        if (所属课程 == "最近赛事") {
                            var list = orgElm.AttrList("l最近赛事");
                            var wareElm = list.AppendChildAtBegin("Ware");
                            wareElm.SetInt("ID", ID);
                            wareElm.SetResKey("r内容", r内容);
                            wareElm.SetAttr("名称", 名称);
                            wareElm.SetEnum<WareType>("分类", 分类);
                            wareElm.SetInt("i水平", 水平.Val);
                        }
                        else {
                            // A named course that is missing from the owner's l课程 stops the update
                            // without writing anything; a course without an l课件 child gets one
                            // created first.
                            var course = parent.AttrList("l课程").FindChild(child => child.Attr("名称") == 所属课程);
                            if (course == null) {
                                return;
                            }
                            if (!course.HasAttr("l课件")) {
                                course.AppendChild("l课件");
                            }
                            var wareElm = course.AttrList("l课件").AppendChild("Ware");
                            wareElm.SetInt("ID", ID);
                            wareElm.SetResKey("r内容", r内容);
                            wareElm.SetAttr("名称", 名称);
                            wareElm.SetEnum<WareType>("分类", 分类);
                            wareElm.SetInt("i水平", 水平.Val);
                        }

                    }
                    else {
                        // Items with no course are appended straight under the owner element.
                        var wareElm = parent.AppendChild("Ware");
                        wareElm.SetInt("ID", ID);
                        wareElm.SetResKey("r内容", r内容);
                        wareElm.SetAttr("名称", 名称);
                        wareElm.SetEnum<WareType>("分类", 分类);
                        wareElm.SetInt("i水平", 水平.Val);
                    }
                }
            }

            public override string ToString()
            {
                // For example, 名称 "A" with course "B" gives "A,所属课程=B"; with no course, just "A".
                return 名称 + (所属课程 == null ? null : ",所属课程=" + 所属课程);
            }
        }

        /// <summary>
        /// Filled only from packets. 名称 comes from the 备注 attribute and 题目数量 from 数量, and the Sgf
        /// is loaded right away from r内容.
        /// </summary>
        public class YpContent : IPacketData
        {
            public int ID;
            public string 所属课程;
            public ResKey 内容;
            public string 名称;
            public int 题目数量;
            public bool Is认证;
            public UserBase 用户;
            public int 水平;
            public string Sgf;
            public DateTime 时间;
            public bool Is只读;

            void IPacketData.GetFromPacket(PkElm rv)
            {
                ID = rv.Int("ID");
                所属课程 = rv.Attr("所属课程");
                内容 = rv.Attr("r内容");
                名称 = rv.Attr("备注");
                题目数量 = rv.Int("数量");
                Is认证 = rv.Bool("Is认证");
                水平 = rv.Int("i水平");
                // 时间 is parsed only when present, as in Course.
                if (rv.HasAttr("时间")) {
                    时间 = DateTime.Parse(rv.Attr("时间"));
                }
                Sgf = GblRes.LoadText(内容);
            }
        }

        public class YcSchool : IPacketData
        {
            public BelsaVo.School School;
            public GsList<YcContent> 课件List;
            public bool Is只读;

            void IPacketData.GetFromPacket(PkElm rv)
            {
                // The school record is created from this node itself, with no child name, and then
                // set as 用户 on every courseware item when the list exists.
                School = rv.Create<BelsaVo.School>();
                课件List = rv.Create<GsList<YcContent>>("l课件List");
                Is只读 = rv.Bool("Is只读");
                if (课件List != null) {
                    foreach (var item in 课件List) {
                        item.用户 = School;
                    }
                }
            }
        }

        public class YcContent : IPacketData, IPacketSource
        {
            public int ID;
            public string 所属课程;
            public ResKey 内容;
            public string Sgf;
            public string 名称;
            public int 水平;
            public bool Is认证;
            public DateTime 时间;
            public UserBase 用户;
            public List<ResUploadByte> Mp3List = new List<ResUploadByte>();

            /// <summary>
            /// Reads the record fields and loads the Sgf right away. A missing i水平 becomes 0 here,
            /// not the -25 used by Ware.
            /// </summary>
            void IPacketData.GetFromPacket(PkElm rv)
            {
                ID = rv.Int("ID");
                名称 = rv.Attr("名称");
                所属课程 = rv.Attr("所属课程");
                内容 = rv.Attr("r内容");
                Sgf = GblRes.LoadText(内容);
                水平 = rv.Int("i水平", 0);
                Is认证 = rv.Bool("Is认证");
                if (rv.HasAttr("时间")) {
                    时间 = DateTime.Parse(rv.Attr("时间"));
                }
            }

            /// <summary>
            /// Writes the Sgf as an upload packet named oSgf, then calls SetPacket once per Mp3List
            /// item, each time with the same name oMp3.
            /// </summary>
            public void SetToPacket(PkElm pk)
            {
                ResUploadText o内容 = new ResUploadText(Res8.Type.Sgf围棋, Sgf);
                pk.SetPacket("oSgf", o内容);
                foreach (var item in Mp3List) {
                    pk.SetPacket("oMp3", item);
                }
            }

            #region 保存相关

            public void Save(WpData wp, Action callbackIfSuccess, Action<string> callbackIfFail = null)
            {
            }

            public void 修改课件(WpData wp, Action callbackIfSuccess, Action<string> callbackIfFail = null)
            {
            }

            private void 上传内嵌资源(string 需上传的内嵌资源, Action callbackIfSuccess, Action<string> callbackIfFail)
            {
                // Unlike Ware's version, every file is wrapped as a ResUploadByte, whatever its
                // extension.
                List<ResUploadByte> list = new List<ResUploadByte>();
                foreach (var rid in 需上传的内嵌资源.Split(',')) {
                    // Paths are resolved the same way as in Ware: through GblRes when it knows the
                    // RID, otherwise through Res8.GetPath.
                    var path = GblRes.Contains(rid) ? GblRes.FindRID(rid).FullPath : Res8.GetPath(rid);
                    list.Add(new ResUploadByte(path));
                }
                上传内嵌资源_Core(list, 0, callbackIfSuccess, callbackIfFail);
            }

            private void 上传内嵌资源_Core(List<ResUploadByte> list, int count, Action callbackIfSuccess, Action<string> callbackIfFail)
            {
            }

            #endregion

            public override string ToString()
            {
                return 名称 + (所属课程 == null ? null : ",所属课程=" + 所属课程);
            }
        }

        /// <summary>
        /// Each member has a fixed value. The add and copy requests send 分类.ToString(), so the
        /// member name itself travels as text, while config nodes store it through SetEnum.
        /// Renaming a member changes what is sent and what is read back.
        /// </summary>
        public enum WareType
        {
            弟子规 = 0,
            动画故事 = 1,
            动物兵法 = 2,
            对局 = 3,
            复盘 = 4,
            课件 = 5,
            历史兵法 = 6,
            历史故事 = 7,
            棋道 = 8,
            棋谱 = 9,
            题目 = 10,
            围棋故事 = 11,
            围棋口诀儿歌 = 12
        }

        #endregion
    }
}
