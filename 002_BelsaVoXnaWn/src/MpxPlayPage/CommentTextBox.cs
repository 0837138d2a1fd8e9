/*
 * Mirrors the course's node comments into Text. SetGame subscribes to two course events, and each
 * handler copies a non-empty Comment that differs from the current Text.
 */
using BelsaVo.Wq;

namespace BelsaVo.Xna.Wn.MpxPlayPage {
    public class CommentTextBox : TextBox, ISetCourse {
        #region ISetCourse 成员

        public void SetGame(Course game) {
            game.CurrentChanged += game_CurrentChanged;
            game.CurrentPropertyChanged += game_CurrentPropertyChanged;
        }

        private void game_CurrentChanged(CurrentChangedType type, GameNode old, GameNode curr) {
            // A null or empty comment leaves the previous text showing.
            if(Text != curr.Comment && !string.IsNullOrEmpty(curr.Comment))
                Text = curr.Comment;
        }

        private void game_CurrentPropertyChanged(GameNode node, CurrentPropertyChangedType type, XY xy) {
            if(type == CurrentPropertyChangedType.Comment)
                if(Text != node.Comment && !string.IsNullOrEmpty(node.Comment))
                    Text = node.Comment;
        }

        #endregion
    }
}
