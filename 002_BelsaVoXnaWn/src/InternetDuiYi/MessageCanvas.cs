/*
 * Shows a line of match information in the 对局信息 text box and hides itself five seconds later with
 * a half-second fade. Each Display call cancels any running fade and restarts the countdown, and
 * Update creates at most one fade per countdown.
 */
namespace BelsaVo.Xna.Wn.InternetDuiYi
{
    using BelsaVo;

    public class MessageCanvas : Canvas, IDisplayBox
    {
        private TextBox tb信息框
        {
            get
            {
                return this["对局信息"] as TextBox;
            }
        }

        private Display渐显Manager manager;

        private void 透明隐藏控件(string msg)
        {
            // Dropping the fade manager and restoring full opacity lets a new message cut off a
            // fade that is already in progress.
            Managements.RemoveAll(a => a is Display渐显Manager);
            manager = null;
            this.Visible = true;
            this.Opacity = 1;
            tb信息框.Text = msg;
            elapsed = 5;
        }

        private float elapsed = 5; // 5 秒钟之后隐藏
        public override void Update()
        {
            base.Update();
            elapsed -= ElapsedGameSeconds;
            // The null check stops a new fade from being created on every frame after the timer
            // runs out.
            if (elapsed <= 0 && manager == null)
            {
                manager = new Display渐显Manager(this, Display渐显Type.透明渐隐, 0.5f, () => this.Visible = false);
            }
        }
        
        public void Display(string msg)
        {
            透明隐藏控件(msg);
        }

        public void DisplayOK(string msg)
        {
            透明隐藏控件(msg);
        }

        public void DisplayError(string msg)
        {
            透明隐藏控件(msg);
        }
    }
}
