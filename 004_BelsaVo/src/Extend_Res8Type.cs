using System;

namespace BelsaVo {
	/// <summary> Res8.Type 的扩展方法。</summary>
	public static class Extend_Res8Type {
		/// <summary> 是否是文本类型的资源。</summary>
		public static bool Is文本(this Res8.Type type) { return (int)type < 7; }
	}
}
