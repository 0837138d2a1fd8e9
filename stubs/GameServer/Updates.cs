// Plain stand-in for the game server: SuData's update packages. A package is a file in the Updates folder of the
// resource folder (without one, beside GameServer.exe), named <ProductKey>-<Version>[-强制].<ext>, e.g.
// Wn-1.0.0.1.exe (optional: tray balloon) or Wn-1.0.0.2-强制.exe (forced: downloaded and started at once). The
// folder is read at each query, so a package dropped in is offered from the next update check on.
using System;
using System.IO;
using System.Linq;
using BelsaVo;

namespace GameServer
{
    public sealed partial class Su
    {
        public static string UpdateDir(Store store) { return Path.Combine(store.ResourceDir ?? Path.GetDirectoryName(typeof(Su).Assembly.Location), "Updates"); }

        /// <summary>The newest package for the product newer than the version the client sends; null = none.</summary>
        string 更新包(PkElm q, out Version version, out string 类型)
        {
            version = null; 类型 = null;
            var dir = UpdateDir(Store);
            if (!Directory.Exists(dir)) return null;
            var current = new Version(q.Attr("ProductVersion"));
            string best = null;
            foreach (var f in Directory.GetFiles(dir))
            {
                var parts = Path.GetFileNameWithoutExtension(f).Split('-');
                Version v;
                if (parts.Length < 2 || parts[0] != q.Attr("ProductKey") || !Version.TryParse(parts[1], out v) || v <= current) continue;
                if (version != null && v <= version) continue;
                version = v; best = f;
                类型 = parts.Length > 2 && parts[2] == "强制" ? "强制" : "正常";
            }
            return best;
        }

        PkElm 更新检测(PkElm q)
        {
            Version v; string 类型;
            var f = 更新包(q, out v, out 类型);
            if (f == null) return Ok(q, "Type", "没有文件", "Version", q.Attr("ProductVersion"));
            var rv = Ok(q, "Type", "有文件", "类型", 类型, "Version", v.ToString());
            rv.SetInt("iPacketSize", (int)new FileInfo(f).Length);
            return rv;
        }

        /// <summary>The package zipped in aPacketData, under its file name (the client unzips it into its temp folder and starts it).</summary>
        PkElm 获取更新包(PkElm q)
        {
            Version v; string 类型;
            var f = 更新包(q, out v, out 类型);
            if (f == null) return Fail(q, "没有更新包");
            Console.WriteLine(Name + " 更新包 " + Path.GetFileName(f) + " -> " + q.Attr("ProductKey") + " " + q.Attr("ProductVersion"));
            var rv = Ok(q, "Version", v.ToString(), "FileName", Path.GetFileName(f), "类型", 类型);
            rv.SetBinary("aPacketData", Gbl.Zip(File.ReadAllBytes(f)));
            return rv;
        }
    }
}
