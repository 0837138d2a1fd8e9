namespace BelsaVo
{
	public static class StringHelper
	{
		/// <summary>
		/// 以英文字符为单位的长度：非 ASCII 字符（如汉字）按两个计。"ab汉字" 为 6。
		/// </summary>
		public static int EngCharCount(string s)
		{
			int count = 0;
			foreach (char c in s)
			{
				count += c < 128 ? 1 : 2;
			}
			return count;
		}
	}
}
