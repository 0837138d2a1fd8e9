/*
 * Exposes named resource handles as static read-only properties, grouped into nested static
 * classes under R, so calling code writes a path such as R.Effect.Ef04MouseClick instead of a raw
 * key string. Every getter does the same single step: it calls ResItem.Create with a generic type
 * argument equal to the property's declared type and a key built from the nested class name, a
 * dot, and the property name. No fields are declared anywhere, so these classes hold no state and
 * need no call order or initialization before use. Each read of a property runs Create again, and
 * any loading, reuse or error handling is left to ResItem.Create.
 */
using BelsaVo;

namespace BelsaVo.Xna.Wn
{
    /// <summary>
    /// Serves as the outer container for the groups. It declares no members of its own, so every
    /// handle is reached through the type name, as in R.Dialog.Tips, and no instance of R is ever
    /// needed.
    /// </summary>
    public class R
    {
        /// <summary>
        /// The only group that mixes handle types: AreaList is typed ResXmlItem, and the other five
        /// entries are ResBmpItem. Every key here starts with "Global.".
        /// </summary>
        public static class Global
        {
            /// <summary>
            /// AreaList is the only property in this file typed ResXmlItem, so this is the single
            /// place Create is called with that type argument.
            /// </summary>
            public static ResXmlItem AreaList
            {
                get
                {
                    // The value Create returns must convert to the declared ResXmlItem, or the
                    // getter would not compile. The key "Global.AreaList" is a plain string that
                    // the compiler never checks against the property name, so renaming the
                    // property leaves the key unchanged and the two can drift apart without any
                    // compile error.
                    return ResItem.Create<ResXmlItem>("Global.AreaList");
                }
            }
            /// <summary>
            /// Chinese identifiers are legal C# names, and the key repeats the exact characters
            /// after the "Global." prefix. Whatever matching Create does on that string works on
            /// these characters, so a look-alike character in the key would not be caught here.
            /// </summary>
            public static ResBmpItem 丹朱棋艺教室
            {
                get
                {
                    return ResItem.Create<ResBmpItem>("Global.丹朱棋艺教室");
                }
            }
            public static ResBmpItem 丹朱围棋教室
            {
                get
                {
                    return ResItem.Create<ResBmpItem>("Global.丹朱围棋教室");
                }
            }
            public static ResBmpItem 丹朱象棋教室
            {
                get
                {
                    return ResItem.Create<ResBmpItem>("Global.丹朱象棋教室");
                }
            }
            public static ResBmpItem 丹朱介绍
            {
                get
                {
                    return ResItem.Create<ResBmpItem>("Global.丹朱介绍");
                }
            }
            /// <summary>
            /// There is no backing field, so two reads of Loading make two Create calls with
            /// "Global.Loading". Whether both reads give back the same object depends only on
            /// ResItem.Create.
            /// </summary>
            public static ResBmpItem Loading
            {
                get
                {
                    return ResItem.Create<ResBmpItem>("Global.Loading");
                }
            }
        }
        /// <summary>
        /// Every entry here is a ResSndItem, the same type that the Effect group uses. In this file
        /// the two groups differ only in their key prefix, "BackgroundMusic." versus "Effect.", and
        /// in which names they declare.
        /// </summary>
        public static class BackgroundMusic
        {
            public static ResSndItem Introduce
            {
                get
                {
                    // Shows the common pattern: the group name, a dot, and the property name give
                    // "BackgroundMusic.Introduce". MiscPage declares a property with the same
                    // name, but its key and type argument differ, so the two never meet.
                    return ResItem.Create<ResSndItem>("BackgroundMusic.Introduce");
                }
            }
            public static ResSndItem Question
            {
                get
                {
                    return ResItem.Create<ResSndItem>("BackgroundMusic.Question");
                }
            }
            public static ResSndItem Main
            {
                get
                {
                    return ResItem.Create<ResSndItem>("BackgroundMusic.Main");
                }
            }
            /// <summary>
            /// NetDuiyi2 is declared before NetDuiyi1. Declaration order has no effect here,
            /// because each getter passes only its own literal key and nothing in this file lists
            /// or counts the properties.
            /// </summary>
            public static ResSndItem NetDuiyi2
            {
                get
                {
                    return ResItem.Create<ResSndItem>("BackgroundMusic.NetDuiyi2");
                }
            }
            public static ResSndItem NetDuiyi1
            {
                get
                {
                    return ResItem.Create<ResSndItem>("BackgroundMusic.NetDuiyi1");
                }
            }
            public static ResSndItem Emotion
            {
                get
                {
                    return ResItem.Create<ResSndItem>("BackgroundMusic.Emotion");
                }
            }
            public static ResSndItem Course
            {
                get
                {
                    return ResItem.Create<ResSndItem>("BackgroundMusic.Course");
                }
            }
            public static ResSndItem History
            {
                get
                {
                    return ResItem.Create<ResSndItem>("BackgroundMusic.History");
                }
            }
            public static ResSndItem Tao
            {
                get
                {
                    return ResItem.Create<ResSndItem>("BackgroundMusic.Tao");
                }
            }
        }
        /// <summary>
        /// Every entry is a ResPnxItem. The group has numbered families (Teacher, PlayerB, PlayerG)
        /// alongside single entries such as Cat, Rat and Evvito.
        /// </summary>
        public static class Character
        {
            /// <summary>
            /// Each number is its own property with its own literal key; for example, Teacher3
            /// passes "Character.Teacher3". There is no indexer or method that takes a number, so
            /// calling code that picks a teacher from a runtime value has to choose among these
            /// properties itself.
            /// </summary>
            public static ResPnxItem Teacher1
            {
                get
                {
                    return ResItem.Create<ResPnxItem>("Character.Teacher1");
                }
            }
            public static ResPnxItem Teacher2
            {
                get
                {
                    return ResItem.Create<ResPnxItem>("Character.Teacher2");
                }
            }
            public static ResPnxItem Teacher3
            {
                get
                {
                    return ResItem.Create<ResPnxItem>("Character.Teacher3");
                }
            }
            public static ResPnxItem Teacher4
            {
                get
                {
                    return ResItem.Create<ResPnxItem>("Character.Teacher4");
                }
            }
            public static ResPnxItem Teacher5
            {
                get
                {
                    return ResItem.Create<ResPnxItem>("Character.Teacher5");
                }
            }
            public static ResPnxItem Teacher6
            {
                get
                {
                    return ResItem.Create<ResPnxItem>("Character.Teacher6");
                }
            }
            public static ResPnxItem Cat
            {
                get
                {
                    return ResItem.Create<ResPnxItem>("Character.Cat");
                }
            }
            public static ResPnxItem Rat
            {
                get
                {
                    return ResItem.Create<ResPnxItem>("Character.Rat");
                }
            }
            public static ResPnxItem Evvito
            {
                get
                {
                    return ResItem.Create<ResPnxItem>("Character.Evvito");
                }
            }
            /// <summary>
            /// The PlayerB and PlayerG families both run from 1 to 6, and their keys differ only in
            /// the B or G letter. For example, PlayerB4 passes "Character.PlayerB4" and PlayerG4
            /// passes "Character.PlayerG4".
            /// </summary>
            public static ResPnxItem PlayerB1
            {
                get
                {
                    return ResItem.Create<ResPnxItem>("Character.PlayerB1");
                }
            }
            public static ResPnxItem PlayerB2
            {
                get
                {
                    return ResItem.Create<ResPnxItem>("Character.PlayerB2");
                }
            }
            public static ResPnxItem PlayerB3
            {
                get
                {
                    return ResItem.Create<ResPnxItem>("Character.PlayerB3");
                }
            }
            public static ResPnxItem PlayerB4
            {
                get
                {
                    return ResItem.Create<ResPnxItem>("Character.PlayerB4");
                }
            }
            public static ResPnxItem PlayerB5
            {
                get
                {
                    return ResItem.Create<ResPnxItem>("Character.PlayerB5");
                }
            }
            public static ResPnxItem PlayerB6
            {
                get
                {
                    return ResItem.Create<ResPnxItem>("Character.PlayerB6");
                }
            }
            /// <summary>
            /// A copy-paste slip that keeps the B in a G property's key would still compile and
            /// would hand out the wrong handle, so the letter in each key should be checked against
            /// the property name.
            /// </summary>
            public static ResPnxItem PlayerG1
            {
                get
                {
                    return ResItem.Create<ResPnxItem>("Character.PlayerG1");
                }
            }
            public static ResPnxItem PlayerG2
            {
                get
                {
                    return ResItem.Create<ResPnxItem>("Character.PlayerG2");
                }
            }
            public static ResPnxItem PlayerG3
            {
                get
                {
                    return ResItem.Create<ResPnxItem>("Character.PlayerG3");
                }
            }
            public static ResPnxItem PlayerG4
            {
                get
                {
                    return ResItem.Create<ResPnxItem>("Character.PlayerG4");
                }
            }
            public static ResPnxItem PlayerG5
            {
                get
                {
                    return ResItem.Create<ResPnxItem>("Character.PlayerG5");
                }
            }
            public static ResPnxItem PlayerG6
            {
                get
                {
                    return ResItem.Create<ResPnxItem>("Character.PlayerG6");
                }
            }
        }
        /// <summary>
        /// All entries are ResPnxItem, with Latin and Chinese names side by side under the
        /// "MainPage." prefix.
        /// </summary>
        public static class MainPage
        {
            /// <summary>
            /// StagePage also declares a property named Layout. C# allows this because the names
            /// sit in different nested classes, and the keys stay distinct because the class name
            /// is part of the string: "MainPage.Layout" versus "StagePage.Layout".
            /// </summary>
            public static ResPnxItem Layout
            {
                get
                {
                    return ResItem.Create<ResPnxItem>("MainPage.Layout");
                }
            }
            /// <summary>
            /// The key is the prefix plus the Chinese name unchanged, "MainPage.建筑". No translation
            /// or encoding step happens in this getter.
            /// </summary>
            public static ResPnxItem 建筑
            {
                get
                {
                    return ResItem.Create<ResPnxItem>("MainPage.建筑");
                }
            }
            public static ResPnxItem 工具栏
            {
                get
                {
                    return ResItem.Create<ResPnxItem>("MainPage.工具栏");
                }
            }
            /// <summary>
            /// The dialog-like entries in this group carry the "MainPage." prefix. They are
            /// separate keys from the entries in the Dialog group, even though some of the names
            /// look alike.
            /// </summary>
            public static ResPnxItem TaskDialog
            {
                get
                {
                    return ResItem.Create<ResPnxItem>("MainPage.TaskDialog");
                }
            }
            public static ResPnxItem InfoDialog
            {
                get
                {
                    return ResItem.Create<ResPnxItem>("MainPage.InfoDialog");
                }
            }
            public static ResPnxItem DyMessageIcon
            {
                get
                {
                    return ResItem.Create<ResPnxItem>("MainPage.DyMessageIcon");
                }
            }
            public static ResPnxItem FupanDialog
            {
                get
                {
                    return ResItem.Create<ResPnxItem>("MainPage.FupanDialog");
                }
            }
            public static ResPnxItem JJCDialog
            {
                get
                {
                    return ResItem.Create<ResPnxItem>("MainPage.JJCDialog");
                }
            }
            public static ResPnxItem OnlineClassDialog
            {
                get
                {
                    return ResItem.Create<ResPnxItem>("MainPage.OnlineClassDialog");
                }
            }
        }
        /// <summary>
        /// All entries are ResPnxItem: a Layout, one Chinese-named entry, and a numbered run 章节1
        /// through 章节11, all with the "StagePage." prefix.
        /// </summary>
        public static class StagePage
        {
            public static ResPnxItem Layout
            {
                get
                {
                    return ResItem.Create<ResPnxItem>("StagePage.Layout");
                }
            }
            public static ResPnxItem 关卡信息框
            {
                get
                {
                    return ResItem.Create<ResPnxItem>("StagePage.关卡信息框");
                }
            }
            /// <summary>
            /// Each chapter number is written out in its own literal. For example, 章节10 passes
            /// "StagePage.章节10". Adding a further chapter means adding another property with its
            /// own matching string, because nothing here builds keys from a counter.
            /// </summary>
            public static ResPnxItem 章节1
            {
                get
                {
                    return ResItem.Create<ResPnxItem>("StagePage.章节1");
                }
            }
            public static ResPnxItem 章节2
            {
                get
                {
                    return ResItem.Create<ResPnxItem>("StagePage.章节2");
                }
            }
            public static ResPnxItem 章节3
            {
                get
                {
                    return ResItem.Create<ResPnxItem>("StagePage.章节3");
                }
            }
            public static ResPnxItem 章节4
            {
                get
                {
                    return ResItem.Create<ResPnxItem>("StagePage.章节4");
                }
            }
            public static ResPnxItem 章节5
            {
                get
                {
                    return ResItem.Create<ResPnxItem>("StagePage.章节5");
                }
            }
            public static ResPnxItem 章节6
            {
                get
                {
                    return ResItem.Create<ResPnxItem>("StagePage.章节6");
                }
            }
            public static ResPnxItem 章节7
            {
                get
                {
                    return ResItem.Create<ResPnxItem>("StagePage.章节7");
                }
            }
            public static ResPnxItem 章节8
            {
                get
                {
                    return ResItem.Create<ResPnxItem>("StagePage.章节8");
                }
            }
            public static ResPnxItem 章节9
            {
                get
                {
                    return ResItem.Create<ResPnxItem>("StagePage.章节9");
                }
            }
            public static ResPnxItem 章节10
            {
                get
                {
                    return ResItem.Create<ResPnxItem>("StagePage.章节10");
                }
            }
            public static ResPnxItem 章节11
            {
                get
                {
                    return ResItem.Create<ResPnxItem>("StagePage.章节11");
                }
            }
        }
        /// <summary>
        /// Every entry is a ResSndItem. Each name is "Ef", then a two-digit number, then a label,
        /// and the key carries the whole name, number included.
        /// </summary>
        public static class Effect
        {
            /// <summary>
            /// Ef01Capture passes "Effect.Ef01Capture". The number is only text inside the key and
            /// is never parsed. Changing the number in a property name alone does not change what
            /// Create receives; the literal has to be edited too.
            /// </summary>
            public static ResSndItem Ef01Capture
            {
                get
                {
                    return ResItem.Create<ResSndItem>("Effect.Ef01Capture");
                }
            }
            public static ResSndItem Ef02Capture1
            {
                get
                {
                    return ResItem.Create<ResSndItem>("Effect.Ef02Capture1");
                }
            }
            public static ResSndItem Ef03Capture2
            {
                get
                {
                    return ResItem.Create<ResSndItem>("Effect.Ef03Capture2");
                }
            }
            public static ResSndItem Ef04MouseClick
            {
                get
                {
                    return ResItem.Create<ResSndItem>("Effect.Ef04MouseClick");
                }
            }
            public static ResSndItem Ef05MouseOn
            {
                get
                {
                    return ResItem.Create<ResSndItem>("Effect.Ef05MouseOn");
                }
            }
            /// <summary>
            /// The identifier joins a Latin prefix and a Chinese label, and the key keeps both
            /// exactly, as in "Effect.Ef06爆杖声". The two Capture variants above also differ from
            /// Ef01Capture by their number, so each of the three stays a distinct key.
            /// </summary>
            public static ResSndItem Ef06爆杖声
            {
                get
                {
                    return ResItem.Create<ResSndItem>("Effect.Ef06爆杖声");
                }
            }
            public static ResSndItem Ef07错误提示
            {
                get
                {
                    return ResItem.Create<ResSndItem>("Effect.Ef07错误提示");
                }
            }
            public static ResSndItem Ef08得到金币
            {
                get
                {
                    return ResItem.Create<ResSndItem>("Effect.Ef08得到金币");
                }
            }
            public static ResSndItem Ef09得奖背景音乐
            {
                get
                {
                    return ResItem.Create<ResSndItem>("Effect.Ef09得奖背景音乐");
                }
            }
            public static ResSndItem Ef10等级升
            {
                get
                {
                    return ResItem.Create<ResSndItem>("Effect.Ef10等级升");
                }
            }
            public static ResSndItem Ef11点击退出按钮
            {
                get
                {
                    return ResItem.Create<ResSndItem>("Effect.Ef11点击退出按钮");
                }
            }
            public static ResSndItem Ef12掉
            {
                get
                {
                    return ResItem.Create<ResSndItem>("Effect.Ef12掉");
                }
            }
            public static ResSndItem Ef13对弈时信息提示
            {
                get
                {
                    return ResItem.Create<ResSndItem>("Effect.Ef13对弈时信息提示");
                }
            }
            public static ResSndItem Ef14鼓掌声
            {
                get
                {
                    return ResItem.Create<ResSndItem>("Effect.Ef14鼓掌声");
                }
            }
            public static ResSndItem Ef15加分
            {
                get
                {
                    return ResItem.Create<ResSndItem>("Effect.Ef15加分");
                }
            }
            public static ResSndItem Ef16奖状出
            {
                get
                {
                    return ResItem.Create<ResSndItem>("Effect.Ef16奖状出");
                }
            }
            public static ResSndItem Ef17奖状入
            {
                get
                {
                    return ResItem.Create<ResSndItem>("Effect.Ef17奖状入");
                }
            }
            public static ResSndItem Ef18落子错误提示
            {
                get
                {
                    return ResItem.Create<ResSndItem>("Effect.Ef18落子错误提示");
                }
            }
            public static ResSndItem Ef19气球爆炸
            {
                get
                {
                    return ResItem.Create<ResSndItem>("Effect.Ef19气球爆炸");
                }
            }
            public static ResSndItem Ef20燃烧
            {
                get
                {
                    return ResItem.Create<ResSndItem>("Effect.Ef20燃烧");
                }
            }
            public static ResSndItem Ef21闪卡出
            {
                get
                {
                    return ResItem.Create<ResSndItem>("Effect.Ef21闪卡出");
                }
            }
            public static ResSndItem Ef22闪卡入
            {
                get
                {
                    return ResItem.Create<ResSndItem>("Effect.Ef22闪卡入");
                }
            }
            public static ResSndItem Ef23手带出
            {
                get
                {
                    return ResItem.Create<ResSndItem>("Effect.Ef23手带出");
                }
            }
            public static ResSndItem Ef24手带入
            {
                get
                {
                    return ResItem.Create<ResSndItem>("Effect.Ef24手带入");
                }
            }
            public static ResSndItem Ef25随机事件触发
            {
                get
                {
                    return ResItem.Create<ResSndItem>("Effect.Ef25随机事件触发");
                }
            }
            public static ResSndItem Ef26贴纸出
            {
                get
                {
                    return ResItem.Create<ResSndItem>("Effect.Ef26贴纸出");
                }
            }
            public static ResSndItem Ef27贴纸入
            {
                get
                {
                    return ResItem.Create<ResSndItem>("Effect.Ef27贴纸入");
                }
            }
            public static ResSndItem Ef28卫兵拦路
            {
                get
                {
                    return ResItem.Create<ResSndItem>("Effect.Ef28卫兵拦路");
                }
            }
            /// <summary>
            /// Ef30 follows Ef28 in declaration order. The numeric prefixes only shape the key
            /// strings and impose no sequence this code relies on.
            /// </summary>
            public static ResSndItem Ef30嘘声
            {
                get
                {
                    return ResItem.Create<ResSndItem>("Effect.Ef30嘘声");
                }
            }
            public static ResSndItem Ef31纸碎
            {
                get
                {
                    return ResItem.Create<ResSndItem>("Effect.Ef31纸碎");
                }
            }
            public static ResSndItem Ef32转换
            {
                get
                {
                    return ResItem.Create<ResSndItem>("Effect.Ef32转换");
                }
            }
            public static ResSndItem Ef33抓起棋子
            {
                get
                {
                    return ResItem.Create<ResSndItem>("Effect.Ef33抓起棋子");
                }
            }
            public static ResSndItem Ef34棋子走动
            {
                get
                {
                    return ResItem.Create<ResSndItem>("Effect.Ef34棋子走动");
                }
            }
            public static ResSndItem Ef35升级
            {
                get
                {
                    return ResItem.Create<ResSndItem>("Effect.Ef35升级");
                }
            }
            public static ResSndItem Ef36任务完成
            {
                get
                {
                    return ResItem.Create<ResSndItem>("Effect.Ef36任务完成");
                }
            }
            public static ResSndItem Ef37获得奖励
            {
                get
                {
                    return ResItem.Create<ResSndItem>("Effect.Ef37获得奖励");
                }
            }
            /// <summary>
            /// Ef29下子 is declared after Ef37获得奖励. It still passes "Effect.Ef29下子", because each
            /// getter stands alone and position in the class does not affect its key.
            /// </summary>
            public static ResSndItem Ef29下子
            {
                get
                {
                    return ResItem.Create<ResSndItem>("Effect.Ef29下子");
                }
            }
            /// <summary>
            /// The entries from Ef39 onward follow the same pattern; each key is "Effect." plus the
            /// full property name, such as "Effect.Ef41星".
            /// </summary>
            public static ResSndItem Ef39读秒
            {
                get
                {
                    return ResItem.Create<ResSndItem>("Effect.Ef39读秒");
                }
            }
            public static ResSndItem Ef40敲击
            {
                get
                {
                    return ResItem.Create<ResSndItem>("Effect.Ef40敲击");
                }
            }
            public static ResSndItem Ef41星
            {
                get
                {
                    return ResItem.Create<ResSndItem>("Effect.Ef41星");
                }
            }
        }
        /// <summary>
        /// All entries are ResPnxItem under the "Dialog." prefix. The group includes base dialogs,
        /// variants marked by an underscore suffix, and a Tips entry together with a related
        /// Tips分隔条 entry.
        /// </summary>
        public static class Dialog
        {
            /// <summary>
            /// ProblemResultDialog passes "Dialog.ProblemResultDialog". The underscore variants
            /// below are not built from this key; each one is written out in full.
            /// </summary>
            public static ResPnxItem ProblemResultDialog
            {
                get
                {
                    return ResItem.Create<ResPnxItem>("Dialog.ProblemResultDialog");
                }
            }
            /// <summary>
            /// The suffix after the underscore is part of the key, "Dialog.ProblemResultDialog_火光".
            /// This getter does not relate it to the base dialog in any way, so changing one key
            /// has no effect on the other.
            /// </summary>
            public static ResPnxItem ProblemResultDialog_火光
            {
                get
                {
                    return ResItem.Create<ResPnxItem>("Dialog.ProblemResultDialog_火光");
                }
            }
            public static ResPnxItem ProblemResultDialog_文字
            {
                get
                {
                    return ResItem.Create<ResPnxItem>("Dialog.ProblemResultDialog_文字");
                }
            }
            public static ResPnxItem BeginDialog
            {
                get
                {
                    return ResItem.Create<ResPnxItem>("Dialog.BeginDialog");
                }
            }
            public static ResPnxItem YesNoDialog
            {
                get
                {
                    return ResItem.Create<ResPnxItem>("Dialog.YesNoDialog");
                }
            }
            public static ResPnxItem DisplayBox
            {
                get
                {
                    return ResItem.Create<ResPnxItem>("Dialog.DisplayBox");
                }
            }
            public static ResPnxItem Tips
            {
                get
                {
                    return ResItem.Create<ResPnxItem>("Dialog.Tips");
                }
            }
            public static ResPnxItem Setting
            {
                get
                {
                    return ResItem.Create<ResPnxItem>("Dialog.Setting");
                }
            }
            public static ResPnxItem VolSetting
            {
                get
                {
                    return ResItem.Create<ResPnxItem>("Dialog.VolSetting");
                }
            }
            public static ResPnxItem OptionDialog
            {
                get
                {
                    return ResItem.Create<ResPnxItem>("Dialog.OptionDialog");
                }
            }
            public static ResPnxItem 到期提示框
            {
                get
                {
                    return ResItem.Create<ResPnxItem>("Dialog.到期提示框");
                }
            }
            public static ResPnxItem GiftDialog
            {
                get
                {
                    return ResItem.Create<ResPnxItem>("Dialog.GiftDialog");
                }
            }
            /// <summary>
            /// Tips分隔条 has no separator between Tips and the Chinese suffix, so its key is
            /// "Dialog.Tips分隔条". The code treats it as a separate key from "Dialog.Tips".
            /// </summary>
            public static ResPnxItem Tips分隔条
            {
                get
                {
                    return ResItem.Create<ResPnxItem>("Dialog.Tips分隔条");
                }
            }
            public static ResPnxItem FeedbackDialog
            {
                get
                {
                    return ResItem.Create<ResPnxItem>("Dialog.FeedbackDialog");
                }
            }
            /// <summary>
            /// ProblemResultRight and ProblemResultWrong are separate names, not underscore
            /// variants of ProblemResultDialog, so they pass "Dialog.ProblemResultRight" and
            /// "Dialog.ProblemResultWrong".
            /// </summary>
            public static ResPnxItem ProblemResultRight
            {
                get
                {
                    return ResItem.Create<ResPnxItem>("Dialog.ProblemResultRight");
                }
            }
            public static ResPnxItem ProblemResultWrong
            {
                get
                {
                    return ResItem.Create<ResPnxItem>("Dialog.ProblemResultWrong");
                }
            }
        }
        /// <summary>
        /// All entries are ResPnxItem under the "Misc." prefix, mixing Latin names with a few
        /// Chinese ones.
        /// </summary>
        public static class Misc
        {
            /// <summary>
            /// Logo passes "Misc.Logo". The MiscPage group's prefix begins with the same letters,
            /// but the dot placed right after the group name keeps the keys apart: "Misc.Logo" and
            /// "MiscPage.Introduce" can never be equal.
            /// </summary>
            public static ResPnxItem Logo
            {
                get
                {
                    return ResItem.Create<ResPnxItem>("Misc.Logo");
                }
            }
            public static ResPnxItem Login
            {
                get
                {
                    return ResItem.Create<ResPnxItem>("Misc.Login");
                }
            }
            public static ResPnxItem QuickRegister
            {
                get
                {
                    return ResItem.Create<ResPnxItem>("Misc.QuickRegister");
                }
            }
            public static ResPnxItem PrizeEffect
            {
                get
                {
                    return ResItem.Create<ResPnxItem>("Misc.PrizeEffect");
                }
            }
            public static ResPnxItem TopUp
            {
                get
                {
                    return ResItem.Create<ResPnxItem>("Misc.TopUp");
                }
            }
            public static ResPnxItem PlayerInfo
            {
                get
                {
                    return ResItem.Create<ResPnxItem>("Misc.PlayerInfo");
                }
            }
            public static ResPnxItem Bag
            {
                get
                {
                    return ResItem.Create<ResPnxItem>("Misc.Bag");
                }
            }
            public static ResPnxItem Shop
            {
                get
                {
                    return ResItem.Create<ResPnxItem>("Misc.Shop");
                }
            }
            public static ResPnxItem PlayerBar
            {
                get
                {
                    return ResItem.Create<ResPnxItem>("Misc.PlayerBar");
                }
            }
            public static ResPnxItem Scrollbar
            {
                get
                {
                    return ResItem.Create<ResPnxItem>("Misc.Scrollbar");
                }
            }
            /// <summary>
            /// As in the other groups, the key is the prefix plus the identifier written out
            /// unchanged, "Misc.阴影遮罩".
            /// </summary>
            public static ResPnxItem 阴影遮罩
            {
                get
                {
                    return ResItem.Create<ResPnxItem>("Misc.阴影遮罩");
                }
            }
            public static ResPnxItem 任务数字
            {
                get
                {
                    return ResItem.Create<ResPnxItem>("Misc.任务数字");
                }
            }
            public static ResPnxItem 公共按钮
            {
                get
                {
                    return ResItem.Create<ResPnxItem>("Misc.公共按钮");
                }
            }
        }
        /// <summary>
        /// Contains two ResPnxItem entries whose keys begin "MiscPage.".
        /// </summary>
        public static class MiscPage
        {
            /// <summary>
            /// BackgroundMusic also declares an Introduce property, typed ResSndItem. Here the type
            /// argument is ResPnxItem and the key is "MiscPage.Introduce", so both the type and the
            /// string differ between the two.
            /// </summary>
            public static ResPnxItem Introduce
            {
                get
                {
                    return ResItem.Create<ResPnxItem>("MiscPage.Introduce");
                }
            }
            public static ResPnxItem WnLogin
            {
                get
                {
                    return ResItem.Create<ResPnxItem>("MiscPage.WnLogin");
                }
            }
        }
        /// <summary>
        /// Contains two ResPnxItem entries with Chinese names under the "GamesPage." prefix.
        /// </summary>
        public static class GamesPage
        {
            /// <summary>
            /// Passes "GamesPage.找不同". The prefix is the exact nested class name, and only a change
            /// to the literal would alter what Create is asked for.
            /// </summary>
            public static ResPnxItem 找不同
            {
                get
                {
                    return ResItem.Create<ResPnxItem>("GamesPage.找不同");
                }
            }
            public static ResPnxItem 打地鼠
            {
                get
                {
                    return ResItem.Create<ResPnxItem>("GamesPage.打地鼠");
                }
            }
        }
        /// <summary>
        /// Every entry is a ResBmpItem. Global is the only other group that uses this type.
        /// </summary>
        public static class EditImage
        {
            /// <summary>
            /// Each 方向 entry and the 放大 and 缩小 entries have their own key. For example, this one
            /// passes "EditImage.方向上", and nothing here derives one key from another.
            /// </summary>
            public static ResBmpItem 方向上
            {
                get
                {
                    return ResItem.Create<ResBmpItem>("EditImage.方向上");
                }
            }
            public static ResBmpItem 方向下
            {
                get
                {
                    return ResItem.Create<ResBmpItem>("EditImage.方向下");
                }
            }
            public static ResBmpItem 方向左
            {
                get
                {
                    return ResItem.Create<ResBmpItem>("EditImage.方向左");
                }
            }
            public static ResBmpItem 方向右
            {
                get
                {
                    return ResItem.Create<ResBmpItem>("EditImage.方向右");
                }
            }
            public static ResBmpItem 放大
            {
                get
                {
                    return ResItem.Create<ResBmpItem>("EditImage.放大");
                }
            }
            public static ResBmpItem 缩小
            {
                get
                {
                    return ResItem.Create<ResBmpItem>("EditImage.缩小");
                }
            }
            /// <summary>
            /// The underscore and the Mask suffix are part of the key,
            /// "EditImage.EditFaceForm_Mask". EditPhotoForm_Mask below follows the same pattern
            /// with its own literal.
            /// </summary>
            public static ResBmpItem EditFaceForm_Mask
            {
                get
                {
                    return ResItem.Create<ResBmpItem>("EditImage.EditFaceForm_Mask");
                }
            }
            public static ResBmpItem EditPhotoForm_Mask
            {
                get
                {
                    return ResItem.Create<ResBmpItem>("EditImage.EditPhotoForm_Mask");
                }
            }
        }
    }
}
