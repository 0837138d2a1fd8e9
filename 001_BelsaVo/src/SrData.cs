/*
 * Sends requests to the data service and hands typed replies back. Each Query method builds a
 * packet with PkElm.FromCommand, stores every argument under a fixed key via SetAttr, SetPacket,
 * SetInt, SetBool or SetDateTime, and passes it to the inherited Query with a lambda that re-types
 * the reply rv with Convert<T> and delivers it through Gbl.Call. callbackIfFail reaches Query
 * unchanged. The nested Pk classes are views over a reply that read their attribute on every
 * property access. The two Send methods pass their packet to Send with no reply handling.
 */
using System;

namespace BelsaVo
{
    public class SrData : ClientSocket
    {
        /// <summary>
        /// Passes the page and the fixed value 4435 to the ClientSocket base; the instance keeps no
        /// state of its own.
        /// </summary>
        public SrData(PageServiceBase page)
            : base(page, 4435)
        {
        }

        /// <summary>
        /// Every property re-reads its attribute by key on each access, with nothing cached. Keys
        /// of child objects carry an o prefix and the ResKey fields an r prefix, so each key string
        /// here must match the one in the reply packet exactly.
        /// </summary>
        public class Pk用户信息 : PkElm
        {
            public string 丹朱号 { get { return Attr("丹朱号"); } }
            public string 姓名 { get { return Attr("姓名"); } }
            public string 分类 { get { return Attr("分类"); } }
            public string 所属棋院 { get { return Attr("所属棋院"); } }
            public string 省份 { get { return Attr("省份"); } }
            public string 地区 { get { return Attr("地区"); } }
            public string 性别 { get { return Attr("性别"); } }
            public string 邮箱 { get { return Attr("邮箱"); } }
            public string QQ { get { return Attr("QQ"); } }
            public string OpenId { get { return Attr("OpenId"); } }
            /// <summary>
            /// 照片 and 脸部 call base.Attr and cast the result to ResKey, so they depend on that
            /// conversion existing for what Attr returns.
            /// </summary>
            public ResKey 照片 { get { return (ResKey)base.Attr("r照片"); } }
            public ResKey 脸部 { get { return (ResKey)base.Attr("r脸部"); } }
            /// <summary>
            /// IsTeacher goes through Bool instead of Attr, so how a missing or non-boolean value
            /// reads is decided by PkElm.
            /// </summary>
            public bool IsTeacher { get { return Bool("IsTeacher"); } }
            public string 密码 { get { return Attr("密码"); } }
            /// <summary>
            /// Wraps the o杂项 child packet as Pk杂项 through AttrObj&lt;T&gt;.
            /// </summary>
            public Pk杂项 杂项 { get { return AttrObj<Pk杂项>("o杂项"); } }
        }

        /// <summary>
        /// Used both in replies, as Pk用户信息.杂项, and as the o杂项 argument of Query注册棋院账号; 生日 parses
        /// d生日 with Parser.ToDateTime on every read.
        /// </summary>
        public class Pk杂项 : PkElm
        {
            public DateTime 生日 { get { return Parser.ToDateTime(Attr("d生日")); } }
            public string 称呼 { get { return Attr("称呼"); } }
            public string 电话 { get { return Attr("电话"); } }
            public string 备注 { get { return Attr("备注"); } }
        }

        /// <summary>
        /// Typed reply of Query注册产品, exposing three string keys.
        /// </summary>
        public class Pk注册产品 : PkElm
        {
            public string ProductCode { get { return Attr("ProductCode"); } }
            public string RegistedCode { get { return Attr("RegistedCode"); } }
            public string 注册棋院 { get { return Attr("注册棋院"); } }
        }

        /// <summary>
        /// Reply of QueryIP2地区; it carries 省份 and 地区 as well as separate Area and Provider keys,
        /// all read as plain strings.
        /// </summary>
        public class PkIP2地区 : PkElm
        {
            public string 省份 { get { return Attr("省份"); } }
            public string 地区 { get { return Attr("地区"); } }
            public string Area { get { return Attr("Area"); } }
            public string Provider { get { return Attr("Provider"); } }
        }

