/*
 * Builds Sprite trees from PnxElm nodes along two parallel paths: root sprites hang directly on a
 * Panel, and child sprites are constructed inside a Canvas container. Both paths choose the sprite
 * class the same way. A Type attribute wins first: a "Res" prefix is rejected, a "State." prefix
 * gives a StateCanvas, and anything else is resolved by name through the reflection Service.
 * Without a Type, the node name picks a built-in class. Nodes with an RK attribute are instead
 * loaded from the page's shared resources, and their own attributes are laid over the loaded
 * content.
 */
using System;
using System.Windows.Forms;

namespace BelsaVo.Wf.Sp
{
    public class Invoker : BelsaVo.Invoker
    {
        /// <summary>
        /// Lookup table used by Reflect and ReflectSprite to turn a Type string into a Sprite
        /// instance; Invoke yields null when no name matches.
        /// </summary>
        [BelsaVoConfig]
        public static ReflectService<Sprite> Service = new ReflectService<Sprite>(new string[]{
                                                        "{Entry}:BelsaVo.Wf." + Gbl.ProcessName,
                                                        "{Calling}:BelsaVo.Wf",
                                                        "{Calling}:BelsaVo.Wf.Sp",
                                                        });

        /// <summary>此元素是引用外部对象的元素？</summary>
        static bool Is外部内容(PnxElm e) { return e.Attr("RK") != null; }

        #region ***** 动态创建 元素 *****
        /// <summary>
        /// Root construction has no container, so the top panel is attached first and Construct
        /// then receives a null parent.
        /// </summary>
        static T Create<T>(Panel panel, PnxElm e) where T : Sprite, new()
        {
            var s = new T();
            s.SetTopPanel(panel);
            s.Construct(null, e);
            return s;
        }

        #region **** 创建根元素 ****
        /// <summary>
        /// Returns null for an unrecognised node name, or when reflection finds no class for a
        /// Type.
        /// </summary>
        public static Sprite CreateRootSprite(Panel parentPanel, PnxElm elm)
        {
            if (elm.Type != null)
            {
                // Type takes priority over NodeName, so an element carrying both is never
                // dispatched by its node name.
                if (elm.Type.StartsWith("Res"))
                    throw Gbl.Exception("不再支持使用 Res 命名的方式指定游戏元素！");
                if (elm.Type.StartsWith("State."))
                    return Create<StateCanvas>(parentPanel, elm);
                return ReflectSprite(parentPanel, elm);
            }

            // An Item and an Animat both become a plain Sprite, so they differ only in the data
            // Construct reads from the element.
            switch (elm.NodeName)
            {
                case "Item":
                case "Animat": return Create<Sprite>(parentPanel, elm);
                case "Button": return Create<Button>(parentPanel, elm);
                case "Text": return Create<TextBox>(parentPanel, elm);
                case "Status": return Create<StateCanvas>(parentPanel, elm);
                case "Canvas": return Create<Canvas>(parentPanel, elm);  // xml 根节点
                case "InnRes": // Item,Animat,....
                case "OutRes":
                    // A resource node without RK is kept as a DataComponent; with RK it falls
                    // through to the shared-resource path below.
                    if (!elm.HasAttr("RK")) return Create<DataComponent>(parentPanel, elm);
                    else break;
                default: return null;
            }
            return Create外部资源(parentPanel, elm);
        }

        /// <summary>此精灵的内容来源于共享资源，但是叠加了其他属性(如果有)</summary>
        static Sprite Create外部资源(Panel parentPanel, PnxElm e)
        {
            // The resource's own root is built first through the normal dispatch, then renamed to
            // this element's key, and finally its current sprite is initialised from this element
            // so local attributes override the shared ones.
            var res = parentPanel.GetPage().Res.Load<ResPnxItem>(e.Attr("RK"));
            var spr = CreateRootSprite(parentPanel, res.Root);
            spr.Name = e.Key; // 改名
            spr.CurrentSprite.Init(e); // 初始化
            return spr;
        }

        static Sprite ReflectSprite(Panel parentPanel, PnxElm e)
        {
            // Outside run time, every typed element becomes a plain Canvas instead of being
            // resolved by reflection.
            if (!Gbl.RunTime)
                return Create<Canvas>(parentPanel, e);

            // A null from the Service is passed back unchanged, which the caller sees as an
            // unrecognised type.
            var spr = Service.Invoke(e.Type);
            if (spr != null)
            {
                spr.SetTopPanel(parentPanel);
                spr.Construct(null, e);
            }
            return spr;
        }
        #endregion

        #region **** 创建子元素 ****
        // 返回null 表示遇到了不可识别的名称
        public static Sprite Reflect(Canvas cntr, PnxElm e)
        {
            // Unlike the root path, the container is passed to Construct and no top panel is set.
            if (!Gbl.RunTime)
                return Create<Canvas>(cntr, e);

            var spr = Service.Invoke(e.Type);
            if (spr != null)
            {
                spr.Construct(cntr, e);
            }
            return spr;
        }

        public static T Create<T>(Canvas cntr, PnxElm e) where T : Sprite, new()
        {
            var s = new T();
            s.Construct(cntr, e);
            return s;
        }

        /// <summary>
        /// Applies the same dispatch order as CreateRootSprite, but builds each sprite inside the
        /// given container.
        /// </summary>
        public static Sprite Create(Canvas cntr, PnxElm e)
        {
            if (e.Type != null)
            {
                if (e.Type.StartsWith("Res"))
                    throw Gbl.Exception("不再支持使用 Res 命名的方式指定游戏元素！");

                if (e.Type.StartsWith("State."))
                    return Create<StateCanvas>(cntr, e);
                return Reflect(cntr, e);
            }

            switch (e.NodeName)
            {
                case "Item":
                case "Animat": return Create<Sprite>(cntr, e);
                case "Button": return Create<Button>(cntr, e);
                case "Text": return Create<TextBox>(cntr, e);
                case "Status": return Create<StateCanvas>(cntr, e);
                case "Canvas": return Create<Canvas>(cntr, e);  // xml 根节点
                case "InnRes": // Item,Animat,....
                case "OutRes":
                    if (!e.HasAttr("RK")) return Create<DataComponent>(cntr, e);
                    else break;
                default: return null;
            }
            return Create外部资源(cntr, e);
        }

        public static StateCanvas<ENUM> CreateState<ENUM>(Canvas cntr, PnxElm e)
        {
            var c = new StateCanvas<ENUM>();
            c.Construct(cntr, e);
            return c;
        }

        /// <summary>创建来源于外部共享资源的的元素，忽略 Type 只相信 RK, 但是叠加了其他属性(如果有)</summary>
        static Sprite Create外部资源(Canvas cntr, PnxElm e)
        {
            var res = cntr.Page.Res.Load<ResPnxItem>(e.Attr("RK"));
            // Instead of renaming and initialising afterwards, the child path merges this element
            // into the resource root and dispatches the merged element again.
            return Create(cntr, res.Root.Merge(e));
        }
        #endregion
        #endregion
    }
}
