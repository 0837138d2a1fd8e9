/*
 * Exposes a fixed set of resource keys as static read-only properties, so callers name a resource
 * through a compile-time member instead of typing its string. Every getter passes a literal of the
 * form "Wp." plus a suffix to BelsaVo.ResKey.From and returns the result unchanged, with nothing
 * stored in between. The members fall into runs that share a stem and count upward with
 * zero-padded numbers. In the runs whose key strings contain a hyphen, the property name carries
 * an underscore in its place. No member reads another or any shared state, so they can be read in
 * any order.
 */
namespace BelsaVo.Xna.Wn {
    public partial class RK {


        public static partial class Wp {
            /// <summary>
            /// Starts a run of three keys, MI48 to MI50, whose numbering begins at 48. The key is
            /// built from the same text the name spells, "Wp.MI48".
            /// </summary>
            public static BelsaVo.ResKey MI48 {
                // Only a getter is declared, so the property is read-only and no caller can assign
                // a different key to it.
                get {
                    // From runs on every read, not once when the type loads, so two reads make two
                    // calls. Whether those calls return equal or identical objects is decided by
                    // ResKey, not by this code.
                    return BelsaVo.ResKey.From("Wp.MI48");
                }
            }
            
            /// <summary>
            /// Key "Wp.MI49". The literal must be kept in step with the property name by hand,
            /// because nothing here derives one from the other. A typo in either one yields a
            /// property whose name no longer matches its key.
            /// </summary>
            public static BelsaVo.ResKey MI49 {
                get {
                    return BelsaVo.ResKey.From("Wp.MI49");
                }
            }
            
            /// <summary>
            /// Last of the MI run. The next property switches to a new stem and restarts its number
            /// at 00.
            /// </summary>
            public static BelsaVo.ResKey MI50 {
                get {
                    return BelsaVo.ResKey.From("Wp.MI50");
                }
            }
            
            /// <summary>
            /// Opens a run of 64 keys, AW00 to AW63. Numbers are padded to two digits in both the
            /// name and the literal, so this key is "Wp.AW00" and not "Wp.AW0".
            /// </summary>
            public static BelsaVo.ResKey AW00 {
                get {
                    // A key assembled elsewhere from a number must use the same two-digit form to
                    // equal this one. For example, 0 has to become "00" to match the string
                    // returned here.
                    return BelsaVo.ResKey.From("Wp.AW00");
                }
            }
            
            public static BelsaVo.ResKey AW01 {
                get {
                    return BelsaVo.ResKey.From("Wp.AW01");
                }
            }
            
            public static BelsaVo.ResKey AW02 {
                get {
                    return BelsaVo.ResKey.From("Wp.AW02");
                }
            }
            
            public static BelsaVo.ResKey AW03 {
                get {
                    return BelsaVo.ResKey.From("Wp.AW03");
                }
            }
            
            public static BelsaVo.ResKey AW04 {
                get {
                    return BelsaVo.ResKey.From("Wp.AW04");
                }
            }
            
            public static BelsaVo.ResKey AW05 {
                get {
                    return BelsaVo.ResKey.From("Wp.AW05");
                }
            }
            
            public static BelsaVo.ResKey AW06 {
                get {
                    return BelsaVo.ResKey.From("Wp.AW06");
                }
            }
            
            /// <summary>
            /// Worked example of the padding rule: index 7 written with two digits gives "07", and
            /// "Wp." + "AW" + "07" is exactly the literal below, "Wp.AW07".
            /// </summary>
            public static BelsaVo.ResKey AW07 {
                get {
                    return BelsaVo.ResKey.From("Wp.AW07");
                }
            }
            
            public static BelsaVo.ResKey AW08 {
                get {
                    return BelsaVo.ResKey.From("Wp.AW08");
                }
            }
            
            public static BelsaVo.ResKey AW09 {
                get {
                    return BelsaVo.ResKey.From("Wp.AW09");
                }
            }
            
            public static BelsaVo.ResKey AW10 {
                get {
                    return BelsaVo.ResKey.From("Wp.AW10");
                }
            }
            
            public static BelsaVo.ResKey AW11 {
                get {
                    return BelsaVo.ResKey.From("Wp.AW11");
                }
            }
            
