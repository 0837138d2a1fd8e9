/*
 * Declares the click event, button state-change contract and item-initialization hook; Click
 * handlers receive the Sprite involved.
 */
using System.Windows.Forms;

namespace BelsaVo.Wf.Sp
{
	public delegate void ComponentDelegate(Sprite c);

	#region 基础接口
	public interface IClick
	{
		event ComponentDelegate Click;
	}
	public interface IButton : IClick
	{
		event ButtonStatusDelegate ButtonStateChanged;
		void OnButtonStateChanged(ButtonState status);
	}
	public interface IInitializeItems
	{
		void InitializeItems();
	}
	#endregion
}
