/*
 * Gives typed access to an XML element's attributes, reading each attribute again on every call.
 * SpeakingText falls back from the element's own Text attribute to the global resource entry named
 * by RK, and gives null when neither exists. PageConfigDoc.LoadAsReadOnly only forwards to the
 * element class's loader.
 */
using System.Drawing;

namespace BelsaVo
{
    /// <summary>
    /// 页面配置（Pages\&lt;PageType&gt;.xml、讲解脚本、考级题目表、GblRes.GeneralRoot）这类普通 XML 文件中的元素。
    /// </summary>
    public class PageConfigElm : ElmBase<PageConfigElm.PageConfigDoc, PageConfigElm>
    {
        public string Charactor { get { return Attr("Charactor"); } }

        /// <summary>
        /// 讲解时显示的文字：Text 属性；没有时取 RK 所指语音资源在索引中的 Text。
        /// </summary>
        public string SpeakingText
        {
            get
            {
                if (HasAttr("Text")) return Attr("Text");
                var re = GblRes.FindElm(Attr("RK"));
                return re == null ? null : re.Text;
            }
        }

        public PointF V2 { get { return PointF("V2"); } }
        public bool Visible { get { return BoolDefTrue("Visible"); } }

        public class PageConfigDoc : DocBase
        {
            public static new PageConfigElm LoadAsReadOnly(string xmlFileName)
            {
                return PageConfigElm.LoadAsReadOnly(xmlFileName);
            }
        }
    }
}
