/*
 * Declares button states and the delegate reporting a button with its new state.
 */
using System.Windows.Forms;

namespace BelsaVo.Wf.Sp
{
    public enum ButtonState
    {
        Normal,   //正常状态
        MouseOn,   //鼠标在其上面
        MouseDown, //按下状态
    }
    public delegate void ButtonStatusDelegate(IButton btn, ButtonState status);
}
