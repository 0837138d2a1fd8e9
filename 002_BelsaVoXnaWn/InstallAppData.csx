// 把 AppData\ 的数据放到程序读取的位置（Mono 的 csharp 运行，引用 BelsaVo.dll）：
//   环境变量 APPDATA_SRC（本文件夹旁的 AppData）、PRODUCT_PATH（AppData.ProductPath）、COMMON8_PATH（AppData.Common8Path）。
// 普通文件照原样复制到 ProductPath 下；Pnx\<Prefix>.<Name>.xml 按 GblRes.xml 里同名项的 RID 生成 Common8\<RID>.pnx：
// 每个 Image="w,h" 属性换成一张该大小空白 PNG 的 Offset（同大小、同颜色共用一张；ImageColor 可另给填充色，
// 如半透明的 #80000000），再用 Res8.Make混合图像Buffer 合成。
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
	if (rel.StartsWith("Pnx" + Path.DirectorySeparatorChar)) continue;
	var target = Path.Combine(productPath, rel);
	Directory.CreateDirectory(Path.GetDirectoryName(target)).Refresh();
	File.Copy(file, target, true);
}

var index = new XmlDocument();
index.Load(Path.Combine(src, "GblRes.xml"));
foreach (XmlElement part in index.DocumentElement.SelectNodes("*[@Prefix]")) {
	foreach (XmlElement e in part.SelectNodes("*[@RID]")) {
		var layout = Path.Combine(src, "Pnx", part.GetAttribute("Prefix") + "." + e.GetAttribute("Name") + ".xml");
		if (!File.Exists(layout)) continue;
		var doc = new XmlDocument();
		doc.Load(layout);
		var images = new MemoryStream();
		var offsets = new Dictionary<string, string>();
		foreach (XmlElement n in doc.SelectNodes("//*[@Image]")) {
			var size = n.GetAttribute("Image") + ";" + n.GetAttribute("ImageColor");
			if (!offsets.ContainsKey(size)) {
				var wh = n.GetAttribute("Image").Split(',');
				var fill = n.HasAttribute("ImageColor") ? ColorTranslator.FromHtml(n.GetAttribute("ImageColor")) : Color.Empty;
				using (var bmp = new Bitmap(int.Parse(wh[0]), int.Parse(wh[1])))
				using (var g = Graphics.FromImage(bmp))
				using (var png = new MemoryStream()) {
					g.Clear(fill.IsEmpty ? Color.Gainsboro : fill);
					if (fill.IsEmpty) g.DrawRectangle(Pens.DimGray, 0, 0, bmp.Width - 1, bmp.Height - 1);
					bmp.Save(png, ImageFormat.Png);
					offsets[size] = images.Length + ":" + png.Length;
					png.WriteTo(images);
				}
			}
			n.RemoveAttribute("Image");
			n.RemoveAttribute("ImageColor");
			n.SetAttribute("Offset", offsets[size]);
		}
		var pnx = BelsaVo.Res8.Make混合图像Buffer(images.ToArray(), doc.DocumentElement.OuterXml);
		File.WriteAllBytes(Path.Combine(common8Path, e.GetAttribute("RID") + ".pnx"), pnx);
	}
}
