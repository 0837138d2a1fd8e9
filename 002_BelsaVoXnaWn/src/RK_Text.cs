/*
 * Turns C# property paths into resource keys: every static get-only property in the nested groups
 * of RK hands a fixed "Group.Item" string to BelsaVo.ResKey.From and returns what it yields. None
 * of the groups holds a field, cache or other shared state, so a key is fetched anew on each read
 * and the order of reads does not matter. A caller writes a path such as RK.Dialog.Tips, and only
 * "Dialog.Tips" reaches From, because the outer RK and the namespace are never part of the string.
 * Data moves one way: from a literal, through From, to the caller.
 */
using BelsaVo;

namespace BelsaVo.Xna.Wn
{
    public partial class RK
    {
        public static partial class Effect
        {
            /// <summary>
            /// Each property in these groups returns BelsaVo.ResKey.From with the string
            /// "Group.Item". Group is the name of the nested class, and Item is the property name
            /// spelled exactly. The string is the only thing that ties a key to its resource, so
            /// renaming a property does not rename the resource. The literal must be edited along
            /// with the name.
            /// </summary>
            public static BelsaVo.ResKey Ef16奖状出
            {
                // No backing field stores the result, so each read of Ef16奖状出 calls From again.
                // Any caching or sharing of keys between calls is not done in this getter.
                get
                {
                    // Traced: RK.Effect.Ef16奖状出 passes "Effect.Ef16奖状出". That is the class name
                    // Effect, a dot, then the property name copied unchanged, with its number and
                    // its non-ASCII characters in place.
                    return BelsaVo.ResKey.From("Effect.Ef16奖状出");
                }
            }
            /// <summary>
            /// Ef17奖状入 and Ef16奖状出 differ in their number and their final character. That gives two
            /// distinct strings for From, even though the two names share their middle characters.
            /// </summary>
            public static BelsaVo.ResKey Ef17奖状入
            {
                get
                {
                    // Nothing checks the argument, and nothing here catches an exception or
                    // supplies a fallback. If From rejects or cannot resolve this string, that
                    // outcome reaches the caller unchanged.
                    return BelsaVo.ResKey.From("Effect.Ef17奖状入");
                }
            }
            /// <summary>
            /// The compiler never compares a property name with its literal. A typo in only one of
            /// them still builds, and the mismatch shows only when the key is used.
            /// </summary>
            public static BelsaVo.ResKey Ef18落子错误提示
            {
                get
                {
                    // The string is a compile-time constant, and the .NET runtime interns
                    // literals. Each call therefore hands From the same string instance, and only
                    // From's own work repeats.
                    return BelsaVo.ResKey.From("Effect.Ef18落子错误提示");
                }
            }
            public static BelsaVo.ResKey Ef19气球爆炸
            {
                get
                {
                    // Traced: Ef19气球爆炸 passes "Effect.Ef19气球爆炸". The Ef number is plain text
                    // inside the literal and is never parsed here, so it has no numeric meaning in
                    // this code.
                    return BelsaVo.ResKey.From("Effect.Ef19气球爆炸");
                }
            }
            /// <summary>
            /// Ef20燃烧 is static and has only a getter, so callers cannot assign a different key
            /// through it. A different key means a different literal.
            /// </summary>
            public static BelsaVo.ResKey Ef20燃烧
            {
                get
                {
                    return BelsaVo.ResKey.From("Effect.Ef20燃烧");
                }
            }
            public static BelsaVo.ResKey Ef21闪卡出
            {
                get
                {
                    // Ef21闪卡出 passes "Effect.Ef21闪卡出". Its partner Ef22闪卡入 below differs in number
                    // and final character, so the two never hand From the same string.
                    return BelsaVo.ResKey.From("Effect.Ef21闪卡出");
                }
            }
            public static BelsaVo.ResKey Ef22闪卡入
            {
                get
                {
                    return BelsaVo.ResKey.From("Effect.Ef22闪卡入");
                }
            }
            public static BelsaVo.ResKey Ef23手带出
            {
                get
                {
                    // The identifier and the literal both hold non-ASCII characters. If the file
                    // is re-saved in an encoding that cannot represent them, the literal changes,
                    // and so does the string handed to From.
                    return BelsaVo.ResKey.From("Effect.Ef23手带出");
                }
            }
            public static BelsaVo.ResKey Ef24手带入
            {
                get
                {
                    return BelsaVo.ResKey.From("Effect.Ef24手带入");
                }
            }
            public static BelsaVo.ResKey Ef25随机事件触发
            {
                get
                {
                    // Same shape as the rest: "Effect." plus the exact property name, here
                    // "Effect.Ef25随机事件触发". There is no parameter, so the result cannot vary with
                    // caller input.
                    return BelsaVo.ResKey.From("Effect.Ef25随机事件触发");
                }
            }
            public static BelsaVo.ResKey Ef26贴纸出
            {
                get
                {
                    return BelsaVo.ResKey.From("Effect.Ef26贴纸出");
                }
            }
            public static BelsaVo.ResKey Ef27贴纸入
            {
                get
                {
                    return BelsaVo.ResKey.From("Effect.Ef27贴纸入");
                }
            }
            public static BelsaVo.ResKey Ef28卫兵拦路
            {
                get
                {
                    // Ef28卫兵拦路 passes "Effect.Ef28卫兵拦路". The next property in the source is Ef30,
                    // and Ef29 is declared further down, after Ef37.
                    return BelsaVo.ResKey.From("Effect.Ef28卫兵拦路");
                }
            }
            public static BelsaVo.ResKey Ef30嘘声
            {
                get
                {
                    // Traced: "Effect.Ef30嘘声". No getter refers to a neighbouring one, so
                    // reordering or removing a property leaves every other string untouched.
                    return BelsaVo.ResKey.From("Effect.Ef30嘘声");
                }
            }
            public static BelsaVo.ResKey Ef31纸碎
            {
                get
                {
                    return BelsaVo.ResKey.From("Effect.Ef31纸碎");
                }
            }
            public static BelsaVo.ResKey Ef32转换
            {
                get
                {
                    // The getter returns From's result directly, with no conversion or wrapping.
                    // Callers receive a BelsaVo.ResKey exactly as From built it for
                    // "Effect.Ef32转换".
                    return BelsaVo.ResKey.From("Effect.Ef32转换");
                }
            }
            /// <summary>
            /// Ef33抓起棋子 and Ef34棋子走动 are separate literals. Editing one to match the other would
            /// make two properties pass the same string, and no check here would flag it.
            /// </summary>
            public static BelsaVo.ResKey Ef33抓起棋子
            {
                get
                {
                    return BelsaVo.ResKey.From("Effect.Ef33抓起棋子");
                }
            }
            public static BelsaVo.ResKey Ef34棋子走动
            {
                get
                {
                    return BelsaVo.ResKey.From("Effect.Ef34棋子走动");
                }
            }
            public static BelsaVo.ResKey Ef35升级
            {
                get
                {
                    return BelsaVo.ResKey.From("Effect.Ef35升级");
                }
            }
            public static BelsaVo.ResKey Ef36任务完成
            {
                get
                {
                    return BelsaVo.ResKey.From("Effect.Ef36任务完成");
                }
            }
            public static BelsaVo.ResKey Ef37获得奖励
            {
                get
                {
                    return BelsaVo.ResKey.From("Effect.Ef37获得奖励");
                }
            }
            /// <summary>
            /// Ef29下子 sits after Ef37获得奖励 rather than between Ef28 and Ef30. Declaration order does
            /// not change which string a property passes, since each one builds its key from its
            /// own literal.
            /// </summary>
            public static BelsaVo.ResKey Ef29下子
            {
                get
                {
                    return BelsaVo.ResKey.From("Effect.Ef29下子");
                }
            }
            public static BelsaVo.ResKey Ef39读秒
            {
                get
                {
                    // Traced: RK.Effect.Ef39读秒 passes "Effect.Ef39读秒".
                    return BelsaVo.ResKey.From("Effect.Ef39读秒");
                }
            }
            public static BelsaVo.ResKey Ef40敲击
            {
                get
                {
                    return BelsaVo.ResKey.From("Effect.Ef40敲击");
                }
            }
            /// <summary>
            /// Ef41星 is the last property in this Effect declaration. A new effect key needs both a
            /// new property and a literal that starts with "Effect." and repeats the new name
            /// exactly.
            /// </summary>
            public static BelsaVo.ResKey Ef41星
            {
                get
                {
                    return BelsaVo.ResKey.From("Effect.Ef41星");
                }
            }
        }
        /// <summary>
        /// Every literal in Dialog begins with "Dialog.", the class's own name. Moving a property
        /// into another group changes only its C# path; the string it passes stays the same until
        /// the literal's prefix is edited too.
        /// </summary>
        public static class Dialog
        {
            public static BelsaVo.ResKey ProblemResultDialog
            {
                get
                {
                    // Traced: RK.Dialog.ProblemResultDialog passes "Dialog.ProblemResultDialog".
                    return BelsaVo.ResKey.From("Dialog.ProblemResultDialog");
                }
            }
            /// <summary>
            /// The underscore and the text after it belong to the item, giving
            /// "Dialog.ProblemResultDialog_火光". This getter does not build on ProblemResultDialog's
            /// string, so editing one literal leaves the other unchanged.
            /// </summary>
            public static BelsaVo.ResKey ProblemResultDialog_火光
            {
                get
                {
                    return BelsaVo.ResKey.From("Dialog.ProblemResultDialog_火光");
                }
            }
            public static BelsaVo.ResKey ProblemResultDialog_文字
            {
                get
                {
                    return BelsaVo.ResKey.From("Dialog.ProblemResultDialog_文字");
                }
            }
            public static BelsaVo.ResKey BeginDialog
            {
                get
                {
                    return BelsaVo.ResKey.From("Dialog.BeginDialog");
                }
            }
            public static BelsaVo.ResKey YesNoDialog
            {
                get
                {
                    return BelsaVo.ResKey.From("Dialog.YesNoDialog");
                }
            }
            public static BelsaVo.ResKey DisplayBox
            {
                get
                {
                    return BelsaVo.ResKey.From("Dialog.DisplayBox");
                }
            }
            /// <summary>
            /// Tips passes "Dialog.Tips". Tips分隔条 further down has its own literal, which shares
            /// only this leading text and is not derived from it.
            /// </summary>
            public static BelsaVo.ResKey Tips
            {
                get
                {
                    return BelsaVo.ResKey.From("Dialog.Tips");
                }
            }
            public static BelsaVo.ResKey Setting
            {
                get
                {
                    return BelsaVo.ResKey.From("Dialog.Setting");
                }
            }
            /// <summary>
            /// VolSetting and Setting are independent keys. "Dialog.VolSetting" merely ends with
            /// "Setting", and nothing here links the two.
            /// </summary>
            public static BelsaVo.ResKey VolSetting
            {
                get
                {
                    return BelsaVo.ResKey.From("Dialog.VolSetting");
                }
            }
            public static BelsaVo.ResKey OptionDialog
            {
                get
                {
                    return BelsaVo.ResKey.From("Dialog.OptionDialog");
                }
            }
            /// <summary>
            /// C# allows Unicode letters in identifiers, so names in this group mix ASCII and
            /// non-ASCII freely. The item part of each literal copies the name exactly as written.
            /// </summary>
            public static BelsaVo.ResKey 到期提示框
            {
                get
                {
                    return BelsaVo.ResKey.From("Dialog.到期提示框");
                }
            }
            public static BelsaVo.ResKey GiftDialog
            {
                get
                {
                    return BelsaVo.ResKey.From("Dialog.GiftDialog");
                }
            }
            public static BelsaVo.ResKey Tips分隔条
            {
                get
                {
                    return BelsaVo.ResKey.From("Dialog.Tips分隔条");
                }
            }
            public static BelsaVo.ResKey FeedbackDialog
            {
                get
                {
                    return BelsaVo.ResKey.From("Dialog.FeedbackDialog");
                }
            }
            /// <summary>
            /// ProblemResultRight and ProblemResultWrong pass strings that differ only in their
            /// last word. No getter takes a flag, so the caller chooses between them by naming the
            /// property.
            /// </summary>
            public static BelsaVo.ResKey ProblemResultRight
            {
                get
                {
                    return BelsaVo.ResKey.From("Dialog.ProblemResultRight");
                }
            }
            public static BelsaVo.ResKey ProblemResultWrong
            {
                get
                {
                    return BelsaVo.ResKey.From("Dialog.ProblemResultWrong");
                }
            }
        }
        /// <summary>
        /// Misc keys all begin with "Misc.". MiscPage below is a separate group, so "Misc.Login"
        /// and "MiscPage.WnLogin" are unrelated strings.
        /// </summary>
        public static class Misc
        {
            public static BelsaVo.ResKey Logo
            {
                get
                {
                    return BelsaVo.ResKey.From("Misc.Logo");
                }
            }
            public static BelsaVo.ResKey Login
            {
                get
                {
                    // Traced: RK.Misc.Login passes "Misc.Login".
                    return BelsaVo.ResKey.From("Misc.Login");
                }
            }
            public static BelsaVo.ResKey QuickRegister
            {
                get
                {
                    return BelsaVo.ResKey.From("Misc.QuickRegister");
                }
            }
            public static BelsaVo.ResKey PrizeEffect
            {
                get
                {
                    return BelsaVo.ResKey.From("Misc.PrizeEffect");
                }
            }
            public static BelsaVo.ResKey TopUp
            {
                get
                {
                    return BelsaVo.ResKey.From("Misc.TopUp");
                }
            }
            public static BelsaVo.ResKey PlayerInfo
            {
                get
                {
                    return BelsaVo.ResKey.From("Misc.PlayerInfo");
                }
            }
            public static BelsaVo.ResKey Bag
            {
                get
                {
                    return BelsaVo.ResKey.From("Misc.Bag");
                }
            }
            public static BelsaVo.ResKey Shop
            {
                get
                {
                    return BelsaVo.ResKey.From("Misc.Shop");
                }
            }
            public static BelsaVo.ResKey PlayerBar
            {
                get
                {
                    return BelsaVo.ResKey.From("Misc.PlayerBar");
                }
            }
            public static BelsaVo.ResKey Scrollbar
            {
                get
                {
                    return BelsaVo.ResKey.From("Misc.Scrollbar");
                }
            }
            /// <summary>
            /// 阴影遮罩 passes "Misc.阴影遮罩". Names here also mix ASCII and non-ASCII, and the literal
            /// follows the name character for character.
            /// </summary>
            public static BelsaVo.ResKey 阴影遮罩
            {
                get
                {
                    return BelsaVo.ResKey.From("Misc.阴影遮罩");
                }
            }
            public static BelsaVo.ResKey 任务数字
            {
                get
                {
                    return BelsaVo.ResKey.From("Misc.任务数字");
                }
            }
            public static BelsaVo.ResKey 公共按钮
            {
                get
                {
                    // 公共按钮 is the last key in Misc, passing "Misc.公共按钮".
                    return BelsaVo.ResKey.From("Misc.公共按钮");
                }
            }
        }
        /// <summary>
        /// The prefix is the full class name MiscPage, not Misc. RK.MiscPage.Introduce passes
        /// "MiscPage.Introduce".
        /// </summary>
        public static class MiscPage
        {
            public static BelsaVo.ResKey Introduce
            {
                get
                {
                    return BelsaVo.ResKey.From("MiscPage.Introduce");
                }
            }
            public static BelsaVo.ResKey WnLogin
            {
                get
                {
                    return BelsaVo.ResKey.From("MiscPage.WnLogin");
                }
            }
        }
        /// <summary>
        /// Two keys live under the prefix "GamesPage.". Each literal repeats its property name
        /// after the dot, as in "GamesPage.找不同".
        /// </summary>
        public static class GamesPage
        {
            public static BelsaVo.ResKey 找不同
            {
                get
                {
                    return BelsaVo.ResKey.From("GamesPage.找不同");
                }
            }
            public static BelsaVo.ResKey 打地鼠
            {
                get
                {
                    return BelsaVo.ResKey.From("GamesPage.打地鼠");
                }
            }
        }
        /// <summary>
        /// EditImage holds eight keys. The last two embed another name inside the item, as in
        /// "EditImage.EditFaceForm_Mask", so the group prefix and the embedded name are separate
        /// parts of one string.
        /// </summary>
        public static class EditImage
        {
            /// <summary>
            /// The four 方向 properties differ only in their last character. A slip in that character
            /// yields another member's valid string rather than an unknown one, and no check here
            /// would catch it.
            /// </summary>
            public static BelsaVo.ResKey 方向上
            {
                get
                {
                    return BelsaVo.ResKey.From("EditImage.方向上");
                }
            }
            public static BelsaVo.ResKey 方向下
            {
                get
                {
                    return BelsaVo.ResKey.From("EditImage.方向下");
                }
            }
            public static BelsaVo.ResKey 方向左
            {
                get
                {
                    return BelsaVo.ResKey.From("EditImage.方向左");
                }
            }
            public static BelsaVo.ResKey 方向右
            {
                get
                {
                    return BelsaVo.ResKey.From("EditImage.方向右");
                }
            }
            /// <summary>
            /// 放大 and 缩小 are separate literals, "EditImage.放大" and "EditImage.缩小". Neither getter
            /// relates to the other.
            /// </summary>
            public static BelsaVo.ResKey 放大
            {
                get
                {
                    return BelsaVo.ResKey.From("EditImage.放大");
                }
            }
            public static BelsaVo.ResKey 缩小
            {
                get
                {
                    return BelsaVo.ResKey.From("EditImage.缩小");
                }
            }
            public static BelsaVo.ResKey EditFaceForm_Mask
            {
                get
                {
                    return BelsaVo.ResKey.From("EditImage.EditFaceForm_Mask");
                }
            }
            /// <summary>
            /// Traced: RK.EditImage.EditPhotoForm_Mask passes "EditImage.EditPhotoForm_Mask". It
            /// and EditFaceForm_Mask share only the "_Mask" ending.
            /// </summary>
            public static BelsaVo.ResKey EditPhotoForm_Mask
            {
                get
                {
                    return BelsaVo.ResKey.From("EditImage.EditPhotoForm_Mask");
                }
            }
        }
        /// <summary>
        /// The name Layout appears in CourseSong, Emotion, Tactics and Tao. Only the group prefix
        /// keeps their strings apart, for example "CourseSong.Layout" and "Emotion.Layout".
        /// </summary>
        public static class CourseSong
        {
            public static BelsaVo.ResKey STitle
            {
                get
                {
                    return BelsaVo.ResKey.From("CourseSong.STitle");
                }
            }
            public static BelsaVo.ResKey Layout
            {
                get
                {
                    return BelsaVo.ResKey.From("CourseSong.Layout");
                }
            }
        }
        /// <summary>
        /// Emotion holds one key, "Emotion.Layout". Because the bare name Layout repeats across
        /// groups, a caller needs the qualified path RK.Emotion.Layout to get this one.
        /// </summary>
        public static class Emotion
        {
            public static BelsaVo.ResKey Layout
            {
                get
                {
                    return BelsaVo.ResKey.From("Emotion.Layout");
                }
            }
        }
        /// <summary>
        /// The item repeats the group name: History_背景01 gives "History.History_背景01", with
        /// "History" appearing twice. Dropping either occurrence would change the string.
        /// </summary>
        public static class History
        {
            public static BelsaVo.ResKey History_背景01
            {
                get
                {
                    return BelsaVo.ResKey.From("History.History_背景01");
                }
            }
            /// <summary>
            /// Numbers are written with two digits, so this getter passes "History.History_背景02".
            /// The literal holds "02", not "2".
            /// </summary>
            public static BelsaVo.ResKey History_背景02
            {
                get
                {
                    return BelsaVo.ResKey.From("History.History_背景02");
                }
            }
        }
        /// <summary>
        /// Layout_兵法标题 yields "Tactics.Layout_兵法标题", a different string from "Tactics.Layout".
        /// Neither getter refers to the other.
        /// </summary>
        public static class Tactics
        {
            public static BelsaVo.ResKey Layout
            {
                get
                {
                    return BelsaVo.ResKey.From("Tactics.Layout");
                }
            }
            public static BelsaVo.ResKey Layout_兵法标题
            {
                get
                {
                    return BelsaVo.ResKey.From("Tactics.Layout_兵法标题");
                }
            }
        }
        /// <summary>
        /// Tao holds one key, "Tao.Layout", which is kept distinct from the other Layout keys only
        /// by the "Tao." prefix.
        /// </summary>
        public static class Tao
        {
            public static BelsaVo.ResKey Layout
            {
                get
                {
                    return BelsaVo.ResKey.From("Tao.Layout");
                }
            }
        }
        /// <summary>
        /// PlayerLogo holds 50 keys. Besides 黑超人 and 白超人, the names form a grid. 男形象 and 女形象 are
        /// numbered 01 to 06. 男脸部 and 女脸部 are numbered 01 to 06, each with one of three suffixes:
        /// 正常, 高兴 or 哀伤. The total is 2 + 12 + 36 = 50.
        /// </summary>
        public static class PlayerLogo
        {
            public static BelsaVo.ResKey 黑超人
            {
                get
                {
                    return BelsaVo.ResKey.From("PlayerLogo.黑超人");
                }
            }
            public static BelsaVo.ResKey 白超人
            {
                get
                {
                    return BelsaVo.ResKey.From("PlayerLogo.白超人");
                }
            }
            /// <summary>
            /// The digits are part of the literal, so this property passes "PlayerLogo.男形象01". A
            /// string with "1" in place of "01" would be a different string.
            /// </summary>
            public static BelsaVo.ResKey 男形象01
            {
                get
                {
                    return BelsaVo.ResKey.From("PlayerLogo.男形象01");
                }
            }
            public static BelsaVo.ResKey 男形象02
            {
                get
                {
                    return BelsaVo.ResKey.From("PlayerLogo.男形象02");
                }
            }
            public static BelsaVo.ResKey 男形象03
            {
                get
                {
                    return BelsaVo.ResKey.From("PlayerLogo.男形象03");
                }
            }
            public static BelsaVo.ResKey 男形象04
            {
                get
                {
                    return BelsaVo.ResKey.From("PlayerLogo.男形象04");
                }
            }
            public static BelsaVo.ResKey 男形象05
            {
                get
                {
                    return BelsaVo.ResKey.From("PlayerLogo.男形象05");
                }
            }
            /// <summary>
            /// 06 is the highest number for 男形象. This class is not partial, so the properties shown
            /// are all of its members, and none carries 07.
            /// </summary>
            public static BelsaVo.ResKey 男形象06
            {
                get
                {
                    return BelsaVo.ResKey.From("PlayerLogo.男形象06");
                }
            }
            public static BelsaVo.ResKey 女形象01
            {
                get
                {
                    return BelsaVo.ResKey.From("PlayerLogo.女形象01");
                }
            }
            public static BelsaVo.ResKey 女形象02
            {
                get
                {
                    return BelsaVo.ResKey.From("PlayerLogo.女形象02");
                }
            }
            public static BelsaVo.ResKey 女形象03
            {
                get
                {
                    return BelsaVo.ResKey.From("PlayerLogo.女形象03");
                }
            }
            public static BelsaVo.ResKey 女形象04
            {
                get
                {
                    return BelsaVo.ResKey.From("PlayerLogo.女形象04");
                }
            }
            public static BelsaVo.ResKey 女形象05
            {
                get
                {
                    return BelsaVo.ResKey.From("PlayerLogo.女形象05");
                }
            }
            public static BelsaVo.ResKey 女形象06
            {
                get
                {
                    return BelsaVo.ResKey.From("PlayerLogo.女形象06");
                }
            }
            /// <summary>
            /// In the face names the number comes before the suffix: base, two digits, suffix.
            /// 男脸部01正常 gives "PlayerLogo.男脸部01正常".
            /// </summary>
            public static BelsaVo.ResKey 男脸部01正常
            {
                get
                {
                    return BelsaVo.ResKey.From("PlayerLogo.男脸部01正常");
                }
            }
            public static BelsaVo.ResKey 男脸部02正常
            {
                get
                {
                    return BelsaVo.ResKey.From("PlayerLogo.男脸部02正常");
                }
            }
            public static BelsaVo.ResKey 男脸部03正常
            {
                get
                {
                    return BelsaVo.ResKey.From("PlayerLogo.男脸部03正常");
                }
            }
            public static BelsaVo.ResKey 男脸部04正常
            {
                get
                {
                    return BelsaVo.ResKey.From("PlayerLogo.男脸部04正常");
                }
            }
            public static BelsaVo.ResKey 男脸部05正常
            {
                get
                {
                    return BelsaVo.ResKey.From("PlayerLogo.男脸部05正常");
                }
            }
            public static BelsaVo.ResKey 男脸部06正常
            {
                get
                {
                    return BelsaVo.ResKey.From("PlayerLogo.男脸部06正常");
                }
            }
            public static BelsaVo.ResKey 女脸部01正常
            {
                get
                {
                    return BelsaVo.ResKey.From("PlayerLogo.女脸部01正常");
                }
            }
            public static BelsaVo.ResKey 女脸部02正常
            {
                get
                {
                    return BelsaVo.ResKey.From("PlayerLogo.女脸部02正常");
                }
            }
            public static BelsaVo.ResKey 女脸部03正常
            {
                get
                {
                    return BelsaVo.ResKey.From("PlayerLogo.女脸部03正常");
                }
            }
            public static BelsaVo.ResKey 女脸部04正常
            {
                get
                {
                    return BelsaVo.ResKey.From("PlayerLogo.女脸部04正常");
                }
            }
            public static BelsaVo.ResKey 女脸部05正常
            {
                get
                {
                    return BelsaVo.ResKey.From("PlayerLogo.女脸部05正常");
                }
            }
            public static BelsaVo.ResKey 女脸部06正常
            {
                get
                {
                    return BelsaVo.ResKey.From("PlayerLogo.女脸部06正常");
                }
            }
            /// <summary>
            /// This block uses the same bases and numbers as the 正常 block, with 高兴 in its place.
            /// For each number 01 to 06 there is one property per base and per suffix.
            /// </summary>
            public static BelsaVo.ResKey 男脸部01高兴
            {
                get
                {
                    return BelsaVo.ResKey.From("PlayerLogo.男脸部01高兴");
                }
            }
            public static BelsaVo.ResKey 男脸部02高兴
            {
                get
                {
                    return BelsaVo.ResKey.From("PlayerLogo.男脸部02高兴");
                }
            }
            public static BelsaVo.ResKey 男脸部03高兴
            {
                get
                {
                    return BelsaVo.ResKey.From("PlayerLogo.男脸部03高兴");
                }
            }
            public static BelsaVo.ResKey 男脸部04高兴
            {
                get
                {
                    return BelsaVo.ResKey.From("PlayerLogo.男脸部04高兴");
                }
            }
            public static BelsaVo.ResKey 男脸部05高兴
            {
                get
                {
                    return BelsaVo.ResKey.From("PlayerLogo.男脸部05高兴");
                }
            }
            public static BelsaVo.ResKey 男脸部06高兴
            {
                get
                {
                    return BelsaVo.ResKey.From("PlayerLogo.男脸部06高兴");
                }
            }
            public static BelsaVo.ResKey 女脸部01高兴
            {
                get
                {
                    return BelsaVo.ResKey.From("PlayerLogo.女脸部01高兴");
                }
            }
            public static BelsaVo.ResKey 女脸部02高兴
            {
                get
                {
                    return BelsaVo.ResKey.From("PlayerLogo.女脸部02高兴");
                }
            }
            public static BelsaVo.ResKey 女脸部03高兴
            {
                get
                {
                    return BelsaVo.ResKey.From("PlayerLogo.女脸部03高兴");
                }
            }
            public static BelsaVo.ResKey 女脸部04高兴
            {
                get
                {
                    return BelsaVo.ResKey.From("PlayerLogo.女脸部04高兴");
                }
            }
            public static BelsaVo.ResKey 女脸部05高兴
            {
                get
                {
                    return BelsaVo.ResKey.From("PlayerLogo.女脸部05高兴");
                }
            }
            public static BelsaVo.ResKey 女脸部06高兴
            {
                get
                {
                    return BelsaVo.ResKey.From("PlayerLogo.女脸部06高兴");
                }
            }
            /// <summary>
            /// The 哀伤 block completes the grid. For example, 男脸部01哀伤 passes "PlayerLogo.男脸部01哀伤".
            /// </summary>
            public static BelsaVo.ResKey 男脸部01哀伤
            {
                get
                {
                    return BelsaVo.ResKey.From("PlayerLogo.男脸部01哀伤");
                }
            }
            public static BelsaVo.ResKey 男脸部02哀伤
            {
                get
                {
                    return BelsaVo.ResKey.From("PlayerLogo.男脸部02哀伤");
                }
            }
            public static BelsaVo.ResKey 男脸部03哀伤
            {
                get
                {
                    return BelsaVo.ResKey.From("PlayerLogo.男脸部03哀伤");
                }
            }
            public static BelsaVo.ResKey 男脸部04哀伤
            {
                get
                {
                    return BelsaVo.ResKey.From("PlayerLogo.男脸部04哀伤");
                }
            }
            public static BelsaVo.ResKey 男脸部05哀伤
            {
                get
                {
                    return BelsaVo.ResKey.From("PlayerLogo.男脸部05哀伤");
                }
            }
            public static BelsaVo.ResKey 男脸部06哀伤
            {
                get
                {
                    return BelsaVo.ResKey.From("PlayerLogo.男脸部06哀伤");
                }
            }
            public static BelsaVo.ResKey 女脸部01哀伤
            {
                get
                {
                    return BelsaVo.ResKey.From("PlayerLogo.女脸部01哀伤");
                }
            }
            public static BelsaVo.ResKey 女脸部02哀伤
            {
                get
                {
                    return BelsaVo.ResKey.From("PlayerLogo.女脸部02哀伤");
                }
            }
            public static BelsaVo.ResKey 女脸部03哀伤
            {
                get
                {
                    return BelsaVo.ResKey.From("PlayerLogo.女脸部03哀伤");
                }
            }
            public static BelsaVo.ResKey 女脸部04哀伤
            {
                get
                {
                    return BelsaVo.ResKey.From("PlayerLogo.女脸部04哀伤");
                }
            }
            public static BelsaVo.ResKey 女脸部05哀伤
            {
                get
                {
                    return BelsaVo.ResKey.From("PlayerLogo.女脸部05哀伤");
                }
            }
            /// <summary>
            /// This is the last grid entry, passing "PlayerLogo.女脸部06哀伤". A further number would
            /// take eight properties to fill every row: 男形象 and 女形象 once each, plus six face
            /// entries for two bases times three suffixes.
            /// </summary>
            public static BelsaVo.ResKey 女脸部06哀伤
            {
                get
                {
                    return BelsaVo.ResKey.From("PlayerLogo.女脸部06哀伤");
                }
            }
        }
        /// <summary>
        /// SysTeam holds seven keys, each with a literal prefixed "SysTeam.". The class is a plain
        /// static class, not partial, so these seven are all of its members.
        /// </summary>
        public static class SysTeam
        {
            public static BelsaVo.ResKey 围棋之星超人战队
            {
                get
                {
                    return BelsaVo.ResKey.From("SysTeam.围棋之星超人战队");
                }
            }
            public static BelsaVo.ResKey 国际象棋超人战队
            {
                get
                {
                    return BelsaVo.ResKey.From("SysTeam.国际象棋超人战队");
                }
            }
            public static BelsaVo.ResKey 中国象棋超人战队
            {
                get
                {
                    return BelsaVo.ResKey.From("SysTeam.中国象棋超人战队");
                }
            }
            public static BelsaVo.ResKey 围棋魔兽战队
            {
                get
                {
                    return BelsaVo.ResKey.From("SysTeam.围棋魔兽战队");
                }
            }
            public static BelsaVo.ResKey 丹朱教官联盟
            {
                get
                {
                    return BelsaVo.ResKey.From("SysTeam.丹朱教官联盟");
                }
            }
            public static BelsaVo.ResKey 象棋魔兽战队
            {
                get
                {
                    return BelsaVo.ResKey.From("SysTeam.象棋魔兽战队");
                }
            }
            public static BelsaVo.ResKey 国际象棋魔兽战队
            {
                get
                {
                    return BelsaVo.ResKey.From("SysTeam.国际象棋魔兽战队");
                }
            }
        }
        public static partial class AreaTeam
        {
            /// <summary>
            /// AreaTeam is declared partial, like Effect, and the compiler joins every declaration
            /// of a partial class into one. This declaration holds 69 keys, each with a literal
            /// prefixed "AreaTeam.", and a name added in any declaration must not repeat one used
            /// here.
            /// </summary>
            public static BelsaVo.ResKey 澳门丹朱棋战队
            {
                get
                {
                    return BelsaVo.ResKey.From("AreaTeam.澳门丹朱棋战队");
                }
            }
            public static BelsaVo.ResKey 韩国丹朱棋战队
            {
                get
                {
                    return BelsaVo.ResKey.From("AreaTeam.韩国丹朱棋战队");
                }
            }
            public static BelsaVo.ResKey 美国丹朱棋战队
            {
                get
                {
                    return BelsaVo.ResKey.From("AreaTeam.美国丹朱棋战队");
                }
            }
            public static BelsaVo.ResKey 欧洲丹朱棋战队
            {
                get
                {
                    return BelsaVo.ResKey.From("AreaTeam.欧洲丹朱棋战队");
                }
            }
            public static BelsaVo.ResKey 日本丹朱棋战队
            {
                get
                {
                    return BelsaVo.ResKey.From("AreaTeam.日本丹朱棋战队");
                }
            }
            public static BelsaVo.ResKey 香港丹朱棋战队
            {
                get
                {
                    return BelsaVo.ResKey.From("AreaTeam.香港丹朱棋战队");
                }
            }
            public static BelsaVo.ResKey 安庆丹朱棋战队
            {
                get
                {
                    return BelsaVo.ResKey.From("AreaTeam.安庆丹朱棋战队");
                }
            }
            public static BelsaVo.ResKey 蚌埠丹朱棋战队
            {
                get
                {
                    return BelsaVo.ResKey.From("AreaTeam.蚌埠丹朱棋战队");
                }
            }
            public static BelsaVo.ResKey 亳州丹朱棋战队
            {
                get
                {
                    return BelsaVo.ResKey.From("AreaTeam.亳州丹朱棋战队");
                }
            }
            public static BelsaVo.ResKey 巢湖丹朱棋战队
            {
                get
                {
                    return BelsaVo.ResKey.From("AreaTeam.巢湖丹朱棋战队");
                }
            }
            public static BelsaVo.ResKey 池州丹朱棋战队
            {
                get
                {
                    return BelsaVo.ResKey.From("AreaTeam.池州丹朱棋战队");
                }
            }
            public static BelsaVo.ResKey 滁州丹朱棋战队
            {
                get
                {
                    return BelsaVo.ResKey.From("AreaTeam.滁州丹朱棋战队");
                }
            }
            public static BelsaVo.ResKey 阜阳丹朱棋战队
            {
                get
                {
                    return BelsaVo.ResKey.From("AreaTeam.阜阳丹朱棋战队");
                }
            }
            /// <summary>
            /// Lookup goes by property name, and nothing here relies on the order of entries.
            /// Inserting a new key anywhere in this list changes no other key's string.
            /// </summary>
            public static BelsaVo.ResKey 合肥丹朱棋战队
            {
                get
                {
                    return BelsaVo.ResKey.From("AreaTeam.合肥丹朱棋战队");
                }
            }
            public static BelsaVo.ResKey 淮北丹朱棋战队
            {
                get
                {
                    return BelsaVo.ResKey.From("AreaTeam.淮北丹朱棋战队");
                }
            }
            public static BelsaVo.ResKey 淮南丹朱棋战队
            {
                get
                {
                    return BelsaVo.ResKey.From("AreaTeam.淮南丹朱棋战队");
                }
            }
            public static BelsaVo.ResKey 黄山丹朱棋战队
            {
                get
                {
                    return BelsaVo.ResKey.From("AreaTeam.黄山丹朱棋战队");
                }
            }
            public static BelsaVo.ResKey 六安丹朱棋战队
            {
                get
                {
                    return BelsaVo.ResKey.From("AreaTeam.六安丹朱棋战队");
                }
            }
            public static BelsaVo.ResKey 马鞍山丹朱棋战队
            {
                get
                {
                    return BelsaVo.ResKey.From("AreaTeam.马鞍山丹朱棋战队");
                }
            }
            public static BelsaVo.ResKey 宿州丹朱棋战队
            {
                get
                {
                    return BelsaVo.ResKey.From("AreaTeam.宿州丹朱棋战队");
                }
            }
            public static BelsaVo.ResKey 铜陵丹朱棋战队
            {
                get
                {
                    return BelsaVo.ResKey.From("AreaTeam.铜陵丹朱棋战队");
                }
            }
            public static BelsaVo.ResKey 芜湖丹朱棋战队
            {
                get
                {
                    return BelsaVo.ResKey.From("AreaTeam.芜湖丹朱棋战队");
                }
            }
            public static BelsaVo.ResKey 宣城丹朱棋战队
            {
                get
                {
                    return BelsaVo.ResKey.From("AreaTeam.宣城丹朱棋战队");
                }
            }
            /// <summary>
            /// Each getter calls From with its own constant. No state is shared between properties,
            /// so reading one never affects what another returns.
            /// </summary>
            public static BelsaVo.ResKey 北京丹朱棋战队
            {
                get
                {
                    return BelsaVo.ResKey.From("AreaTeam.北京丹朱棋战队");
                }
            }
            public static BelsaVo.ResKey 福州丹朱棋战队
            {
                get
                {
                    return BelsaVo.ResKey.From("AreaTeam.福州丹朱棋战队");
                }
            }
            public static BelsaVo.ResKey 龙岩丹朱棋战队
            {
                get
                {
                    return BelsaVo.ResKey.From("AreaTeam.龙岩丹朱棋战队");
                }
            }
            public static BelsaVo.ResKey 南平丹朱棋战队
            {
                get
                {
                    return BelsaVo.ResKey.From("AreaTeam.南平丹朱棋战队");
                }
            }
            public static BelsaVo.ResKey 宁德丹朱棋战队
            {
                get
                {
                    return BelsaVo.ResKey.From("AreaTeam.宁德丹朱棋战队");
                }
            }
            public static BelsaVo.ResKey 莆田丹朱棋战队
            {
                get
                {
                    return BelsaVo.ResKey.From("AreaTeam.莆田丹朱棋战队");
                }
            }
            public static BelsaVo.ResKey 泉州丹朱棋战队
            {
                get
                {
                    return BelsaVo.ResKey.From("AreaTeam.泉州丹朱棋战队");
                }
            }
            public static BelsaVo.ResKey 三明丹朱棋战队
            {
                get
                {
                    return BelsaVo.ResKey.From("AreaTeam.三明丹朱棋战队");
                }
            }
            public static BelsaVo.ResKey 厦门丹朱棋战队
            {
                get
                {
                    return BelsaVo.ResKey.From("AreaTeam.厦门丹朱棋战队");
                }
            }
            public static BelsaVo.ResKey 漳州丹朱棋战队
            {
                get
                {
                    return BelsaVo.ResKey.From("AreaTeam.漳州丹朱棋战队");
                }
            }
            public static BelsaVo.ResKey 白银丹朱棋战队
            {
                get
                {
                    return BelsaVo.ResKey.From("AreaTeam.白银丹朱棋战队");
                }
            }
            public static BelsaVo.ResKey 定西丹朱棋战队
            {
                get
                {
                    return BelsaVo.ResKey.From("AreaTeam.定西丹朱棋战队");
                }
            }
            public static BelsaVo.ResKey 甘南丹朱棋战队
            {
                get
                {
                    return BelsaVo.ResKey.From("AreaTeam.甘南丹朱棋战队");
                }
            }
            public static BelsaVo.ResKey 嘉峪关丹朱棋战队
            {
                get
                {
                    return BelsaVo.ResKey.From("AreaTeam.嘉峪关丹朱棋战队");
                }
            }
            public static BelsaVo.ResKey 金昌丹朱棋战队
            {
                get
                {
                    return BelsaVo.ResKey.From("AreaTeam.金昌丹朱棋战队");
                }
            }
            public static BelsaVo.ResKey 酒泉丹朱棋战队
            {
                get
                {
                    return BelsaVo.ResKey.From("AreaTeam.酒泉丹朱棋战队");
                }
            }
            public static BelsaVo.ResKey 兰州丹朱棋战队
            {
                get
                {
                    return BelsaVo.ResKey.From("AreaTeam.兰州丹朱棋战队");
                }
            }
            public static BelsaVo.ResKey 临夏丹朱棋战队
            {
                get
                {
                    return BelsaVo.ResKey.From("AreaTeam.临夏丹朱棋战队");
                }
            }
            public static BelsaVo.ResKey 陇南丹朱棋战队
            {
                get
                {
                    return BelsaVo.ResKey.From("AreaTeam.陇南丹朱棋战队");
                }
            }
            public static BelsaVo.ResKey 平凉丹朱棋战队
            {
                get
                {
                    return BelsaVo.ResKey.From("AreaTeam.平凉丹朱棋战队");
                }
            }
            public static BelsaVo.ResKey 庆阳丹朱棋战队
            {
                get
                {
                    return BelsaVo.ResKey.From("AreaTeam.庆阳丹朱棋战队");
                }
            }
            public static BelsaVo.ResKey 天水丹朱棋战队
            {
                get
                {
                    return BelsaVo.ResKey.From("AreaTeam.天水丹朱棋战队");
                }
            }
            public static BelsaVo.ResKey 武威丹朱棋战队
            {
                get
                {
                    return BelsaVo.ResKey.From("AreaTeam.武威丹朱棋战队");
                }
            }
            public static BelsaVo.ResKey 张掖丹朱棋战队
            {
                get
                {
                    return BelsaVo.ResKey.From("AreaTeam.张掖丹朱棋战队");
                }
            }
            /// <summary>
            /// The name and the literal must keep identical characters. Here both carry the same
            /// text after "AreaTeam.", and the compiler checks neither against the other.
            /// </summary>
            public static BelsaVo.ResKey 潮州丹朱棋战队
            {
                get
                {
                    return BelsaVo.ResKey.From("AreaTeam.潮州丹朱棋战队");
                }
            }
            public static BelsaVo.ResKey 东莞丹朱棋战队
            {
                get
                {
                    return BelsaVo.ResKey.From("AreaTeam.东莞丹朱棋战队");
                }
            }
            public static BelsaVo.ResKey 佛山丹朱棋战队
            {
                get
                {
                    return BelsaVo.ResKey.From("AreaTeam.佛山丹朱棋战队");
                }
            }
            public static BelsaVo.ResKey 广州丹朱棋战队
            {
                get
                {
                    return BelsaVo.ResKey.From("AreaTeam.广州丹朱棋战队");
                }
            }
            public static BelsaVo.ResKey 河源丹朱棋战队
            {
                get
                {
                    return BelsaVo.ResKey.From("AreaTeam.河源丹朱棋战队");
                }
            }
            public static BelsaVo.ResKey 惠州丹朱棋战队
            {
                get
                {
                    return BelsaVo.ResKey.From("AreaTeam.惠州丹朱棋战队");
                }
            }
            public static BelsaVo.ResKey 江门丹朱棋战队
            {
                get
                {
                    return BelsaVo.ResKey.From("AreaTeam.江门丹朱棋战队");
                }
            }
            public static BelsaVo.ResKey 揭阳丹朱棋战队
            {
                get
                {
                    return BelsaVo.ResKey.From("AreaTeam.揭阳丹朱棋战队");
                }
            }
            public static BelsaVo.ResKey 茂名丹朱棋战队
            {
                get
                {
                    return BelsaVo.ResKey.From("AreaTeam.茂名丹朱棋战队");
                }
            }
            public static BelsaVo.ResKey 梅州丹朱棋战队
            {
                get
                {
                    return BelsaVo.ResKey.From("AreaTeam.梅州丹朱棋战队");
                }
            }
            public static BelsaVo.ResKey 清远丹朱棋战队
            {
                get
                {
                    return BelsaVo.ResKey.From("AreaTeam.清远丹朱棋战队");
                }
            }
            public static BelsaVo.ResKey 汕头丹朱棋战队
            {
                get
                {
                    return BelsaVo.ResKey.From("AreaTeam.汕头丹朱棋战队");
                }
            }
            public static BelsaVo.ResKey 汕尾丹朱棋战队
            {
                get
                {
                    return BelsaVo.ResKey.From("AreaTeam.汕尾丹朱棋战队");
                }
            }
            public static BelsaVo.ResKey 韶关丹朱棋战队
            {
                get
                {
                    return BelsaVo.ResKey.From("AreaTeam.韶关丹朱棋战队");
                }
            }
            /// <summary>
            /// Traced: the getter below passes "AreaTeam." followed by the property name unchanged.
            /// The group prefix is the only part that comes from the enclosing class.
            /// </summary>
            public static BelsaVo.ResKey 深圳丹朱棋战队
            {
                get
                {
                    return BelsaVo.ResKey.From("AreaTeam.深圳丹朱棋战队");
                }
            }
            public static BelsaVo.ResKey 阳江丹朱棋战队
            {
                get
                {
                    return BelsaVo.ResKey.From("AreaTeam.阳江丹朱棋战队");
                }
            }
            public static BelsaVo.ResKey 云浮丹朱棋战队
            {
                get
                {
                    return BelsaVo.ResKey.From("AreaTeam.云浮丹朱棋战队");
                }
            }
            public static BelsaVo.ResKey 湛江丹朱棋战队
            {
                get
                {
                    return BelsaVo.ResKey.From("AreaTeam.湛江丹朱棋战队");
                }
            }
            public static BelsaVo.ResKey 肇庆丹朱棋战队
            {
                get
                {
                    return BelsaVo.ResKey.From("AreaTeam.肇庆丹朱棋战队");
                }
            }
            public static BelsaVo.ResKey 中山丹朱棋战队
            {
                get
                {
                    return BelsaVo.ResKey.From("AreaTeam.中山丹朱棋战队");
                }
            }
            public static BelsaVo.ResKey 珠海丹朱棋战队
            {
                get
                {
                    return BelsaVo.ResKey.From("AreaTeam.珠海丹朱棋战队");
                }
            }
            /// <summary>
            /// This is the last key in this AreaTeam declaration. Like every property in the file,
            /// it returns From's result directly, with no caching, validation or fallback of its
            /// own.
            /// </summary>
            public static BelsaVo.ResKey 百色丹朱棋战队
            {
                get
                {
                    return BelsaVo.ResKey.From("AreaTeam.百色丹朱棋战队");
                }
            }
        }
    }
}
