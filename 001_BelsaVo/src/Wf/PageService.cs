/*
 * Page service attached to a WinForms control, with a name resolved through several fallbacks, a
 * cursor and resource service made at construction, usage-frequency tracking saved when the page
 * is disposed, and factories for timers and one shared tooltip.
 */
using System;

namespace BelsaVo.Wf
{
    public class PageService : PageServiceBase
    {
        public System.Windows.Forms.Control Owner { get; set; }

        public override string Name
        {
            get
            {
                // Falls back in order to the config key, the owner control's Name, then the
                // owner's type name; Owner must be set for the last two.
                if (base.Name != null) return base.Name;
                if (Config != null)
                    return Config.Key;
                if (!string.IsNullOrEmpty(Owner.Name))
                    return Owner.Name;
                return Gbl.GetTypeName(Owner);
            }
            protected set
            {
                 base.Name = value;
            }
        }

        public PageService(System.Windows.Forms.Control owner, PageConfigElm config)
        {
            Owner = owner;
            if (config != null)
            {
                Name = config.Key;
                Config = config;
            }
            Cursor = new CursorManager(this);
            Res = new ResService(this);
        }

        #region Start

        public void Start计算使用频率()
        {
            if(!Config.BoolDefTrue("Is统计使用频率"))
                return;
            // The start tick count is stored so the Disposed handler can work out the session
            // length.
            Config.SetAttr("UseFrequenceTC", Environment.TickCount.ToString());
            Disposed += delegate
            {
                PkElm v = AppData.Config.GetOrAppendChild("UseFrequenceV");
                PkElm d = AppData.Config.GetOrAppendChild("UseFrequenceD");
                DateTime date = DateTime.Today;
                int fre = 0;
                fre = v.Int(Name);
                if (d.HasAttr(Name))
                    date = Parser.ToDateTime(d.Attr(Name));
                // 两日没用就下降2*2=4点
                int dec = Math.Min(50, (int)(DateTime.Today - date).TotalDays);
                fre = fre * (100 - dec * 2) / 100
                     + (Environment.TickCount - Config.Int("UseFrequenceTC")) / 1000;
                v.SetInt(Name, fre);
                d.SetAttr(Name, DateTime.Today.ToString(Def.DateDataTypeFormat_Short));
                v.Doc.Save();
            };
        }

        #endregion

        #region CreateTimer

        public Timer CreateTimer(int interval, Action<Timer> tick)
        {
            Timer t = new Timer(this);
            t.Tick += (s, e) => Gbl.Call(tick, (Timer)s);
            t.Interval = interval;
            return t;
        }

        #endregion

        #region GetToolTip
        ToolTip toolTip;
        public ToolTip GetToolTip()
        {
            // Created on first request and reused afterwards.
            return toolTip ??
                (toolTip = new ToolTip(this));
        }

        #endregion
    }
}
