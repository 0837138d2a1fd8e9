/*
 * Binds named children of a UI element tree to typed fields. InitializeItems looks up each child
 * of Elm by exact name, wraps it through Invoker.Create as a Sprite, DataComponent, Button or
 * TextBox with this as owner, and stores it on the matching field. The outer class passes 3 to its
 * base constructor and binds one background sprite plus sixteen DataComponent children numbered 35
 * to 50. The nested 关卡Canvas binds its five children the same way. Fields stay null until
 * InitializeItems runs, so code reading them must run after it.
 */
namespace BelsaVo.Xna.Wn.StagePage
{
    public class 章节3 : 章节Canvas, IInitializeItems
    {
        public Sprite z章节3背景;
        /// <summary>
        /// Each of the sixteen fields from 关卡位置35 to 关卡位置50 is bound to the child whose name
        /// matches its suffix without the leading z.
        /// </summary>
        public DataComponent z关卡位置35;
        public DataComponent z关卡位置36;
        public DataComponent z关卡位置37;
        public DataComponent z关卡位置38;
        public DataComponent z关卡位置39;
        public DataComponent z关卡位置40;
        public DataComponent z关卡位置41;
        public DataComponent z关卡位置42;
        public DataComponent z关卡位置43;
        public DataComponent z关卡位置44;
        public DataComponent z关卡位置45;
        public DataComponent z关卡位置46;
        public DataComponent z关卡位置47;
        public DataComponent z关卡位置48;
        public DataComponent z关卡位置49;
        public DataComponent z关卡位置50;
        public void InitializeItems()
        {
            // Each string literal must match the child element's name exactly, so renaming a child
            // in the element tree means changing its string here as well.
            z章节3背景 = Invoker.Create<Sprite>(this, Elm.Child("章节3背景"));
            z关卡位置35 = Invoker.Create<DataComponent>(this, Elm.Child("关卡位置35"));
            z关卡位置36 = Invoker.Create<DataComponent>(this, Elm.Child("关卡位置36"));
            z关卡位置37 = Invoker.Create<DataComponent>(this, Elm.Child("关卡位置37"));
            z关卡位置38 = Invoker.Create<DataComponent>(this, Elm.Child("关卡位置38"));
            z关卡位置39 = Invoker.Create<DataComponent>(this, Elm.Child("关卡位置39"));
            z关卡位置40 = Invoker.Create<DataComponent>(this, Elm.Child("关卡位置40"));
            z关卡位置41 = Invoker.Create<DataComponent>(this, Elm.Child("关卡位置41"));
            z关卡位置42 = Invoker.Create<DataComponent>(this, Elm.Child("关卡位置42"));
            z关卡位置43 = Invoker.Create<DataComponent>(this, Elm.Child("关卡位置43"));
            z关卡位置44 = Invoker.Create<DataComponent>(this, Elm.Child("关卡位置44"));
            z关卡位置45 = Invoker.Create<DataComponent>(this, Elm.Child("关卡位置45"));
            z关卡位置46 = Invoker.Create<DataComponent>(this, Elm.Child("关卡位置46"));
            z关卡位置47 = Invoker.Create<DataComponent>(this, Elm.Child("关卡位置47"));
            z关卡位置48 = Invoker.Create<DataComponent>(this, Elm.Child("关卡位置48"));
            z关卡位置49 = Invoker.Create<DataComponent>(this, Elm.Child("关卡位置49"));
            z关卡位置50 = Invoker.Create<DataComponent>(this, Elm.Child("关卡位置50"));
        }
        /// <summary>
        /// Passes the fixed value 3 to the 章节Canvas constructor.
        /// </summary>
        public 章节3() : base(3) { }
        

        /// <summary>
        /// Nested canvas that binds two Sprites, two Buttons and one TextBox by name, following the
        /// same pattern as the outer class.
        /// </summary>
        public class 关卡Canvas : Canvas, IInitializeItems
        {
            public Sprite z关卡状态0;
            public Button z关卡状态1;
            public Button z关卡状态2;
            public Sprite z课程;
            public TextBox z标题;
            public void InitializeItems()
            {
                z关卡状态0 = Invoker.Create<Sprite>(this, Elm.Child("关卡状态0"));
                z关卡状态1 = Invoker.Create<Button>(this, Elm.Child("关卡状态1"));
                z关卡状态2 = Invoker.Create<Button>(this, Elm.Child("关卡状态2"));
                z课程 = Invoker.Create<Sprite>(this, Elm.Child("课程"));
                z标题 = Invoker.Create<TextBox>(this, Elm.Child("标题"));
            }
        }
    }
}
