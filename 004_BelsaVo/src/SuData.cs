/*
 * SuData is a ClientSocket client for a remote service. Each Query method builds a PkElm command
 * packet, sends it through Query, and converts the reply into one of the nested Pk classes. The
 * static update flow shares one connection, So仅更新使用. 更新检测 reads the reply and then closes that
 * connection, shows a tray icon so the user can fetch the package later, or downloads it at once.
 * 下载更新包 writes the unzipped package into the temp folder, starts it, and exits the process.
 * 获取资源Core is the single-resource fetch used by download lists: it skips resources that already
 * exist locally, and otherwise requests the resource and saves it into app data.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using BelsaVo.Wf;

namespace BelsaVo
{
	/// <summary>
	/// 赛码服务对象
	/// 
	/// 包含系统内常用的 线上与赛码服务 获取资源
	/// </summary>
	public class SuData : ClientSocket
	{
		/// <summary>
		/// 调试时，屏蔽所有更新检查
		/// </summary>
		public static bool Is不检查更新 = false;

		/// <summary>
		/// 仅更新使用的唯一对象
		/// </summary>
		public static SuData So仅更新使用;

		/// <summary>
		/// Su-9 Reserve 备用DNS顺序
		/// </summary>
		/// <returns></returns>
		private static NameObjectCollection<int> Su_Reserve_DnsList = new NameObjectCollection<int>();
		/// <summary>
		/// An internal test build leaves the reserve list empty. Otherwise two host names are
		/// added, each with an integer value, and Reserve_DnsList returns this list.
		/// </summary>
		static SuData()
		{
			if (DzProduct.Is内部测试版)
			{
				return;
			}
			Su_Reserve_DnsList.Add("server04.service.example", 120);
			Su_Reserve_DnsList.Add("server01.service.example", 160);
		}

		/// <summary>
		/// 备用DNS顺序
		/// </summary>
		protected override NameObjectCollection<int> Reserve_DnsList { get { return Su_Reserve_DnsList; } }

		public SuData(PageServiceBase page) : base(page, 4432)
		{
		}

		/// <summary>
		/// 同步更新检测
		/// </summary>
		/// <param name="page"></param>
		/// <param name="messageUI"></param>
		public static void 同步更新检测(PageServiceBase page, IDisplayBox messageUI)
		{
			// The current thread is blocked by pumping Application.DoEvents until the completion
			// flag is set. The failure handler shows the error and exits the process, so the loop
			// ends only on success or at exit.
			var Is完成 = false;

			更新检测(page, messageUI, g完成事件, g失败事件);

			while (true)
			{
				if (Is完成)
				{
					break;
				}
				Application.DoEvents();
			}

			void g完成事件()
			{
				Is完成 = true;
			}

			void g失败事件(String str)
			{
				BelsaVo.Gbl.Error(str);
				Environment.Exit(0);
			}
		}

		/// <summary>
		/// 查询更新
		/// </summary>
		public static void 更新检测(PageServiceBase page, IDisplayBox messageUI, Action callback, Action<string> callbackIfFail)
		{
			// When update checks are disabled, the success callback is called right away and no
			// connection is made.
			if (Is不检查更新)
			{
				callback.Call();
				return;
			}

			// The shared connection is created once. MessageUI is assigned only when it is created
			// and only if page is null.
			if (So仅更新使用 == null)
			{
				So仅更新使用 = new SuData(page);
				if (page == null)
				{
					So仅更新使用.MessageUI = messageUI;
				}
			}

			So仅更新使用.Prompt("正在检测产品更新...");

			So仅更新使用.Query更新检测(BelsaVo.Gbl.ProductKey, Application.ProductVersion, rv =>
			{
				bool is开始下载 = false;

				// "没有文件" means there is nothing to update, and "正常" shows the tray icon so the
				// user can update later. Any other reply starts a forced download.
				if (rv.Type == "没有文件")
				{
					// 没有需要更新的文件
					So仅更新使用.Prompt("没有需要更新的文件。");
				}
				else if (rv.类型 == "正常")
				{
					// 有可用的更新包
					ShowNotifyIcon();
				}
				else
				{
					// 强制更新
					is开始下载 = true;
				}

				if (is开始下载)
				{
					下载更新包(callback, callbackIfFail);
				}
				else
				{
					// The shared connection is closed, unless it is already closed, before the
					// success callback runs.
					if (So仅更新使用 != null && !So仅更新使用.Is关闭)
					{
						So仅更新使用.Close();
					}
					callback.Call();
				}

			}, str =>
			{
				if (So仅更新使用 != null && !So仅更新使用.Is关闭)
				{
					So仅更新使用.Close();
				}
				callbackIfFail.Call(str);
			});
		}

		/// <summary>
		/// 下载更新包
		/// </summary>
		/// <param name="callback"></param>
		/// <param name="callbackIfFail"></param>
		static void 下载更新包(Action callback, Action<string> callbackIfFail)
		{
			So仅更新使用.Prompt("正在下载更新包...");
			So仅更新使用.Query获取更新包(BelsaVo.Gbl.ProductKey, Application.ProductVersion, rv =>
			{
				So仅更新使用.Close();
				var path = Path.GetTempPath();

				// The target file name comes from the server reply's FileName attribute and is
				// combined with the temp folder.
				var exeFilePath = Path.Combine(path, rv.Attr("FileName"));

				try
				{
					exeFilePath = Path.GetFullPath(exeFilePath);
					// The combined path is normalized first. If it resolves outside the temp
					// folder, for example because FileName contains "..\", an IOException is
					// thrown and the catch reports "更新包写入失败".
					if (!IsInsideFolder(path, exeFilePath))
					{
						throw new IOException();
					}

					// 尝试中关闭可能与 目标文件名 同名的进程
					var ps = Process.GetProcessesByName(rv.Attr("FileName").Replace(".exe", ""));
					// Any process whose name matches the file name without ".exe" is killed so the
					// file can be overwritten. Errors from individual kills are ignored.
					if (ps.Length > 0)
					{
						foreach (var p in ps)
						{
							try
							{
								p.Kill();
							}
							catch
							{
								;
							}
						}
					}


					// The package is unzipped, written to disk, and started with the argument
					// "Background" and the temp folder as its working directory.
					File.WriteAllBytes(exeFilePath, Gbl.UnZip(rv.PacketData));
					Process.Start(new ProcessStartInfo(exeFilePath, "Background")
					{
						WorkingDirectory = path,
					});
				}
				catch (Exception)
				{
					if (So仅更新使用 != null && !So仅更新使用.Is关闭)
					{
						So仅更新使用.Close();
					}
					callbackIfFail.Call("更新包写入失败");
					return;
				}

				// The process exits only after the package has been written and started
				// successfully.
				BelsaVo.Gbl.MainForm.Close();	// 确认能关闭，然后执行退出
				Environment.Exit(0);	// 其他进程被这个结束了不再一次运行
			}, str =>
			{
				// On a failed request, the error is shown on the shared connection and then passed
				// on.
				So仅更新使用.Error("下载更新包失败");
				callbackIfFail.Call(str);
			});
		}

		private static bool IsInsideFolder(string baseFolder, string fullPath)
		{
			var basePath = Path.GetFullPath(baseFolder);
			// A trailing separator is added so that, for example, "C:\Temp" does not match
			// "C:\TempX\a.exe". The prefix comparison ignores case.
			if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
			{
				basePath += Path.DirectorySeparatorChar;
			}
			return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// 如果有可用的更新包，显示图标
		/// </summary>
		/// <returns></returns>
		static NotifyIcon ShowNotifyIcon()
		{
			// The main form's icon is cloned so that disposing the tray icon leaves the form's
			// icon intact. A balloon click and a mouse click both go to 点击气泡, and everything is
			// disposed when the main form closes.
			var icon = new NotifyIcon();
			icon.Icon = (Icon)BelsaVo.Gbl.MainForm.Icon.Clone();
			icon.BalloonTipText = SV.点击这里进行软件更新升级;
			icon.Text = SV.丹朱软件可用更新;
			icon.Visible = true;
			icon.ShowBalloonTip(10000);

			icon.BalloonTipClicked += delegate
			{
				点击气泡(icon);
			};

			icon.MouseClick += delegate
			{
				点击气泡(icon);
			};

			BelsaVo.Gbl.MainForm.FormClosed += delegate
			{
				icon.Visible = false;
				if (icon.Icon != null) icon.Icon.Dispose();
				icon.Dispose();
			};

			return icon;
		}

		static void 点击气泡(NotifyIcon icon)
		{
			// The icon is hidden and disposed before the question is asked, so later clicks cannot
			// reopen the prompt.
			icon.Visible = false;
			icon.Dispose();

			if (!BelsaVo.Wf.Gbl.ShowYesNo(SV.是否下载更新包))
			{
				return;
			}

			var frm = new DowningUpgradePacketForm();
			// The progress form becomes the shared connection's MessageUI, so the download prompts
			// appear on that form.
			So仅更新使用.MessageUI = frm;

			frm.Show();
			下载更新包(delegate
			{
				frm.Close();
			}, null);
			frm.BringToFront();
		}

		protected void 获取资源Core(ResKey rk, Action callbackIfSuccess, Action<string> callbackIfFail)
		{
			// System resources throw an exception. A six-character key only logs a warning. A
			// resource that exists locally succeeds without any request.
			var resKey = rk.ToString();

			if (rk.Is系统资源)
			{
				throw BelsaVo.Gbl.Exception("不支持获取系统的内容！");
			}
			if (resKey.Length == 6) // Gen2
			{
				Console.WriteLine("警告！即将获取旧的资源格式：" + rk);
			}

			if (Res8.IsExists(rk.RID))
			{
				BelsaVo.Gbl.Call(callbackIfSuccess);
				return;
			}

			Query获取资源8(resKey, rv =>
			{
				var rid = rv.Rid;

				bool isSave;

				if (rk.Is文本资源)
				{
					// When the reply carries a six-character RID, a new RID is built from the
					// converted type and the content, and the saved content is used for that new
					// RID.
					if (rid.Length == 6)
					{
						rid = Res8.MakeRID(Res.ToResType8(rid), rv.文本内容.Name);
					}
					isSave = Res8.SaveTextToAppData(rid, rv.文本内容.Name);
				}
				else
				{
					if (rid.Length == 6)
					{
						// For types that Res.Is需要压缩 reports, the new RID is computed from the
						// unzipped bytes, but the bytes are saved exactly as received.
						if (Res.Is需要压缩(rid))
						{
							rid = Res8.MakeRID(Res.ToResType8(rid), Gbl.UnZip(rv.字节内容));
						}
						else
						{
							rid = Res8.MakeRID(Res.ToResType8(rid), rv.字节内容);
						}
					}
					isSave = Res8.SaveFileToAppData(rid, rv.字节内容);
				}

				if (isSave)
				{
					BelsaVo.Gbl.Call(callbackIfSuccess);
					return;
				}
				// If the content cannot be saved, the failure callback receives a message instead
				// of the success callback running.
				Gbl.Call(callbackIfFail, "无法保存下载的内容！");
			}, callbackIfFail);
		}

		/// <summary>
		/// This is an empty hook. SuDataList overrides it to report progress.
		/// </summary>
		protected virtual void 显示下载进度信息()
		{

		}

		/// <summary>
		/// 获取资源
		/// </summary>
		/// <param name="ResKey"></param>
		/// <param name="callback">回调对象</param>
		/// <param name="callbackIfFail">回调对象</param>
		public void Query获取资源(string ResKey, Action<Pk获取资源> callback, Action<string> callbackIfFail = null)
		{
			// Every Query method follows the same pattern: build a command packet, set its
			// attributes, and convert the reply before handing it to the callback. Failures go
			// unchanged to callbackIfFail.
			var Packet = PkElm.FromCommand("q获取资源");
			Packet.SetAttr("ResKey", ResKey);
			this.Query(Packet, (PkElm rv) => callback.Call(rv.Convert<Pk获取资源>()), callbackIfFail);
		}

		/// <summary>
		/// 获取资源
		/// </summary>
		/// <param name="ResKey"></param>
		/// <param name="callback">回调对象</param>
		/// <param name="callbackIfFail">回调对象</param>
		public void Query获取资源New(string ResKey, Action<Pk获取资源New> callback, Action<string> callbackIfFail = null)
		{
			var Packet = PkElm.FromCommand("q获取资源New");
			Packet.SetAttr("ResKey", ResKey);
			this.Query(Packet, (PkElm rv) => callback.Call(rv.Convert<Pk获取资源New>()), callbackIfFail);
		}

		/// <summary>
		/// 获取资源
		/// </summary>
		/// <param name="ResKey"></param>
		/// <param name="callback">回调对象</param>
		/// <param name="callbackIfFail">回调对象</param>
		public void Query获取资源8(string ResKey, Action<Pk获取资源8> callback, Action<string> callbackIfFail = null)
		{
			var Packet = PkElm.FromCommand("q获取资源8");
			Packet.SetAttr("ResKey", ResKey);
			this.Query(Packet, (PkElm rv) => callback.Call(rv.Convert<Pk获取资源8>()), callbackIfFail);
		}

		/// <summary>
		/// 同步系统资源
		/// </summary>
		/// <param name="l系统资源"></param>
		/// <param name="callback">回调对象</param>
		/// <param name="callbackIfFail">回调对象</param>
		public void Query同步系统资源(PkList l系统资源, Action<Pk同步系统资源> callback, Action<string> callbackIfFail = null)
		{
			var Packet = PkElm.FromCommand("q同步系统资源");
			Packet.SetPacket("l系统资源", l系统资源);
			this.Query(Packet, (PkElm rv) => callback.Call(rv.Convert<Pk同步系统资源>()), callbackIfFail);
		}

		/// <summary>
		/// 校验需上传的资源
		/// </summary>
		/// <param name="资源列表"></param>
		/// <param name="callback">回调对象</param>
		/// <param name="callbackIfFail">回调对象</param>
		public void Query校验需上传的资源(string 资源列表, Action<Pk校验需上传的资源> callback, Action<string> callbackIfFail = null)
		{
			var Packet = PkElm.FromCommand("q校验需上传的资源");
			Packet.SetAttr("资源列表", 资源列表);
			this.Query(Packet, (PkElm rv) => callback.Call(rv.Convert<Pk校验需上传的资源>()), callbackIfFail);
		}

		/// <summary>
		/// 上传文本资源
		/// </summary>
		/// <param name="Rid"></param>
		/// <param name="内容"></param>
		/// <param name="callback">回调对象</param>
		/// <param name="callbackIfFail">回调对象</param>
		public void Query上传文本资源(string Rid, string 内容, Action<PkElm> callback, Action<string> callbackIfFail = null)
		{
			var Packet = PkElm.FromCommand("q上传文本资源");
			Packet.SetAttr("Rid", Rid);
			Packet.SetAttr("内容", 内容);
			this.Query(Packet, (PkElm rv) => callback.Call(rv), callbackIfFail);
		}

		/// <summary>
		/// 上传字节资源
		/// </summary>
		/// <param name="Rid"></param>
		/// <param name="a内容"></param>
		/// <param name="callback">回调对象</param>
		/// <param name="callbackIfFail">回调对象</param>
		public void Query上传字节资源(string Rid, byte[] a内容, Action<PkElm> callback, Action<string> callbackIfFail = null)
		{
			var Packet = PkElm.FromCommand("q上传字节资源");
			Packet.SetAttr("Rid", Rid);
			Packet.SetBinary("a内容", a内容);
			this.Query(Packet, (PkElm rv) => callback.Call(rv), callbackIfFail);
		}

		/// <summary>
		/// 更新检测
		/// </summary>
		/// <param name="ProductKey"></param>
		/// <param name="ProductVersion"></param>
		public void Query更新检测(string ProductKey, string ProductVersion, Action<Pk更新检测> callback, Action<string> callbackIfFail = null)
		{
			var Packet = PkElm.FromCommand("q更新检测");
			Packet.SetAttr("ProductKey", ProductKey);
			Packet.SetAttr("ProductVersion", ProductVersion);
			Query(Packet, (PkElm rv) => callback.Call(rv.Convert<Pk更新检测>()), callbackIfFail);
		}

		/// <summary>
		/// 获取更新包
		/// </summary>
		/// <param name="ProductKey"></param>
		/// <param name="ProductVersion"></param>
		public void Query获取更新包(string ProductKey, string ProductVersion, Action<Pk获取更新包> callback, Action<string> callbackIfFail = null)
		{
			var Packet = PkElm.FromCommand("q获取更新包");
			Packet.SetAttr("ProductKey", ProductKey);
			Packet.SetAttr("ProductVersion", ProductVersion);
			Query(Packet, (PkElm rv) => callback.Call(rv.Convert<Pk获取更新包>()), callbackIfFail);
		}

		/// <summary>
		/// 问题反馈
		/// </summary>
		/// <param name="产品名称"></param>
		/// <param name="套账"></param>
		/// <param name="相关页面"></param>
		/// <param name="问题文本"></param>
		/// <param name="提交人"></param>
		public void Query问题反馈(string 产品名称, string 套账, string 相关页面, string 问题文本, string 提交人, Action<PkElm> callback, Action<string> callbackIfFail = null)
		{
			var Packet = PkElm.FromCommand("n问题反馈");
			Packet.SetAttr("产品名称", 产品名称);
			Packet.SetAttr("套账", 套账);
			Packet.SetAttr("相关页面", 相关页面);
			Packet.SetAttr("问题文本", 问题文本);
			Packet.SetAttr("提交人", 提交人);
			Query(Packet, (PkElm rv) => callback.Call(rv), callbackIfFail);
		}

		/// <summary>
		/// 获取问题数
		/// </summary>
		/// <param name="产品名称"></param>
		/// <param name="套账"></param>
		/// <param name="提交人"></param>
		public void Query获取问题数(string 产品名称, string 套账, string 提交人, Action<Pk获取问题数> callback, Action<string> callbackIfFail = null)
		{
			var Packet = PkElm.FromCommand("n获取问题数");
			Packet.SetAttr("产品名称", 产品名称);
			Packet.SetAttr("套账", 套账);
			Packet.SetAttr("提交人", 提交人);
			Query(Packet, (PkElm rv) => callback.Call(rv.Convert<Pk获取问题数>()), callbackIfFail);
		}

		/// <summary>
		/// 获取问题列表
		/// </summary>
		/// <param name="产品名称"></param>
		/// <param name="套账"></param>
		/// <param name="Is获取所有问题"></param>
		public void Query获取问题列表(string 产品名称, string 套账, bool Is获取所有问题, Action<Pk获取问题列表> callback, Action<string> callbackIfFail = null)
		{
			var Packet = PkElm.FromCommand("n获取问题列表");
			Packet.SetAttr("产品名称", 产品名称);
			Packet.SetAttr("套账", 套账);
			// The flag is written only when it is true, so a false value is omitted from the
			// packet.
			if (Is获取所有问题)
			{
				Packet.SetBool("Is获取所有问题", Is获取所有问题);
			}
			Query(Packet, (PkElm rv) => callback.Call(rv.Convert<Pk获取问题列表>()), callbackIfFail);
		}

		/// <summary>
		/// 获取已提交问题列表
		/// </summary>
		/// <param name="产品名称"></param>
		/// <param name="提交人"></param>
		/// <param name="套账"></param>
		public void Query获取已提交问题列表(string 产品名称, string 提交人, string 套账, Action<Pk获取已提交问题列表> callback, Action<string> callbackIfFail = null)
		{
			var Packet = PkElm.FromCommand("n获取已提交问题列表");
			Packet.SetAttr("产品名称", 产品名称);
			Packet.SetAttr("提交人", 提交人);
			Packet.SetAttr("套账", 套账);
			Query(Packet, (PkElm rv) => callback.Call(rv.Convert<Pk获取已提交问题列表>()), callbackIfFail);
		}

		/// <summary>
		/// 解答问题
		/// </summary>
		/// <param name="问题ID"></param>
		/// <param name="处理方式"></param>
		/// <param name="解答内容"></param>
		/// <param name="操作员"></param>
		public void Query解答问题(int 问题ID, string 处理方式, string 解答内容, string 操作员, Action<PkElm> callback, Action<string> callbackIfFail = null)
		{
			var Packet = PkElm.FromCommand("n解答问题");
			Packet.SetInt("问题ID", 问题ID);
			Packet.SetAttr("处理方式", 处理方式);
			Packet.SetAttr("解答内容", 解答内容);
			Packet.SetAttr("操作员", 操作员);
			Query(Packet, (PkElm rv) => callback.Call(rv), callbackIfFail);
		}



		/// <summary>
		/// 获取资源（及Res4的兼容使用）
		/// </summary>
		public class Pk获取资源 : PkElm
		{

			public string Rid => Attr(nameof(Rid));
			public string 文本内容 => Attr(nameof(文本内容));
			/// <summary>
			/// Several properties read attributes whose names differ from the property names, such
			/// as "a字节内容" here.
			/// </summary>
			public byte[] 字节内容 => GetBinary("a字节内容");
			public string Rk => Attr(nameof(Rk));
		}

		/// <summary>
		/// 获取资源（资源类型使用 Gen3 8位标识）
		/// </summary>
		public class Pk获取资源New : PkElm
		{

			public string Rid => Attr(nameof(Rid));
			/// <summary>
			/// The text content attribute is cast to ResKey. 获取资源Core reads its Name as the text.
			/// </summary>
			public ResKey 文本内容 => (ResKey)Attr("r文本内容");
			public byte[] 字节内容 => GetBinary("a字节内容");
			public string Rk => Attr(nameof(Rk));

		}

		/// <summary>
		/// 获取资源（资源类型使用 Gen4 RID 标识）
		/// </summary>
		public class Pk获取资源8 : PkElm
		{
			public string Rid => Attr(nameof(Rid));

			public string Rk => Attr(nameof(Rk));

			public ResKey 文本内容 => (ResKey)Attr("r文本内容");
			public byte[] 字节内容 => GetBinary("a字节内容");
		}

		/// <summary>
		/// 同步系统资源
		/// </summary>
		public class Pk同步系统资源 : PkElm
		{

			public PkList 已更改的系统资源 => AttrList("l已更改的系统资源");




		}

		/// <summary>
		/// 校验需上传的资源
		/// </summary>
		public class Pk校验需上传的资源 : PkElm
		{

			public PkList 资源列表 => AttrList("l资源列表");
		}

		/// <summary>
		/// 更新检测
		/// </summary>
		public class Pk更新检测 : PkElm
		{

			public string Version => Attr(nameof(Version));
			public string 类型 => Attr(nameof(类型));
			/// <summary>
			/// The package size is read as an integer from "iPacketSize".
			/// </summary>
			public int PacketSize => Int("iPacketSize");
			public string Notes => Attr(nameof(Notes));
		}

		/// <summary>
		/// 获取更新包
		/// </summary>
		public class Pk获取更新包 : PkElm
		{
			public string Version => Attr(nameof(Version));
			public string FileName => Attr(nameof(FileName));
			public string 类型 => Attr(nameof(类型));
			/// <summary>
			/// 下载更新包 passes these bytes through Gbl.UnZip before writing them to disk.
			/// </summary>
			public byte[] PacketData => GetBinary("aPacketData");
		}

		/// <summary>
		/// 获取问题数
		/// </summary>
		public class Pk获取问题数 : PkElm
		{

			public int 已提交 => Int("i已提交");
			public int 未解决 => Int("i未解决");
			public int 所有问题 => Int("i所有问题");
		}

		/// <summary>
		/// 获取问题列表
		/// </summary>
		public class Pk获取问题列表 : PkElm
		{
			/// <summary>
			/// 获取问题列表
			/// </summary>
			public PkList 问题列表 => AttrList("l问题列表");
		}

		/// <summary>
		/// 获取已提交问题列表
		/// </summary>
		public class Pk获取已提交问题列表 : PkElm
		{
			/// <summary>
			/// 获取问题列表
			/// </summary>
			public PkList 问题列表 => AttrList("l问题列表");
		}

	}

}
