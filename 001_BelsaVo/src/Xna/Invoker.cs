/*
 * Creates Sprite game elements from PnxElm nodes. Create checks the Type attribute first: Data
 * gives null, names starting with Res are rejected, State. names give a StateCanvas, and any other
 * name is resolved by reflection over AssemblyList. With no Type, the node name picks a built-in
 * sprite class. Each path builds the element with a parameterless constructor and then calls
 * Construct with the container and node.
 */
using System;
using System.Reflection;

namespace BelsaVo.Xna
{
    public class Invoker : BelsaVo.Invoker
    {
        /// <summary>
        /// Each entry is source:namespace, where {Entry} and {Calling} name loaded assemblies and
        /// any other source is a DLL file name without extension; entries are tried in order and
        /// the first that holds namespace.Type wins.
        /// </summary>
        public static string[] AssemblyList = new string[]
        {
            @"{Entry}:BelsaVo.Xna." + BelsaVo.Gbl.ProcessName,
            @"{Calling}:BelsaVo.Xna",
            @"{Calling}:BelsaVo.Xna.Wj"
        };

        public static T Create<T>(Sprite cntr, PnxElm e) where T : Sprite, new()
        {
            var rt = new T();
            rt.Construct(cntr, e);
            return rt;
        }

        public static Sprite Create(Sprite cntr, PnxElm e)
        {
            if (e.Type != null)
            {
                if (e.Type == "Data")
                    return null;

                if (e.Type.StartsWith("Res"))
                    throw BelsaVo.Gbl.Exception(
                        "不再支持使用 Res 命名的方式指定游戏元素！");

                if (e.Type.StartsWith("State."))
                    return Create<StateCanvas>(cntr, e);

                return Reflect(cntr, e);
            }

            switch (e.NodeName)
            {
                case "Item":
                case "Animat":
                    return Create<Sprite>(cntr, e);
                case "Button":
                    return Create<Button>(cntr, e);
                case "Text":
                    return Create<TextBox>(cntr, e);
                case "Status":
                    return Create<StateCanvas>(cntr, e);
                case "Canvas":
                    return Create<Canvas>(cntr, e);
                case "InnRes":
                case "OutRes":
                    // Without RK the node becomes a DataComponent, which never reports itself
                    // visible; with RK it is merged onto a referenced PNX.
                    if (!e.HasAttr("RK"))
                        return Create<DataComponent>(cntr, e);
                    else
                        return Create外部资源(cntr, e);
                default:
                    Console.WriteLine(
                        "不可识别的节点名称：" + e.NodeName);
                    return null;
            }
        }

        public static StateCanvas<ENUM> CreateState<ENUM>(Canvas cntr, PnxElm e)
        {
            var instance = new StateCanvas<ENUM>();
            instance.Construct(cntr, e);
            return instance;
        }

        static Sprite Create外部资源(Sprite cntr, PnxElm e)
        {
            var rk = e.Attr("RK");
            // Loads the PNX named by RK through the container's page resources, merges this node
            // onto its root, and runs Create again on the result.
            ResPnxItem refRes = cntr.Page.Res.Load<ResPnxItem>((ResKey)rk);

            return Create(cntr, refRes.Root.Merge(e));
        }

        public static Sprite Reflect(Sprite cntr, PnxElm e)
        {
            var type = e.Type;
            foreach (var item in AssemblyList)
            {
                var si = item.Split(':');
                var fileName = si[0];

                Assembly a;
                switch (fileName)
                {
                    case "{Entry}":
                        a = Assembly.GetEntryAssembly();
                        break;
                    case "{Calling}":
                        // GetCallingAssembly returns the assembly of the method that called
                        // Reflect, which is this assembly when Reflect is reached through Create.
                        a = Assembly.GetCallingAssembly();
                        break;
                    default:
                         a = Assembly.LoadFrom(fileName + ".dll");
                        break;
                }

                var t = a.GetType(si[1] + "." + type);
                if (t != null)
                {
                    var cons = t.GetConstructor(Type.EmptyTypes);
                    // A type found without a public parameterless constructor ends the search with
                    // null; later entries are not tried.
                    if (cons == null)
                        return null;
                    var c = (Sprite)cons.Invoke(new object[0]);
                    c.Construct(cntr, e);
                    return c;
                }
            }

            return null;
        }
    }
}
