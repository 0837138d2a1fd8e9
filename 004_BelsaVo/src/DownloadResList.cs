/*
 * Builds a queue of resources that must be fetched before a given resource can be used, then
 * downloads them one at a time over a SuData connection. A key that is missing locally is queued
 * itself. A key that exists locally and is text is scanned as SGF or XML, and only the references
 * that GblRes cannot find are queued. StartDownload hands the list to the private SuDataList,
 * which drives the loop by moving the list's current position. Each position change either expands
 * a local text resource into a nested list, downloads the current item, or finishes once the
 * position passes the end. Byte counters on each Item feed the progress display.
 */
using BelsaVo.Wf;
using System;
using System.Linq;

namespace BelsaVo
{
	/// <summary>
	/// 下载资源列表
	/// </summary>
	public class DownloadResList
	{
		/// <summary>
		/// AddItem keeps this list free of duplicates. Its CurrentPos and CurrentChanged are what
		/// SuDataList uses to step through the downloads, and SuDataList clears the list when it
		/// finishes or fails.
		/// </summary>
		GsListBase<Item> Items = new GsListBase<Item>();
		/// <summary>
		/// 是否显示百分比进度
		/// </summary>
		public Boolean Is显示百分比进度 = true;

		/// <summary>
		/// 通过文本及关联的资源创建
		/// </summary>
		/// <param name="rk"></param>
		/// <returns></returns>
		public static DownloadResList From文本资源(ResKey rk)
		{
			var rv = new DownloadResList();
			rv.AddItem_考虑内嵌的资源(rk);
			return rv;
		}

		public static void StartDownload(PageServiceBase page, ResKey rk, Action<ResItem> callbackIfSuccess, Action callbackIfFail = null)
		{
			var list = new DownloadResList();
			list.AddItem_考虑内嵌的资源(rk);

			// On success, this loads the first queued item's RID, or rk.RID when nothing is
			// queued, for example when rk already exists locally and its text references nothing
			// missing. SuDataList clears Items before it invokes this callback.
			list.StartDownload(page,
				() => callbackIfSuccess.Call(ResService.Load(list.Items.Count == 0 ? rk.RID : list.Items[0].RID)),
				callbackIfFail);
		}

		public void StartDownload(PageServiceBase page, Action callbackIfSuccess, Action callbackIfFail = null)
		{
			// The SuDataList constructor starts the work itself, so the new instance is not stored
			// here.
			new SuDataList(page, this, callbackIfSuccess, callbackIfFail);
		}

		private int _总字节 = -999;
		/// <summary>
		/// 资源要总共占用的字节数。
		/// 为 -999 时，会自行计算。
		/// </summary>
		public int 总字节
		{
			get
			{
				// _总字节 is private and never reassigned in this class, so the getter always returns
				// the sum of each Item's 文件字节.
				if (_总字节 == -999)
				{
					return this.Items.Sum(i => i.文件字节);
				}
				return _总字节;
			}
		}

		/// <summary>
		/// 已完成字节
		/// </summary>
		public int 已完成字节
		{
			get
			{
				return this.Items.Sum(i => i.已完成字节);
			}
		}

		/// <summary>
		/// 当前节点已完成字节数
		/// </summary>
		public int 当前文件已完成字节 => this.Items.Count == 0 ? 0 : this.Items.Current.已完成字节;

		/// <summary>
		/// 当前节点已完成百分比
		/// </summary>
		public Single 当前文件已完成百分比 => this.Items.Count == 0 ? 0f : this.Items.Current.当前完成百分比;

		/// <summary>
		///  当前文件请求Rk
		/// </summary>
		public ResKey 当前文件请求Rk => this.Items.Count == 0 ? null : this.Items.Current;

		/// <summary>
		/// 添加条目（不考虑内嵌的资源）
		/// </summary>
		/// <param name="rk"></param>
		public void AddItem(ResKey rk)
		{
			// rk.Match is the duplicate test, so a key that matches an item already in the list is
			// ignored.
			if (!this.Items.Any(rk.Match))
			{
				this.Items.AddCore(new Item(rk));
			}
		}

		/// <summary>
		/// 添加条目（考虑内嵌的资源）
		/// </summary>
		/// <param name="rk"></param>
		public void AddItem_考虑内嵌的资源(ResKey rk)
		{
			if (rk == null) return;
			// System resources are looked up through GblRes and all others through Res8. In both
			// branches a missing resource is queued itself, an existing text resource contributes
			// only its missing references, and an existing non-text resource adds nothing.
			if (rk.Is系统资源)
			{
				var el = GblRes.FindElm(rk);
				if (el == null)
				{
					this.AddItem(rk);
				}
				else
				{
					if (Res8.Is文本(el.ID))
					{
						var s = System.IO.File.ReadAllText(el.FullPath);
						this.Add文本资源内嵌不存在的资源列表(s);
					}
				}
			}
			else
			{
				if (!Res8.IsExists(rk.RID))
				{
					this.AddItem(rk);
				}
				else
				{
					if (Res8.Is文本(rk.RID))
					{
						var s = System.IO.File.ReadAllText(Res8.GetPath(rk.RID));
						this.Add文本资源内嵌不存在的资源列表(s);
					}
				}
			}

		}

