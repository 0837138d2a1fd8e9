/*
 * A sprite that always reports itself invisible, though setting Visible still reaches the base
 * Sprite.
 */
namespace BelsaVo.Wf.Sp
{
    public class DataComponent : Sprite
    {
        public override bool Visible
        {
            get
            {
                return false;
            }
            set
            {
                base.Visible = value;
            }
        }
    }
}
