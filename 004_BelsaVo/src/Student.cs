/*
 * Student is a HumanUser that can be rebuilt from a PkElm packet, with reading left to HumanUser;
 * StudentInfo prints its fields as one comma-separated line.
 */
using System.Windows.Forms;

namespace BelsaVo
{
    /// <summary>
    /// 学生用户信息类
    /// </summary>
    public sealed class Student : HumanUser, IPacketData
    {
        public Student() { }
        public Student(PkElm rv)
        {
            GetFromPacket(rv);
        }

        public override void GetFromPacket(PkElm rv)
        {
            base.GetFromPacket(rv);
        }
    }

    /// <summary>
    /// 用户信息
    /// </summary>
    public sealed class StudentInfo : HumanUserInfo
    {
        public override string ToString()
        {
            // Gives number, name and sex, then the 省份 and 地区 fields and 所属棋院 as labelled parts.
            string text = 丹朱号 + "," + Name + "," + Sexual;
            text += ",省份:" + 省份 + ",地区:" + 地区 + ",所属学校:" + 所属棋院.ToString();
            return text;
        }
    }
}