            public static BelsaVo.ResKey AW12 {
                get {
                    return BelsaVo.ResKey.From("Wp.AW12");
                }
            }
            
            public static BelsaVo.ResKey AW13 {
                get {
                    return BelsaVo.ResKey.From("Wp.AW13");
                }
            }
            
            public static BelsaVo.ResKey AW14 {
                get {
                    return BelsaVo.ResKey.From("Wp.AW14");
                }
            }
            
            public static BelsaVo.ResKey AW15 {
                get {
                    return BelsaVo.ResKey.From("Wp.AW15");
                }
            }
            
            /// <summary>
            /// The middle of the AW run follows the same pattern, stem plus two digits. Here 16
            /// gives "Wp.AW16", with no padding needed once the number reaches 10.
            /// </summary>
            public static BelsaVo.ResKey AW16 {
                get {
                    return BelsaVo.ResKey.From("Wp.AW16");
                }
            }
            
            public static BelsaVo.ResKey AW17 {
                get {
                    return BelsaVo.ResKey.From("Wp.AW17");
                }
            }
            
            public static BelsaVo.ResKey AW18 {
                get {
                    return BelsaVo.ResKey.From("Wp.AW18");
                }
            }
            
            public static BelsaVo.ResKey AW19 {
                get {
                    return BelsaVo.ResKey.From("Wp.AW19");
                }
            }
            
            public static BelsaVo.ResKey AW20 {
                get {
                    return BelsaVo.ResKey.From("Wp.AW20");
                }
            }
            
            public static BelsaVo.ResKey AW21 {
                get {
                    return BelsaVo.ResKey.From("Wp.AW21");
                }
            }
            
            public static BelsaVo.ResKey AW22 {
                get {
                    return BelsaVo.ResKey.From("Wp.AW22");
                }
            }
            
            public static BelsaVo.ResKey AW23 {
                get {
                    return BelsaVo.ResKey.From("Wp.AW23");
                }
            }
            
            public static BelsaVo.ResKey AW24 {
                get {
                    return BelsaVo.ResKey.From("Wp.AW24");
                }
            }
            
            public static BelsaVo.ResKey AW25 {
                get {
                    return BelsaVo.ResKey.From("Wp.AW25");
                }
            }
            
            public static BelsaVo.ResKey AW26 {
                get {
                    return BelsaVo.ResKey.From("Wp.AW26");
                }
            }
            
            public static BelsaVo.ResKey AW27 {
                get {
                    return BelsaVo.ResKey.From("Wp.AW27");
                }
            }
            
            public static BelsaVo.ResKey AW28 {
                get {
                    return BelsaVo.ResKey.From("Wp.AW28");
                }
            }
            
            public static BelsaVo.ResKey AW29 {
                get {
                    return BelsaVo.ResKey.From("Wp.AW29");
                }
            }
            
            /// <summary>
            /// AW30 is the last AW name that has a same-numbered partner in the AR run, which stops
            /// at AR30. From AW31 on, no AR key shares the number.
            /// </summary>
            public static BelsaVo.ResKey AW30 {
                get {
                    return BelsaVo.ResKey.From("Wp.AW30");
                }
            }
            
            public static BelsaVo.ResKey AW31 {
                get {
                    return BelsaVo.ResKey.From("Wp.AW31");
                }
            }
            
            /// <summary>
            /// AW32 is the 33rd key of its run, counting from 00, and opens the upper half of the
            /// 64 AW keys.
            /// </summary>
            public static BelsaVo.ResKey AW32 {
                get {
                    return BelsaVo.ResKey.From("Wp.AW32");
                }
            }
            
            public static BelsaVo.ResKey AW33 {
                get {
                    return BelsaVo.ResKey.From("Wp.AW33");
                }
            }
            
            public static BelsaVo.ResKey AW34 {
                get {
                    return BelsaVo.ResKey.From("Wp.AW34");
                }
            }
            
            public static BelsaVo.ResKey AW35 {
                get {
                    return BelsaVo.ResKey.From("Wp.AW35");
                }
            }
            
            public static BelsaVo.ResKey AW36 {
                get {
                    return BelsaVo.ResKey.From("Wp.AW36");
                }
            }
            
