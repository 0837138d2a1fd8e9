/*
 * Maps school and agent records to and from PkElm packets on top of UserInfo. Each override runs
 * the base mapping first and then handles its own attributes, with contact and fax kept inside the
 * o杂项 sub-object. AgentInfo adds a background resource key and a logo position, and in runtime
 * mode it lazily builds one built-in instance.
 */
namespace BelsaVo
{
    using System.Drawing;
    using System.IO;

    public class SchoolInfo : UserInfo
    {
        public string 名称 { get { return Name; } set { Name = value; } }
        public string 简称;
        public string 地址;
        public string 联系人;
        public string 传真;
        public string 网站;
        /// <summary>
        /// Falls back to DzData.Url棋友会 when no site is set, and the scheme prefix is added in both
        /// cases.
        /// </summary>
        public string HttpUrl { get { return "http://" + (网站 ?? DzData.Url棋友会); } }

        public string r图标 { get; private set; }

        public override void GetFromPacket(PkElm rv)
        {
            base.GetFromPacket(rv);
            简称 = rv.Attr("简称");
            地址 = rv.Attr("地址");
            网站 = rv.Attr("网站");
            r图标 = rv.Attr("r图标");

            // When the packet has no o杂项, contact and fax keep their previous values.
            if (rv.HasAttr("o杂项"))
            {
                联系人 = rv.AttrObj("o杂项").Attr("联系人");
                传真 = rv.AttrObj("o杂项").Attr("传真");
            }
        }

        public override void SetToPacket(PkElm pk)
        {
            base.SetToPacket(pk);
            pk.SetAttr("简称", 简称);
            pk.SetAttr("地址", 地址);
            pk.SetAttr("网站", 网站);
            pk.SetAttr("r图标", r图标);

            // These are written unconditionally, unlike the read side.
            pk.AttrObj("o杂项").SetAttr("联系人", 联系人);
            pk.AttrObj("o杂项").SetAttr("传真", 传真);
        }

        public override string ToString()
        {
            string s = 丹朱号 + "," + Name + "(" + 简称 + "),";
            s += ",省份:" + 省份 + ",地区:" + 地区;
            return s;
        }
    }


    public sealed class AgentInfo : SchoolInfo
    {
        private static AgentInfo evviTo;
        /// <summary>
        /// Returns null outside runtime mode; at runtime the instance is built on first access and
        /// then reused.
        /// </summary>
        public static AgentInfo EvviTo { get { return Gbl.RunTime ? evviTo ?? (evviTo = CreateDzSchool()) : null; } }
        private static AgentInfo CreateDzSchool()
        {
            PkElm info = ElmBase<PkDoc, PkElm>.DocBase.CreateAsEmpty("AgentInfo").Root;
            info.SetAttr("丹朱号", SysID.丹朱棋艺教室);
            info.SetAttr("名称", "示例棋院");
            info.SetAttr("简称", "示例棋院");
            info.SetAttr("省份", "广东省");
            info.SetAttr("地区", "广州市");
            info.SetAttr("QQ", "10001000");
            info.SetAttr("电话", "13800000000");
            info.SetAttr("地址", "示例路1号");
            info.SetAttr("网站", "www.goclub.example");
            info.SetAttr("图标RK", "Global.丹朱棋艺教室");
            info.SetAttr("介绍RK", "Global.丹朱介绍");
            return info.Create<AgentInfo>();
        }
        public string BackgroundRK { get; private set; }

        public PointF IntroduceLogoLocation = PointF.Empty;

        public override void GetFromPacket(PkElm rv)
        {
            base.GetFromPacket(rv);
            // An absent key falls back to the default background, and SetToPacket doesn't write
            // that default back.
            BackgroundRK = rv.Attr("介绍RK") ?? "Global.丹朱介绍";
            if (rv.HasAttr("IntroduceLogoLocation"))
            {
                IntroduceLogoLocation = rv.PointF("IntroduceLogoLocation");
            }
        }

        public override void SetToPacket(PkElm pk)
        {
            base.SetToPacket(pk);
            if (BackgroundRK != null && BackgroundRK != "Global.丹朱介绍")
                pk.SetAttr("介绍RK", BackgroundRK);
            // PointF.Empty is (0,0), so a logo placed exactly at the origin isn't written.
            if (!IntroduceLogoLocation.IsEmpty) 
                pk.SetAttr("IntroduceLogoLocation", IntroduceLogoLocation.ToString());
        }
    }
}