        /// <summary>
        /// 棋院List comes back as an untyped PkList from key l棋院List; every list key in this class
        /// starts with l and is read through AttrList.
        /// </summary>
        public class Pk地区棋院列表 : PkElm
        {
            public PkList 棋院List { get { return AttrList("l棋院List"); } }
        }

        /// <summary>
        /// Reply of Query注册新账号; Pk修改用户头像, Pk修改用户资料 and Pk获取用户信息 have the same shape, each wrapping
        /// the o用户信息 child packet as Pk用户信息.
        /// </summary>
        public class Pk注册新账号 : PkElm
        {
            public Pk用户信息 用户信息 { get { return AttrObj<Pk用户信息>("o用户信息"); } }
        }

        /// <summary>
        /// 棋院信息 is read through the non-generic AttrObj as a plain PkElm, as in Pk获取棋院信息 and
        /// Pk修改棋院资料, so its fields must be read by key.
        /// </summary>
        public class Pk注册棋院账号 : PkElm
        {
            public PkElm 棋院信息 { get { return AttrObj("o棋院信息"); } }
        }

        public class Pk修改用户头像 : PkElm
        {
            public Pk用户信息 用户信息 { get { return AttrObj<Pk用户信息>("o用户信息"); } }
        }

        public class Pk修改用户资料 : PkElm
        {
            public Pk用户信息 用户信息 { get { return AttrObj<Pk用户信息>("o用户信息"); } }
        }

        public class Pk获取用户信息 : PkElm
        {
            public Pk用户信息 用户信息 { get { return AttrObj<Pk用户信息>("o用户信息"); } }
        }

        public class Pk获取棋院信息 : PkElm
        {
            public PkElm 棋院信息 { get { return AttrObj("o棋院信息"); } }
        }

        public class Pk修改棋院资料 : PkElm
        {
            public PkElm 棋院信息 { get { return AttrObj("o棋院信息"); } }
        }

        /// <summary>
        /// Reply of Query获取班级列表; the list under l班级列表 is untyped, and Pk添加班级 reads the same key.
        /// </summary>
        public class Pk获取班级列表 : PkElm
        {
            public PkList 班级列表 { get { return AttrList("l班级列表"); } }
        }

        public class Pk获取老师列表 : PkElm
        {
            public PkList 老师列表 { get { return AttrList("l老师列表"); } }
        }

        /// <summary>
        /// Reply of Query获取学生列表, whose list sits under l学生列表.
        /// </summary>
        public class Pk获取学生列表 : PkElm
        {
            public PkList 学生列表 { get { return AttrList("l学生列表"); } }
        }

        public class Pk添加班级 : PkElm
        {
            public PkList 班级列表 { get { return AttrList("l班级列表"); } }
        }

        /// <summary>
        /// No properties: Query验证充值卡卡号 still converts its reply to this type, so callers get only
        /// what PkElm itself offers.
        /// </summary>
        public class Pk验证充值卡卡号 : PkElm
        {
        }

        /// <summary>
        /// The two dates parse keys without the d prefix that 生日 uses, while 报名内容, 比赛内容 and 报名人数
        /// are untyped child packets.
        /// </summary>
        public class Pk获取报名信息 : PkElm
        {
            public string 比赛名称 { get { return Attr("比赛名称"); } }
            public DateTime 比赛开始日期 { get { return Parser.ToDateTime(Attr("比赛开始日期")); } }
            public DateTime 比赛结束日期 { get { return Parser.ToDateTime(Attr("比赛结束日期")); } }
            public PkElm 报名内容 { get { return AttrObj("o报名内容"); } }
            public PkElm 比赛内容 { get { return AttrObj("o比赛内容"); } }
            public PkElm 报名人数 { get { return AttrObj("o报名人数"); } }
        }

        /// <summary>
        /// Reply of Query获取报名明细, with its rows in the l报名明细 list.
        /// </summary>
        public class Pk获取报名明细 : PkElm
        {
            public PkList 报名明细 { get { return AttrList("l报名明细"); } }
        }

