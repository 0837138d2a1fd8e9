/*
 * Creates objects by type name at run time from a set of registered assemblies. ReflectService
 * takes path:key entries and, given a short type name, tries each key as a namespace prefix.
 * ControlInvoker uses it to build WinForms controls from page configuration elements, and
 * TypeInvoker builds any type from constructor arguments.
 */
using System;
using System.Windows.Forms;
using System.Reflection;

namespace BelsaVo
{
    public class ReflectService<RESULT> : NameObjectCollection<Assembly> where RESULT:class
    {
        public ReflectService(params string[] list)
        {
            foreach (var t in list)
            {
                // Each entry is path:key, and the key serves both as the lookup name and as the
                // namespace used in Invoke. {Entry} and {Calling} select assemblies that are
                // already loaded; any other path is loaded from the path plus .dll.
                string[] ls = t.Split(':');
                string aPath = ls[0];
                string key = ls[1];
                switch (aPath)
                {
                    case "{Entry}": Add(key, Assembly.GetEntryAssembly()); continue;
                    case "{Calling}": Add(key, Assembly.GetExecutingAssembly()); continue;
                    default: Add(key, Assembly.LoadFrom(aPath + ".dll")); continue;
                }
            }
        }

        public RESULT Invoke(string typeName)
        {
            foreach(string nsName in Keys)
            {
                var type = this[nsName].GetType(nsName + "." + typeName);
                if (type == null)
                    continue;
                var info = type.GetConstructor(Type.EmptyTypes);
                // Once a matching type is found, a missing parameterless constructor or a result
                // that isn't RESULT ends the search with null instead of trying later assemblies.
                if (info == null)
                    break;
                object op = info.Invoke(null);
                if (op == null)
                    break;
                RESULT c = op as RESULT;
                if (c == null)
                    break;
                return c;
            }
            return null;
        }
    }

    public static class ControlInvoker
    {
        [BelsaVoConfig]
        public static ReflectService<Control>
            Service;

        public static Control ReflectControl(string typeName)
        {
            switch(typeName)
            {
                // Short node names are mapped to their full type names before the lookup.
                case "CC":typeName = "CombineControl"; break;
                case "DTP": typeName = "DateTimePicker"; break;
            }
            return Service.Invoke(typeName);
        }


        public static Control Reflect(PageConfigElm e, Control parent)
        {
            Control c = ReflectControl(e.NodeName);
            if (c == null)
                return null;
            c.Parent = parent;
            c.Tag = e;
            var c2 = c as IElmConstructor<PageConfigElm>;
            if (c2 != null)
                c2.Construct(e);
            else
            {
                var c3 = c as IElmConstructor;
                if (c3 != null)
                    c3.Construct(e);
            }
            // Name and Visible are set after Construct, so the values from e take effect over
            // anything Construct assigned.
            c.Name = e.Key;
            c.Visible = e.Visible;
            return c;
        }
    }

    public static class TypeInvoker
    {
        public static object Reflect(Type type, params object[] pars)
        {
            ConstructorInfo info;
            if (pars == null)
                info = type.GetConstructor(Type.EmptyTypes);
            else
            {
                Type[] _pars = new Type[pars.Length];
                for (int i = 0; i < pars.Length; i++)
                    _pars[i] = pars[i].GetType();
                // The constructor is chosen by the runtime types of the arguments; an empty params
                // array selects the parameterless one, just as null does.
                info = type.GetConstructor(_pars);
                
            }
            return info.Invoke(pars);
        }
    }
}
