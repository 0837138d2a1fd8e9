/*
 * Shows the player's profile in an animated dialog. The first part binds each z field to the child
 * element of the same name. The constructor builds the dialog on the screen, moves it from point v
 * to the screen center while scaling it from 0.1 to 1 over 0.6 seconds, and fills the fields from
 * WnData.Player. Closing reverses the animation toward v, then disposes the dialog and hands
 * Page.MessageUI back to the screen's DisplayBox.
 */
namespace BelsaVo.Xna.Wn.MainPage {
    using System.Drawing;
    using BelsaVo.Xna.Wn;
    
    public partial class InfoDialog : GsDialog, IInitializeItems {
        public Sprite z背景;
        public Sprite z人物框;
        public 角色StateCanvas z角色;
        public TextBox z等级;
        public TextBox z棋院;
        public TextBox z电话;
        public TextBox z邮箱;
        public TextBox zQQ;
        public Sprite z金币;
        public Sprite z钻石;
        public TextBox z钻石数量;
        public TextBox z金币数量;
        public TextBox z棋力;
        public TextBox z等级分;
        public TextBox z经验;
        public TextBox z姓名;
        public Button z关闭;
        public Button z修改资料;
        

        public enum 角色State {
            男,
            女,
        }
        public class 角色StateCanvas : StateCanvas {
            public new 角色State Status {
                get{return Parser.ToEnum<角色State>(base.Status);}
                set{base.Status = value.ToString();}
            }
        }
        public void InitializeItems() {
            this.z背景 = Invoker.Create<Sprite>(this, 	Elm.Child("背景"));
            this.z人物框 = Invoker.Create<Sprite>(this, 	Elm.Child("人物框"));
            this.z角色 = Invoker.Create<角色StateCanvas>(this, 	Elm.Child("角色"));
            this.z等级 = Invoker.Create<TextBox>(this, 	Elm.Child("等级"));
            this.z棋院 = Invoker.Create<TextBox>(this, 	Elm.Child("棋院"));
            this.z电话 = Invoker.Create<TextBox>(this, 	Elm.Child("电话"));
            this.z邮箱 = Invoker.Create<TextBox>(this, 	Elm.Child("邮箱"));
            this.zQQ = Invoker.Create<TextBox>(this, 	Elm.Child("QQ"));
            this.z金币 = Invoker.Create<Sprite>(this, 	Elm.Child("金币"));
            this.z钻石 = Invoker.Create<Sprite>(this, 	Elm.Child("钻石"));
            this.z钻石数量 = Invoker.Create<TextBox>(this, 	Elm.Child("钻石数量"));
            this.z金币数量 = Invoker.Create<TextBox>(this, 	Elm.Child("金币数量"));
            this.z棋力 = Invoker.Create<TextBox>(this, 	Elm.Child("棋力"));
            this.z等级分 = Invoker.Create<TextBox>(this, 	Elm.Child("等级分"));
            this.z经验 = Invoker.Create<TextBox>(this, 	Elm.Child("经验"));
            this.z姓名 = Invoker.Create<TextBox>(this, 	Elm.Child("姓名"));
            this.z关闭 = Invoker.Create<Button>(this, 	Elm.Child("关闭"));
            this.z修改资料 = Invoker.Create<Button>(this, 	Elm.Child("修改资料"));
        }
    }
    
    
    
    public partial class InfoDialog : GsDialog {

        /// <summary>
        /// The point the dialog grows from, kept so 关闭 can shrink it back there.
        /// </summary>
        private PointF v2 { get; set; }

        public InfoDialog(PointF v) {
            Page.Res.LoadPnx(RK.MainPage.InfoDialog);
            this.Construct(GameForm.Screen, GameForm.Screen.GetElm(RK.MainPage.InfoDialog));
            v2 = v;
            float time = 0.6f;
            // The target centers the dialog: half of the screen size minus the dialog size on each
            // axis.
            this.Move(v2, new PointF((GameForm.Screen.Width - this.Width) / 2, (GameForm.Screen.Height - this.Height) / 2), time, null);
            // SupportUI is set only when the opening scale finishes.
            this.ScaleTo(0.1f, 1, time, () => {
                this.SupportUI = true;
            });
            z关闭.Click += a => {
                关闭();
            };
            // The dialog closes before the profile form opens modally.
            z修改资料.Click += a => {
                关闭();
                new BelsaVo.Wf.完善资料Form(Page.Owner).ShowDialog();
            };
            zQQ.Text = "ＱＱ：" + WnData.Player.User.QQ;
            z等级.Text = "Lv " + WnData.Player.等级;
            z等级分.Text = "等级分：" + WnData.Player.等级分;
            z电话.Text = "电话：" + WnData.Player.User.电话;
            z金币数量.Text = WnData.Player.金币 + "";
            // Shows current experience over the amount DzData.等级Need经验Table lists for the player's
            // current level.
            z经验.Text = "经验：" + WnData.Player.经验 + " / " + DzData.等级Need经验Table[WnData.Player.等级];
            z棋力.Text = "棋力：" + WnData.Player.棋力;
            z棋院.Text = "棋院：" + WnData.Player.User.所属棋院.名称;
            z姓名.Text = WnData.Player.User.Name;
            z邮箱.Text = "邮箱：" + WnData.Player.User.邮箱;
            z钻石数量.Text = WnData.Player.钻石 + "";
            z角色.Status = WnData.Player.User.IsMale ? 角色State.男 : 角色State.女;
        }
        private void 关闭() {
            float time = 0.6f;
            this.MoveTo(v2, time, null);
            // Uses the same 0.6 seconds as opening; the dispose and the MessageUI handback wait
            // for the shrink to finish.
            this.ScaleTo(0, time, () => {
                this.Dispose();
                Page.MessageUI = GameForm.Screen.DisplayBox;
            });
        }
    }
}