            public static BelsaVo.ResKey AW37 {
                get {
                    return BelsaVo.ResKey.From("Wp.AW37");
                }
            }
            
            public static BelsaVo.ResKey AW38 {
                get {
                    return BelsaVo.ResKey.From("Wp.AW38");
                }
            }
            
            public static BelsaVo.ResKey AW39 {
                get {
                    return BelsaVo.ResKey.From("Wp.AW39");
                }
            }
            
            public static BelsaVo.ResKey AW40 {
                get {
                    return BelsaVo.ResKey.From("Wp.AW40");
                }
            }
            
            public static BelsaVo.ResKey AW41 {
                get {
                    return BelsaVo.ResKey.From("Wp.AW41");
                }
            }
            
            public static BelsaVo.ResKey AW42 {
                get {
                    return BelsaVo.ResKey.From("Wp.AW42");
                }
            }
            
            public static BelsaVo.ResKey AW43 {
                get {
                    return BelsaVo.ResKey.From("Wp.AW43");
                }
            }
            
            public static BelsaVo.ResKey AW44 {
                get {
                    return BelsaVo.ResKey.From("Wp.AW44");
                }
            }
            
            public static BelsaVo.ResKey AW45 {
                get {
                    return BelsaVo.ResKey.From("Wp.AW45");
                }
            }
            
            public static BelsaVo.ResKey AW46 {
                get {
                    return BelsaVo.ResKey.From("Wp.AW46");
                }
            }
            
            public static BelsaVo.ResKey AW47 {
                get {
                    return BelsaVo.ResKey.From("Wp.AW47");
                }
            }
            
            /// <summary>
            /// Key "Wp.AW48". Its number matches the first MI key, MI48, but the stems differ, so
            /// the two resolve to different keys.
            /// </summary>
            public static BelsaVo.ResKey AW48 {
                get {
                    return BelsaVo.ResKey.From("Wp.AW48");
                }
            }
            
            public static BelsaVo.ResKey AW49 {
                get {
                    return BelsaVo.ResKey.From("Wp.AW49");
                }
            }
            
            public static BelsaVo.ResKey AW50 {
                get {
                    return BelsaVo.ResKey.From("Wp.AW50");
                }
            }
            
            public static BelsaVo.ResKey AW51 {
                get {
                    return BelsaVo.ResKey.From("Wp.AW51");
                }
            }
            
            public static BelsaVo.ResKey AW52 {
                get {
                    return BelsaVo.ResKey.From("Wp.AW52");
                }
            }
            
            public static BelsaVo.ResKey AW53 {
                get {
                    return BelsaVo.ResKey.From("Wp.AW53");
                }
            }
            
            public static BelsaVo.ResKey AW54 {
                get {
                    return BelsaVo.ResKey.From("Wp.AW54");
                }
            }
            
            public static BelsaVo.ResKey AW55 {
                get {
                    return BelsaVo.ResKey.From("Wp.AW55");
                }
            }
            
            public static BelsaVo.ResKey AW56 {
                get {
                    return BelsaVo.ResKey.From("Wp.AW56");
                }
            }
            
            public static BelsaVo.ResKey AW57 {
                get {
                    return BelsaVo.ResKey.From("Wp.AW57");
                }
            }
            
            public static BelsaVo.ResKey AW58 {
                get {
                    return BelsaVo.ResKey.From("Wp.AW58");
                }
            }
            
            public static BelsaVo.ResKey AW59 {
                get {
                    return BelsaVo.ResKey.From("Wp.AW59");
                }
            }
            
            public static BelsaVo.ResKey AW60 {
                get {
                    return BelsaVo.ResKey.From("Wp.AW60");
                }
            }
            
            public static BelsaVo.ResKey AW61 {
                get {
                    return BelsaVo.ResKey.From("Wp.AW61");
                }
            }
            
            public static BelsaVo.ResKey AW62 {
                get {
                    return BelsaVo.ResKey.From("Wp.AW62");
                }
            }
            
            /// <summary>
            /// Last AW key. Numbers 00 through 63 make 64 entries, and each of them fits in two
            /// digits.
            /// </summary>
            public static BelsaVo.ResKey AW63 {
                get {
                    return BelsaVo.ResKey.From("Wp.AW63");
                }
            }
            
