/*
 * Wraps a resource entry element, reading its ID, path and comment from attributes and its prefix
 * from the parent element. It converts to and from ResKey, finding elements through GblRes, and
 * builds file paths from the ID or name plus an extension looked up through Res8. FromMultiple
 * walks the GblRes.Parts that share the key's prefix and picks elements by the key name: "*" for
 * all of them, "name.node" for named entries under parts with that node name, and otherwise the
 * name minus its first character, used as an entry node name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using BelsaVo;
using System.Collections;
using System.IO;

namespace BelsaVo
{
    public class ResElm : ElmBase<ResElm>
    {
        public const string SolutionPath = @"D:\Programs\DzCourse\";
        public string ID { get { return Attr("RID"); } }
        public string Name { get { return Key; } }
        public string Prefix { get { return ParentAttr("Prefix"); } }
        public string XmPath { get { return Attr("Path"); } }
        public string Comment { get { return Attr("Comment"); } }

        public static implicit operator ResKey(ResElm re)
        {
            return new ResKey { Prefix = re.Prefix, Name = re.Name };
        }
        /// <summary>
        /// The string is first cast to ResKey, so the lookup uses whatever prefix and name that
        /// conversion produces.
        /// </summary>
        public static implicit operator ResElm(string rk)
        {
            return GblRes.FindElm((ResKey)rk);
        }

        public Res8.Type Type { get { return Res8.GetType(ID); } }
        public string FileExt { get { return Res8.GetFileExt(ID); } }
        /// <summary>
        /// Without an RID attribute the length is 0, and Res8 is not queried.
        /// </summary>
        public int Length { get { return ID == null ? 0 : Res8.GetLength(ID); } }
        public string FullXmPath
        {
            get
            {
                // Three cases by the Path attribute: no Path means a client resource stored by ID
                // under Common8Path; a path starting with R:\ is used as is; any other path is
                // appended to SolutionPath. The latter two use Name plus the extension.
                if (Is客户资源)
                {
                    return Path.Combine(AppData.Common8Path, ID + "." + FileExt);
                }
                else if (Is程序资源)
                {
                    return Path.Combine(XmPath, Name + "." + FileExt);
                }
                else
                {
                    return Path.Combine(SolutionPath + XmPath, Name + "." + FileExt);
                }

            }
        }
        /// <summary>
        /// Unlike FullXmPath, this always points to the ID-named file under Common8Path, whatever
        /// the Path attribute says.
        /// </summary>
        public string FullPath { get { return Path.Combine(AppData.Common8Path, ID + "." + FileExt); } }
        public static string GetPath(ResKey rk)
        {
            // Returns null when no element matches the key.
            if (GblRes.FindElm(rk) == null) { return null; }
            return GblRes.FindElm(rk).FullPath;
        }
        public bool Is客户资源 { get { return XmPath == null; } }
        public bool Is程序资源 { get { return !Is客户资源 && XmPath.StartsWith(@"R:\"); } }
        /// <summary>
        /// Only a path that is neither null nor starting with R:\ can be a config resource, and
        /// only if it contains Config.
        /// </summary>
        public bool Is配置资源 { get { return !Is客户资源 && !Is程序资源 && XmPath.Contains(@"Config"); } }

        public bool Match(ResKey rk)
        {
            // A key without a prefix matches any element of that name; a key with a prefix must
            // also agree on the prefix.
            return Name == rk.Name && (rk.Prefix == null || rk.Prefix == Prefix);
        }

        public static IEnumerable<ResElm> FromMultiple(ResKey rkm)
        {


            var xEnums = GblRes.Parts.Where(e => e.Attr("Prefix") == rkm.Prefix);
            // If no part has the key's prefix, nothing is yielded.
            if (!xEnums.Any()) { yield break; }

            #region 找 *
            if (rkm.Name == "*")
            {
                foreach (var xE in xEnums)
                {
                    foreach (var xVal in xE)
                    {
                        yield return xVal;
                    }
                }
                yield break;
            }
            #endregion

            #region 查找 w.返回早餐

            if (rkm.Name.Contains('.'))
            {
                // Example: "Open.Menu" yields entries named Open inside parts whose node name is
                // Menu.
                string[] xPN = rkm.Name.Split('.');
                foreach (var xE in xEnums)
                {
                    if (xE.NodeName != xPN[1]) { continue; }
                    foreach (var xVal in xE)
                    {
                        if (xVal.Name != xPN[0]) { continue; }
                        yield return xVal;
                    }
                }
                yield break;

            }
            #endregion

            #region 找 w   

            // Example: "xButton" drops the first character and yields entries whose node name is
            // Button, across every matching part.
            var asp = rkm.Name.Substring(1);
            foreach (var xE in xEnums)
            {
                foreach (var xVal in xE)
                {
                    if (xVal.NodeName != asp) { continue; }
                    yield return xVal;
                }
            }
            yield break;
            #endregion 找 w
        }
    }

}
