namespace BelsaVo.Xna
{
    /// <summary>
    /// 数据部件，属于非可视类的游戏元素，比如声音播放组件
    /// </summary>
    /// <seealso cref="BelsaVo.Sprite" />
    public class DataComponent : Sprite
    {
        /// <summary>
        /// 获取或设置一个值，该值指示此游戏元素是否可见。
        /// </summary>
        public override bool Visible
        {
            // Always reports invisible; the setter still stores the value in the base.
            get { return false; }
            set { base.Visible = value; }
        }
    }
}