        /// <summary>
        /// Sends twelve strings under keys spelled exactly as written here, for example
        /// MechineCode, and converts the reply to Pk注册产品 before calling back.
        /// </summary>
        public void Query注册产品(string ProductKey, string ActiveCode, string MechineCode, string MechineName,
            string SoftwareVersion, string OperationSystem, string Ip, string MIC, string CPU, string HD,
            string School, string Name, Action<Pk注册产品> callback, Action<string> callbackIfFail = null)
        {
            var pk = PkElm.FromCommand("q注册产品");
            pk.SetAttr("ProductKey", ProductKey);
            pk.SetAttr("ActiveCode", ActiveCode);
            pk.SetAttr("MechineCode", MechineCode);
            pk.SetAttr("MechineName", MechineName);
            pk.SetAttr("SoftwareVersion", SoftwareVersion);
            pk.SetAttr("OperationSystem", OperationSystem);
            pk.SetAttr("Ip", Ip);
            pk.SetAttr("MIC", MIC);
            pk.SetAttr("CPU", CPU);
            pk.SetAttr("HD", HD);
            pk.SetAttr("School", School);
            pk.SetAttr("Name", Name);

            // rv is the reply; Convert<T> re-types it for the callback and Gbl.Call invokes it,
            // while callbackIfFail is handed to Query as is, so failure handling belongs to Query.
            Query(pk, rv => Gbl.Call(callback, rv.Convert<Pk注册产品>()), callbackIfFail);
        }

        /// <summary>
        /// Looks up region data for one IP string; the reply is read through PkIP2地区.
        /// </summary>
        public void QueryIP2地区(string IP, Action<PkIP2地区> callback, Action<string> callbackIfFail = null)
        {
            var pk = PkElm.FromCommand("qIP2地区");
            pk.SetAttr("IP", IP);

            Query(pk, rv => Gbl.Call(callback, rv.Convert<PkIP2地区>()), callbackIfFail);
        }

        /// <summary>
        /// Sends 省份 and 地区 and reads the matching list from Pk地区棋院列表.棋院List.
        /// </summary>
        public void Query地区棋院列表(string 省份, string 地区, Action<Pk地区棋院列表> callback, Action<string> callbackIfFail = null)
        {
            var pk = PkElm.FromCommand("q地区棋院列表");
            pk.SetAttr("省份", 省份);
            pk.SetAttr("地区", 地区);

            Query(pk, rv => Gbl.Call(callback, rv.Convert<Pk地区棋院列表>()), callbackIfFail);
        }

        /// <summary>
        /// The whole Pk用户信息 is attached under o用户信息 with SetPacket instead of key by key, and the
        /// reply returns the user under the same key.
        /// </summary>
        public void Query注册新账号(Pk用户信息 o用户信息, Action<Pk注册新账号> callback, Action<string> callbackIfFail = null)
        {
            var pk = PkElm.FromCommand("q注册新账号");
            pk.SetPacket("o用户信息", o用户信息);

            Query(pk, rv => Gbl.Call(callback, rv.Convert<Pk注册新账号>()), callbackIfFail);
        }

        /// <summary>
        /// Ten strings go out as plain attributes and o杂项 as a child packet; the reply's 棋院信息 is
        /// untyped.
        /// </summary>
        public void Query注册棋院账号(string 省份, string 地区, string 名称, string 简称, string 密码, string 地址,
            string QQ, string OpenId, string 网站, string 邮箱, Pk杂项 o杂项, Action<Pk注册棋院账号> callback, Action<string> callbackIfFail = null)
        {
            var pk = PkElm.FromCommand("q注册棋院账号");
            pk.SetAttr("省份", 省份);
            pk.SetAttr("地区", 地区);
            pk.SetAttr("名称", 名称);
            pk.SetAttr("简称", 简称);
            pk.SetAttr("密码", 密码);
            pk.SetAttr("地址", 地址);
            pk.SetAttr("QQ", QQ);
            pk.SetAttr("OpenId", OpenId);
            pk.SetAttr("网站", 网站);
            pk.SetAttr("邮箱", 邮箱);
            pk.SetPacket("o杂项", o杂项);

            Query(pk, rv => Gbl.Call(callback, rv.Convert<Pk注册棋院账号>()), callbackIfFail);
        }

