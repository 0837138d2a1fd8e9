/*
 * Declares a check box state enum plus the sprite interfaces: ITransformData holds position,
 * scale, rotation and origin, and ISprite adds a key, type, PnxElm, bitmap and frame count.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace BelsaVo.Wf
{
	public enum CheckBoxState
	{
		/// <summary>
		/// None at zero keeps an unset value apart from the three real states.
		/// </summary>
		None = 0,
		Unchecked = 1,	   //未选
		Checked = 2,	   //选中
		Indeterminate = 3, //未知状态
	}
}

namespace BelsaVo.Wf.Sp
{
	public interface ITransformData
	{
		float X { get; set; }
		float Y { get; set; }
		PointF V2 { get; set; }
		float Scale { get; set; }
		float ScaleX { get; set; }
		float ScaleY { get; set; }
		PointF ScaleCenter { get; set; }
		float Rotation { get; set; }
		PointF Origin { get; set; }
	}

	public interface ISprite : ITransformData
	{
		string Key { get; set; }
		string Type { get; set; }
		PnxElm Element { get; set; }
		Bitmap T2d { get; set; }
		int FrameCount { get; set; }
	}
}
