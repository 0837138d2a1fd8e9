/*
 * Binds the second chapter's map to its layout. The constructor passes section 2 to the base
 * class, and InitializeItems looks up the background sprite and seventeen marker components,
 * 关卡位置18 to 关卡位置34, by child name. The base class's Construct later copies a marker's position and
 * scale onto each level card, so every level-1 task of this chapter needs a MainLv between 18 and
 * 34. The nested 关卡Canvas is the per-level card, and the base class shows one of its three state
 * children.
 */
using System.Linq.Expressions;

namespace BelsaVo.Xna.Wn.StagePage
{
     public class 章节2 : 章节Canvas, IInitializeItems
    {
    public Sprite z章节2背景;
    public DataComponent z关卡位置18;
    public DataComponent z关卡位置19;
    public DataComponent z关卡位置20;
    public DataComponent z关卡位置21;
    public DataComponent z关卡位置22;
    public DataComponent z关卡位置23;
    public DataComponent z关卡位置24;
    public DataComponent z关卡位置25;
    public DataComponent z关卡位置26;
    public DataComponent z关卡位置27;
    public DataComponent z关卡位置28;
    public DataComponent z关卡位置29;
    public DataComponent z关卡位置30;
    public DataComponent z关卡位置31;
    public DataComponent z关卡位置32;
    public DataComponent z关卡位置33;
    public DataComponent z关卡位置34;

    public void InitializeItems()
    {
        // Each field is read from the layout child whose name is the field name without its z
        // prefix.
        z章节2背景 = Invoker.Create<Sprite>(this, Elm.Child("章节2背景"));
        z关卡位置18 = Invoker.Create<DataComponent>(this, Elm.Child("关卡位置18"));
        z关卡位置19 = Invoker.Create<DataComponent>(this, Elm.Child("关卡位置19"));
        z关卡位置20 = Invoker.Create<DataComponent>(this, Elm.Child("关卡位置20"));
        z关卡位置21 = Invoker.Create<DataComponent>(this, Elm.Child("关卡位置21"));
        z关卡位置22 = Invoker.Create<DataComponent>(this, Elm.Child("关卡位置22"));
        z关卡位置23 = Invoker.Create<DataComponent>(this, Elm.Child("关卡位置23"));
        z关卡位置24 = Invoker.Create<DataComponent>(this, Elm.Child("关卡位置24"));
        z关卡位置25 = Invoker.Create<DataComponent>(this, Elm.Child("关卡位置25"));
        z关卡位置26 = Invoker.Create<DataComponent>(this, Elm.Child("关卡位置26"));
        z关卡位置27 = Invoker.Create<DataComponent>(this, Elm.Child("关卡位置27"));
        z关卡位置28 = Invoker.Create<DataComponent>(this, Elm.Child("关卡位置28"));
        z关卡位置29 = Invoker.Create<DataComponent>(this, Elm.Child("关卡位置29"));
        z关卡位置30 = Invoker.Create<DataComponent>(this, Elm.Child("关卡位置30"));
        z关卡位置31 = Invoker.Create<DataComponent>(this, Elm.Child("关卡位置31"));
        z关卡位置32 = Invoker.Create<DataComponent>(this, Elm.Child("关卡位置32"));
        z关卡位置33 = Invoker.Create<DataComponent>(this, Elm.Child("关卡位置33"));
        z关卡位置34 = Invoker.Create<DataComponent>(this, Elm.Child("关卡位置34"));
    }


    /// <summary>
    /// Section 2 makes the base class keep only tasks whose 章节 value is 2, and use the 章节2 level
    /// template.
    /// </summary>
    public 章节2() : base(2) 
    { 
    }

        /// <summary>
        /// Template for one level card, created once per level-1 task. 关卡状态2 (done) and 关卡状态1
        /// (open) are buttons, 关卡状态0 (locked) is a plain sprite, and 标题 receives the task's 课程
        /// text.
        /// </summary>
        public class 关卡Canvas : Canvas, IInitializeItems
        {
        public Button z关卡状态2;
        public Button z关卡状态1;
        public Sprite z关卡状态0;
        public Sprite z课程;
        public TextBox z标题;

        public void InitializeItems()
        {
            z关卡状态2 = Invoker.Create<Button>(this, Elm.Child("关卡状态2"));
            z关卡状态1 = Invoker.Create<Button>(this, Elm.Child("关卡状态1"));
            z关卡状态0 = Invoker.Create<Sprite>(this, Elm.Child("关卡状态0"));
            z课程 = Invoker.Create<Sprite>(this, Elm.Child("课程"));
            z标题 = Invoker.Create<TextBox>(this, Elm.Child("标题"));
        }
        }

    }
}
