using System;

namespace BelsaVo.Wf.Sp
{
    public enum ButtonState
    {
        Normal,
        MouseOn,
        MouseDown
    }
    /// <summary>
    /// This ButtonState has no Disabled member, unlike BelsaVo.Xna.BtnState. The two enums are
    /// distinct types.
    /// </summary>
    public delegate void ButtonStatusDelegate(IButton btn, ButtonState status);
    public delegate void ComponentDelegate(Sprite c);

    /// <summary>
    /// Implementers also expose Click through IClick, so one object carries both click and
    /// state-change events.
    /// </summary>
    public interface IButton : IClick
    {
        event ButtonStatusDelegate ButtonStateChanged;
        void OnButtonStateChanged(ButtonState status);
    }
    public interface IClick
    {
        event ComponentDelegate Click;
    }
    public interface IInitializeItems
    {
        void InitializeItems();
    }
    public interface IPnxConstruct
    {
        /// <summary>
        /// This takes a Canvas as the container. The BelsaVo.Xna version of IPnxConstruct takes a
        /// Sprite instead, so the two are not interchangeable.
        /// </summary>
        void Construct(Canvas cntr, PnxElm e);
    }
    public interface ISprite : ITransformData
    {
        string Key { get; set; }
        string Type { get; set; }
        PnxElm Element { get; set; }
        System.Drawing.Bitmap T2d { get; set; }
        int FrameCount { get; set; }
    }
    public interface ITransformData
    {
        float X { get; set; }
        float Y { get; set; }
        System.Drawing.PointF V2 { get; set; }
        float Scale { get; set; }
        float ScaleX { get; set; }
        float ScaleY { get; set; }
        System.Drawing.PointF ScaleCenter { get; set; }
        float Rotation { get; set; }
        System.Drawing.PointF Origin { get; set; }
    }
}
