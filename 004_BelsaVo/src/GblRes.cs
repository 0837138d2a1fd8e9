using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace BelsaVo
{
    /// <summary>
    /// 全局资源索引。索引文件 ProductPath\GblRes.xml：根元素下每个分部元素带 Prefix（有的还带 Type），
    /// 分部的子元素是 ResElm（Name、RID、Path、Comment、Text）；文件本身在 Common8\&lt;RID&gt;.&lt;ext&gt;。
    /// </summary>
    public static class GblRes
    {
        static ResElm root;
        static PageConfigElm generalRoot;

        /// <summary> 程序启动时加载索引。</summary>
        public static void InitializeDocuments()
        {
            root = ResElm.LoadAsReadOnly(AppData.GetProductPath("GblRes.xml"));
        }

        /// <summary> 通用配置 ProductPath\General.xml，按菜单或页面名取子元素；首次使用时加载。</summary>
        public static PageConfigElm GeneralRoot
        {
            get
            {
                if (generalRoot == null)
                    generalRoot = PageConfigElm.PageConfigDoc.LoadAsReadOnly(AppData.GetProductPath("General.xml"));
                return generalRoot;
            }
        }

        public static IEnumerable<ResElm> Parts { get { return root.Children; } }

        /// <summary>
        /// A system key is looked up by Name in the parts with its Prefix (any part when Prefix is
        /// null); any other key by its RID. Returns null when not indexed.
        /// </summary>
        public static ResElm FindElm(ResKey rk)
        {
            if (!rk.Is系统资源) return FindRID(rk.RID);
            return Parts.Where(p => rk.Prefix == null || p.Attr("Prefix") == rk.Prefix)
                        .SelectMany(p => p.Children)
                        .FirstOrDefault(e => e.Name == rk.Name);
        }

        public static ResElm FindRID(string rid)
        {
            return Parts.SelectMany(p => p.Children).FirstOrDefault(e => e.ID == rid);
        }

        public static bool Contains(string rid)
        {
            return FindRID(rid) != null;
        }

        /// <summary> 内容文本总是存在；系统资源查索引；RID 查 Common8 中的文件。</summary>
        public static bool IsExists(ResKey rk)
        {
            if (rk == null) return false;
            if (rk.Is内容文本) return true;
            if (rk.Is系统资源) return FindElm(rk) != null;
            return Res8.IsExists(rk.RID);
        }

        /// <summary> 读取文本资源；内容文本直接返回其文本。</summary>
        public static string LoadText(ResKey rk)
        {
            if (rk == null) return null;
            if (rk.Is内容文本) return rk.Name;
            return File.ReadAllText(rk.Is系统资源 ? FindElm(rk).FullPath : Res8.GetPath(rk.RID));
        }

        /// <summary> 前缀为 prefix 的分部中满足条件的资源。</summary>
        public static IEnumerable<ResElm> Enum(string prefix, Func<ResElm, bool> predicate)
        {
            return Enum(p => p.Attr("Prefix") == prefix, predicate);
        }

        /// <summary> 满足 partPredicate 的分部中满足 itemPredicate 的资源。</summary>
        public static IEnumerable<ResElm> Enum(Func<ResElm, bool> partPredicate, Func<ResElm, bool> itemPredicate)
        {
            return Parts.Where(partPredicate).SelectMany(p => p.Children.Where(itemPredicate));
        }
    }
}