        /// <summary>
        /// The two ResUploadByte arguments are attached as child packets o照片资源 and o脸部资源 beside the
        /// 丹朱号 attribute.
        /// </summary>
        public void Query修改用户头像(string 丹朱号, ResUploadByte o照片资源, ResUploadByte o脸部资源, Action<Pk修改用户头像> callback, Action<string> callbackIfFail = null)
        {
            var pk = PkElm.FromCommand("q修改用户头像");
            pk.SetAttr("丹朱号", 丹朱号);
            pk.SetPacket("o照片资源", o照片资源);
            pk.SetPacket("o脸部资源", o脸部资源);

            Query(pk, rv => Gbl.Call(callback, rv.Convert<Pk修改用户头像>()), callbackIfFail);
        }

        /// <summary>
        /// No typed view exists for this reply, so the raw PkElm reaches the callback without
        /// Convert; the same holds for every method taking Action&lt;PkElm&gt;.
        /// </summary>
        public void Query修改用户密码(string 丹朱号, string 旧密码, string 新密码, Action<PkElm> callback, Action<string> callbackIfFail = null)
        {
            var pk = PkElm.FromCommand("q修改用户密码");
            pk.SetAttr("丹朱号", 丹朱号);
            pk.SetAttr("旧密码", 旧密码);
            pk.SetAttr("新密码", 新密码);

            Query(pk, rv => Gbl.Call(callback, rv), callbackIfFail);
        }

        public void Query找回用户密码(string 丹朱号, string 邮箱, Action<PkElm> callback, Action<string> callbackIfFail = null)
        {
            var pk = PkElm.FromCommand("q找回用户密码");
            pk.SetAttr("丹朱号", 丹朱号);
            pk.SetAttr("邮箱", 邮箱);

            Query(pk, rv => Gbl.Call(callback, rv), callbackIfFail);
        }

        public void Query修改用户资料(string 丹朱号, string 姓名, string 省份, string 地区, string 性别, DateTime d生日,
            string 邮箱, string QQ, string 电话, Action<Pk修改用户资料> callback, Action<string> callbackIfFail = null)
        {
            var pk = PkElm.FromCommand("q修改用户资料");
            pk.SetAttr("丹朱号", 丹朱号);
            pk.SetAttr("姓名", 姓名);
            pk.SetAttr("省份", 省份);
            pk.SetAttr("地区", 地区);
            pk.SetAttr("性别", 性别);
            // A default(DateTime), which is DateTime.MinValue, leaves d生日 out of the packet
            // entirely, so passing default sends no birthday key; any other value is written with
            // SetDateTime.
            if (default(DateTime) != d生日)
                pk.SetDateTime("d生日", d生日);
            pk.SetAttr("邮箱", 邮箱);
            pk.SetAttr("QQ", QQ);
            pk.SetAttr("电话", 电话);

            Query(pk, rv => Gbl.Call(callback, rv.Convert<Pk修改用户资料>()), callbackIfFail);
        }

        /// <summary>
        /// Looks up one user by 丹朱号 and exposes it as Pk获取用户信息.用户信息.
        /// </summary>
        public void Query获取用户信息(string 丹朱号, Action<Pk获取用户信息> callback, Action<string> callbackIfFail = null)
        {
            var pk = PkElm.FromCommand("q获取用户信息");
            pk.SetAttr("丹朱号", 丹朱号);

            Query(pk, rv => Gbl.Call(callback, rv.Convert<Pk获取用户信息>()), callbackIfFail);
        }

        /// <summary>
        /// Same lookup key as Query获取用户信息, but the reply's 棋院信息 is untyped.
        /// </summary>
        public void Query获取棋院信息(string 丹朱号, Action<Pk获取棋院信息> callback, Action<string> callbackIfFail = null)
        {
            var pk = PkElm.FromCommand("q获取棋院信息");
            pk.SetAttr("丹朱号", 丹朱号);

            Query(pk, rv => Gbl.Call(callback, rv.Convert<Pk获取棋院信息>()), callbackIfFail);
        }

