/*
 * Supplies named resource keys for a set of area teams: each static property of the nested
 * AreaTeam class builds a ResKey from a fixed string made of the prefix "AreaTeam." and the
 * property's own identifier. The class holds no fields and no state, so reads can happen in any
 * order and none depends on another. Callers reach a key as RK.AreaTeam.<name>. Each read calls
 * ResKey.From anew, so whether two reads give equal keys depends on the equality that ResKey
 * defines.
 */
namespace BelsaVo.Xna.Wn
{
    using BelsaVo;
    
    public partial class RK
    {
        
        public static partial class AreaTeam
        {
            /// <summary>
            /// The key string is the prefix "AreaTeam." (9 characters) followed by this identifier
            /// (7 characters), giving a 16-character string. Every other entry follows the same
            /// scheme, so only the text after the dot tells keys apart.
            /// </summary>
            public static ResKey 北海丹朱棋战队
            {
                // The property has only a getter and no backing field. Nothing is stored, and each
                // access runs the call below again.
                get
                {
                    // The identifier is written out by hand inside the literal rather than taken
                    // from the property name. If the property is renamed, this string stays the
                    // same, so both must be edited together to keep them matching.
                    return ResKey.From("AreaTeam.北海丹朱棋战队");
                }
            }
            
            /// <summary>
            /// Because these are properties and not constants, they can't be used as switch case
            /// labels, attribute arguments or default parameter values. Code that needs one of
            /// those has to work with the string or the ResKey at run time.
            /// </summary>
            public static ResKey 崇左丹朱棋战队
            {
                get
                {
                    // The text after the dot is identical to the property name, character for
                    // character. Adding a new entry means choosing a name and then copying it into
                    // both places.
                    return ResKey.From("AreaTeam.崇左丹朱棋战队");
                }
            }
            
            /// <summary>
            /// This identifier is three characters before the shared suffix, so its key is 9 + 8 =
            /// 17 characters long. Key length varies only with that leading part.
            /// </summary>
            public static ResKey 防城港丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.防城港丹朱棋战队");
                }
            }
            
            /// <summary>
            /// Entries are independent of one another. Reordering or removing one changes no other
            /// key, though callers that read a removed property will no longer compile.
            /// </summary>
            public static ResKey 贵港丹朱棋战队
            {
                get
                {
                    // The C# identifier and the literal use the same non-ASCII characters. The
                    // source file has to keep an encoding the compiler reads correctly, or the
                    // name and the key string could end up differing.
                    return ResKey.From("AreaTeam.贵港丹朱棋战队");
                }
            }
            
            public static ResKey 桂林丹朱棋战队
            {
                get
                {
                    // The getter has no branches, so there is no empty, null or failure case of
                    // its own. What happens if From rejects its argument depends on ResKey alone.
                    return ResKey.From("AreaTeam.桂林丹朱棋战队");
                }
            }
            
            public static ResKey 河池丹朱棋战队
            {
                get
                {
                    // No state is shared between properties. Concurrent reads from several threads
                    // touch no mutable data in this class.
                    return ResKey.From("AreaTeam.河池丹朱棋战队");
                }
            }
            
