/*
 * Base page that loads resources in LoadContent and sets up widgets in Initialize. LoadContent
 * first loads four fixed resources, then walks the page's LoadContent config and sends each
 * element, by node name, to the resource or sound loader. Initialize creates player info when
 * there is a player, a hidden tips dialog and, when allowed, a message icon. When the screen ends,
 * control passes to PageStarter, which also supplies Task and 启动参数1.
 */
using System;
using BelsaVo.Xna;

namespace BelsaVo.Xna.Wn
{
    /// <summary>
    /// Page基础
    /// </summary>
    public class WnPageBase : PageBase
    {
        /// <summary>
        /// 玩家信息
        /// </summary>
        public PlayerInfo PlayerInfo { get; private set; }

        public DyMessageIcon IconCanvas { get; private set; }
        /// <summary>
        /// 启动组件
        /// </summary>
        public PageStarter PageStarter;
        /// <summary>
        /// 获取任务。可能为[null]。
        /// </summary>
        public ITask Task { get { return this.PageStarter.Task; } }
        /// <summary>
        /// 获取启动参数1
        /// </summary>
        public string 启动参数1 { get { return this.PageStarter.启动参数1; } }
        /// <summary>
        /// 加载内容回调
        /// </summary>
        public override void LoadContent()
        {
            this.Page.Res.LoadPnx(RK.Dialog.DisplayBox);
            this.Page.Res.LoadPnx(RK.Dialog.Tips);
            this.Page.Res.LoadPnx(RK.Misc.阴影遮罩);
            this.Page.Res.LoadPnx(RK.Misc.任务数字);
            // A page with no LoadContent section still gets the four fixed resources above.
            if (this.Page.Config["LoadContent"] == null) return;
            foreach (PageConfigElm ELM in this.Page.Config["LoadContent"])
            {
                switch (ELM.NodeName)
                {
                    case "Layout":
                        this.Page.Res.LoadPnxLayout(随机加载(ELM.Key));
                        break;
                    case "Pnx":
                        this.Page.Res.LoadPnx(ELM.Key);
                        break;
                    case "Background":
                        this.Page.Snd.LoadBackground(ELM.Key);
                        break;
                    case "Snd":
                        this.Page.Snd.Load(ELM.Key);
                        break;
                    default:
                        // An unknown node name throws, so a misspelled config entry stops loading
                        // instead of being skipped.
                        throw Gbl.Exception();
                }
            }
        }
        /// <summary>
        /// 随机加载指定的Layout。如果Key中包含分号（;），则从多个Key中随机选取一个（没有空格）。
        /// </summary>
        private string 随机加载(string key)
        {
            // For "A;B;C", len is 3 and the part at index Gbl.Rand(3) is returned. A key with no
            // semicolon has len 1 and comes back unchanged.
            int len = key.Split(';').Length;
            if (len > 1)
            {
                return key.Split(';')[Gbl.Rand(len)];
            }
            return key;
        }
        /// <summary>
        /// 初始化
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            // PlayerInfo stays null when WnData.Player is null.
            if (WnData.Player != null)
            {
                this.PlayerInfo = Invoker.Create<PlayerInfo>(this, this.Page.GetPnxElement(RK.Misc.PlayerInfo, null));
            }
            this.Tips = Invoker.Create<WnTips>(GameForm.Screen, WnTips.DialogTips.Root);
            this.Tips.Visible = false;
            // The new DyMessageIcon is stored in IconCanvas, which stays null when icons are not
            // allowed.
            if (Wq.Wd.Dy.AllowIcon) this.IconCanvas = new DyMessageIcon();
        }
        public override void OnEndScreen()
        {
            this.PageStarter.StartNext();
        }
        /// <summary>
        /// 获取Page信息
        /// </summary>
        public override string ToString()
        {
            string s = Name + ",Type=" + Gbl.GetTypeName(this) + base.ToString();
            // A disabled page is shown with a "(Pause)" prefix.
            if (!this.Enabled) s = "(Pause)" + s;
            return s;
        }
    }
}
