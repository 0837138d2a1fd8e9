/*
 * Binds a chapter page's background sprite and twenty level-position data components, numbered 21
 * through 40, to child elements of its layout, and defines a nested canvas that binds one level
 * entry's state widgets, sprite and text box the same way. Each InitializeItems finds children by
 * name through Elm.Child and wraps them with Invoker.Create. Nothing else shown assigns the
 * fields, so they stay null until InitializeItems runs. The constructor passes 7 to the 章节Canvas
 * base.
 */
namespace BelsaVo.Xna.Wn.StagePage
{
    /// <summary>
    /// 关卡页，组件 "章节7" 上的代码在这里运行。
    /// </summary>
    public class 章节7 : 章节Canvas, IInitializeItems
    {
        /// <summary>
        /// Bound to the child named "背景"; each field's name is its child's name with a "z" prefix.
        /// </summary>
        public Sprite z背景;
        /// <summary>
        /// The twenty position fields run from 21 to 40 with no gaps, one per level slot on this
        /// page.
        /// </summary>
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
        public DataComponent z关卡位置35;
        public DataComponent z关卡位置36;
        public DataComponent z关卡位置37;
        public DataComponent z关卡位置38;
        public DataComponent z关卡位置39;
        public DataComponent z关卡位置40;
        /// <summary>
        /// 获取组件指针。
        /// </summary>
        public void InitializeItems()
        {
            // Every lookup passes this page as the owner and a child found by its exact name
            // string. Renaming a child in the layout without changing its string here breaks that
            // lookup.
            this.z背景 = Invoker.Create<Sprite>(this, this.Elm.Child("背景"));
            // Adding or removing a level slot means changing both a field and its matching line
            // here, since nothing loops over the numbers.
            this.z关卡位置21 = Invoker.Create<DataComponent>(this, this.Elm.Child("关卡位置21"));
            this.z关卡位置22 = Invoker.Create<DataComponent>(this, this.Elm.Child("关卡位置22"));
            this.z关卡位置23 = Invoker.Create<DataComponent>(this, this.Elm.Child("关卡位置23"));
            this.z关卡位置24 = Invoker.Create<DataComponent>(this, this.Elm.Child("关卡位置24"));
            this.z关卡位置25 = Invoker.Create<DataComponent>(this, this.Elm.Child("关卡位置25"));
            this.z关卡位置26 = Invoker.Create<DataComponent>(this, this.Elm.Child("关卡位置26"));
            this.z关卡位置27 = Invoker.Create<DataComponent>(this, this.Elm.Child("关卡位置27"));
            this.z关卡位置28 = Invoker.Create<DataComponent>(this, this.Elm.Child("关卡位置28"));
            this.z关卡位置29 = Invoker.Create<DataComponent>(this, this.Elm.Child("关卡位置29"));
            this.z关卡位置30 = Invoker.Create<DataComponent>(this, this.Elm.Child("关卡位置30"));
            this.z关卡位置31 = Invoker.Create<DataComponent>(this, this.Elm.Child("关卡位置31"));
            this.z关卡位置32 = Invoker.Create<DataComponent>(this, this.Elm.Child("关卡位置32"));
            this.z关卡位置33 = Invoker.Create<DataComponent>(this, this.Elm.Child("关卡位置33"));
            this.z关卡位置34 = Invoker.Create<DataComponent>(this, this.Elm.Child("关卡位置34"));
            this.z关卡位置35 = Invoker.Create<DataComponent>(this, this.Elm.Child("关卡位置35"));
            this.z关卡位置36 = Invoker.Create<DataComponent>(this, this.Elm.Child("关卡位置36"));
            this.z关卡位置37 = Invoker.Create<DataComponent>(this, this.Elm.Child("关卡位置37"));
            this.z关卡位置38 = Invoker.Create<DataComponent>(this, this.Elm.Child("关卡位置38"));
            this.z关卡位置39 = Invoker.Create<DataComponent>(this, this.Elm.Child("关卡位置39"));
            this.z关卡位置40 = Invoker.Create<DataComponent>(this, this.Elm.Child("关卡位置40"));
        }

        /// <summary>
        /// 构造。
        /// </summary>
        public 章节7()
            : base(7)
        {

        }

        /// <summary>
        /// Canvas for a single level entry, bound by its own InitializeItems in the same name-based
        /// way as the outer page.
        /// </summary>
        public class 关卡Canvas : Canvas, IInitializeItems
        {
            public Sprite z关卡状态0;
            public Button z关卡状态1;
            public Button z关卡状态2;
            public Sprite z课程;
            public TextBox z标题;
            /// <summary>
            /// 获取组件指针。
            /// </summary>
            public void InitializeItems()
            {
                // Slot 0 of 关卡状态 is a Sprite, while slots 1 and 2 below are Buttons, so only those
                // two can be bound as buttons.
                this.z关卡状态0 = Invoker.Create<Sprite>(this, this.Elm.Child("关卡状态0"));
                this.z关卡状态1 = Invoker.Create<Button>(this, this.Elm.Child("关卡状态1"));
                this.z关卡状态2 = Invoker.Create<Button>(this, this.Elm.Child("关卡状态2"));
                this.z课程 = Invoker.Create<Sprite>(this, this.Elm.Child("课程"));
                // The text box bound from the child named "标题".
                this.z标题 = Invoker.Create<TextBox>(this, this.Elm.Child("标题"));
            }
        }
    }
}
