using System;

namespace BelsaVo.Xna
{
    public delegate void ActionCompleteDelegate(Sprite comp, string notify);

    /// <summary>
    /// Unlike BelsaVo.Wf.Sp.ButtonState, this adds Disabled as value 3.
    /// </summary>
    public enum BtnState
    {
        Normal,
        MouseOn,
        MouseDown,
        Disabled
    }
    public enum Display扫描Type { 向下扫描, 向上扫描, 向右扫描, 向左扫描 }
    public enum Display移动Type { 向下移动, 向上移动, 向右移动, 向左移动 }

    /// <summary>
    /// IMouseOn is also inherited through IClick, so it is listed here a second time.
    /// </summary>
    public interface IButton : IClick, IMouseOn
    {
        event Action<Sprite, BtnState> ButtonStateChanged;
    }
    public interface IClick : IMouseOn
    {
        event Action<Sprite> Click;
    }
    public interface IInitializeItems
    {
        void InitializeItems();
    }
    /// <summary>
    /// Marks a sprite that takes the mouse: Cursor hit-testing stops at it.
    /// </summary>
    public interface IMouseOn
    {
    }
    public interface IMouseOnDetect
    {
        bool MouseOnDetect { get; }
    }
    public interface IPnxConstruct
    {
        void Construct(Sprite cntr, PnxElm e);
    }
    public enum ScrnMode
    {
        /// <summary>
        /// 未指定 is 0, so a default ScrnMode selects none of the listed modes.
        /// </summary>
        未指定,
        窗口原始等比,
        窗口原始等比_Debug1160方式,
        窗口放大等比,
        窗口放大扩展,
        全屏放大扩展
    }

}