        /// <summary>
        /// Unlike Query修改用户资料 there is no optional field, so SetAttr is called for all seven keys
        /// whatever their values.
        /// </summary>
        public void Query修改棋院资料(string 丹朱号, string 名称, string 省份, string 地区, string 电话, string 邮箱, string QQ, Action<Pk修改棋院资料> callback, Action<string> callbackIfFail = null)
        {
            var pk = PkElm.FromCommand("q修改棋院资料");
            pk.SetAttr("丹朱号", 丹朱号);
            pk.SetAttr("名称", 名称);
            pk.SetAttr("省份", 省份);
            pk.SetAttr("地区", 地区);
            pk.SetAttr("电话", 电话);
            pk.SetAttr("邮箱", 邮箱);
            pk.SetAttr("QQ", QQ);

            Query(pk, rv => Gbl.Call(callback, rv.Convert<Pk修改棋院资料>()), callbackIfFail);
        }

        /// <summary>
        /// Sends 丹朱号 with 操作员 and passes back the raw reply.
        /// </summary>
        public void Query咨询登记(string 丹朱号, string 操作员, Action<PkElm> callback, Action<string> callbackIfFail = null)
        {
            var pk = PkElm.FromCommand("q咨询登记");
            pk.SetAttr("丹朱号", 丹朱号);
            pk.SetAttr("操作员", 操作员);

            Query(pk, rv => Gbl.Call(callback, rv), callbackIfFail);
        }

        /// <summary>
        /// This command string starts with n while Query获取学生列表 sends a q command; each literal is
        /// sent as written, so the prefix is part of the name.
        /// </summary>
        public void Query获取班级列表(string 分校, string 套账, Action<Pk获取班级列表> callback, Action<string> callbackIfFail = null)
        {
            var pk = PkElm.FromCommand("n获取班级列表");
            pk.SetAttr("分校", 分校);
            pk.SetAttr("套账", 套账);

            Query(pk, rv => Gbl.Call(callback, rv.Convert<Pk获取班级列表>()), callbackIfFail);
        }

        public void Query修改学生所属班级(string 丹朱号, string 班级, Action<PkElm> callback, Action<string> callbackIfFail = null)
        {
            var pk = PkElm.FromCommand("n修改学生所属班级");
            pk.SetAttr("丹朱号", 丹朱号);
            pk.SetAttr("班级", 班级);

            Query(pk, rv => Gbl.Call(callback, rv), callbackIfFail);
        }

        /// <summary>
        /// Takes only 分校, unlike the class and student lists, which also send 套账.
        /// </summary>
        public void Query获取老师列表(string 分校, Action<Pk获取老师列表> callback, Action<string> callbackIfFail = null)
        {
            var pk = PkElm.FromCommand("n获取老师列表");
            pk.SetAttr("分校", 分校);

            Query(pk, rv => Gbl.Call(callback, rv.Convert<Pk获取老师列表>()), callbackIfFail);
        }

        public void Query获取学生列表(string 分校, string 套账, Action<Pk获取学生列表> callback, Action<string> callbackIfFail = null)
        {
            var pk = PkElm.FromCommand("q获取学生列表");
            pk.SetAttr("分校", 分校);
            pk.SetAttr("套账", 套账);

            Query(pk, rv => Gbl.Call(callback, rv.Convert<Pk获取学生列表>()), callbackIfFail);
        }

        /// <summary>
        /// The reply is read as Pk添加班级, which exposes the l班级列表 key like Pk获取班级列表.
        /// </summary>
        public void Query添加班级(string 分校, string 套账, string 名称, string 任课老师, string 操作员, Action<Pk添加班级>
            callback, Action<string> callbackIfFail = null)
        {
            var pk = PkElm.FromCommand("q添加班级");
            pk.SetAttr("分校", 分校);
            pk.SetAttr("套账", 套账);
            pk.SetAttr("名称", 名称);
            pk.SetAttr("任课老师", 任课老师);
            pk.SetAttr("操作员", 操作员);

            Query(pk, rv => Gbl.Call(callback, rv.Convert<Pk添加班级>()), callbackIfFail);
        }

        /// <summary>
        /// Identifies the class by 分校, 套账 and 名称, the same three keys Query添加班级 sends.
        /// </summary>
        public void Query删除班级(string 分校, string 套账, string 名称, Action<PkElm> callback, Action<string> callbackIfFail = null)
        {
            var pk = PkElm.FromCommand("q删除班级");
            pk.SetAttr("分校", 分校);
            pk.SetAttr("套账", 套账);
            pk.SetAttr("名称", 名称);

            Query(pk, rv => Gbl.Call(callback, rv), callbackIfFail);
        }

