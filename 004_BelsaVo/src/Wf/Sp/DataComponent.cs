using System.Drawing.Drawing2D;

namespace BelsaVo.Wf.Sp
{
    /// <summary>
    /// 在界面上使用的数据组件
    /// </summary>
    public class DataComponent : Sprite
    {
        /// <summary>
        /// 始终不可见
        /// </summary>
        public override bool Visible { get { return false; } set { base.Visible = value; } }
    }
    
}