            /// <summary>
            /// Opens a run of 31 keys, AR00 to AR30, with the same two-digit padding as the AW run.
            /// Its numbers line up with AW00 to AW30.
            /// </summary>
            public static BelsaVo.ResKey AR00 {
                get {
                    // Like the AW keys, this literal starts with "Wp." and ends with the padded
                    // number, giving "Wp.AR00".
                    return BelsaVo.ResKey.From("Wp.AR00");
                }
            }
            
            public static BelsaVo.ResKey AR01 {
                get {
                    return BelsaVo.ResKey.From("Wp.AR01");
                }
            }
            
            public static BelsaVo.ResKey AR02 {
                get {
                    return BelsaVo.ResKey.From("Wp.AR02");
                }
            }
            
            public static BelsaVo.ResKey AR03 {
                get {
                    return BelsaVo.ResKey.From("Wp.AR03");
                }
            }
            
            public static BelsaVo.ResKey AR04 {
                get {
                    return BelsaVo.ResKey.From("Wp.AR04");
                }
            }
            
            public static BelsaVo.ResKey AR05 {
                get {
                    return BelsaVo.ResKey.From("Wp.AR05");
                }
            }
            
            public static BelsaVo.ResKey AR06 {
                get {
                    return BelsaVo.ResKey.From("Wp.AR06");
                }
            }
            
            public static BelsaVo.ResKey AR07 {
                get {
                    return BelsaVo.ResKey.From("Wp.AR07");
                }
            }
            
            public static BelsaVo.ResKey AR08 {
                get {
                    return BelsaVo.ResKey.From("Wp.AR08");
                }
            }
            
            public static BelsaVo.ResKey AR09 {
                get {
                    return BelsaVo.ResKey.From("Wp.AR09");
                }
            }
            
            public static BelsaVo.ResKey AR10 {
                get {
                    return BelsaVo.ResKey.From("Wp.AR10");
                }
            }
            
            public static BelsaVo.ResKey AR11 {
                get {
                    return BelsaVo.ResKey.From("Wp.AR11");
                }
            }
            
            public static BelsaVo.ResKey AR12 {
                get {
                    return BelsaVo.ResKey.From("Wp.AR12");
                }
            }
            
            public static BelsaVo.ResKey AR13 {
                get {
                    return BelsaVo.ResKey.From("Wp.AR13");
                }
            }
            
            public static BelsaVo.ResKey AR14 {
                get {
                    return BelsaVo.ResKey.From("Wp.AR14");
                }
            }
            
            public static BelsaVo.ResKey AR15 {
                get {
                    return BelsaVo.ResKey.From("Wp.AR15");
                }
            }
            
            /// <summary>
            /// Key "Wp.AR16", built the same way as its AW16 counterpart but with the AR stem.
            /// </summary>
            public static BelsaVo.ResKey AR16 {
                get {
                    return BelsaVo.ResKey.From("Wp.AR16");
                }
            }
            
            public static BelsaVo.ResKey AR17 {
                get {
                    return BelsaVo.ResKey.From("Wp.AR17");
                }
            }
            
            public static BelsaVo.ResKey AR18 {
                get {
                    return BelsaVo.ResKey.From("Wp.AR18");
                }
            }
            
            public static BelsaVo.ResKey AR19 {
                get {
                    return BelsaVo.ResKey.From("Wp.AR19");
                }
            }
            
            public static BelsaVo.ResKey AR20 {
                get {
                    return BelsaVo.ResKey.From("Wp.AR20");
                }
            }
            
            public static BelsaVo.ResKey AR21 {
                get {
                    return BelsaVo.ResKey.From("Wp.AR21");
                }
            }
            
            public static BelsaVo.ResKey AR22 {
                get {
                    return BelsaVo.ResKey.From("Wp.AR22");
                }
            }
            
            public static BelsaVo.ResKey AR23 {
                get {
                    return BelsaVo.ResKey.From("Wp.AR23");
                }
            }
            
            public static BelsaVo.ResKey AR24 {
                get {
                    return BelsaVo.ResKey.From("Wp.AR24");
                }
            }
            
            public static BelsaVo.ResKey AR25 {
                get {
                    return BelsaVo.ResKey.From("Wp.AR25");
                }
            }
            
