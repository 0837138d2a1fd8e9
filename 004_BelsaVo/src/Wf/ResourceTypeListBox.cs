/*
 * A ListBox subclass that adds no members of its own; its constructor is empty.
 */
using System.Windows.Forms;

namespace BelsaVo.Wf
{
	/// <summary>
	/// 专门为资源识别时使用的
	/// </summary>
	public class ResourceTypeListBox : ListBox
	{
		public ResourceTypeListBox( )
		{
		}
	}
}
