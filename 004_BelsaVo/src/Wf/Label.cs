/*
 * A Windows Forms label that starts with MiddleLeft alignment and AutoSize on. The overrides only
 * attach DefaultValue attributes that match these constructor values, so the designer treats them
 * as defaults and writes out only changed settings.
 */
using System.ComponentModel;
using System.Drawing;

namespace BelsaVo.Wf
{
    public class Label : System.Windows.Forms.Label
    {
        [DefaultValue(ContentAlignment.MiddleLeft)]
        public override ContentAlignment TextAlign
        {
            get
            {
                return base.TextAlign;
            }
            set
            {
                base.TextAlign = value;
            }
        }

        [DefaultValue(true)]
        public override bool AutoSize
        {
            get
            {
                return base.AutoSize;
            }
            set
            {
                base.AutoSize = value;
            }
        }

        /// <summary>
        /// 对TextAlign是MiddleCenter和TopCenter的Label，因为要改变Width时控件左上点不改变，
        /// 导致文本水平移位，势必影响显示效果，因此对Label的这两个属性都采用设置初始值的形式进行了约束
        /// </summary>
        public Label()
        {
            this.TextAlign = ContentAlignment.MiddleLeft;
            this.AutoSize = true;
        }
    }
}