            public static BelsaVo.ResKey AR26 {
                get {
                    return BelsaVo.ResKey.From("Wp.AR26");
                }
            }
            
            public static BelsaVo.ResKey AR27 {
                get {
                    return BelsaVo.ResKey.From("Wp.AR27");
                }
            }
            
            public static BelsaVo.ResKey AR28 {
                get {
                    return BelsaVo.ResKey.From("Wp.AR28");
                }
            }
            
            public static BelsaVo.ResKey AR29 {
                get {
                    return BelsaVo.ResKey.From("Wp.AR29");
                }
            }
            
            /// <summary>
            /// End of the AR run, at 30, which is 33 numbers short of where the AW run stops.
            /// </summary>
            public static BelsaVo.ResKey AR30 {
                get {
                    return BelsaVo.ResKey.From("Wp.AR30");
                }
            }
            
            /// <summary>
            /// Opens six grouped runs under one stem, numbered as a group digit and then a
            /// two-digit entry. In the key string the two parts are joined by a hyphen, giving
            /// "Wp.丹朱课程题目1-01". A hyphen cannot appear in a C# identifier, so the property name
            /// uses an underscore there. To get the key text from the name, replace that one
            /// underscore with a hyphen.
            /// </summary>
            public static BelsaVo.ResKey 丹朱课程题目1_01 {
                get {
                    // Only this literal decides the key. Its non-ASCII characters are passed to
                    // From as they stand, so the source file must be saved in an encoding that
                    // keeps them intact, or the key text changes.
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目1-01");
                }
            }
            
            /// <summary>
            /// Same form as the entry before it. The group digit stays 1 and the entry number rises
            /// to 02, giving "Wp.丹朱课程题目1-02".
            /// </summary>
            public static BelsaVo.ResKey 丹朱课程题目1_02 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目1-02");
                }
            }
            
