using System.IO;

namespace BelsaVo {
	/// <summary>
	/// PNX 文件中的元素。PNX 的一个小类库，用来创建 PNX 文件。注意和 DdsElm 相比，只可以加载本系统产生的一种 pnx 格式，不能解析成 pnx 的图像。
	/// </summary>
	public class PnxElm : ElmBase<PnxElm.PnxDoc, PnxElm> {
		//属性 ::
		/// <summary> 是否是外部资源（节点名是<c>InnRes</c>或<c>OutRes</c>）。</summary>
		public bool Is外部资源 { get { return NodeName.In("InnRes", "OutRes"); } }
		/// <summary> 位置（属性<c>V2</c>）。</summary>
		public System.Drawing.PointF V2 { get { return PointF("V2"); } }


		/// <summary> 返回一个合并调用方属性之后的 Pnx 项。</summary>
		/// <param name="calling">调用方。提供一个非null值覆盖此实例的属性；否则直接返回当前实例。</param>
		public PnxElm Merge(PnxElm calling) {
			// A null caller, or merging with itself, returns this unchanged.
			if (calling == null || calling == this) return this;
			var r = this;
            foreach (var name in calling.AttrNames) switch (name) {
				// Size and Frame are never copied from the caller.
				case "Size": case "Frame": continue;	//避免复制参数引起的新建
				default:
					var cv = calling.Attr(name); if (Attr(name) == cv) continue;	//避免在参数相同的情况下新建元素
					// This is copy-on-write: the clone is made only once, at the first attribute
					// that differs. Png and ResPnxElm are carried over so the clone still cuts
					// images from the same buffer and keeps the same owner.
					if (r == this) { r = this.Clone<PnxElm>(); r.Doc.ResPnxElm = this.Doc.ResPnxElm; r.Doc.Png = this.Doc.Png; }
					r.SetAttr(name, cv); break;
			}
			return r;
		}

		/// <summary>
		/// <c> PnxElm.PnxDoc </c>类 Pnx 格式的文档
		/// </summary>
		public new class PnxDoc : ElmBase<PnxDoc, PnxElm>.DocBase {
			/// <summary> 文档里的png数据的重复区域。 </summary>
			public byte[] Png;
			/// <summary> 文档的请求项， 只可以认为是 <c>ResPnxItem</c> 类型，有些文档会不符合这个类型（文本块）。</summary>
			public ResItem ResPnxElm;

			/// <summary> 加载pnx文档。 </summary>
			public override void Load(bool readOnly) {
				var bytes = File.ReadAllBytes(FullPath);
                //由于 LoadXml 只可以加载字符，我先分离出其中的图像数据。
                string xml; Res8.Parse混合图像Buffer(bytes, out xml, out Png);
				LoadXml(xml);
			}
		} //:PnxDoc
	} //:PnxElm
}
