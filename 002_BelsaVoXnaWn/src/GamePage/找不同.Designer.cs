using System;
using BelsaVo;
using BelsaVo.Wq;
using BelsaVo.Wq.Wp;
using BelsaVo.Wq.Wd;
namespace BelsaVo.Xna.Wn.GamePage
{
    public partial class 找不同
    {
        public class 时间框Canvas : Canvas, IInitializeItems
        {
            public Sprite z背景;
            public Sprite z时间条;
            public Sprite z白条;
            public Sprite z钟;
            public void InitializeItems()
            {
                z背景 = Invoker.Create<Sprite>(this, Elm.Child("背景"));
                z时间条 = Invoker.Create<Sprite>(this, Elm.Child("时间条"));
                z白条 = Invoker.Create<Sprite>(this, Elm.Child("白条"));
                z钟 = Invoker.Create<Sprite>(this, Elm.Child("钟"));
            }
        }
        public Sprite z背景;
        public Sprite z总得分;
        public TextBox z得分;
        public Sprite z规则框;
        public Sprite z游戏规则;
        public Button z继续;
        public Button z暂停;
        public Button z开始;
        public Sprite z当前关;
        public TextBox z关卡;
        public Button z退出;
        public CourseBoardComponent zBoard2;
        public CourseBoardComponent zBoard1;
        public Sprite z原图;
        public Sprite z还有不同;
        public TextBox z不同;
        public Sprite z遮挡;
        public 时间框Canvas z时间框;
        public void InitializeItems()
        {
            z背景 = Invoker.Create<Sprite>(this, Elm.Child("背景"));
            z总得分 = Invoker.Create<Sprite>(this, Elm.Child("总得分"));
            z得分 = Invoker.Create<TextBox>(this, Elm.Child("得分"));
            z规则框 = Invoker.Create<Sprite>(this, Elm.Child("规则框"));
            z游戏规则 = Invoker.Create<Sprite>(this, Elm.Child("游戏规则"));
            z继续 = Invoker.Create<Button>(this, Elm.Child("继续"));
            z暂停 = Invoker.Create<Button>(this, Elm.Child("暂停"));
            z开始 = Invoker.Create<Button>(this, Elm.Child("开始"));
            z当前关 = Invoker.Create<Sprite>(this, Elm.Child("当前关"));
            z关卡 = Invoker.Create<TextBox>(this, Elm.Child("关卡"));
            z退出 = Invoker.Create<Button>(this, Elm.Child("退出"));
            zBoard2 = Invoker.Create<CourseBoardComponent>(this, Elm.Child("Board2"));
            zBoard1 = Invoker.Create<CourseBoardComponent>(this, Elm.Child("Board1"));
            z原图 = Invoker.Create<Sprite>(this, Elm.Child("原图"));
            z还有不同 = Invoker.Create<Sprite>(this, Elm.Child("还有不同"));
            z不同 = Invoker.Create<TextBox>(this, Elm.Child("不同"));
            z遮挡 = Invoker.Create<Sprite>(this, Elm.Child("遮挡"));
            z时间框 = Invoker.Create<时间框Canvas>(this, Elm.Child("时间框"));
        }
        private static System.Action<Sprite> me;
    }
}