		/// <summary>
		/// 按文本资源内容，计算内嵌不存在的资源列表
		/// </summary>
		/// <param name="resText"></param>
		public void Add文本资源内嵌不存在的资源列表(String resText)
		{
			// The first character picks the parser: '(' means SGF, and '<' or '&' means XML. Text
			// starting with anything else adds nothing.
			if (resText[0] == '(')
			{
				this.AddSgf不存在的内嵌关键资源列表(resText);
				return;
			}
			if (resText[0].In('<', '&'))
			{
				this.AddXml不存在的内嵌关键资源列表(resText);
				return;
			}
		}

		public void AddXml不存在的内嵌关键资源列表(String xmlText)
		{
			// Each match is cast to ResKey and queued only when GblRes.IsExists does not find it.
			// AddItem then drops any repeats.
			foreach (var s in Regex.MatchXml资源(xmlText))
			{
				if (!GblRes.IsExists((ResKey)s))
				{
					this.AddItem((ResKey)s);
				}
			}
		}

		public void AddSgf不存在的内嵌关键资源列表(String sgfText)
		{
			foreach (var s in Regex.MatchSgf资源(sgfText))
			{
				if (!GblRes.IsExists((ResKey)s))
				{
					this.AddItem((ResKey)s);
				}
			}
		}

		public override String ToString()
		{
			return "Count=" + this.Count + "(" + this.Items.StrJoin<Item>(i => i.ToString()) + ")";
		}

		public Int32 Count => this.Items.Count;

		/// <summary>
		/// Runs the download loop for one DownloadResList. The list's CurrentChanged event is the
		/// loop body, and a null Current marks the end of the list.
		/// </summary>
		private class SuDataList : SuData
		{
			private DownloadResList ResList;

			private Action Callback全部下载完毕时;

			private Action CallbackIfFail;

			protected override void OnAccidentClosed(String errorMsg)
			{
				base.OnAccidentClosed(errorMsg);
				BelsaVo.Gbl.Call(this.CallbackIfFail);
			}

			public SuDataList(PageServiceBase page, DownloadResList resList, Action callbackIfSuccess, Action callbackIfFail) : base(page)
			{
				this.ResList = resList;

				// Nested lists are created with the percentage display turned off. That sets
				// Is内嵌方式下载资源, which suppresses layer updates and per-packet progress.
				if (!this.ResList.Is显示百分比进度)
				{
					this.Is内嵌方式下载资源 = true;
				}

				this.ResList.Items.CurrentChanged += (a) =>
				{
					if (!this.Is内嵌方式下载资源 && Layer != null)
					{
						this.Layer.On下载进度改变(this.ResList);
					}
					if (this.ResList.Items.Current != null)
					{
						if (this.如果资源存在先下载内嵌的资源(this.ResList.Items.Current))
						{
							return;
						}
						this.DownloadCurrent();
					}
					else
					{
						this.On下载完毕();
					}
				};

				this.Callback全部下载完毕时 = callbackIfSuccess;
				this.CallbackIfFail = callbackIfFail;

				// An empty list completes at once, which means the success callback runs inside
				// this constructor.
				if (resList.Count == 0)
				{
					this.On下载完毕();
				}
				else
				{
					// Setting the position to 0 raises CurrentChanged, and that starts the first
					// item.
					this.ResList.Items.CurrentPos = 0;
				}
			}

