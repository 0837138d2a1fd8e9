/*
 * Teacher details read from and written to a packet, with 称呼 nested in the o杂项 object and 权限
 * stored as a plain attribute.
 */
namespace BelsaVo
{
    public sealed class TeacherInfo:HumanUserInfo
    {
        public string 称呼;

        public string 权限;

        public override void GetFromPacket(PkElm rv)
        {
            base.GetFromPacket(rv);
            // Without o杂项, the 称呼 field keeps its previous value.
            if (rv.HasAttr("o杂项"))
                称呼 = rv.AttrObj("o杂项").Attr("称呼");
            权限 = rv.Attr("权限");
        }

        public override void SetToPacket(PkElm pk)
        {
            base.SetToPacket(pk);
            pk.AttrObj("o杂项").SetAttr("称呼", 称呼);
            pk.SetAttr("权限", 权限);
        }

        public override string ToString()
        {
            // Fields are joined with commas, and 所属棋院 must be non-null here.
            string s = 丹朱号 + "," + Name + "," + Sexual;
            s += ",省份:" + 省份 + ",地区:" + 地区 + ",所属学校:" + 所属棋院.ToString();
            return s;
        }
    }
}
