/*
 * Builds a sprite from a description element and drives it every frame. Construct links the sprite
 * to its container, optionally merges an external resource element, reads name, draw order and
 * flags, then creates children and picks the last frame. Update advances active managements and
 * then recursively updates enabled children. The two EnableWith setters dim disabled sprites, one
 * instantly and one with a fade that can be interrupted, and the mouse handlers switch the cursor
 * for clickable sprites.
 */
#define MultiTouch
using System;
using System.ComponentModel;
using BelsaVo;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;

namespace BelsaVo.Xna
{
    public partial class Sprite : SpriteData, IPnxConstruct
    {
        /// <summary>
        /// DrawOrder starts at 10, the value ToString treats as default, and the child list is
        /// wired to the handler that keeps Cntr links and disposal in step.
        /// </summary>
        public Sprite() {
            this.Type = "Item";
            this.DrawOrder = 10;
            Items = new GsListBase<Sprite>();
            Items.CollectionChanged += new CollectionChangeEventHandler(Items_CollectionChanged);
        }

        /// <summary>
        /// Cntr is set first so that cntr.Page can be resolved when an external resource is loaded
        /// below.
        /// </summary>
        public virtual void Construct(Sprite cntr, PnxElm e) {
            Cntr = cntr;
            Elm = e;
            if (e == null) {
                Name = BelsaVo.Gbl.GetTypeName(this);
                if (this is PageBase) {
                    this.SourceMapSize = new Size(Scrn.Width, Scrn.Height);
                }
                return;
            }
            // For an external resource the loaded root is merged with this element and the merged
            // result is used from here on, but the size is still read from the original element.
            if (e.Is外部资源 && e.HasAttr("RK")) {
                String rk = e.Attr("RK");
                ResPnxItem item = cntr.Page.Res.Load<ResPnxItem>((ResKey)rk);
                Elm = item.Root.Merge(e);
                ConstructCore(Elm);
            } else {
                ConstructCore(e);
            }
            SourceMapSize = e.Size("Size");
            if (Elm.ChildCount > 0) {
                if (this is IInitializeItems) {
                    ((IInitializeItems)this).InitializeItems();
                } else {
                    foreach (PnxElm item in Elm) {
                        if (!item.HasAttr("CreateType")) {
                            Invoker.Create(this, item);
                        }
                    }
                }
                // Sprites with children start on the last frame.
                if (Items.Count > 0)
                    Items.GotoEnd();//默认状态为最后一个帧
                if (Type == "Animat") {
                    new AnimationUsingKeyFrames(this);
                }
            }
        }

        /// <summary>
        /// Name comes from Key or NodeName; a dotted name keeps only its last segment ("a.b"
        /// becomes "b"), and a trailing "M" is replaced by a shared counter, so "BtnM" becomes
        /// "Btn1", then "Btn2" for the next one.
        /// </summary>
        private void ConstructCore(PnxElm e) {
            Name = e.Key ?? e.NodeName;
            if (Name == "Canvas") {
                Name = Gbl.GetTypeName(this);
            }
            int n = Name.LastIndexOf('.');
            if (n > 0) {
                this.Name = Name.Substring(n + 1);
            }
            if (Name.EndsWith("M")) {
                Name = Name.Substring(0, Name.Length - 1) + (++MultiPtr);
            }

            Init(e);
            #region 读取绘图的顺序
            var DrawOrder = e.Attr("DrawOrder");
            if (DrawOrder != null) {
                this.DrawOrder = int.Parse(DrawOrder);
            }
            #endregion
            // Written to the fields, so no change events fire during construction; both default to
            // true.
            visible = e.BoolDefTrue("Visible");
            enabled = e.BoolDefTrue("Enabled");
        }

        /// <summary>
        /// Static, so the numbering runs across all sprites of the process.
        /// </summary>
        static int MultiPtr = 0;

        /// <summary>
        /// Fade that is dimming the sprite on its way to disabled; null when none is running.
        /// </summary>
        Display渐显ManagerEx 正在隐藏遮罩的动画;

        public bool EnableWith遮罩动画 {
            set {
                // Re-enabling during a dimming fade ends that fade, keeps the opacity it had
                // reached and fades back up from there.
                if (value && 正在隐藏遮罩的动画 != null) {
                    var f = Opacity;
                    正在隐藏遮罩的动画.OnActionReached();
                    正在隐藏遮罩的动画 = null;
                    Enabled = true;
                    new Display渐显ManagerEx(this, f, 1f, 0.3f, null);
                    return;
                }
                if (Enabled == value)
                    return;
                if (value) {
                    Enabled = true;
                    new Display渐显ManagerEx(this, 1, 0.3f, null);
                } else {
                    if (this is Canvas) {
                        // The sprite stays enabled until the fade ends; the callback disables it
                        // only if this fade is still the current one, so a re-enable in between
                        // cancels it.
                        正在隐藏遮罩的动画 = new Display渐显ManagerEx(this, 0.25f, 0.3f, () => {
                            if (正在隐藏遮罩的动画 != null) {
                                正在隐藏遮罩的动画 = null;
                                Enabled = false;
                            }
                        });
                    } else {
                        正在隐藏遮罩的动画 = new Display渐显ManagerEx(this, 0.625f, 0.3f, () => {
                            if (正在隐藏遮罩的动画 != null) {
                                正在隐藏遮罩的动画 = null;
                                Enabled = false;
                            }
                        });
                    }
                }
            }
        }

        /// <summary>
        /// 启用与禁用。启用带遮罩效果
        /// </summary>
        public bool EnableWith遮罩 {
            // Same dimming as EnableWith遮罩动画 but applied at once: Canvas to 0.25, others to 0.625,
            // and full opacity when enabled.
            set {
                if (Enabled == value)
                    return;
                if (value) {
                    Enabled = true;
                    Opacity = 1f;
                } else {
                    if (this is Canvas) {
                        Opacity = 0.25f;
                    } else {
                        Opacity = 0.625f;
                    }
                    Enabled = false;
                }
            }
        }

        /// <summary>
        /// Managements are iterated on a copy and skipped once reached or once their target is
        /// disposed; children are updated after them, through EnabledItems.
        /// </summary>
        public virtual void Update() {
            foreach (var mgr in Managements.ToArray()) {
                if (!mgr.IsActionReached && !mgr.Comp.IsDisposed) {
                    mgr.OnUpdateCore();
                }
            }
            foreach (var item in EnabledItems) {
                if (item != null)
                    item.Update();
            }
        }

        /// <summary>
        /// Only display managements draw.
        /// </summary>
        public virtual void OnDraw(ScrnData sd) {
            foreach (var mgr in Managements.OfType<DisplayManagement>()) {
                mgr.OnDraw(sd);
            }
        }

        public virtual void OnMouseEnter() {
            if (this is IClick) {
                Page.Cursor.SetHand();
            }
        }

        public virtual void OnMouseLeave() {
            if (this is IClick) {
                Page.Cursor.SetDefault();
            }
        }

        public virtual void OnMouseDown() { }

        /// <summary>
        /// A clickable sprite that became disabled resets the cursor on mouse up.
        /// </summary>
        public virtual void OnMouseUp() {
            if (this is IClick) {
                if (!Enabled) {
                    Page.Cursor.SetDefault();
                }
            }
        }
    }
}
