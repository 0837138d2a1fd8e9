/*
 * Story-tree node that reads its board state from the owning Story, counts as non-standard so
 * edits always pass through it to later nodes, and raises no property-change notices.
 */
using System.Windows.Forms;

namespace BelsaVo
{
    public class StoryNode : GameNodeBase<StoryNode>
    {
        public override IBoardMisc BoardMisc
        {
            get { return ((Story)Game).BoardMisc; }
        }

        public override bool IsStandard
        {
            get { return false; }
        }

        #region Forc

        public override void OnPropertyChanged(CurrentPropertyChangedType type, XY xy)
        {
        }

        #endregion

        public NodeMisc Backward => base.Backward;

        #region 构造方法

        /// <summary>
        /// Root constructor: with no previous node, the Game has to be set here.
        /// </summary>
        public StoryNode(Story game) : base(null)
        {
            Game = game;
        }

        public StoryNode(StoryNode prev)
            : base(prev)
        {

        }

        #endregion

    }
}
