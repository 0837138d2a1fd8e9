/*
 * Builds display sprites from picture board data and keeps them in step with a game sequence as
 * its current node changes. Create loads either a structured or a bitmap resource, stores the
 * board data in the sprite's Tag, applies it once, and subscribes the sprite to the sequence's
 * change events; those handlers stay until the sprite is disposed. Each refresh routes every
 * property through a small setter that either snaps the value or starts a timed manager (move,
 * scale, rotate, fade, twinkle), and structured sprites cascade the same refresh to their named
 * sub-items.
 */
using System.Drawing;
using System.Linq;
namespace BelsaVo.Xna
{
    public static class PicSpriteHelper<NODE> where NODE : GameNodeBase<NODE>
    {
        /// <summary>
        /// Returns a sprite already showing pbd's state and wired to game, so the caller only has
        /// to place it.
        /// </summary>
        public static Sprite Create(PageService page, Canvas cntr, GameSequenceBase<NODE> game, PicBoardData pbd)
        {
            Sprite sp;
            // A PnxBoardData builds a composite from the resource tree, optionally starting at the
            // child named by PnxSubItem; any other board data gets a plain sprite holding the
            // loaded bitmap.
            var pnx = pbd as PnxBoardData;
            if (pnx != null)
            {
                var res = page.Res.Load<ResPnxItem>(pbd.RKey);
                var pnxele = res.Root;
                if (pnx.PnxSubItem != null)
                {
                    pnxele = pnxele.Child(pnx.PnxSubItem);
                }
                sp = Invoker.Create(cntr, pnxele);
                sp.Name = pbd.Key;
            }
            else
            {
                sp = new Sprite();
                sp.Construct(cntr, null);
                sp.Name = pbd.Key;
                var res = page.Res.Load<ResBmpItem>(pbd.RKey);
                sp.Bmp = res.Data;
            }
            // Tag must be set before refreshing and wiring, because every later refresh reads the
            // board data back from Tag.
            sp.Tag = pbd;
            RefreshSprite(sp, pbd);
            CreateCore(game, sp);
            return sp;
        }
        /// <summary>
        /// Subscribes closures over sp and removes them on Disposed, so a disposed sprite stops
        /// receiving sequence events.
        /// </summary>
        static void CreateCore(GameSequenceBase<NODE> game, Sprite sp)
        {
            System.Action<CurrentChangedType, NODE, NODE> OnCurrentChanged = (t, old, curr) =>
                {
                    // A null old node or a step to old.Next applies the new node's pictures; any
                    // other transition applies old.Backward's pictures instead.
                    if (old == null || old.Next == curr)
                        RefreshSprite(sp, curr.Pictures);
                    else
                        RefreshSprite(sp, old.Backward.Pictures);
                };
            System.Action<NODE, CurrentPropertyChangedType, XY> OnCurrentPropertyChanged = (n, type, xy) =>
                {
                    // A Picture-type property change reapplies the whole board data kept in Tag,
                    // not just the changed key.
                    if (type == CurrentPropertyChangedType.Picture)
                        RefreshSprite(sp, (PicBoardData)sp.Tag);
                };
            game.CurrentChanged += OnCurrentChanged;
            game.CurrentPropertyChanged += OnCurrentPropertyChanged;
            sp.Disposed += (s, e) =>
                {
                    game.CurrentChanged -= OnCurrentChanged;
                    game.CurrentPropertyChanged -= OnCurrentPropertyChanged;
                };
        }

