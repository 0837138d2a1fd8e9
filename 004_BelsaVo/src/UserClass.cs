/*
 * UserBase keeps a user's id and name and moves them to and from a PkElm packet, while each
 * subclass adds its own attributes by overriding GetFromPacket and SetToPacket and calling the
 * base version first. CreateInstance turns a packet node into the concrete user type named by the
 * node. The Is… properties classify a user either by its runtime type or, in the static helpers,
 * by the length of an id string. UserInfo can also save a profile packet to AppData and load it
 * back, using a path built from the id.
 */
namespace BelsaVo {
  using BelsaVo.Wf.Sp;
  using System;

  /// <summary>
  /// 用户基类，不包含详细信息
  /// </summary>
  public class UserBase : IPacketData, IPacketSource {
    /// <summary>
    /// 丹朱号 is a second name for DzID, so reading or writing either one uses the same stored value.
    /// </summary>
    public string 丹朱号 { get { return DzID; } set { DzID = value; } }
    public string DzID { get; set; }
    public string Name { get; set; }
    /// <summary>
    /// These use runtime type tests, so subclasses of the listed types also count.
    /// </summary>
    public bool Is学生 { get { return this is Student || this is StudentInfo; } }
    public bool Is老师 { get { return this is Teacher || this is TeacherInfo; } }
    public bool Is棋院 { get { return this is School || this is SchoolInfo; } }
    public bool Is学校 { get { return this is School || this is SchoolInfo; } }
    /// <summary>
    /// Depends only on the id's length, so 丹朱号 must be non-null: "123" gives true and "1234" gives
    /// false.
    /// </summary>
    public bool Is丹朱棋战队 { get { return 丹朱号.Length <= 3; } }
    /// <summary>
    /// The three length rules don't overlap: "12345" counts as 棋院, "123456" as 老师 and "1234567" as
    /// 学生. None of them checks for digits.
    /// </summary>
    public static bool Is棋院号(string dzid) => (dzid.Length < 6);
    public static bool Is老师号(string dzid) => (dzid.Length == 6);
    public static bool Is学生号(string dzid) => (dzid.Length > 6);
    public bool IsNPC { get { return DzID.StartsWith("10001"); } }
    /// <summary>
    /// Any user that is neither a student nor a teacher type gets "棋院", including AgentInfo and a
    /// plain UserBase.
    /// </summary>
    public string NameTitle { get { return Is学生 ? "学生" : Is老师 ? "老师" : "棋院"; } }
    /// <summary>
    /// Returns false for null or empty input, a leading '0', text that long.TryParse rejects
    /// (including values beyond the range of long) and numbers above twelve nines. For example,
    /// "123456" gives true and "1000000000000" gives false.
    /// </summary>
    public static bool Is丹朱号(string dzid) {
      if (string.IsNullOrEmpty(dzid) || dzid[0] == '0') return false;
      long id;
      if (!long.TryParse(dzid, out id)) return false;
      return id <= 999999999999;
    }
    /// <summary>
    /// The node name must match the class name exactly, because each case is a nameof; any other
    /// name throws.
    /// </summary>
    public static UserBase CreateInstance(PkElm rv) {
      switch (rv.NodeName) {
        case nameof(Student): return rv.Create<Student>();
        case nameof(Teacher): return rv.Create<Teacher>();
        case nameof(School): return rv.Create<School>();
        case nameof(StudentInfo): return rv.Create<StudentInfo>();
        case nameof(TeacherInfo): return rv.Create<TeacherInfo>();
        case nameof(SchoolInfo): return rv.Create<SchoolInfo>();
        case nameof(AgentInfo): return rv.Create<AgentInfo>();
        default: throw Gbl.Exception("非法用户类型节点名称：" + rv.NodeName);
      }
    }
    /// <summary>
    /// The attribute read into Name depends on the type: School uses 简称, SchoolInfo uses 名称 and
    /// every other type uses 姓名.
    /// </summary>
    public virtual void GetFromPacket(PkElm rv) {
      丹朱号 = rv.Attr("丹朱号");
      Name = this is School ? rv.Attr("简称") :
        this is SchoolInfo ? rv.Attr("名称") : rv.Attr("姓名");
    }
    public virtual void SetToPacket(PkElm pk) {
      pk.SetAttr("丹朱号", 丹朱号);
      // This picks the attribute name the same way GetFromPacket does, so Name survives a round
      // trip.
      pk.SetAttr(this is School ? "简称" : this is SchoolInfo ? "名称" : "姓名", Name);
      // The casts below hold because Is棋院 is true only for School or SchoolInfo. Ids of three or
      // fewer characters skip the icon and the website.
      if (Is棋院 && !Is丹朱棋战队) {
        pk.SetAttr("r图标", this is School ? ((School)this).r图标.ToString() : ((SchoolInfo)this).r图标.ToString());
        pk.SetAttr("网站", this is School ? ((School)this).网站 : ((SchoolInfo)this).网站);
      }
    }
  }
  /// <summary>
  /// 人类玩家基类
  /// </summary>
  public class HumanUser : UserBase {
    /// <summary>
    /// Any value other than "女", including null or "", sets IsMale to true.
    /// </summary>
    public string Sexual { get { return IsMale ? "男" : "女"; } set { IsMale = value != "女"; } }
    [System.ComponentModel.DefaultValue(true)]
    public bool IsMale { get; set; }
    public string r照片 { get; private set; }
    public HumanUser() { IsMale = true; }
    public override void GetFromPacket(PkElm rv) {
      base.GetFromPacket(rv);
      // When 性别 is absent, the current value stays, which is male by default from the constructor.
      if (rv.HasAttr("性别")) Sexual = rv.Attr("性别");
      r照片 = rv.Attr("r照片");
    }
    public override void SetToPacket(PkElm pk) {
      base.SetToPacket(pk);
      pk.SetAttr("性别", Sexual);
      pk.SetAttr("r照片", r照片);
    }
  }
  public class UserInfo : UserBase {
    public string 省份 { get; private set; }
    public string 地区 { get; private set; }
    public string 邮箱;
    public string QQ;
    public string 电话;
    public string 备注;
    /// <summary>
    /// Nothing in these classes raises InfoChanged on its own; it fires only when OnInfoChanged is
    /// called.
    /// </summary>
    public event EventHandler InfoChanged;
    public void OnInfoChanged() { if (InfoChanged != null) InfoChanged(this, EventArgs.Empty); }
    public override void GetFromPacket(PkElm rv) {
      base.GetFromPacket(rv);
      省份 = rv.Attr("省份"); 地区 = rv.Attr("地区");
      邮箱 = rv.Attr("邮箱"); QQ = rv.Attr("QQ");
      // 电话 and 备注 come from the nested o杂项 packet. If that packet is missing, both fields keep
      // their earlier values.
      if (rv.HasAttr("o杂项")) {
        电话 = rv.AttrObj("o杂项").Attr("电话");
        备注 = rv.AttrObj("o杂项").Attr("备注");
      }
    }
    public override void SetToPacket(PkElm pk) {
      base.SetToPacket(pk);
      pk.SetAttr("省份", 省份);
      pk.SetAttr("地区", 地区);
      pk.SetAttr("邮箱", 邮箱);
      pk.SetAttr("QQ", QQ);
      // A new Misc packet is written every time, even when both fields are null.
      var misc = PkElm.CreateAsEmpty("Misc");
      misc.SetAttr("电话", 电话);
      misc.SetAttr("备注", 备注);
      pk.SetPacket("o杂项", misc);
    }
    /// <summary>
    /// The default path is set only when the document has none yet. For example, 丹朱号 "123456" gives
    /// Users\123456\Profile. The method returns whatever AppData.SaveFile returns.
    /// </summary>
    public static bool PacketToAppData(PkElm rv) {
      if (rv.Doc.AppPath == null)
        rv.Doc.AppPath = "Users\\" + rv.Attr("丹朱号") + "\\Profile";
      return AppData.SaveFile(rv);
    }
    /// <summary>
    /// Reads from the same path that PacketToAppData uses by default, and returns null when nothing
    /// is found there.
    /// </summary>
    public static PkElm AppDataToPacket(string dzid) {
      var file = AppData.LoadFile(@"Users\" + dzid + @"\Profile");
      if (file == null) return null;
      return file;
    }
  }

