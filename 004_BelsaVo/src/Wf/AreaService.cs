/*
 * Loads the read-only area list named Global.AreaList once, in the static constructor, and exposes
 * its root element, a child lookup by province and the root's Version attribute.
 */
using System;

using Wf = System.Windows.Forms;
using Ds = System.Drawing;

namespace BelsaVo.Wf
{
	/// <summary>
	/// 地区服务提供器
	/// </summary>
	public static class AreaService
	{
		static AreaService()
		{
			// 地区
			Root = ElmBase<GsElm.GsDoc,GsElm>.LoadAsReadOnly( GblRes.FindElm("Global.AreaList").FullPath );
		}

		#region 常用函数
		public static GsElm Root { get; private set; }

		public static GsElm GetElement( string province ) { return Root.Child( province ); }

		public static string Version { get { return Root.Attr("Version"); } }
		#endregion
	}
}