        /// <summary>
        /// 节点转移后，处理位图
        /// </summary>
        static void RefreshSprite(Sprite sp, System.Collections.Generic.List<PicNodeItem> pictures)
        {
            var pbd = sp.Tag as PicBoardData;
            // Nothing happens unless the list holds an item whose Key equals this sprite's key;
            // every matching item is then applied in list order.
            if (pictures.Find(p => p.Key == pbd.Key) != null)
            {
                if (sp.IsDisposed) return;
                foreach (var pnib in pictures)
                    if (pnib.Key == pbd.Key)
                        RefreshSprite属性(sp, pbd, pnib);
                if (pbd is PnxBoardData)
                {
                    var pnxbd = pbd as PnxBoardData;
                    if (pnxbd == null || pnxbd.SubItemAdjusts.Count == 0) return;
                    var cntr = sp as Canvas;
                    if (cntr == null) return;
                    // A sub-item is refreshed only if it exists in the canvas and some picture in
                    // the list has a key starting with the sub-item's key, so unrelated node
                    // changes leave sub-items alone.
                    foreach (var sub in pnxbd.SubItemAdjusts)
                    {
                        var s = cntr[sub.Key];
                        if (s != null)
                            if (pictures.Find(pic => pic.AllKeys.Any(key => key.StartsWith(sub.Key))) != null)
                                RefreshSprite(s, sub);
                    }
                }
            }
        }
        /// <summary>
        /// Full refresh: compares sprite state with the board data and touches only what differs,
        /// except that scale centre, scale and origin are always reapplied and twinkle restarts
        /// whenever one is set.
        /// </summary>
        static void RefreshSprite(Sprite sp, PicBoardData pbd)
        {
            if (sp.IsDisposed) return;
            if (sp.X != pbd.X || sp.Y != pbd.Y)
                Move(sp, pbd);
            SetScaleCenter(sp, pbd);
            // Forces a visible scale animation even when the scale already matches: with pbd.Scale
            // = 1, sp.Scale = 1 and ScaleTime = 5, the sprite drops to 0.1 and Scale then animates
            // 0.1 to 1.
            if (sp.Scale != pbd.Scale || pbd.Scale == 1 && pbd.ScaleTime != 0)
                if (pbd.Scale == sp.Scale) sp.Scale = 0.1f;
            Scale(sp, pbd);
            SetOrigin(sp, pbd);
            if (sp.Rotation != pbd.Rotation)
                Rotation(sp, pbd);
            if (sp.Visible != pbd.Visible)
                Fade(sp, pbd.Visible, pbd);
            if (pbd.Text != null)
                ((TextBox)sp).Text = pbd.Text;
            if (sp.IsMultiFrameItem && sp.CurrentFrame != pbd.DisplayFrame)
                sp.CurrentFrame = pbd.DisplayFrame;
            // IsPause equal to Animation means the two are out of sync, since a running animation
            // needs IsPause false.
            if (sp.Animator != null && sp.Animator.IsPause == pbd.Animation)
                sp.Animator.IsPause = !pbd.Animation;
            if (sp is StateCanvas && sp.Status != pbd.Status)
                sp.Status = pbd.Status;
            if (pbd.Twinkle != null)
                Twinkle(sp, pbd.Twinkle, pbd);
            if (pbd is PnxBoardData)
                AdjustSubItem(sp, pbd as PnxBoardData);
        }
        /// <summary>
        /// Applies only the properties named in the node item's keys; unrecognised keys are ignored
        /// and nothing is compared against the current sprite state.
        /// </summary>
        static void RefreshSprite属性(Sprite sp, PicBoardData pbd, PicNodeItem pni)
        {
            foreach (var key in pni.AllKeys)
            {
                switch (key)
                {
                    case "X":
                    case "Y":
                    case "V2":
                        Move(sp, pbd); break;
                    case "ScaleCenter":
                        SetScaleCenter(sp, pbd); break;
                    case "Scale":
                        Scale(sp, pbd); break;
                    case "Origin":
                        SetOrigin(sp, pbd); break;
                    case "Rotation":
                        Rotation(sp, pbd); break;
                    case "Visible":
                        Fade(sp, pbd.Visible, pbd); break;
                    case "Text":
                        ((TextBox)sp).Text = pbd.Text; break;
                    case "DisplayFrame":
                        sp.CurrentFrame = pbd.DisplayFrame; break;
                    case "Animation":
                        sp.Animator.IsPause = !pbd.Animation; break;
                    case "Status":
                        sp.Status = pbd.Status; break;
                    case "Twinkle":
                        Twinkle(sp, pbd.Twinkle, pbd);
                        break;
                }
            }
        }
        /// <summary>
        /// Refreshes each named sub-item with its own board data, which can recurse further if that
        /// sub-item is itself structured.
        /// </summary>
        static void AdjustSubItem(Sprite sp, PnxBoardData pnx)
        {
            if (pnx == null || pnx.SubItemAdjusts.Count == 0) return;
            var cntr = sp as Canvas;
            if (cntr == null) return;
            Sprite s;
            foreach (var sub in pnx.SubItemAdjusts)
            {
                s = cntr[sub.Key];
                if (s != null)
                    RefreshSprite(s, sub);
            }
        }
        /// <summary>
        /// Maps the alignment to a normalised point in the sprite's bounds; values not listed leave
        /// p at (0, 0).
        /// </summary>
        static void SetScaleCenter(Sprite sp, PicBoardData pbd)
        {
            PointF p = new PointF();
            switch (pbd.ScaleCenter)
            {
                case AlignType.左边: p = new PointF(0, 0.5f); break;
                case AlignType.左下: p = new PointF(0, 1f); break;
                case AlignType.上边: p = new PointF(0.5f, 0); break;
                case AlignType.中间: p = new PointF(0.5f, 0.5f); break;
                case AlignType.下边: p = new PointF(0.5f, 1f); break;
                case AlignType.右上: p = new PointF(1, 0); break;
                case AlignType.右边: p = new PointF(1, 0.5f); break;
                case AlignType.右下: p = new PointF(1, 1); break;
            }
            if (p != sp.ScaleCenter)
                sp.ScaleCenter = p;
        }
        static void Move(Sprite sp, PicBoardData pbd)
        {
            // In loop mode the move is split into independent horizontal and vertical deltas, each
            // started only when non-zero; for sp.X = 10 and pbd.X = 30, h is 20 and no vertical
            // manager is created if Y matches.
            if (pbd.IsLoopRotation)
            {
                var h = pbd.X - sp.X;
                var v = pbd.Y - sp.Y;
                if (h != 0) new LoopMoveManagerHorizental(sp, h, pbd.MoveTime / 10, null);
                if (v != 0) new LoopMoveManagerVertical(sp, v, pbd.MoveTime / 10);
            }
            else
            {
                // A MoveTime of zero snaps the position instead of animating.
                if (pbd.MoveTime != 0)
                    new MoveManager(sp, new PointF(pbd.X, pbd.Y), pbd.MoveTime / 10, null);
                else
                    sp.V2 = new PointF(pbd.X, pbd.Y);
            }
        }
        static void Scale(Sprite sp, PicBoardData pbd)
        {
            // Animates from the current scale, so the 0.1 reset in the full refresh becomes the
            // animation's start value.
            if (pbd.ScaleTime != 0)
                sp.ScaleTo(pbd.ScaleCenter, sp.Scale, pbd.Scale, pbd.ScaleTime / 10, null);
            else
                sp.Scale = pbd.Scale;
        }
        static void Fade(Sprite sp, bool visibility, PicBoardData pbd)
        {
            if (pbd.FadeMode != null)
            {
                int fadetime = 0;
                // An unrecognised FadeMode returns without changing visibility; the durations 10,
                // 4 and 20 are divided by 10 with integer arithmetic, giving 1, 0 and 2.
                switch (pbd.FadeMode)
                {
                    case "Fade": fadetime = 10; break;
                    case "Fade正常": fadetime = 10; break;
                    case "Fade快": fadetime = 4; break;
                    case "Fade慢": fadetime = 20; break;
                    default: return;
                }
                if (visibility)
                { new Display渐显Manager(sp, Display渐显Type.透明渐显, fadetime / 10, null); sp.Visible = true; }
                else
                    new Display渐显Manager(sp, Display渐显Type.透明渐隐, fadetime / 10, null);
            }
            else
                sp.Visible = visibility;
        }
        static void Twinkle(Sprite sp, Twinkle t, PicBoardData pdb)
        {
            if (pdb.Twinkle != null)
            {
                // Both toggle callbacks flip Visible; a Count of 0 means 9999 toggles, and a
                // non-zero Count ends with Visible true only when Count is even, so Count = 3 ends
                // hidden.
                new TwinkleManager(null, () => sp.Visible = !sp.Visible, () => sp.Visible = !sp.Visible,
                    t.Count == 0 ? 9999 : t.Count, t.Duration1, t.Duration2,
                    () => { if (t.Count != 0) sp.Visible = t.Count % 2 == 0; });
            }
            else
            {
                sp.Visible = pdb.Visible;
            }
        }
        static void SetOrigin(Sprite sp, PicBoardData pbd)
        {
            // Same alignment-to-point mapping as the scale centre, applied to the origin and
            // assigned only on change.
            PointF p = new PointF();
            switch (pbd.Origin)
            {
                case AlignType.左边: p = new PointF(0, 0.5f); break;
                case AlignType.左下: p = new PointF(0, 1f); break;
                case AlignType.上边: p = new PointF(0.5f, 0); break;
                case AlignType.中间: p = new PointF(0.5f, 0.5f); break;
                case AlignType.下边: p = new PointF(0.5f, 1f); break;
                case AlignType.右上: p = new PointF(1, 0); break;
                case AlignType.右边: p = new PointF(1, 0.5f); break;
                case AlignType.右下: p = new PointF(1, 1); break;
            }
            if (p != sp.Origin)
                sp.Origin = p;
        }
        static void Rotation(Sprite sp, PicBoardData pbd)
        {
            // Loop mode hands rotation to a looping manager; otherwise a non-zero RotationTime
            // animates to the target and zero sets it directly.
            if (pbd.IsLoopRotation)
                new LoopDisplay旋转Manager(sp, pbd.Rotation, pbd.RotationTime / 10);
            else
            {
                if (pbd.RotationTime != 0)
                    new Display旋转Manager(sp, pbd.Rotation, pbd.RotationTime / 10, null);
                else
                    sp.Rotation = pbd.Rotation;
            }
        }
    }
}
