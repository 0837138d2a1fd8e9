/*
 * Builds sprites from picture board data and keeps them in step with a game's current node. Create
 * makes the sprite, stores the board data in Tag, applies it once, and then subscribes to the
 * game's current and property change events. Each event finds the pictures for the sprite's key
 * and reapplies either all properties or only the changed keys. The handlers are removed when the
 * sprite is disposed.
 */
using System;
using System.Drawing;
using System.Linq;

namespace BelsaVo.Wf.Sp
{
	public static class PicSpriteHelper<NODE>
		where NODE : GameNodeBase<NODE>
	{
		public static Sprite Create(PageService page, Canvas cntr, GameSequenceBase<NODE> game, PicBoardData pbd)
		{
			Sprite sp;
			// Pnx board data builds the sprite from a loaded element tree, optionally narrowed to
			// a named child; other data gets a plain sprite with a bitmap loaded into it.
			var pnx = pbd as PnxBoardData;
			if (pnx != null)
			{
				var pnxRes = page.Res.Load<ResPnxItem>(pbd.RKey);
				var pnxElm = pnxRes.Root;
				if (pnx.PnxSubItem != null)
				{
					pnxElm = pnxElm.Child(pnx.PnxSubItem);
				}
				sp = Invoker.Create(cntr, pnxElm);
				sp.Name = pbd.Key;
			}
			else
			{
				sp = new Sprite();
				sp.Construct(cntr, null);
				sp.Name = pbd.Key;

				page.Res.Load<ResBmpItem>(pbd.RKey, sp);
			}

			// Tag must hold the board data, because every refresh reads it back to match picture
			// keys.
			sp.Tag = pbd;
			RefleshSprite(sp, pbd);

			CreateCore(game, sp);
			return sp;
		}

		private static void CreateCore(GameSequenceBase<NODE> game, Sprite sp)
		{
			Action<CurrentChangedType, NODE, NODE> OnCurrentChanged = delegate(CurrentChangedType t, NODE old, NODE curr)
			{
				// When there is no previous node, nothing is refreshed. Stepping exactly one node
				// forward uses the new node's pictures; any other move uses the pictures of the
				// previous node's Backward.
				if (old == null)
				{
					return;
				}
				if (old.Next == curr)
				{
					RefleshSprite(sp, curr.Pictures);
				}
				else
				{
					RefleshSprite(sp, old.Backward.Pictures);
				}
			};

			Action<NODE, CurrentPropertyChangedType, XY> OnCurrentPropertyChanged = delegate(NODE n, CurrentPropertyChangedType type, XY xy)
			{
				if (type == CurrentPropertyChangedType.Picture)
				{
					RefleshSprite(sp, game.Current.Pictures);
				}
			};

			game.CurrentChanged += OnCurrentChanged;
			game.CurrentPropertyChanged += OnCurrentPropertyChanged;

			// Unsubscribing on dispose stops the game from holding and refreshing a dead sprite.
			sp.Disposed += (s, e) =>
			{
				game.CurrentChanged -= OnCurrentChanged;
				game.CurrentPropertyChanged -= OnCurrentPropertyChanged;
			};
		}

		private static void RefleshSprite(Sprite sp, System.Collections.Generic.List<PicNodeItem> pictures)
		{
			var pbd = sp.Tag as PicBoardData;
			// Only pictures whose Key equals the sprite's board key are applied, and the sub-item
			// pass runs once after them.
			if (pictures.Find(p => p.Key == pbd.Key) != null)
			{
				if (sp.IsDisposed)
				{
					return;
				}
				foreach (var pic in pictures)
				{
					if (pic.Key == pbd.Key)
					{
						RefleshSprite属性(sp, pbd, pic);
					}
				}

				RefleshSubItem(sp, pbd, pictures);
			}
		}

		private static void RefleshSubItem(Sprite sp, PicBoardData pbd, System.Collections.Generic.List<PicNodeItem> pictures)
		{
			if (pbd is PnxBoardData)
			{
				//存储点被修改后，子元素也要跟随修改
				var pnx = pbd as PnxBoardData;
				if (pnx == null || pnx.SubItemAdjusts.Count == 0)
				{
					return;
				}
				var p = sp as Canvas;
				if (p == null)
				{
					return;
				}
				foreach (var sub in pnx.SubItemAdjusts)
				{
					var sp2 = p[sub.Key];
					if (sp2 != null)
					{
						// A sub item is refreshed only if some changed key starts with its key;
						// for example, sub key "Arm" matches a changed key "ArmLeft".
						if (pictures.Find(pic => pic.AllKeys.Any(key => key.StartsWith(sub.Key))) != null)
						{
							RefleshSprite(sp2, sub);
						}
					}
				}
				sp.Inva();
			}
		}

		private static void RefleshSprite(Sprite sp, PicBoardData pbd)
		{
			if (sp.IsDisposed)
			{
				return;
			}
			// Move, rotation, fade, frame and status are applied only where the sprite differs
			// from the board data.
			if (sp.X != pbd.X || sp.Y != pbd.Y)
			{
				Move(sp, pbd);
			}

			SetScaleCenter(sp, pbd);
			// When an animated scale targets 1 and the sprite is already at 1, the sprite drops to
			// 0.1 first so that the animation has something to grow from. For example, Scale 1,
			// ScaleTime 10 and a sprite at 1 give 0.1, which then animates to 1.
			if (sp.Scale != pbd.Scale || pbd.Scale == 1 && pbd.ScaleTime != 0)
			{
				if (pbd.Scale == sp.Scale)
				{
					sp.Scale = 0.1f;
				}
			}
			Scale(sp, pbd);
			SetOrigin(sp, pbd);
			if (sp.Rotation != pbd.Rotation)
			{
				Rotation(sp, pbd);
			}
			if (sp.Visible != pbd.Visible)
			{
				Fade(sp, pbd.Visible, pbd);
			}

			// A non-null Text assumes the sprite is a TextBox, and the cast throws otherwise.
			if (pbd.Text != null)
			{
				((TextBox)sp).Text = pbd.Text;
			}
			if (sp.CurrentFrame != pbd.DisplayFrame)
			{
				sp.DisplayFrame = pbd.DisplayFrame;
			}
			if (sp.MultiFrame != null && sp.MultiFrame.IsAnimation)
			{
				// The paused state is the inverse of Animation, so it is flipped only when IsPause
				// equals Animation.
				if (((AnimationUsingKeyFrames)sp.MultiFrame).IsPause == pbd.Animation)
				{
					((AnimationUsingKeyFrames)sp.MultiFrame).IsPause = !pbd.Animation;
				}
			}
			if (sp is StateCanvas)
			{
				if (sp.Status != pbd.Status)
				{
					sp.Status = pbd.Status;
				}
			}

			if (pbd.Twinkle != null)
			{
				Twinkle(sp, pbd.Twinkle, pbd);
			}

			if (pbd is PnxBoardData)
			{
				AdjustSubItem(sp, pbd as PnxBoardData);
				sp.Inva();
			}
		}

		private static void RefleshSprite属性(Sprite sp, PicBoardData pbd, PicNodeItem pni)
		{
			// Applies only the properties named in the changed keys. Unknown keys are ignored, and
			// X, Y and V2 all trigger the same move.
			foreach (string key in pni.AllKeys)
			{
				switch (key)
				{
					case "X":
					case "Y":
					case "V2":
						Move(sp, pbd);
						break;
					case "ScaleCenter":
						SetScaleCenter(sp, pbd);
						break;
					case "Scale":
						Scale(sp, pbd);
						break;
					case "Origin":
						SetOrigin(sp, pbd);
						break;
					case "Rotation":
						Rotation(sp, pbd);
						break;
					case "Visible":
						Fade(sp, pbd.Visible, pbd);
						break;
					case "Text":
						((TextBox)sp).Text = pbd.Text;
						break;
					case "DisplayFrame":
						sp.DisplayFrame = pbd.DisplayFrame;
						break;
					case "Animation":
						((AnimationUsingKeyFrames)sp.MultiFrame).IsPause = !pbd.Animation;
						break;
					case "Status":
						sp.Status = pbd.Status;
						break;
					case "Twinkle":
						Twinkle(sp, pbd.Twinkle, pbd);
						break;
				}
			}
		}

		private static void AdjustSubItem(Sprite sp, PnxBoardData pnx)
		{
			if (pnx == null || pnx.SubItemAdjusts.Count == 0)
			{
				return;
			}
			var p = sp as Canvas;
			if (p == null)
			{
				return;
			}
			foreach (var sub in pnx.SubItemAdjusts)
			{
				var sp2 = p[sub.Key];
				if (sp2 != null)
				{
					RefleshSprite(sp2, sub);
				}
			}
		}

		private static void SetScaleCenter(Sprite sp, PicBoardData pbd)
		{
			PointF scaleCenter = default(PointF);
			// Each case maps the alignment to a fractional point between 0 and 1 on each axis;
			// values without a case fall back to (0, 0).
			switch (pbd.ScaleCenter)
			{
				case AlignType.左边:
					scaleCenter = new PointF(0, 0.5f);
					break;
				case AlignType.左下:
					scaleCenter = new PointF(0, 1);
					break;
				case AlignType.上边:
					scaleCenter = new PointF(0.5f, 0);
					break;
				case AlignType.中间:
					scaleCenter = new PointF(0.5f, 0.5f);
					break;
				case AlignType.下边:
					scaleCenter = new PointF(0.5f, 1);
					break;
				case AlignType.右上:
					scaleCenter = new PointF(1, 0);
					break;
				case AlignType.右边:
					scaleCenter = new PointF(1, 0.5f);
					break;
				case AlignType.右下:
					scaleCenter = new PointF(1, 1);
					break;
			}

			if (scaleCenter != sp.ScaleCenter)
			{
				sp.ScaleCenter = scaleCenter;
			}
		}

		private static void Move(Sprite sp, PicBoardData pbd)
		{
			if (pbd.IsLoopMove)
			{
				// Loop moves take the offset from the current position; for example, target (100,
				// 50) from (40, 50) gives (60, 0).
				SpriteAnimator.LoopMove(sp, new PointF(pbd.X - sp.X, pbd.Y - sp.Y), pbd.MoveTime, "向右");
				return;
			}

			// A MoveTime of zero places the sprite immediately instead of animating it.
			if (pbd.MoveTime != 0)
			{
				SpriteAnimator.Move(sp, new PointF(pbd.X, pbd.Y), pbd.MoveTime, null);
			}
			else
			{
				sp.V2 = new PointF(pbd.X, pbd.Y);
			}
		}

		private static void Scale(Sprite sp, PicBoardData pbd)
		{
			if (pbd.ScaleTime != 0)
			{
				SpriteAnimator.Scale(sp, pbd.Scale, pbd.ScaleTime, null);
			}
			else
			{
				sp.Scale = pbd.Scale;
			}
		}

		private static void Fade(Sprite sp, bool visibility, PicBoardData pbd)
		{
			if (sp.Visible == visibility)
			{
				return;
			}

			// With a FadeMode, the change is animated over 10, 4 or 20 frames; an unrecognised
			// mode returns and leaves Visible unchanged.
			if (pbd.FadeMode != null)
			{
				int frames = 0;
				switch (pbd.FadeMode)
				{
					case "Fade":
					case "Fade正常":
						frames = 10;
						break;
					case "Fade快":
						frames = 4;
						break;
					case "Fade慢":
						frames = 20;
						break;
					default:
						return;
				}
				if (visibility)
				{
					SpriteAnimator.FadeIn(sp, frames, null);
				}
				else
				{
					SpriteAnimator.FadeOut(sp, frames, null);
				}
			}
			else
			{
				sp.Visible = visibility;
			}
		}

		private static void Twinkle(Sprite sp, Twinkle t, PicBoardData pbd)
		{
			if (pbd.Twinkle != null)
			{
				SpriteAnimator.Twinkle(sp, t, null);
			}
			else
			{
				sp.Visible = pbd.Visible;
			}
		}

		private static void SetOrigin(Sprite sp, PicBoardData pbd)
		{
			PointF origin = default(PointF);
			// Uses the same alignment-to-point mapping as SetScaleCenter, with (0, 0) for unlisted
			// values.
			switch (pbd.Origin)
			{
				case AlignType.左边:
					origin = new PointF(0, 0.5f);
					break;
				case AlignType.左下:
					origin = new PointF(0, 1);
					break;
				case AlignType.上边:
					origin = new PointF(0.5f, 0);
					break;
				case AlignType.中间:
					origin = new PointF(0.5f, 0.5f);
					break;
				case AlignType.下边:
					origin = new PointF(0.5f, 1);
					break;
				case AlignType.右上:
					origin = new PointF(1, 0);
					break;
				case AlignType.右边:
					origin = new PointF(1, 0.5f);
					break;
				case AlignType.右下:
					origin = new PointF(1, 1);
					break;
			}
			if (origin != sp.Origin)
			{
				sp.Origin = origin;
			}
		}

		private static void Rotation(Sprite sp, PicBoardData pbd)
		{
			// Loop rotations always go through LoopRotation; otherwise a zero RotationTime sets
			// the angle directly.
			if (pbd.IsLoopRotation)
			{
				SpriteAnimator.LoopRotation(sp, pbd.Rotation, pbd.RotationTime, "顺时针");
				return;
			}

			if (pbd.RotationTime != 0)
			{
				SpriteAnimator.Rotation(sp, pbd.Rotation, pbd.RotationTime, null);
			}
			else
			{
				sp.Rotation = pbd.Rotation;
			}
		}
	}
}