        public void Query移除学生(string 丹朱号, Action<PkElm> callback, Action<string> callbackIfFail = null)
        {
            var pk = PkElm.FromCommand("q移除学生");
            pk.SetAttr("丹朱号", 丹朱号);

            Query(pk, rv => Gbl.Call(callback, rv), callbackIfFail);
        }

        public void Query添加老师(string 分校, string 编号, string 所属组, Action<PkElm> callback, Action<string> callbackIfFail = null)
        {
            var pk = PkElm.FromCommand("q添加老师");
            pk.SetAttr("分校", 分校);
            pk.SetAttr("编号", 编号);
            pk.SetAttr("所属组", 所属组);

            Query(pk, rv => Gbl.Call(callback, rv), callbackIfFail);
        }

        /// <summary>
        /// Sends 卡号 with 激活棋院 and converts the reply to the memberless Pk验证充值卡卡号.
        /// </summary>
        public void Query验证充值卡卡号(string 卡号, string 激活棋院, Action<Pk验证充值卡卡号> callback, Action<string> callbackIfFail = null)
        {
            var pk = PkElm.FromCommand("q验证充值卡卡号");
            pk.SetAttr("卡号", 卡号);
            pk.SetAttr("激活棋院", 激活棋院);

            Query(pk, rv => Gbl.Call(callback, rv.Convert<Pk验证充值卡卡号>()), callbackIfFail);
        }

        /// <summary>
        /// Pairs a 卡号 with a 丹朱号 and passes back the raw reply.
        /// </summary>
        public void Query充值卡绑定丹朱号(string 卡号, string 丹朱号, Action<PkElm> callback, Action<string> callbackIfFail = null)
        {
            var pk = PkElm.FromCommand("q充值卡绑定丹朱号");
            pk.SetAttr("卡号", 卡号);
            pk.SetAttr("丹朱号", 丹朱号);

            Query(pk, rv => Gbl.Call(callback, rv), callbackIfFail);
        }

        /// <summary>
        /// Query比赛报名 and Query修改报名信息 send the same three keys under different commands; Query取消报名
        /// drops 组别 and uses an n command.
        /// </summary>
        public void Query比赛报名(string 比赛名称, string 丹朱号, string 组别, Action<PkElm> callback, Action<string> callbackIfFail = null)
        {
            var pk = PkElm.FromCommand("q比赛报名");
            pk.SetAttr("比赛名称", 比赛名称);
            pk.SetAttr("丹朱号", 丹朱号);
            pk.SetAttr("组别", 组别);

            Query(pk, rv => Gbl.Call(callback, rv), callbackIfFail);
        }

        /// <summary>
        /// Keyed by 棋院号 alone; the reply carries two parsed dates and three child packets.
        /// </summary>
        public void Query获取报名信息(string 棋院号, Action<Pk获取报名信息> callback, Action<string> callbackIfFail = null)
        {
            var pk = PkElm.FromCommand("n获取报名信息");
            pk.SetAttr("棋院号", 棋院号);

            Query(pk, rv => Gbl.Call(callback, rv.Convert<Pk获取报名信息>()), callbackIfFail);
        }

        /// <summary>
        /// Narrows by 比赛名称, 棋院号 and 组别; rows come back in the l报名明细 list.
        /// </summary>
        public void Query获取报名明细(string 比赛名称, string 棋院号, string 组别, Action<Pk获取报名明细> callback, Action<string> callbackIfFail = null)
        {
            var pk = PkElm.FromCommand("n获取报名明细");
            pk.SetAttr("比赛名称", 比赛名称);
            pk.SetAttr("棋院号", 棋院号);
            pk.SetAttr("组别", 组别);

            Query(pk, rv => Gbl.Call(callback, rv.Convert<Pk获取报名明细>()), callbackIfFail);
        }

        public void Query修改报名信息(string 比赛名称, string 丹朱号, string 组别, Action<PkElm> callback, Action<string> callbackIfFail = null)
        {
            var pk = PkElm.FromCommand("q修改报名信息");
            pk.SetAttr("比赛名称", 比赛名称);
            pk.SetAttr("丹朱号", 丹朱号);
            pk.SetAttr("组别", 组别);

            Query(pk, rv => Gbl.Call(callback, rv), callbackIfFail);
        }

