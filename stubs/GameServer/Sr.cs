// Plain stand-in for the game server: SrData (64435) — region and club lists, registration, avatar and profile.
using System.Linq;
using BelsaVo;

namespace GameServer
{
    public sealed partial class Sr : Service
    {
        public Sr(Store store) : base(store) { }

        public override PkElm Handle(Conn c, PkElm q)
        {
            Account a;
            switch (q.Doc.Cmd)
            {
                case "q注册棋院账号": case "q获取棋院信息": case "q修改棋院资料": case "n获取班级列表": case "q添加班级": case "q删除班级":
                case "n获取老师列表": case "q添加老师": case "q获取学生列表": case "n修改学生所属班级": case "q移除学生":
                case "q咨询登记": case "q获取公告": case "q找回用户密码": case "q获取用户信息":
                    return School.Sr(Store, c, q);
                case "q比赛报名": case "q修改报名信息": case "n取消报名": case "n获取报名信息": case "n获取报名明细": case "n发送短信":
                case "q注册产品": case "q购买产品": case "q验证充值卡卡号": case "q充值卡绑定丹朱号":
                    return 比赛报名(c, q);
                // Every client of the stand-in is on this machine: the store's default region.
                case "qIP2地区": return Ok(q, "省份", Store.默认省份, "地区", Store.默认地区);
                case "q地区棋院列表":
                    var list = PkElm.CreateAsEmpty("l棋院List");
                    foreach (var s in Store.Clubs.Where(s => !s.HasAttr("省份") || s.Attr("省份") == q.Attr("省份") && s.Attr("地区") == q.Attr("地区")))
                        list.Import(s);
                    var rv = Ok(q);
                    rv.SetPacket("l棋院List", list);
                    return rv;
                case "q注册新账号":
                    var info = q.AttrObj("o用户信息");
                    if (info == null || string.IsNullOrEmpty(info.Attr("密码"))) return Fail(q, "注册资料不完整");
                    a = Store.Register(info);
                    c.DzID = a.DzID;
                    return Sd.用户信息(Ok(q), Store, a);
                case "q修改用户头像":
                    a = Store.Find(q.Attr("丹朱号"));
                    if (a == null) return Fail(q, "丹朱号不存在");
                    头像(a, q.AttrObj("o照片资源"), "r照片");
                    头像(a, q.AttrObj("o脸部资源"), "r脸部");
                    return Sd.用户信息(Ok(q), Store, a);
                case "q修改用户资料":
                    a = Store.Find(q.Attr("丹朱号"));
                    if (a == null) return Fail(q, "丹朱号不存在");
                    foreach (var n in new[] { "姓名", "省份", "地区", "性别", "邮箱", "QQ" })
                        if (q.HasAttr(n)) a.Info.SetAttr(n, q.Attr(n));
                    var misc = a.Info["o杂项"] == null ? null : a.Info.AttrObj("o杂项").Clone<PkElm>();
                    misc = misc ?? PkElm.CreateAsEmpty("Misc");
                    if (q.HasAttr("电话")) misc.SetAttr("电话", q.Attr("电话"));
                    if (q.HasAttr("d生日")) misc.SetAttr("d生日", q.Attr("d生日"));
                    if (a.Info["o杂项"] != null) a.Info.RemoveAttr("o杂项");
                    a.Info.SetPacket("o杂项", misc);
                    return Sd.用户信息(Ok(q), Store, a);
                case "q修改用户密码":
                    a = Store.Find(q.Attr("丹朱号"));
                    if (a == null || a.密码 != q.Attr("旧密码")) return Fail(q, "密码错误");
                    a.密码 = q.Attr("新密码");
                    return Ok(q);
                default: return null;
            }
        }

        /// <summary>An uploaded ResUploadByte: its bytes become a resource Su can serve, its Id the profile key.</summary>
        void 头像(Account a, PkElm res, string attr)
        {
            if (res == null || res.Attr("Id") == null) return;
            var data = res.GetBinary("a内容");
            if (data != null) Store.Uploads[res.Attr("Id")] = data;
            a.Info.SetAttr(attr, res.Attr("Id"));
        }
    }
}
