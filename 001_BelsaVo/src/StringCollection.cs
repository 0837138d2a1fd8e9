using System.Runtime.CompilerServices;

namespace BelsaVo
{
	/// <summary>
	/// Adds no members. Inside BelsaVo, the unqualified name StringCollection resolves to this
	/// class.
	/// </summary>
	public class StringCollection : System.Collections.Specialized.StringCollection
	{
		public StringCollection() : base()
		{
		}
	}
}
