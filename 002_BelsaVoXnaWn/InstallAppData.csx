// 把 AppData\ 的数据放到程序读取的位置（Mono 的 csharp 运行，引用 BelsaVo.dll）：
//   环境变量 APPDATA_SRC（本文件夹旁的 AppData）、PRODUCT_PATH（AppData.ProductPath）、COMMON8_PATH（AppData.Common8Path）。
// 普通文件照原样复制到 ProductPath 下；Pnx\<Prefix>.<Name>.xml 按 GblRes.xml 里同名项的 RID 生成 Common8\<RID>.pnx：
// 每个 Image="w,h" 属性换成一张该大小空白 PNG 的 Offset（同大小、同颜色共用一张；ImageColor 可另给填充色，
// 如半透明的 #80000000），再用 Res8.Make混合图像Buffer 合成。其他索引项：Common8\<Prefix>.<Name>.<ext> 照原样复制为
// Common8\<RID>.<ext>；没有这个文件而带 Image="w,h" 的，生成该大小的一张空白图（ImageColor 同上）。
using System.IO;
using System.Xml;
using System.Drawing;
using System.Drawing.Imaging;

var src = Environment.GetEnvironmentVariable("APPDATA_SRC");
var productPath = Environment.GetEnvironmentVariable("PRODUCT_PATH");
var common8Path = Environment.GetEnvironmentVariable("COMMON8_PATH");
Directory.CreateDirectory(productPath).Refresh();
Directory.CreateDirectory(common8Path).Refresh();

foreach (var file in Directory.GetFiles(src, "*", SearchOption.AllDirectories)) {
	var rel = file.Substring(src.Length + 1);
	if (rel.StartsWith("Pnx" + Path.DirectorySeparatorChar) || rel.StartsWith("Common8" + Path.DirectorySeparatorChar)) continue;
	var target = Path.Combine(productPath, rel);
	Directory.CreateDirectory(Path.GetDirectoryName(target)).Refresh();
	File.Copy(file, target, true);
}

// 一张 w,h 大小的空白 PNG：填充色 color，没有则浅灰加深灰边框。
Func<string, string, byte[]> 空白图 = (wh, color) => {
	var size = wh.Split(',');
	var fill = color != "" ? ColorTranslator.FromHtml(color) : Color.Empty;
	using (var bmp = new Bitmap(int.Parse(size[0]), int.Parse(size[1])))
	using (var g = Graphics.FromImage(bmp))
	using (var png = new MemoryStream()) {
		g.Clear(fill.IsEmpty ? Color.Gainsboro : fill);
		if (fill.IsEmpty) g.DrawRectangle(Pens.DimGray, 0, 0, bmp.Width - 1, bmp.Height - 1);
		bmp.Save(png, ImageFormat.Png);
		return png.ToArray();
	}
};

var index = new XmlDocument();
index.Load(Path.Combine(src, "GblRes.xml"));
foreach (XmlElement part in index.DocumentElement.SelectNodes("*[@Prefix]")) {
	foreach (XmlElement e in part.SelectNodes("*[@RID]")) {
		var rid = e.GetAttribute("RID");
		var file = Path.Combine(common8Path, rid + "." + BelsaVo.Res8.GetFileExt(rid));
		var plain = Path.Combine(src, "Common8", part.GetAttribute("Prefix") + "." + e.GetAttribute("Name") + "." + BelsaVo.Res8.GetFileExt(rid));
		if (File.Exists(plain)) { File.Copy(plain, file, true); continue; }
		if (e.HasAttribute("Image")) { File.WriteAllBytes(file, 空白图(e.GetAttribute("Image"), e.GetAttribute("ImageColor"))); continue; }
		var layout = Path.Combine(src, "Pnx", part.GetAttribute("Prefix") + "." + e.GetAttribute("Name") + ".xml");
		if (!File.Exists(layout)) continue;
		var doc = new XmlDocument();
		doc.Load(layout);
		var images = new MemoryStream();
		var offsets = new Dictionary<string, string>();
		foreach (XmlElement n in doc.SelectNodes("//*[@Image]")) {
			var size = n.GetAttribute("Image") + ";" + n.GetAttribute("ImageColor");
			if (!offsets.ContainsKey(size)) {
				var png = 空白图(n.GetAttribute("Image"), n.GetAttribute("ImageColor"));
				offsets[size] = images.Length + ":" + png.Length;
				images.Write(png, 0, png.Length);
			}
			n.RemoveAttribute("Image");
			n.RemoveAttribute("ImageColor");
			n.SetAttribute("Offset", offsets[size]);
		}
		var pnx = BelsaVo.Res8.Make混合图像Buffer(images.ToArray(), doc.DocumentElement.OuterXml);
		File.WriteAllBytes(Path.Combine(common8Path, e.GetAttribute("RID") + ".pnx"), pnx);
	}
}
