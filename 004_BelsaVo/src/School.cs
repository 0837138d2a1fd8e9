/*
 * Represents a school read from a packet, plus one built-in school created on first use from an
 * in-memory packet and cached in a static field.
 */
namespace BelsaVo
{
    public class School : UserBase, IPacketData
    {
        private static School evviTo;


        public static School EvviTo
        {
            get
            {
                // Built once; later reads return the same instance.
                return evviTo ?? (evviTo = CreateDzSchool());
            }
        }


        private static School CreateDzSchool()
        {
            // The packet is built in memory and parsed by GetFromPacket the same way a received
            // one is.
            var e = PkDoc.CreateAsEmpty("School").Root;
            e.SetAttr("丹朱号", SysID.丹朱棋艺教室);
            e.SetAttr("简称", "丹朱棋艺教室");
            e.SetAttr("图标RK", "Global.丹朱棋艺教室");
            var s = new School();
            s.GetFromPacket(e);
            return s;
        }

        public string 网站;

        public string 名称
        {
            get
            {
                return Name;
            }
            set
            {
                Name = value;
            }
        }

        public string HttpUrl
        {
            get
            {
                // Falls back to DzData.Url棋友会 when 网站 is null.
                return "http://" + (网站 ?? DzData.Url棋友会);
            }
        }

        public ResKey r图标
        {
            get;
            private set;
        }

        public override void GetFromPacket(PkElm rv)
        {
            base.GetFromPacket(rv);
            string v = rv.Attr("r图标");
            // Without an r图标 attribute, the icon defaults to SysRK.丹朱棋艺教室.
            r图标 = v == null ? (ResKey)SysRK.丹朱棋艺教室 : (ResKey)v;
            网站 = rv.Attr("网站");
        }

        public override string ToString()
        {
            return Name + "(" + 丹朱号 + ")";
        }

    }

}