			/// <summary>
			/// Returns false when the resource must still be fetched. Returns true when it already
			/// exists locally: its bytes are marked complete, and the position is advanced either
			/// now or, for text with missing references, only after a nested list succeeds. A
			/// nested failure calls this list's CallbackIfFail directly.
			/// </summary>
			private Boolean 如果资源存在先下载内嵌的资源(ResKey rk)
			{
				if (rk.Is系统资源)
				{
					var el = GblRes.FindElm(this.ResList.Items.Current);
					if (el == null)
					{
						return false;
					}
					this.ResList.Items.Current.已完成字节 = this.ResList.Items.Current.文件字节;
					if (Res8.Is文本(el.ID))
					{
						var s = System.IO.File.ReadAllText(el.FullPath);
						var newResList = new DownloadResList { Is显示百分比进度 = false };
						newResList.Add文本资源内嵌不存在的资源列表(s);

						if (newResList.Count == 0)
						{
							this.ResList.Items.GotoNextOrNull();
							return true;
						}
						newResList.StartDownload(this.Page, () =>
						{
							this.ResList.Items.GotoNextOrNull();
						}, this.CallbackIfFail);
						return true;
					}
					else
					{
						this.ResList.Items.GotoNextOrNull();
						return true;
					}

				}
				else
				{
					if (!Res8.IsExists(this.ResList.Items.Current.RID))
					{
						return false;
					}
					this.ResList.Items.Current.已完成字节 = this.ResList.Items.Current.文件字节;
					if (Res8.Is文本(this.ResList.Items.Current.RID))
					{
						var s = System.IO.File.ReadAllText(Res8.GetPath(this.ResList.Items.Current.RID));

						var newResList = new DownloadResList { Is显示百分比进度 = false };
						newResList.Add文本资源内嵌不存在的资源列表(s);

						if (newResList.Count == 0)
						{
							this.ResList.Items.GotoNextOrNull();
							return true;
						}
						newResList.StartDownload(this.Page, () =>
						{
							this.ResList.Items.GotoNextOrNull();
						}, this.CallbackIfFail);
						return true;
					}
					else
					{
						this.ResList.Items.GotoNextOrNull();
						return true;
					}
				}

			}

			private void DownloadCurrent()
			{
				// On success, the item's completed bytes are set to its total before the list
				// advances. Failures go to On下载失败.
				获取资源Core(this.ResList.Items.Current, () =>
				{
					this.ResList.Items.Current.已完成字节 = this.ResList.Items.Current.文件字节;
					if (!this.Is内嵌方式下载资源)
					{
						this.显示下载进度信息();
					}
					this.ResList.Items.GotoNextOrNull();
				}, this.On下载失败);
			}

			private void On下载完毕()
			{
				this.ResList.Items.Clear();
				this.Close();
				// CallbackIfFail is cleared and the success callback is taken out before it is
				// invoked, so each callback fires at most once.
				if (this.Callback全部下载完毕时 != null)
				{
					this.CallbackIfFail = null;
					var cb = this.Callback全部下载完毕时;
					this.Callback全部下载完毕时 = null;
					cb();
				}
			}

			private void On下载失败(String errorMsg)
			{
				this.Callback全部下载完毕时 = null;
				this.Close();
				this.ResList.Items.Clear();
				// The failure callback runs once. If there is none and the page is still alive,
				// the error message is shown instead.
				if (this.CallbackIfFail != null)
				{
					var cb = this.CallbackIfFail;
					this.CallbackIfFail = null;
					cb();
				}
				else if (!this.Page.IsDisposed)
				{
					this.Error(errorMsg);
				}
			}

			protected override void On正在下载资源Async(TransferPacket tp)
			{
				if (this.Is内嵌方式下载资源) return;
				Invoker.Async(() =>
				{
					var rk = this.ResList.Items.Current;
					if (rk == null)
					{
						return;
					}
					// SysMessage is split on '/', and only the part before the slash is parsed:
					// "2048/8192" gives 2048. If that value exceeds 文件字节, the total is raised to
					// match so the percentage stays at or below 100.
					var v = Int32.Parse(tp.SysMessage.Split('/')[0]);
					this.ResList.Items.Current.已完成字节 = v;
					if (this.ResList.Items.Current.文件字节 < v)
					{
						this.ResList.Items.Current.文件字节 = v;

					}
					this.显示下载进度信息();
				});
			}

			protected override void 显示下载进度信息()
			{
				if (this.ResList.Is显示百分比进度 && this.Layer != null)
				{
					this.Layer.On下载进度改变(this.ResList);
				}
			}

		}

		/// <summary>
		/// A queued key with byte counters. The percentage is computed in Int64 so that multiplying
		/// by 1000 cannot overflow: 1234 of 5000 bytes gives 1234000/5000 = 246, then 246/10 =
		/// 24.6.
		/// </summary>
		private class Item : ResKey
		{
			/// <summary>
			/// 已下载字节数
			/// </summary>
			public Int32 已完成字节;
			/// <summary>
			/// 资源要总共占用的字节数
			/// </summary>
			public Int32 文件字节;

			/// <summary>
			/// 当前完成百分比
			/// </summary>
			public Single 当前完成百分比 => this.文件字节 == 0 ? 0f : ((Int64)this.已完成字节 * 1000 / this.文件字节) / 10f;

			public Item(ResKey rk)
			{
				// A null key or a key whose Is内容文本 is true cannot become an item.
				if (rk == null || rk.Is内容文本) throw Gbl.Exception();

				this.RID = rk.RID;
				this.Name = rk.Name;
				this.Prefix = rk.Prefix;
				this.文件字节 = rk.字节数;
			}
		}
	}

}
