/*
 * Declares the game-information panel nested in Layout: a canvas with text boxes for the
 * commentary, result, white player, black player and title, each paired with a label sprite.
 * InitializeItems creates every control from the layout child of the same name. Layout then writes
 * the game info and the current move's comment into the text boxes.
 */
using BelsaVo;
using BelsaVo.Xna;

namespace BelsaVo.Xna.Wn.SgfPlayPage
{
    /// <summary>
    /// Canvas - 对局信息栏
    /// </summary>
    public partial class Layout : WnPageBase, IInitializeItems
    {
        public class 对局信息栏Canvas : Canvas, IInitializeItems
        {
            public Sprite z讲解框;
            public TextBox z讲解内容;
            public TextBox z结果;
            public Sprite z结果文本;
            public TextBox z白方;
            public Sprite z白方文本;
            public TextBox z黑方;
            public Sprite z黑方文本;
            public TextBox z标题;
            public Sprite z标题文本;

            public void InitializeItems()
            {
                z讲解框 = Invoker.Create<Sprite>(this, Elm.Child("讲解框"));
                z讲解内容 = Invoker.Create<TextBox>(this, Elm.Child("讲解内容"));
                z结果 = Invoker.Create<TextBox>(this, Elm.Child("结果"));
                z结果文本 = Invoker.Create<Sprite>(this, Elm.Child("结果文本"));
                z白方 = Invoker.Create<TextBox>(this, Elm.Child("白方"));
                z白方文本 = Invoker.Create<Sprite>(this, Elm.Child("白方文本"));
                z黑方 = Invoker.Create<TextBox>(this, Elm.Child("黑方"));
                z黑方文本 = Invoker.Create<Sprite>(this, Elm.Child("黑方文本"));
                z标题 = Invoker.Create<TextBox>(this, Elm.Child("标题"));
                z标题文本 = Invoker.Create<Sprite>(this, Elm.Child("标题文本"));
            }
        }
    }
}