            public static BelsaVo.ResKey 丹朱课程题目1_03 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目1-03");
                }
            }
            
            public static BelsaVo.ResKey 丹朱课程题目1_04 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目1-04");
                }
            }
            
            public static BelsaVo.ResKey 丹朱课程题目1_05 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目1-05");
                }
            }
            
            public static BelsaVo.ResKey 丹朱课程题目1_06 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目1-06");
                }
            }
            
            public static BelsaVo.ResKey 丹朱课程题目1_07 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目1-07");
                }
            }
            
            public static BelsaVo.ResKey 丹朱课程题目1_08 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目1-08");
                }
            }
            
            public static BelsaVo.ResKey 丹朱课程题目1_09 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目1-09");
                }
            }
            
            public static BelsaVo.ResKey 丹朱课程题目1_10 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目1-10");
                }
            }
            
            public static BelsaVo.ResKey 丹朱课程题目1_11 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目1-11");
                }
            }
            
            public static BelsaVo.ResKey 丹朱课程题目1_12 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目1-12");
                }
            }
            
            public static BelsaVo.ResKey 丹朱课程题目1_13 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目1-13");
                }
            }
            
            public static BelsaVo.ResKey 丹朱课程题目1_14 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目1-14");
                }
            }
            
            public static BelsaVo.ResKey 丹朱课程题目1_15 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目1-15");
                }
            }
            
            public static BelsaVo.ResKey 丹朱课程题目1_16 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目1-16");
                }
            }
            
            public static BelsaVo.ResKey 丹朱课程题目1_17 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目1-17");
                }
            }
            
            /// <summary>
            /// Group 1 ends at entry 18, so it holds 18 keys, two more than each of groups 2 to 5.
            /// </summary>
            public static BelsaVo.ResKey 丹朱课程题目1_18 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目1-18");
                }
            }
            
            /// <summary>
            /// Group 2 restarts entry numbering at 01. Each group counts on its own, so
            /// "Wp.丹朱课程题目2-01" and "Wp.丹朱课程题目1-01" are distinct keys that share an entry number.
            /// </summary>
            public static BelsaVo.ResKey 丹朱课程题目2_01 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目2-01");
                }
            }
            
            public static BelsaVo.ResKey 丹朱课程题目2_02 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目2-02");
                }
            }
            
            public static BelsaVo.ResKey 丹朱课程题目2_03 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目2-03");
                }
            }
            
            public static BelsaVo.ResKey 丹朱课程题目2_04 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目2-04");
                }
            }
            
            public static BelsaVo.ResKey 丹朱课程题目2_05 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目2-05");
                }
            }
            
            public static BelsaVo.ResKey 丹朱课程题目2_06 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目2-06");
                }
            }
            
            public static BelsaVo.ResKey 丹朱课程题目2_07 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目2-07");
                }
            }
            
            public static BelsaVo.ResKey 丹朱课程题目2_08 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目2-08");
                }
            }
            
            public static BelsaVo.ResKey 丹朱课程题目2_09 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目2-09");
                }
            }
            
            public static BelsaVo.ResKey 丹朱课程题目2_10 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目2-10");
                }
            }
            
            public static BelsaVo.ResKey 丹朱课程题目2_11 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目2-11");
                }
            }
            
            public static BelsaVo.ResKey 丹朱课程题目2_12 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目2-12");
                }
            }
            
            public static BelsaVo.ResKey 丹朱课程题目2_13 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目2-13");
                }
            }
            
            public static BelsaVo.ResKey 丹朱课程题目2_14 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目2-14");
                }
            }
            
            public static BelsaVo.ResKey 丹朱课程题目2_15 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目2-15");
                }
            }
            
            /// <summary>
            /// Group 2 stops at entry 16, giving it 16 keys.
            /// </summary>
            public static BelsaVo.ResKey 丹朱课程题目2_16 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目2-16");
                }
            }
            
            /// <summary>
            /// Group 3 runs from entry 01 to 16, with the same hyphenated key form, here
            /// "Wp.丹朱课程题目3-01".
            /// </summary>
            public static BelsaVo.ResKey 丹朱课程题目3_01 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目3-01");
                }
            }
            
            public static BelsaVo.ResKey 丹朱课程题目3_02 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目3-02");
                }
            }
            
            public static BelsaVo.ResKey 丹朱课程题目3_03 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目3-03");
                }
            }
            
            public static BelsaVo.ResKey 丹朱课程题目3_04 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目3-04");
                }
            }
            
            public static BelsaVo.ResKey 丹朱课程题目3_05 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目3-05");
                }
            }
            
            public static BelsaVo.ResKey 丹朱课程题目3_06 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目3-06");
                }
            }
            
            public static BelsaVo.ResKey 丹朱课程题目3_07 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目3-07");
                }
            }
            
            public static BelsaVo.ResKey 丹朱课程题目3_08 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目3-08");
                }
            }
            
            public static BelsaVo.ResKey 丹朱课程题目3_09 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目3-09");
                }
            }
            
            public static BelsaVo.ResKey 丹朱课程题目3_10 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目3-10");
                }
            }
            
            public static BelsaVo.ResKey 丹朱课程题目3_11 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目3-11");
                }
            }
            
            public static BelsaVo.ResKey 丹朱课程题目3_12 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目3-12");
                }
            }
            
            public static BelsaVo.ResKey 丹朱课程题目3_13 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目3-13");
                }
            }
            
            public static BelsaVo.ResKey 丹朱课程题目3_14 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目3-14");
                }
            }
            
            public static BelsaVo.ResKey 丹朱课程题目3_15 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目3-15");
                }
            }
            
            public static BelsaVo.ResKey 丹朱课程题目3_16 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目3-16");
                }
            }
            
            /// <summary>
            /// Group 4 also runs from entry 01 to 16. Only the digit before the hyphen separates
            /// these keys from the same-numbered entries of groups 1 to 3.
            /// </summary>
            public static BelsaVo.ResKey 丹朱课程题目4_01 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目4-01");
                }
            }
            
            public static BelsaVo.ResKey 丹朱课程题目4_02 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目4-02");
                }
            }
            
            public static BelsaVo.ResKey 丹朱课程题目4_03 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目4-03");
                }
            }
            
            public static BelsaVo.ResKey 丹朱课程题目4_04 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目4-04");
                }
            }
            
            public static BelsaVo.ResKey 丹朱课程题目4_05 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目4-05");
                }
            }
            
            public static BelsaVo.ResKey 丹朱课程题目4_06 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目4-06");
                }
            }
            
            public static BelsaVo.ResKey 丹朱课程题目4_07 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目4-07");
                }
            }
            
            public static BelsaVo.ResKey 丹朱课程题目4_08 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目4-08");
                }
            }
            
            public static BelsaVo.ResKey 丹朱课程题目4_09 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目4-09");
                }
            }
            
            public static BelsaVo.ResKey 丹朱课程题目4_10 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目4-10");
                }
            }
            
            public static BelsaVo.ResKey 丹朱课程题目4_11 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目4-11");
                }
            }
            
            public static BelsaVo.ResKey 丹朱课程题目4_12 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目4-12");
                }
            }
            
            public static BelsaVo.ResKey 丹朱课程题目4_13 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目4-13");
                }
            }
            
            public static BelsaVo.ResKey 丹朱课程题目4_14 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目4-14");
                }
            }
            
            public static BelsaVo.ResKey 丹朱课程题目4_15 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目4-15");
                }
            }
            
            public static BelsaVo.ResKey 丹朱课程题目4_16 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目4-16");
                }
            }
            
            /// <summary>
            /// Group 5 repeats the pattern with entries 01 to 16, so its keys read "Wp.丹朱课程题目5-"
            /// followed by the padded entry.
            /// </summary>
            public static BelsaVo.ResKey 丹朱课程题目5_01 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目5-01");
                }
            }
            
            public static BelsaVo.ResKey 丹朱课程题目5_02 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目5-02");
                }
            }
            
            public static BelsaVo.ResKey 丹朱课程题目5_03 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目5-03");
                }
            }
            
            public static BelsaVo.ResKey 丹朱课程题目5_04 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目5-04");
                }
            }
            
            public static BelsaVo.ResKey 丹朱课程题目5_05 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目5-05");
                }
            }
            
            public static BelsaVo.ResKey 丹朱课程题目5_06 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目5-06");
                }
            }
            
            public static BelsaVo.ResKey 丹朱课程题目5_07 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目5-07");
                }
            }
            
            public static BelsaVo.ResKey 丹朱课程题目5_08 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目5-08");
                }
            }
            
            public static BelsaVo.ResKey 丹朱课程题目5_09 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目5-09");
                }
            }
            
            public static BelsaVo.ResKey 丹朱课程题目5_10 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目5-10");
                }
            }
            
            public static BelsaVo.ResKey 丹朱课程题目5_11 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目5-11");
                }
            }
            
            public static BelsaVo.ResKey 丹朱课程题目5_12 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目5-12");
                }
            }
            
            public static BelsaVo.ResKey 丹朱课程题目5_13 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目5-13");
                }
            }
            
            public static BelsaVo.ResKey 丹朱课程题目5_14 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目5-14");
                }
            }
            
            public static BelsaVo.ResKey 丹朱课程题目5_15 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目5-15");
                }
            }
            
            public static BelsaVo.ResKey 丹朱课程题目5_16 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目5-16");
                }
            }
            
            /// <summary>
            /// Group 6 is the shortest, holding entries 01 to 11, 11 keys in all.
            /// </summary>
            public static BelsaVo.ResKey 丹朱课程题目6_01 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目6-01");
                }
            }
            
            public static BelsaVo.ResKey 丹朱课程题目6_02 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目6-02");
                }
            }
            
            public static BelsaVo.ResKey 丹朱课程题目6_03 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目6-03");
                }
            }
            
            public static BelsaVo.ResKey 丹朱课程题目6_04 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目6-04");
                }
            }
            
            public static BelsaVo.ResKey 丹朱课程题目6_05 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目6-05");
                }
            }
            
            public static BelsaVo.ResKey 丹朱课程题目6_06 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目6-06");
                }
            }
            
            public static BelsaVo.ResKey 丹朱课程题目6_07 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目6-07");
                }
            }
            
            public static BelsaVo.ResKey 丹朱课程题目6_08 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目6-08");
                }
            }
            
            public static BelsaVo.ResKey 丹朱课程题目6_09 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目6-09");
                }
            }
            
            public static BelsaVo.ResKey 丹朱课程题目6_10 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目6-10");
                }
            }
            
            /// <summary>
            /// Last of the grouped runs. Across groups 1 to 6 there are 18 + 16 × 4 + 11 = 93 keys.
            /// </summary>
            public static BelsaVo.ResKey 丹朱课程题目6_11 {
                get {
                    // The group digit 6 and the entry 11 meet at the hyphen, giving
                    // "Wp.丹朱课程题目6-11". The matching property name has an underscore at that spot.
                    return BelsaVo.ResKey.From("Wp.丹朱课程题目6-11");
                }
            }
            
            /// <summary>
            /// Opens a run of 26 keys, 01 to 26, under a second stem. This run has no group digit
            /// and no hyphen, so the property name and the text after "Wp." match exactly.
            /// </summary>
            public static BelsaVo.ResKey 丹朱级位题目01 {
                get {
                    // The literal is the stem followed directly by the two-digit number, giving
                    // "Wp.丹朱级位题目01". No character has to be swapped to go from name to key.
                    return BelsaVo.ResKey.From("Wp.丹朱级位题目01");
                }
            }
            
            public static BelsaVo.ResKey 丹朱级位题目02 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱级位题目02");
                }
            }
            
            public static BelsaVo.ResKey 丹朱级位题目03 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱级位题目03");
                }
            }
            
            public static BelsaVo.ResKey 丹朱级位题目04 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱级位题目04");
                }
            }
            
            public static BelsaVo.ResKey 丹朱级位题目05 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱级位题目05");
                }
            }
            
            public static BelsaVo.ResKey 丹朱级位题目06 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱级位题目06");
                }
            }
            
            public static BelsaVo.ResKey 丹朱级位题目07 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱级位题目07");
                }
            }
            
            public static BelsaVo.ResKey 丹朱级位题目08 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱级位题目08");
                }
            }
            
            public static BelsaVo.ResKey 丹朱级位题目09 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱级位题目09");
                }
            }
            
            /// <summary>
            /// Entry 10 needs no padding, yet it keeps the same two-digit width as entries 01 to
            /// 09, so every key in this run has the same length.
            /// </summary>
            public static BelsaVo.ResKey 丹朱级位题目10 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱级位题目10");
                }
            }
            
            public static BelsaVo.ResKey 丹朱级位题目11 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱级位题目11");
                }
            }
            
            public static BelsaVo.ResKey 丹朱级位题目12 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱级位题目12");
                }
            }
            
            public static BelsaVo.ResKey 丹朱级位题目13 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱级位题目13");
                }
            }
            
            public static BelsaVo.ResKey 丹朱级位题目14 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱级位题目14");
                }
            }
            
            public static BelsaVo.ResKey 丹朱级位题目15 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱级位题目15");
                }
            }
            
            public static BelsaVo.ResKey 丹朱级位题目16 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱级位题目16");
                }
            }
            
            /// <summary>
            /// Key "Wp.丹朱级位题目17". Its number does not appear in groups 2 to 6 of the earlier stem,
            /// and that stem's hyphen keeps the two stems' keys apart in any case.
            /// </summary>
            public static BelsaVo.ResKey 丹朱级位题目17 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱级位题目17");
                }
            }
            
            public static BelsaVo.ResKey 丹朱级位题目18 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱级位题目18");
                }
            }
            
            public static BelsaVo.ResKey 丹朱级位题目19 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱级位题目19");
                }
            }
            
            public static BelsaVo.ResKey 丹朱级位题目20 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱级位题目20");
                }
            }
            
            public static BelsaVo.ResKey 丹朱级位题目21 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱级位题目21");
                }
            }
            
            public static BelsaVo.ResKey 丹朱级位题目22 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱级位题目22");
                }
            }
            
            public static BelsaVo.ResKey 丹朱级位题目23 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱级位题目23");
                }
            }
            
            public static BelsaVo.ResKey 丹朱级位题目24 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱级位题目24");
                }
            }
            
            public static BelsaVo.ResKey 丹朱级位题目25 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱级位题目25");
                }
            }
            
            /// <summary>
            /// Last key of the class. In total it lists 3 + 64 + 31 + 93 + 26 = 217 keys, each
            /// reached through its own static getter.
            /// </summary>
            public static BelsaVo.ResKey 丹朱级位题目26 {
                get {
                    return BelsaVo.ResKey.From("Wp.丹朱级位题目26");
                }
            }
        }
    }

}
