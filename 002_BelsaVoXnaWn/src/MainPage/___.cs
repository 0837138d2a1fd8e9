namespace BelsaVo.Xna.Wn.MainPage
{
    using BelsaVo;
    using BelsaVo.Board;

    /// <summary>
    /// Toolbar with background, logo, recharge and settings buttons.
    /// </summary>
    public class 工具栏 : Canvas, IInitializeItems
    {
        /// <summary>
        /// Fields are filled from child elements of the same names by InitializeItems.
        /// </summary>
        public Sprite z背景;
        public LogoWithoutBackground zLOGO;
        public Button z充值;
        public Button z设置;
        
        public void InitializeItems()
        {
            z背景 = Create<Sprite>(Elm.Child("背景"));
            zLOGO = Create<LogoWithoutBackground>(Elm.Child("LOGO"));
            z充值 = Create<Button>(Elm.Child("充值"));
            z设置 = Create<Button>(Elm.Child("设置"));
        }
    }
}
