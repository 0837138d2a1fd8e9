using System;

namespace BelsaVo
{
    /// <summary>
    /// 资源键。字符串形式有三种：系统资源 "Prefix.Name"（在第一个点处分开，".Name" 表示不限前缀），
    /// RID（没有点，8 位；旧格式 6 位），内容文本（以 ( &lt; &amp; 开头，整段文本放在 Name 中）。
    /// </summary>
    public class ResKey
    {
        string rid;

        /// <summary>
        /// A system key gets its RID from the GblRes index on the first read, so it stays null only
        /// while the key is not indexed.
        /// </summary>
        public string RID
        {
            get
            {
                if (rid == null && Is系统资源)
                {
                    var elm = GblRes.FindElm(this);
                    if (elm != null) rid = elm.ID;
                }
                return rid;
            }
            set { rid = value; }
        }
        public string Name { get; set; }
        public string Prefix { get; set; }

        public bool Is内容文本 { get { return Prefix == null && !string.IsNullOrEmpty(Name) && Res8.Is内容文本(Name); } }
        public bool Is系统资源 { get { return Name != null && !Is内容文本; } }
        public bool Is文本资源 { get { return Res8.Is文本(RID); } }
        public int 字节数 { get { return RID == null ? 0 : Res8.GetLength(RID); } }

        public static ResKey From(string key)
        {
            if (string.IsNullOrEmpty(key)) return null;
            if (Res8.Is内容文本(key)) return new ResKey { Name = key };

            int p = key.IndexOf('.');
            if (p < 0) return new ResKey { RID = key };
            return new ResKey { Prefix = p == 0 ? null : key.Substring(0, p), Name = key.Substring(p + 1) };
        }
        public static implicit operator ResKey(string key)
        {
            return From(key);
        }

        /// <summary> 两个键的字符串形式相同即为同一资源。</summary>
        public bool Match(ResKey rk)
        {
            return Equals(rk);
        }
        public override bool Equals(object obj)
        {
            var rk = obj as ResKey;
            return rk != null && ToString() == rk.ToString();
        }
        public override int GetHashCode()
        {
            return (ToString() ?? "").GetHashCode();
        }

        /// <summary> 与 From 互逆：内容文本、Prefix.Name 或 RID。</summary>
        public override string ToString()
        {
            if (Is内容文本) return Name;
            if (Is系统资源) return Prefix + "." + Name;
            return rid;
        }
    }
}
