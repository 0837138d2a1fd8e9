/*
 * Keeps the text box showing the comment of a GameSequence's current node. SetGame casts the
 * course and subscribes to two events: one when the current node changes and one when a property
 * of that node changes. A null current node clears the text.
 */
using BelsaVo.Wq;

namespace BelsaVo.Xna
{
    public class CommentTextBox : TextBox, ISetCourse
    {
        GameSequence game;
        public void SetGame(BelsaVo.Wq.Course game)
        {
            // The cast throws if the course passed in is not a GameSequence.
            this.game = (GameSequence)game;
            game.CurrentChanged += this.game_CurrentChanged;
            game.CurrentPropertyChanged += this.game_CurrentPropertyChanged;
            
        }

        void game_CurrentChanged(CurrentChangedType type, GameNode old, GameNode curr)
        {
            if (curr == null)
            {
                this.Text = null;
                return;
            }
            // Comparing first avoids reassigning identical text.
            if (this.Text == curr.Comment) return;
            this.Text = curr.Comment;
        }

        void game_CurrentPropertyChanged(GameNode curr, CurrentPropertyChangedType type, XY xy)
        {
            // Only Comment property changes update the box; other property types are ignored.
            if (type == CurrentPropertyChangedType.Comment && Text != curr.Comment)
                Text = curr.Comment;
        }
    }
}
