/*
 * Builds the main page toolbar from its element: a background, a logo, and top-up and settings
 * buttons, each created by Invoker from the child element of the same name.
 */
namespace BelsaVo.Xna.Wn.MainPage
{

    public class 工具栏 : Canvas, IInitializeItems
    {
        public Sprite z背景;
        public LogoWithoutBackground zLOGO;
        public Button z充值;
        public Button z设置;
        
        public void InitializeItems()
        {
            z背景 = Invoker.Create<Sprite>(this, Elm.Child("背景"));
            zLOGO = Invoker.Create<LogoWithoutBackground>(this, Elm.Child("LOGO"));
            z充值 = Invoker.Create<Button>(this, Elm.Child("充值"));
            z设置 = Invoker.Create<Button>(this, Elm.Child("设置"));
        }
    }
}
