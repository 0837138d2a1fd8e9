/*
 * Hosts one mini-game page: after base initialization it hides DisplayBox and creates the game
 * canvas matching 启动参数1, and creates none for any other value. The cursor is shown again when the
 * screen ends.
 */
namespace BelsaVo.Xna.Wn.GamePage {
    using BelsaVo.Xna.Wn;

    internal class GamesPage : WnPageBase {
        public override void LoadContent() {
            Page.Res.LoadPnx(RK.WqMisc.Capture1);
        }
        public GamesPage() {

        }
        public override void Initialize() {
            base.Initialize();
            DisplayBox.Visible = false;
            switch (启动参数1) {
                case "找不同":
                    Invoker.Create<找不同>(this, GetElm(RK.GamesPage.找不同));
                    break;
                case "打地鼠":
                    Invoker.Create<打地鼠>(this, GetElm(RK.GamesPage.打地鼠));
                    break;
            }
        }
        public override void OnEndScreen() {
            base.OnEndScreen();
            Wf.CursorManager.Show();
        }
    }
}
