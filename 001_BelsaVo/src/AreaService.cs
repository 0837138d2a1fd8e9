/*
 * Loads the area list read-only once, on first use of AreaService, and serves its elements and
 * version attribute.
 */
using System;
using System.Windows.Forms;
namespace BelsaVo
{
    public static class AreaService
    {
        static AreaService()
        {
            Root = ElmBase<GsElm.GsDoc, GsElm>.LoadAsReadOnly(GblRes.FindElm("Global.AreaList").FullPath);
        }
        public static GsElm Root { get; private set; }
        public static GsElm GetElement(string province) { return Root.Child(province); }
        public static string Version { get { return Root.Attr("Version"); } }
    }
}
