namespace BelsaVo.Xna.Wn.GamePage {
    /// <summary>
    /// Whack-a-mole board: while 隐藏鼠标 is set the system cursor is hidden over the board, so only
    /// the hammer shows; leaving the board shows it again.
    /// </summary>
    public class GameBoard : CourseBoardComponent {
        public bool 隐藏鼠标 = true;
        bool hidden;

        public override void OnMouseEnter() {
            base.OnMouseEnter();
            if (!隐藏鼠标 || hidden) return;
            hidden = true;
            Cursor.Hide();
        }

        public override void OnMouseLeave() {
            base.OnMouseLeave();
            if (!hidden) return;
            hidden = false;
            Cursor.Show();
        }
    }
}
