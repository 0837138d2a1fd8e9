/*
 * Loads resources addressed by a ResKey and wraps their data. Create builds an item and calls
 * Construct, which copies the key's identity and, in ResItem<T>, resolves a path and hands it to
 * the subclass's Load: system resources are found through GblRes, others through Res8.GetPath.
 * ResPnxItem reads a read-only PNX document, links the document back to itself, and cuts each
 * image out of the document's Png bytes by its Offset attribute. Dispose raises Disposed, then
 * disposes the data.
 */
using System;
using System.Drawing;

namespace BelsaVo {
	[Serializable]
	public abstract class ResItem : IComponent<ResService> {
		public static T Create<T>(ResKey rk) where T : ResItem, new() {
			T t = new T();
			t.Construct(rk);
			return t;
		}
		System.ComponentModel.ISite System.ComponentModel.IComponent.Site { get; set; }
		public string RID { get; set; }
		public string Name { get; set; }
		public string Prefix { get; set; }
		public ResService Cntr { get; set; }

		public event EventHandler Disposed;
		public virtual void Dispose() { if (Disposed != null) Disposed(this, EventArgs.Empty); }

		public virtual void Construct(ResKey rk) {
			RID = rk.RID;
			Name = rk.Name;
			Prefix = rk.Prefix;
		}
		/// <summary> 检查传入的 rk 是否匹配本资源。</summary>
		public bool Match(ResKey rk) {
			// System resources compare by Name and Prefix, so keys with different RID can still
			// match; all other resources compare by RID alone.
			if (rk.Is系统资源) return Name == rk.Name && Prefix == rk.Prefix;
			return RID == rk.RID;
		}
	}

	[Serializable]
	public abstract class ResItem<T> : ResItem {
		public T Data;
		/// <summary> 派生类应该：从磁盘或系统加载资源。</summary>
		protected abstract T Load(string path);

		public static implicit operator T(ResItem<T> item) { return item.Data; }

		public override void Construct(ResKey rk) {
			base.Construct(rk);

			if (rk.Is系统资源) {
				var elm = GblRes.FindElm(rk);
				// Outside run time, a missing system resource leaves Data at its default instead
				// of throwing.
				if (elm == null) { if (Gbl.RunTime) throw Gbl.Exception("未能找到指定的资源：" + rk); else return; }	//不在运行期不能抛异常
				this.Data = Load(elm.FullPath);
				return;
			}
			var path = Res8.GetPath(rk.RID);
			this.Data = Load(path);
		}

		public override void Dispose() {
			base.Dispose();
			// BmpList implements IDisposable explicitly, so this cast is how its bitmaps get
			// disposed.
			var d = Data as IDisposable;
			if (d != null) d.Dispose();
		}
	}

	[Serializable]
	public class ResPnxItem : ResItem<ResPnxItem.BmpList> {
		public class BmpList : NameObjectCollection<Bitmap>, IDisposable {
			void IDisposable.Dispose() { foreach (Bitmap b in this) b.Dispose(); }
			public BmpList(PnxElm root) {
				//根元素有 Offset 属性的情况（用于只有一张图的情况）
				if (root.ChildCount == 0) {
					AddItem(root, root.Doc.Png);
					return;
				}
				AddItems(root);
			}

			/// <summary>
			/// 递归到所有子元素，将带有 Offset 属性的子元素转换为图像并添加在此对象成员中，使用 Offset 作为 Key。
			/// </summary>
			private void AddItems(PnxElm parent) {
               // An element with Offset is taken as one image and its children are not visited;
               // only elements without Offset are searched deeper.
               foreach (var e in parent) {
					if (e.HasAttr("Offset")) AddItem(e, parent.Doc.Png);
					else AddItems(e);
				}
			}
			/// <summary>
			/// 根据元素的 Offset 属性解析出 offset，根据 offset 从 data 中切下图像，并以 offset 为 Key 将图像添加到集合中。
			/// </summary>
			private void AddItem(PnxElm e, byte[] data) {
				var offset = e.Attr("Offset"); if (offset == null) return;
				//翻译 Offset
				var offsetSlice = offset.Split(':');
				// For an Offset of "120:3400", x is 120 and y is 3400; a value without a colon, or
				// with non-numeric parts, makes this parsing throw.
				var x = int.Parse(offsetSlice[0]);
				var y = int.Parse(offsetSlice[1]);
				//此 offset 是图像在 PNX 资源表内存块的字节位置
				var item = BmpHelper.Bytes2Bitmap(data, x, y);
				Add(offset, item);
			}
		} //:BmpList

		/// <summary> 加载后的 Pnx 文档根元素。如果此元素是内资源则必然直接有 Offset 或子元素；如果是外资源则符合规定的格式。</summary>
		public PnxElm Root { get; private set; }

		/// <summary> 返回此dds图像中名为 name 的子元素的图像。</summary>
		public Bitmap GetBitmap(string name) { return GetBitmapFromOffset(Root.Child(name).Attr("Offset"));}
		/// <summary> 返回此dds图像中指定 Offset 属性的图像。此方法内部调用。</summary>
		internal Bitmap GetBitmapFromOffset(string offset) {	return Data[offset]; }

		/// <summary> 常规模式的加载。</summary>
		protected override BmpList Load(string path) {
			Root = PnxElm.LoadAsReadOnly(path);
			// Linking the document to this item lets elements loaded from it reach their owning
			// resource, for example when Merge copies ResPnxElm onto a clone.
			Root.Doc.ResPnxElm = this;
			return new BmpList(Root);
		}

		/// <summary> 用于外部资源的预览 </summary>
		public static ResPnxItem From外部内容Debug(string path) {
			var root = PnxElm.LoadAsReadOnly(path);
			var master = new ResPnxItem{ Root = root.Doc.Root };
			master.Data= new BmpList(root); //不能放在初始化器中，要不然 ResPnxElm 会为默认值null
			root.Doc.ResPnxElm = master;
			return master;
		}

		//Debug 查看用
		public override string ToString() { return "Root:" + Root; }
	} //:ResPnxItem
}