            public static ResKey 贺州丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.贺州丹朱棋战队");
                }
            }
            
            public static ResKey 来宾丹朱棋战队
            {
                get
                {
                    // Two properties must never carry the same text after the dot. If they did,
                    // both would pass the same string to ResKey.From and the two names would stand
                    // for one key.
                    return ResKey.From("AreaTeam.来宾丹朱棋战队");
                }
            }
            
            public static ResKey 柳州丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.柳州丹朱棋战队");
                }
            }
            
            public static ResKey 南宁丹朱棋战队
            {
                get
                {
                    // A caller holding one of these keys can't tell from the key which property
                    // produced it except through the string, since the string is the only input
                    // passed to From.
                    return ResKey.From("AreaTeam.南宁丹朱棋战队");
                }
            }
            
            public static ResKey 钦州丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.钦州丹朱棋战队");
                }
            }
            
            public static ResKey 梧州丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.梧州丹朱棋战队");
                }
            }
            
            public static ResKey 玉林丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.玉林丹朱棋战队");
                }
            }
            
            public static ResKey 安顺丹朱棋战队
            {
                get
                {
                    // Same pattern as above: the getter passes "AreaTeam." plus this exact
                    // identifier. The leading part here is two characters, so the full key is 16
                    // characters.
                    return ResKey.From("AreaTeam.安顺丹朱棋战队");
                }
            }
            
            public static ResKey 贵阳丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.贵阳丹朱棋战队");
                }
            }
            
            public static ResKey 贵州丹朱棋战队
            {
                get
                {
                    // This entry follows the same shape as its neighbours. Only the text before
                    // the shared suffix differs, and it must match the property name exactly.
                    return ResKey.From("AreaTeam.贵州丹朱棋战队");
                }
            }
            
            public static ResKey 六盘水丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.六盘水丹朱棋战队");
                }
            }
            
            public static ResKey 黔东丹朱棋战队
            {
                get
                {
                    // The literal must carry the same leading characters as the identifier. A typo
                    // in either one yields a key that no longer matches the name callers see.
                    return ResKey.From("AreaTeam.黔东丹朱棋战队");
                }
            }
            
            public static ResKey 黔南丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.黔南丹朱棋战队");
                }
            }
            
            public static ResKey 黔西南丹朱棋战队
            {
                get
                {
                    // The leading part has three characters, giving a 17-character key. Nothing in
                    // the getter depends on the length.
                    return ResKey.From("AreaTeam.黔西南丹朱棋战队");
                }
            }
            
            public static ResKey 铜仁丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.铜仁丹朱棋战队");
                }
            }
            
            public static ResKey 遵义丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.遵义丹朱棋战队");
                }
            }
            
            public static ResKey 白沙丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.白沙丹朱棋战队");
                }
            }
            
            public static ResKey 保亭丹朱棋战队
            {
                get
                {
                    // Each read returns the result of a fresh call. Callers that need the same
                    // ResKey object several times can keep the returned value instead of reading
                    // the property repeatedly.
                    return ResKey.From("AreaTeam.保亭丹朱棋战队");
                }
            }
            
            public static ResKey 昌江丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.昌江丹朱棋战队");
                }
            }
            
            public static ResKey 澄迈丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.澄迈丹朱棋战队");
                }
            }
            
            public static ResKey 儋州丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.儋州丹朱棋战队");
                }
            }
            
            public static ResKey 定安丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.定安丹朱棋战队");
                }
            }
            
            public static ResKey 东方丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.东方丹朱棋战队");
                }
            }
            
            public static ResKey 海口丹朱棋战队
            {
                get
                {
                    // The key text holds no separator other than the single dot after "AreaTeam".
                    // Everything after that dot is taken as it stands from the identifier.
                    return ResKey.From("AreaTeam.海口丹朱棋战队");
                }
            }
            
            public static ResKey 海南丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.海南丹朱棋战队");
                }
            }
            
            public static ResKey 乐东丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.乐东丹朱棋战队");
                }
            }
            
            public static ResKey 临高丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.临高丹朱棋战队");
                }
            }
            
            public static ResKey 陵水丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.陵水丹朱棋战队");
                }
            }
            
            public static ResKey 琼海丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.琼海丹朱棋战队");
                }
            }
            
            public static ResKey 琼中丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.琼中丹朱棋战队");
                }
            }
            
            public static ResKey 三亚丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.三亚丹朱棋战队");
                }
            }
            
            public static ResKey 石柱丹朱棋战队
            {
                get
                {
                    // This entry sits in the middle of the list but builds its key exactly like
                    // the rest. Its position has no effect on the string produced.
                    return ResKey.From("AreaTeam.石柱丹朱棋战队");
                }
            }
            
            public static ResKey 屯昌丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.屯昌丹朱棋战队");
                }
            }
            
            public static ResKey 万宁丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.万宁丹朱棋战队");
                }
            }
            
            public static ResKey 文昌丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.文昌丹朱棋战队");
                }
            }
            
            public static ResKey 五指山丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.五指山丹朱棋战队");
                }
            }
            
            public static ResKey 保定丹朱棋战队
            {
                get
                {
                    // The literal has no formatting or interpolation, so the key is fixed at
                    // compile time. Only the call to From runs on each read.
                    return ResKey.From("AreaTeam.保定丹朱棋战队");
                }
            }
            
            public static ResKey 沧州丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.沧州丹朱棋战队");
                }
            }
            
            public static ResKey 承德丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.承德丹朱棋战队");
                }
            }
            
            public static ResKey 邯郸丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.邯郸丹朱棋战队");
                }
            }
            
            public static ResKey 衡水丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.衡水丹朱棋战队");
                }
            }
            
            public static ResKey 廊坊丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.廊坊丹朱棋战队");
                }
            }
            
            public static ResKey 秦皇岛丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.秦皇岛丹朱棋战队");
                }
            }
            
            public static ResKey 石家庄丹朱棋战队
            {
                get
                {
                    // The leading part is three characters, giving 9 + 3 + 5 = 17 characters in
                    // the key.
                    return ResKey.From("AreaTeam.石家庄丹朱棋战队");
                }
            }
            
            public static ResKey 唐山丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.唐山丹朱棋战队");
                }
            }
            
            public static ResKey 邢台丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.邢台丹朱棋战队");
                }
            }
            
            public static ResKey 张家口丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.张家口丹朱棋战队");
                }
            }
            
            public static ResKey 安阳丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.安阳丹朱棋战队");
                }
            }
            
            public static ResKey 河南丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.河南丹朱棋战队");
                }
            }
            
            public static ResKey 鹤壁丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.鹤壁丹朱棋战队");
                }
            }
            
            public static ResKey 济源丹朱棋战队
            {
                get
                {
                    // As with every getter here, the argument is a plain string literal and can
                    // never be null.
                    return ResKey.From("AreaTeam.济源丹朱棋战队");
                }
            }
            
            public static ResKey 焦作丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.焦作丹朱棋战队");
                }
            }
            
            public static ResKey 开封丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.开封丹朱棋战队");
                }
            }
            
            public static ResKey 洛阳丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.洛阳丹朱棋战队");
                }
            }
            
            public static ResKey 漯河丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.漯河丹朱棋战队");
                }
            }
            
            public static ResKey 南阳丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.南阳丹朱棋战队");
                }
            }
            
            public static ResKey 平顶山丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.平顶山丹朱棋战队");
                }
            }
            
            public static ResKey 濮阳丹朱棋战队
            {
                get
                {
                    // Adding entries anywhere in this list is safe for existing keys. Each getter
                    // builds its string only from its own literal.
                    return ResKey.From("AreaTeam.濮阳丹朱棋战队");
                }
            }
            
            public static ResKey 三门峡丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.三门峡丹朱棋战队");
                }
            }
            
            public static ResKey 商丘丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.商丘丹朱棋战队");
                }
            }
            
            public static ResKey 新乡丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.新乡丹朱棋战队");
                }
            }
            
            public static ResKey 信阳丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.信阳丹朱棋战队");
                }
            }
            
            public static ResKey 许昌丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.许昌丹朱棋战队");
                }
            }
            
            public static ResKey 郑州丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.郑州丹朱棋战队");
                }
            }
            
            public static ResKey 周口丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.周口丹朱棋战队");
                }
            }
            
            public static ResKey 驻马店丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.驻马店丹朱棋战队");
                }
            }
            
            public static ResKey 大庆丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.大庆丹朱棋战队");
                }
            }
            
            public static ResKey 大兴安岭丹朱棋战队
            {
                get
                {
                    // The longest leading parts here are four characters, as in this identifier.
                    // That gives a 9 + 4 + 5 = 18-character key, still built the same way.
                    return ResKey.From("AreaTeam.大兴安岭丹朱棋战队");
                }
            }
            
            public static ResKey 哈尔滨丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.哈尔滨丹朱棋战队");
                }
            }
            
            public static ResKey 鹤岗丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.鹤岗丹朱棋战队");
                }
            }
            
            public static ResKey 黑河丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.黑河丹朱棋战队");
                }
            }
            
            public static ResKey 鸡西丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.鸡西丹朱棋战队");
                }
            }
            
            public static ResKey 佳木斯丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.佳木斯丹朱棋战队");
                }
            }
            
            public static ResKey 牡丹江丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.牡丹江丹朱棋战队");
                }
            }
            
            public static ResKey 七台河丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.七台河丹朱棋战队");
                }
            }
            
            public static ResKey 齐齐哈尔丹朱棋战队
            {
                get
                {
                    // This four-character leading part also produces an 18-character key. The
                    // length makes no difference to how From is called.
                    return ResKey.From("AreaTeam.齐齐哈尔丹朱棋战队");
                }
            }
            
            public static ResKey 双鸭山丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.双鸭山丹朱棋战队");
                }
            }
            
            public static ResKey 绥化丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.绥化丹朱棋战队");
                }
            }
            
            public static ResKey 伊春丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.伊春丹朱棋战队");
                }
            }
            
            public static ResKey 鄂州丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.鄂州丹朱棋战队");
                }
            }
            
            public static ResKey 恩施丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.恩施丹朱棋战队");
                }
            }
            
            public static ResKey 湖北丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.湖北丹朱棋战队");
                }
            }
            
            public static ResKey 黄冈丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.黄冈丹朱棋战队");
                }
            }
            
            public static ResKey 黄石丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.黄石丹朱棋战队");
                }
            }
            
            public static ResKey 荆门丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.荆门丹朱棋战队");
                }
            }
            
            public static ResKey 荆州丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.荆州丹朱棋战队");
                }
            }
            
            public static ResKey 神农架丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.神农架丹朱棋战队");
                }
            }
            
            public static ResKey 十堰丹朱棋战队
            {
                get
                {
                    // The property name and the key suffix must stay identical. Searching the code
                    // for the key string and for the property name should find the same text.
                    return ResKey.From("AreaTeam.十堰丹朱棋战队");
                }
            }
            
            public static ResKey 随州丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.随州丹朱棋战队");
                }
            }
            
            public static ResKey 武汉丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.武汉丹朱棋战队");
                }
            }
            
            public static ResKey 仙桃丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.仙桃丹朱棋战队");
                }
            }
            
            public static ResKey 咸宁丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.咸宁丹朱棋战队");
                }
            }
            
            public static ResKey 襄樊丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.襄樊丹朱棋战队");
                }
            }
            
            public static ResKey 孝感丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.孝感丹朱棋战队");
                }
            }
            
            public static ResKey 宜昌丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.宜昌丹朱棋战队");
                }
            }
            
            public static ResKey 长沙丹朱棋战队
            {
                get
                {
                    // Changing the text after the dot changes the string that reaches ResKey.From.
                    // Anything that compares keys by that string would then see a different key.
                    return ResKey.From("AreaTeam.长沙丹朱棋战队");
                }
            }
            
            public static ResKey 常德丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.常德丹朱棋战队");
                }
            }
            
            public static ResKey 郴州丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.郴州丹朱棋战队");
                }
            }
            
            public static ResKey 衡阳丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.衡阳丹朱棋战队");
                }
            }
            
            public static ResKey 怀化丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.怀化丹朱棋战队");
                }
            }
            
            public static ResKey 娄底丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.娄底丹朱棋战队");
                }
            }
            
            public static ResKey 邵阳丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.邵阳丹朱棋战队");
                }
            }
            
            public static ResKey 湘潭丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.湘潭丹朱棋战队");
                }
            }
            
            public static ResKey 湘西丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.湘西丹朱棋战队");
                }
            }
            
            public static ResKey 益阳丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.益阳丹朱棋战队");
                }
            }
            
            public static ResKey 永州丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.永州丹朱棋战队");
                }
            }
            
            public static ResKey 岳阳丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.岳阳丹朱棋战队");
                }
            }
            
            public static ResKey 张家界丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.张家界丹朱棋战队");
                }
            }
            
            public static ResKey 株洲丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.株洲丹朱棋战队");
                }
            }
            
            public static ResKey 白城丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.白城丹朱棋战队");
                }
            }
            
            public static ResKey 白山丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.白山丹朱棋战队");
                }
            }
            
            public static ResKey 长春丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.长春丹朱棋战队");
                }
            }
            
            public static ResKey 吉林丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.吉林丹朱棋战队");
                }
            }
            
            public static ResKey 辽源丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.辽源丹朱棋战队");
                }
            }
            
            public static ResKey 四平丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.四平丹朱棋战队");
                }
            }
            
            public static ResKey 松原丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.松原丹朱棋战队");
                }
            }
            
            public static ResKey 通化丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.通化丹朱棋战队");
                }
            }
            
            public static ResKey 延边朝丹朱棋战队
            {
                get
                {
                    // This identifier's leading part is three characters, and it appears exactly
                    // the same way in the literal, giving a 17-character key.
                    return ResKey.From("AreaTeam.延边朝丹朱棋战队");
                }
            }
            
            public static ResKey 常州丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.常州丹朱棋战队");
                }
            }
            
            public static ResKey 淮安丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.淮安丹朱棋战队");
                }
            }
            
            public static ResKey 连云港丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.连云港丹朱棋战队");
                }
            }
            
            public static ResKey 南京丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.南京丹朱棋战队");
                }
            }
            
            public static ResKey 南通丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.南通丹朱棋战队");
                }
            }
            
            public static ResKey 苏州丹朱棋战队
            {
                get
                {
                    // The getter is an ordinary static call, so reading the property inside a loop
                    // repeats the ResKey.From call on every iteration.
                    return ResKey.From("AreaTeam.苏州丹朱棋战队");
                }
            }
            
            public static ResKey 宿迁丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.宿迁丹朱棋战队");
                }
            }
            
            public static ResKey 泰州丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.泰州丹朱棋战队");
                }
            }
            
            public static ResKey 无锡丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.无锡丹朱棋战队");
                }
            }
            
            public static ResKey 徐州丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.徐州丹朱棋战队");
                }
            }
            
            public static ResKey 盐城丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.盐城丹朱棋战队");
                }
            }
            
            public static ResKey 扬州丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.扬州丹朱棋战队");
                }
            }
            
            public static ResKey 镇江丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.镇江丹朱棋战队");
                }
            }
            
            public static ResKey 抚州丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.抚州丹朱棋战队");
                }
            }
            
            public static ResKey 赣州丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.赣州丹朱棋战队");
                }
            }
            
            public static ResKey 吉安丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.吉安丹朱棋战队");
                }
            }
            
            public static ResKey 景德镇丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.景德镇丹朱棋战队");
                }
            }
            
            public static ResKey 九江丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.九江丹朱棋战队");
                }
            }
            
            public static ResKey 南昌丹朱棋战队
            {
                get
                {
                    // Same rule as every entry: the prefix stays "AreaTeam." so all keys from this
                    // class share one leading segment.
                    return ResKey.From("AreaTeam.南昌丹朱棋战队");
                }
            }
            
            public static ResKey 萍乡丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.萍乡丹朱棋战队");
                }
            }
            
            public static ResKey 上饶丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.上饶丹朱棋战队");
                }
            }
            
            public static ResKey 新余丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.新余丹朱棋战队");
                }
            }
            
            public static ResKey 宜春丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.宜春丹朱棋战队");
                }
            }
            
            public static ResKey 鹰潭丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.鹰潭丹朱棋战队");
                }
            }
            
            public static ResKey 鞍山丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.鞍山丹朱棋战队");
                }
            }
            
            public static ResKey 本溪丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.本溪丹朱棋战队");
                }
            }
            
            public static ResKey 朝阳丹朱棋战队
            {
                get
                {
                    // The value depends only on the literal. Neither the class's state nor the
                    // order of earlier reads can change what this property returns.
                    return ResKey.From("AreaTeam.朝阳丹朱棋战队");
                }
            }
            
            public static ResKey 大连丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.大连丹朱棋战队");
                }
            }
            
            public static ResKey 丹东丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.丹东丹朱棋战队");
                }
            }
            
            public static ResKey 抚顺丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.抚顺丹朱棋战队");
                }
            }
            
            public static ResKey 阜新丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.阜新丹朱棋战队");
                }
            }
            
            public static ResKey 葫芦岛丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.葫芦岛丹朱棋战队");
                }
            }
            
            public static ResKey 锦州丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.锦州丹朱棋战队");
                }
            }
            
            public static ResKey 辽阳丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.辽阳丹朱棋战队");
                }
            }
            
            public static ResKey 盘锦丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.盘锦丹朱棋战队");
                }
            }
            
            public static ResKey 沈阳丹朱棋战队
            {
                get
                {
                    // Each key here is independent of the others. Deleting this property leaves
                    // every other key string unchanged.
                    return ResKey.From("AreaTeam.沈阳丹朱棋战队");
                }
            }
            
            public static ResKey 铁岭丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.铁岭丹朱棋战队");
                }
            }
            
            public static ResKey 营口丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.营口丹朱棋战队");
                }
            }
            
            public static ResKey 阿拉善丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.阿拉善丹朱棋战队");
                }
            }
            
            public static ResKey 巴彦淖尔丹朱棋战队
            {
                get
                {
                    // The four-character leading part gives a key of 9 + 4 + 5 = 18 characters.
                    return ResKey.From("AreaTeam.巴彦淖尔丹朱棋战队");
                }
            }
            
            public static ResKey 包头丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.包头丹朱棋战队");
                }
            }
            
            public static ResKey 赤峰丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.赤峰丹朱棋战队");
                }
            }
            
            public static ResKey 鄂尔多斯丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.鄂尔多斯丹朱棋战队");
                }
            }
            
            public static ResKey 呼和浩特丹朱棋战队
            {
                get
                {
                    // Another four-character leading part, so this key is also 18 characters long.
                    // It is passed unchanged to From.
                    return ResKey.From("AreaTeam.呼和浩特丹朱棋战队");
                }
            }
            
            public static ResKey 呼伦贝尔丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.呼伦贝尔丹朱棋战队");
                }
            }
            
            public static ResKey 通辽丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.通辽丹朱棋战队");
                }
            }
            
            public static ResKey 乌海丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.乌海丹朱棋战队");
                }
            }
            
            public static ResKey 乌兰察布丹朱棋战队
            {
                get
                {
                    // The identifier and the literal match exactly, including every character
                    // before the shared suffix.
                    return ResKey.From("AreaTeam.乌兰察布丹朱棋战队");
                }
            }
            
            public static ResKey 锡林郭勒丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.锡林郭勒丹朱棋战队");
                }
            }
            
            public static ResKey 兴安丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.兴安丹朱棋战队");
                }
            }
            
            public static ResKey 固原丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.固原丹朱棋战队");
                }
            }
            
            public static ResKey 石嘴山丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.石嘴山丹朱棋战队");
                }
            }
            
            public static ResKey 吴忠丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.吴忠丹朱棋战队");
                }
            }
            
            public static ResKey 银川丹朱棋战队
            {
                get
                {
                    // The two-character leading part gives a 16-character key, built by the same
                    // single call as its neighbours.
                    return ResKey.From("AreaTeam.银川丹朱棋战队");
                }
            }
            
            public static ResKey 中卫丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.中卫丹朱棋战队");
                }
            }
            
            public static ResKey 果洛丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.果洛丹朱棋战队");
                }
            }
            
            public static ResKey 海北丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.海北丹朱棋战队");
                }
            }
            
            /// <summary>
            /// The last entry follows the same pattern. New entries added after it should keep the
            /// "AreaTeam." prefix and repeat the property name exactly in the literal.
            /// </summary>
            public static ResKey 海东丹朱棋战队
            {
                get
                {
                    return ResKey.From("AreaTeam.海东丹朱棋战队");
                }
            }
        }
    }
}