        public void Query取消报名(string 比赛名称, string 丹朱号, Action<PkElm> callback, Action<string> callbackIfFail = null)
        {
            var pk = PkElm.FromCommand("n取消报名");
            pk.SetAttr("比赛名称", 比赛名称);
            pk.SetAttr("丹朱号", 丹朱号);

            Query(pk, rv => Gbl.Call(callback, rv), callbackIfFail);
        }

        /// <summary>
        /// Sends 手机号码 and 内容 as plain strings with no format check here.
        /// </summary>
        public void Query发送短信(string 手机号码, string 内容, Action<PkElm> callback, Action<string> callbackIfFail = null)
        {
            var pk = PkElm.FromCommand("n发送短信");
            pk.SetAttr("手机号码", 手机号码);
            pk.SetAttr("内容", 内容);

            Query(pk, rv => Gbl.Call(callback, rv), callbackIfFail);
        }

        /// <summary>
        /// Reply of Query购买产品, declared next to its method; 回执号 is the one key read.
        /// </summary>
        public class Pk购买产品 : PkElm
        {
            public string 回执号 { get { return Attr("回执号"); } }
        }

        /// <summary>
        /// The single 收据数据 string is sent as given.
        /// </summary>
        public void Query购买产品(string 收据数据, Action<Pk购买产品> callback, Action<string> callbackIfFail = null)
        {
            var pk = PkElm.FromCommand("q购买产品");
            pk.SetAttr("收据数据", 收据数据);

            Query(pk, rv => Gbl.Call(callback, rv.Convert<Pk购买产品>()), callbackIfFail);
        }

        /// <summary>
        /// Reply of Query获取公告, with an untyped list under l公告列表.
        /// </summary>
        public class Pk获取公告 : PkElm
        {
            public PkList 公告列表 { get { return AttrList("l公告列表"); } }
        }

        /// <summary>
        /// Filters by 棋院号 and 姓名, both sent as plain strings.
        /// </summary>
        public void Query获取公告(string 棋院号, string 姓名, Action<Pk获取公告> callback, Action<string> callbackIfFail = null)
        {
            var pk = PkElm.FromCommand("q获取公告");
            pk.SetAttr("棋院号", 棋院号);
            pk.SetAttr("姓名", 姓名);

            Query(pk, rv => Gbl.Call(callback, rv.Convert<Pk获取公告>()), callbackIfFail);
        }

        /// <summary>
        /// Sends with no callback; i积分 goes through SetInt and the remaining fields as strings.
        /// </summary>
        public void Send用户登录(string 棋院号, string 姓名, string 省份, string 地区, int i积分, string 电话,
            string 设备型号, string IOS, string IDFV, bool Is已付费, string 回执号)
        {
            var pk = PkElm.FromCommand("c用户登录");
            pk.SetAttr("棋院号", 棋院号);
            pk.SetAttr("姓名", 姓名);
            pk.SetAttr("省份", 省份);
            pk.SetAttr("地区", 地区);
            pk.SetInt("i积分", i积分);
            pk.SetAttr("电话", 电话);
            pk.SetAttr("设备型号", 设备型号);
            pk.SetAttr("IOS", IOS);
            pk.SetAttr("IDFV", IDFV);
            // Is已付费 is written only when true, so false means the key is absent rather than set to
            // false.
            if (Is已付费)
                pk.SetBool("Is已付费", Is已付费);
            pk.SetAttr("回执号", 回执号);

            Send(pk);
        }

        /// <summary>
        /// Uses the same 棋院号, 姓名 and IDFV keys as Send用户登录 along with the new i积分, again with no
        /// callback.
        /// </summary>
        public void Send用户积分更新(string 棋院号, string 姓名, int i积分, string IDFV)
        {
            var pk = PkElm.FromCommand("c用户积分更新");
            pk.SetAttr("棋院号", 棋院号);
            pk.SetAttr("姓名", 姓名);
            pk.SetInt("i积分", i积分);
            pk.SetAttr("IDFV", IDFV);

            Send(pk);
        }
    }
}