  /// <summary>
  /// 玩家信息类
  /// </summary>
  public class HumanUserInfo : UserInfo {
    /// <summary>
    /// This class derives from UserInfo and not from HumanUser, so it needs its own copy of the
    /// gender members.
    /// </summary>
    public string Sexual { get { return IsMale ? "男" : "女"; } set { IsMale = value != "女"; } }
    [System.ComponentModel.DefaultValue(true)]
    public bool IsMale { get; set; }
    public DateTime 生日;
    public bool Is未评测 { get; set; }
    public int 等级分 { get; set; }
    public int 注册棋力 { get; set; }
    public ResKey r形象 { get; set; }
    public ResKey r脸部 { get; set; }
    School _School;
    public bool VIP { get; private set; }
    public bool Is代理商 { get; private set; }
    public decimal Balance { get; private set; }
    public School 所属棋院 { get { return _School ?? School.EvviTo; } set { _School = value; } }
    public HumanUserInfo() { IsMale = true; }
    public override void GetFromPacket(PkElm rv) {
      base.GetFromPacket(rv);
      if (rv.HasAttr("性别")) Sexual = rv.Attr("性别");
      Is未评测 = !rv.Bool("Is已评测");
      等级分 = rv.Int("i等级分"); 注册棋力 = rv.Int("注册棋力");
      // r形象 is read from the r照片 attribute, and SetToPacket writes it back under that same name.
      r形象 = (ResKey)rv.Attr("r照片");
      r脸部 = (ResKey)rv.Attr("r脸部");
      // With no school in the packet, 所属棋院 falls back to School.EvviTo through the getter.
      所属棋院 = rv.Create<School>("o所属棋院");
      if (rv.HasAttr("账户信息")) {
        // 账户信息 holds an XML text that is parsed into its own document. Only the value "1" counts
        // as true.
        var c = PkElm.DocBase.FromXml(rv.Attr("账户信息")).Root;
        VIP = c.Attr("VIP用户") == "1" ? true : false;
        Is代理商 = c.Attr("代理商") == "1" ? true : false;
        Balance = Convert.ToDecimal(c["账户余额"]);
      }
      if (rv.HasAttr("o杂项")) {
        // 生日 keeps its default DateTime unless o杂项 contains d生日.
        if (rv.AttrObj("o杂项").Attr("d生日") != null) 生日 = DateTime.Parse(rv.AttrObj("o杂项").Attr("d生日"));
      }
    }
    public override void SetToPacket(PkElm pk) {
      base.SetToPacket(pk);
      pk.SetAttr("性别", Sexual);
      // This reuses the o杂项 packet that the base SetToPacket has just written, so the base call
      // has to come first.
      var misc = pk.AttrObj("o杂项");
      misc.SetDateTime("d生日", 生日);
      pk.SetInt("i等级分", 等级分);
      // The value is written only when it is above -25: -24 is written and -25 is left out.
      if (注册棋力 > -25) pk.SetInt("注册棋力", 注册棋力);
      pk.SetResKey("r照片", r形象);
      pk.SetResKey("r脸部", r脸部);
      // When no school has been set, the getter supplies School.EvviTo, and that is what gets
      // written.
      pk.SetPacket("o所属棋院", 所属棋院);
    }
  }
}
