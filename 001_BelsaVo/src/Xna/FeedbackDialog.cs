/*
 * Collects feedback after a problem attempt. The correct or wrong panel is shown according to the
 * game's AnswerFlags, and each of the four buttons on a panel maps to a preset sentence. That
 * sentence is sent through WpData with the problem's RID, position and flags. When the request
 * completes, the dialog invokes the callback and disposes itself.
 */
using System;
using BelsaVo.Xna;
using BelsaVo;
using BelsaVo.Wq.Wp;

namespace BelsaVo.Xna
{
    public class FeedbackDialog : GsDialog
    {

        Game game;
        Action callback;
        /// <summary>
        /// Only the exact flag "A" counts as correct; any other value, including null, shows the
        /// wrong-answer panel.
        /// </summary>
        bool Is答对 { get { return game.AnswerFlags == "A"; } }

        public static FeedbackDialog Show(Game game, Action callback)
        {
            var page = GameFormBase.Screen;
            var def = page.GetElm((ResKey)"Dialog.FeedbackDialog", null);
            var dialog = Invoker.Create<FeedbackDialog>(page, def);
            dialog.game = game;
            dialog[dialog.Is答对 ? "答对" : "答错"].Visible = true;
            dialog.callback = callback;
            return dialog;
        }

        private void FeedbackDialog_Click(Sprite obj)
        {
            // The thank-you element appears at once, before the request is sent.
            this["感谢"].Visible = true;

            string txt = null;
            if (Is答对)
            {
                switch (obj.Name)
                {
                    case "按钮A": txt = "题目本身不合理。"; break;
                    case "按钮B": txt = "我下的变化某些情况下也有可能是错的。"; break;
                    case "按钮C": txt = "我下的正解还应该有后续应对。"; break;
                    case "按钮D": txt = "这个题目太容易了，建议降低等级。"; break;
                }
            }
            else
            {
                switch (obj.Name)
                {
                    case "按钮A": txt = "题目本身不合理。"; break;
                    case "按钮B": txt = "我下的变化应该是正确的。"; break;
                    case "按钮C": txt = "电脑应该继续应对，我才会知道为什么错啊！"; break;
                    case "按钮D": txt = "这个题目太难了，应该调升等级。"; break;
                }
            }
            var wd = new WpData(Page) { 请求完成时自动关闭 = true };
            wd.Query提交错题反馈意见(game.Rk.RID, game.Position, game.AnswerFlags, txt, (PkElm rv) =>
            {
                Gbl.Call(callback);
                Dispose();
            });
        }

        public override void Construct(Sprite cntr, PnxElm e)
        {
            base.Construct(cntr, e);

            // Centres the dialog from the 背景 element's size: a 400-wide background on an 800-wide
            // screen gives x = 200.
            V2 = new System.Drawing.PointF((Scrn.Width - this["背景"].Width) / 2.0F, (Scrn.Height - this["背景"].Height) / 2.0F);

            // Click
            this["答对.按钮A"].Click += FeedbackDialog_Click;
            this["答对.按钮B"].Click += FeedbackDialog_Click;
            this["答对.按钮C"].Click += FeedbackDialog_Click;
            this["答对.按钮D"].Click += FeedbackDialog_Click;
            this["答错.按钮A"].Click += FeedbackDialog_Click;
            this["答错.按钮B"].Click += FeedbackDialog_Click;
            this["答错.按钮C"].Click += FeedbackDialog_Click;
            this["答错.按钮D"].Click += FeedbackDialog_Click;

            // Closing disposes without calling callback; only a submitted feedback reaches it.
            this["关闭"].Click += (Sprite sp) => { Dispose(); };

            ScaleTo(AlignType.中间, 0.8f, 1f, 0.3f, null);
        }
    }
}
