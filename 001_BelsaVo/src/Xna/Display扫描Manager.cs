/*
 * Reveals a sprite progressively by clipping both its screen region (Viewport) and its source
 * region (Viewbox) along one direction. The visible extent is Duration times Speed, compared
 * against the full height or width. Upward and leftward scans keep the band anchored to the far
 * edge.
 */
using System;

namespace BelsaVo.Xna
{
	public class Display扫描Manager : DisplayManagement
	{
		Display扫描Type Type;
		float End;
		float Speed;

		public Display扫描Manager(Sprite comp, Display扫描Type type, float duration, Action callback) : base(comp, duration, callback)
		{
			Type = type;

			string frame = comp.Elm.Attr("Frame");
			if (frame == null)
				frame = comp.Elm.FirstChild.Attr("Frame");

			switch (type) {
			case Display扫描Type.向下扫描:
			case Display扫描Type.向上扫描:
				End = comp.Height;
				break;

			case Display扫描Type.向右扫描:
			case Display扫描Type.向左扫描:
				End = comp.Width;
				break;

			default:
				// Only the four scan directions are accepted; any other type throws.
				throw new Exception();
			}

			// This is pixels per unit of duration; for example, a height of 200 over a duration of
			// 2 gives 100.
			Speed = End / duration;
		}

		public override void OnDraw(ScrnData sd)
		{
			// The extent is truncated to whole pixels. Once it reaches End, no clipping is applied
			// and the sprite draws whole.
			float value = (int)(Duration * Speed);
			if (value >= End)
				return;

			// Screen pixels are converted to source pixels by dividing by the scale on the scan
			// axis; for example, 100 with ScaleY 2 gives 50.
			int viewValue = Gbl.Round(value /
				(Type == Display扫描Type.向左扫描 || Type == Display扫描Type.向右扫描 ? Comp.ScaleX : Comp.ScaleY));

			switch (Type) {
			// The band is anchored at the bottom, with Viewport.Y shifted down by Height minus
			// value and the source starting at MapHeight minus viewValue.
			case Display扫描Type.向上扫描:
				sd.Viewport.Height = value;
				sd.Viewport.Y += Comp.Height - value;
				sd.Viewbox.Height = viewValue;
				sd.Viewbox.Y = Comp.MapHeight - viewValue;
				break;

			case Display扫描Type.向下扫描:
				sd.Viewport.Height = value;
				sd.Viewbox.Height = viewValue;
				break;

			case Display扫描Type.向左扫描:
				sd.Viewport.Width = value;
				sd.Viewport.X += Comp.Width - value;
				sd.Viewbox.Width = viewValue;
				sd.Viewbox.X = Comp.MapWidth - viewValue;
				break;

			case Display扫描Type.向右扫描:
				sd.Viewport.Width = value;
				sd.Viewbox.Width = viewValue;
				break;
			}
		}
	}
}
