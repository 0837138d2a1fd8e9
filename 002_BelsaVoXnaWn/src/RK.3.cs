/*
 * Maps each property name to a resource key: each getter in the nested static class Wp passes the
 * string "Wp." followed by that property's own name to ResKey.From and returns the result. The 205
 * properties form four numbered runs: 丹朱兵法题目01–36, 丹朱习题册01–94, 丹朱精英题目140–165 and 丹朱精英题目220–268. No
 * state is kept in this class and the properties can be read in any order. Whatever ResKey.From
 * does with the string decides how a key is resolved and compared.
 */
namespace BelsaVo.Xna.Wn
{
	public partial class RK
	{
		public static partial class Wp
		{
			/// <summary>
			/// Each getter is expression-bodied, so ResKey.From runs again on every read rather
			/// than once per class; code that reads a key in a hot loop can hold the returned
			/// ResKey in a local. The property name and the string literal are written separately,
			/// so renaming a property does not change its key string, and both must be edited
			/// together.
			/// </summary>
			public static ResKey 丹朱兵法题目01 => ResKey.From("Wp.丹朱兵法题目01");
			public static ResKey 丹朱兵法题目02 => ResKey.From("Wp.丹朱兵法题目02");
			public static ResKey 丹朱兵法题目03 => ResKey.From("Wp.丹朱兵法题目03");
			public static ResKey 丹朱兵法题目04 => ResKey.From("Wp.丹朱兵法题目04");
			public static ResKey 丹朱兵法题目05 => ResKey.From("Wp.丹朱兵法题目05");
			public static ResKey 丹朱兵法题目06 => ResKey.From("Wp.丹朱兵法题目06");
			public static ResKey 丹朱兵法题目07 => ResKey.From("Wp.丹朱兵法题目07");
			public static ResKey 丹朱兵法题目08 => ResKey.From("Wp.丹朱兵法题目08");
			public static ResKey 丹朱兵法题目09 => ResKey.From("Wp.丹朱兵法题目09");
			/// <summary>
			/// Numbers in this run are zero-padded to two digits, so a key built by formatting must
			/// pad the same way. For example, index 5 must become "Wp.丹朱兵法题目05"; "Wp.丹朱兵法题目5" does
			/// not match any literal here.
			/// </summary>
			public static ResKey 丹朱兵法题目10 => ResKey.From("Wp.丹朱兵法题目10");
			public static ResKey 丹朱兵法题目11 => ResKey.From("Wp.丹朱兵法题目11");
			public static ResKey 丹朱兵法题目12 => ResKey.From("Wp.丹朱兵法题目12");
			public static ResKey 丹朱兵法题目13 => ResKey.From("Wp.丹朱兵法题目13");
			public static ResKey 丹朱兵法题目14 => ResKey.From("Wp.丹朱兵法题目14");
			public static ResKey 丹朱兵法题目15 => ResKey.From("Wp.丹朱兵法题目15");
			public static ResKey 丹朱兵法题目16 => ResKey.From("Wp.丹朱兵法题目16");
			public static ResKey 丹朱兵法题目17 => ResKey.From("Wp.丹朱兵法题目17");
			public static ResKey 丹朱兵法题目18 => ResKey.From("Wp.丹朱兵法题目18");
			public static ResKey 丹朱兵法题目19 => ResKey.From("Wp.丹朱兵法题目19");
			public static ResKey 丹朱兵法题目20 => ResKey.From("Wp.丹朱兵法题目20");
			public static ResKey 丹朱兵法题目21 => ResKey.From("Wp.丹朱兵法题目21");
			public static ResKey 丹朱兵法题目22 => ResKey.From("Wp.丹朱兵法题目22");
			public static ResKey 丹朱兵法题目23 => ResKey.From("Wp.丹朱兵法题目23");
			public static ResKey 丹朱兵法题目24 => ResKey.From("Wp.丹朱兵法题目24");
			public static ResKey 丹朱兵法题目25 => ResKey.From("Wp.丹朱兵法题目25");
			public static ResKey 丹朱兵法题目26 => ResKey.From("Wp.丹朱兵法题目26");
			public static ResKey 丹朱兵法题目27 => ResKey.From("Wp.丹朱兵法题目27");
			public static ResKey 丹朱兵法题目28 => ResKey.From("Wp.丹朱兵法题目28");
			public static ResKey 丹朱兵法题目29 => ResKey.From("Wp.丹朱兵法题目29");
			public static ResKey 丹朱兵法题目30 => ResKey.From("Wp.丹朱兵法题目30");
			public static ResKey 丹朱兵法题目31 => ResKey.From("Wp.丹朱兵法题目31");
			public static ResKey 丹朱兵法题目32 => ResKey.From("Wp.丹朱兵法题目32");
			public static ResKey 丹朱兵法题目33 => ResKey.From("Wp.丹朱兵法题目33");
			public static ResKey 丹朱兵法题目34 => ResKey.From("Wp.丹朱兵法题目34");
			public static ResKey 丹朱兵法题目35 => ResKey.From("Wp.丹朱兵法题目35");
			/// <summary>
			/// The run 丹朱兵法题目01 to 丹朱兵法题目36 has 36 keys; 36 is the last number this class declares
			/// for that prefix.
			/// </summary>
			public static ResKey 丹朱兵法题目36 => ResKey.From("Wp.丹朱兵法题目36");

			/// <summary>
			/// This run also uses two-digit, zero-padded numbers. With 01 through 94 it has 94
			/// keys, so code that loops over it by number covers 1 to 94 inclusive.
			/// </summary>
			public static ResKey 丹朱习题册01 => ResKey.From("Wp.丹朱习题册01");
			public static ResKey 丹朱习题册02 => ResKey.From("Wp.丹朱习题册02");
			public static ResKey 丹朱习题册03 => ResKey.From("Wp.丹朱习题册03");
			public static ResKey 丹朱习题册04 => ResKey.From("Wp.丹朱习题册04");
			public static ResKey 丹朱习题册05 => ResKey.From("Wp.丹朱习题册05");
			public static ResKey 丹朱习题册06 => ResKey.From("Wp.丹朱习题册06");
			public static ResKey 丹朱习题册07 => ResKey.From("Wp.丹朱习题册07");
			public static ResKey 丹朱习题册08 => ResKey.From("Wp.丹朱习题册08");
			public static ResKey 丹朱习题册09 => ResKey.From("Wp.丹朱习题册09");
			public static ResKey 丹朱习题册10 => ResKey.From("Wp.丹朱习题册10");

			/// <summary>
			/// Swapping the declaration order leaves each key string unchanged: 丹朱习题册12 still
			/// returns the key for "Wp.丹朱习题册12". Only code that walks the members in declaration
			/// order sees the difference.
			/// </summary>
			public static ResKey 丹朱习题册12 => ResKey.From("Wp.丹朱习题册12"); //11和12位置对调
			/// <summary>
			/// The getter for 丹朱习题册11 returns "Wp.丹朱习题册11" like the others in this run. It is
			/// declared after 12, so keep that in mind before re-sorting these lines.
			/// </summary>
			public static ResKey 丹朱习题册11 => ResKey.From("Wp.丹朱习题册11");
			public static ResKey 丹朱习题册13 => ResKey.From("Wp.丹朱习题册13");
			public static ResKey 丹朱习题册14 => ResKey.From("Wp.丹朱习题册14");
			public static ResKey 丹朱习题册15 => ResKey.From("Wp.丹朱习题册15");
			public static ResKey 丹朱习题册16 => ResKey.From("Wp.丹朱习题册16");
			public static ResKey 丹朱习题册17 => ResKey.From("Wp.丹朱习题册17");
			public static ResKey 丹朱习题册18 => ResKey.From("Wp.丹朱习题册18");
			public static ResKey 丹朱习题册19 => ResKey.From("Wp.丹朱习题册19");
			public static ResKey 丹朱习题册20 => ResKey.From("Wp.丹朱习题册20");
			public static ResKey 丹朱习题册21 => ResKey.From("Wp.丹朱习题册21");
			public static ResKey 丹朱习题册22 => ResKey.From("Wp.丹朱习题册22");
			public static ResKey 丹朱习题册23 => ResKey.From("Wp.丹朱习题册23");
			public static ResKey 丹朱习题册24 => ResKey.From("Wp.丹朱习题册24");
			public static ResKey 丹朱习题册25 => ResKey.From("Wp.丹朱习题册25");
			public static ResKey 丹朱习题册26 => ResKey.From("Wp.丹朱习题册26");
			public static ResKey 丹朱习题册27 => ResKey.From("Wp.丹朱习题册27");
			public static ResKey 丹朱习题册28 => ResKey.From("Wp.丹朱习题册28");
			public static ResKey 丹朱习题册29 => ResKey.From("Wp.丹朱习题册29");
			public static ResKey 丹朱习题册30 => ResKey.From("Wp.丹朱习题册30");
			public static ResKey 丹朱习题册31 => ResKey.From("Wp.丹朱习题册31");
			public static ResKey 丹朱习题册32 => ResKey.From("Wp.丹朱习题册32");
			public static ResKey 丹朱习题册33 => ResKey.From("Wp.丹朱习题册33");
			public static ResKey 丹朱习题册34 => ResKey.From("Wp.丹朱习题册34");
			public static ResKey 丹朱习题册35 => ResKey.From("Wp.丹朱习题册35");
			public static ResKey 丹朱习题册36 => ResKey.From("Wp.丹朱习题册36");
			public static ResKey 丹朱习题册37 => ResKey.From("Wp.丹朱习题册37");
			public static ResKey 丹朱习题册38 => ResKey.From("Wp.丹朱习题册38");
			public static ResKey 丹朱习题册39 => ResKey.From("Wp.丹朱习题册39");
			public static ResKey 丹朱习题册40 => ResKey.From("Wp.丹朱习题册40");
			public static ResKey 丹朱习题册41 => ResKey.From("Wp.丹朱习题册41");
			public static ResKey 丹朱习题册42 => ResKey.From("Wp.丹朱习题册42");
			public static ResKey 丹朱习题册43 => ResKey.From("Wp.丹朱习题册43");
			public static ResKey 丹朱习题册44 => ResKey.From("Wp.丹朱习题册44");
			public static ResKey 丹朱习题册45 => ResKey.From("Wp.丹朱习题册45");
			public static ResKey 丹朱习题册46 => ResKey.From("Wp.丹朱习题册46");
			public static ResKey 丹朱习题册47 => ResKey.From("Wp.丹朱习题册47");
			public static ResKey 丹朱习题册48 => ResKey.From("Wp.丹朱习题册48");
			public static ResKey 丹朱习题册49 => ResKey.From("Wp.丹朱习题册49");
			public static ResKey 丹朱习题册50 => ResKey.From("Wp.丹朱习题册50");
			public static ResKey 丹朱习题册51 => ResKey.From("Wp.丹朱习题册51");
			public static ResKey 丹朱习题册52 => ResKey.From("Wp.丹朱习题册52");
			public static ResKey 丹朱习题册53 => ResKey.From("Wp.丹朱习题册53");
			public static ResKey 丹朱习题册54 => ResKey.From("Wp.丹朱习题册54");
			public static ResKey 丹朱习题册55 => ResKey.From("Wp.丹朱习题册55");
			public static ResKey 丹朱习题册56 => ResKey.From("Wp.丹朱习题册56");
			public static ResKey 丹朱习题册57 => ResKey.From("Wp.丹朱习题册57");
			public static ResKey 丹朱习题册58 => ResKey.From("Wp.丹朱习题册58");
			public static ResKey 丹朱习题册59 => ResKey.From("Wp.丹朱习题册59");
			public static ResKey 丹朱习题册60 => ResKey.From("Wp.丹朱习题册60");
			public static ResKey 丹朱习题册61 => ResKey.From("Wp.丹朱习题册61");
			public static ResKey 丹朱习题册62 => ResKey.From("Wp.丹朱习题册62");
			public static ResKey 丹朱习题册63 => ResKey.From("Wp.丹朱习题册63");
			public static ResKey 丹朱习题册64 => ResKey.From("Wp.丹朱习题册64");
			public static ResKey 丹朱习题册65 => ResKey.From("Wp.丹朱习题册65");
			public static ResKey 丹朱习题册66 => ResKey.From("Wp.丹朱习题册66");
			public static ResKey 丹朱习题册67 => ResKey.From("Wp.丹朱习题册67");
			public static ResKey 丹朱习题册68 => ResKey.From("Wp.丹朱习题册68");
			public static ResKey 丹朱习题册69 => ResKey.From("Wp.丹朱习题册69");
			public static ResKey 丹朱习题册70 => ResKey.From("Wp.丹朱习题册70");
			public static ResKey 丹朱习题册71 => ResKey.From("Wp.丹朱习题册71");
			public static ResKey 丹朱习题册72 => ResKey.From("Wp.丹朱习题册72");
			public static ResKey 丹朱习题册73 => ResKey.From("Wp.丹朱习题册73");
			public static ResKey 丹朱习题册74 => ResKey.From("Wp.丹朱习题册74");
			public static ResKey 丹朱习题册75 => ResKey.From("Wp.丹朱习题册75");
			public static ResKey 丹朱习题册76 => ResKey.From("Wp.丹朱习题册76");
			public static ResKey 丹朱习题册77 => ResKey.From("Wp.丹朱习题册77");
			public static ResKey 丹朱习题册78 => ResKey.From("Wp.丹朱习题册78");
			public static ResKey 丹朱习题册79 => ResKey.From("Wp.丹朱习题册79");
			public static ResKey 丹朱习题册80 => ResKey.From("Wp.丹朱习题册80");
			public static ResKey 丹朱习题册81 => ResKey.From("Wp.丹朱习题册81");
			public static ResKey 丹朱习题册82 => ResKey.From("Wp.丹朱习题册82");
			public static ResKey 丹朱习题册83 => ResKey.From("Wp.丹朱习题册83");
			public static ResKey 丹朱习题册84 => ResKey.From("Wp.丹朱习题册84");
			public static ResKey 丹朱习题册85 => ResKey.From("Wp.丹朱习题册85");
			public static ResKey 丹朱习题册86 => ResKey.From("Wp.丹朱习题册86");
			public static ResKey 丹朱习题册87 => ResKey.From("Wp.丹朱习题册87");
			public static ResKey 丹朱习题册88 => ResKey.From("Wp.丹朱习题册88");
			public static ResKey 丹朱习题册89 => ResKey.From("Wp.丹朱习题册89");
			public static ResKey 丹朱习题册90 => ResKey.From("Wp.丹朱习题册90");
			public static ResKey 丹朱习题册91 => ResKey.From("Wp.丹朱习题册91");
			public static ResKey 丹朱习题册92 => ResKey.From("Wp.丹朱习题册92");
			public static ResKey 丹朱习题册93 => ResKey.From("Wp.丹朱习题册93");
			/// <summary>
			/// 丹朱习题册94 is the highest number for this prefix in the class.
			/// </summary>
			public static ResKey 丹朱习题册94 => ResKey.From("Wp.丹朱习题册94");

			/// <summary>
			/// This run uses three-digit numbers with no padding, from 140 to 165, which gives 26
			/// keys. An index such as 150 maps straight to "Wp.丹朱精英题目150".
			/// </summary>
			public static ResKey 丹朱精英题目140 => ResKey.From("Wp.丹朱精英题目140");
			public static ResKey 丹朱精英题目141 => ResKey.From("Wp.丹朱精英题目141");
			public static ResKey 丹朱精英题目142 => ResKey.From("Wp.丹朱精英题目142");
			public static ResKey 丹朱精英题目143 => ResKey.From("Wp.丹朱精英题目143");
			public static ResKey 丹朱精英题目144 => ResKey.From("Wp.丹朱精英题目144");
			public static ResKey 丹朱精英题目145 => ResKey.From("Wp.丹朱精英题目145");
			public static ResKey 丹朱精英题目146 => ResKey.From("Wp.丹朱精英题目146");
			public static ResKey 丹朱精英题目147 => ResKey.From("Wp.丹朱精英题目147");
			public static ResKey 丹朱精英题目148 => ResKey.From("Wp.丹朱精英题目148");
			public static ResKey 丹朱精英题目149 => ResKey.From("Wp.丹朱精英题目149");
			public static ResKey 丹朱精英题目150 => ResKey.From("Wp.丹朱精英题目150");
			public static ResKey 丹朱精英题目151 => ResKey.From("Wp.丹朱精英题目151");
			public static ResKey 丹朱精英题目152 => ResKey.From("Wp.丹朱精英题目152");
			public static ResKey 丹朱精英题目153 => ResKey.From("Wp.丹朱精英题目153");
			public static ResKey 丹朱精英题目154 => ResKey.From("Wp.丹朱精英题目154");
			public static ResKey 丹朱精英题目155 => ResKey.From("Wp.丹朱精英题目155");
			public static ResKey 丹朱精英题目156 => ResKey.From("Wp.丹朱精英题目156");
			public static ResKey 丹朱精英题目157 => ResKey.From("Wp.丹朱精英题目157");
			public static ResKey 丹朱精英题目158 => ResKey.From("Wp.丹朱精英题目158");
			public static ResKey 丹朱精英题目159 => ResKey.From("Wp.丹朱精英题目159");
			public static ResKey 丹朱精英题目160 => ResKey.From("Wp.丹朱精英题目160");
			public static ResKey 丹朱精英题目161 => ResKey.From("Wp.丹朱精英题目161");
			public static ResKey 丹朱精英题目162 => ResKey.From("Wp.丹朱精英题目162");
			public static ResKey 丹朱精英题目163 => ResKey.From("Wp.丹朱精英题目163");
			public static ResKey 丹朱精英题目164 => ResKey.From("Wp.丹朱精英题目164");
			/// <summary>
			/// 丹朱精英题目165 ends the first run for this prefix. The next declared number is 220.
			/// </summary>
			public static ResKey 丹朱精英题目165 => ResKey.From("Wp.丹朱精英题目165");

			/// <summary>
			/// The second run for this prefix covers 220 to 268, which gives 49 keys. Code that
			/// computes an index from a base number has to handle the two ranges, 140–165 and
			/// 220–268, on their own. Any number between them has no property in this class.
			/// </summary>
			public static ResKey 丹朱精英题目220 => ResKey.From("Wp.丹朱精英题目220");
			public static ResKey 丹朱精英题目221 => ResKey.From("Wp.丹朱精英题目221");
			public static ResKey 丹朱精英题目222 => ResKey.From("Wp.丹朱精英题目222");
			public static ResKey 丹朱精英题目223 => ResKey.From("Wp.丹朱精英题目223");
			public static ResKey 丹朱精英题目224 => ResKey.From("Wp.丹朱精英题目224");
			public static ResKey 丹朱精英题目225 => ResKey.From("Wp.丹朱精英题目225");
			public static ResKey 丹朱精英题目226 => ResKey.From("Wp.丹朱精英题目226");
			public static ResKey 丹朱精英题目227 => ResKey.From("Wp.丹朱精英题目227");
			public static ResKey 丹朱精英题目228 => ResKey.From("Wp.丹朱精英题目228");
			public static ResKey 丹朱精英题目229 => ResKey.From("Wp.丹朱精英题目229");
			public static ResKey 丹朱精英题目230 => ResKey.From("Wp.丹朱精英题目230");
			public static ResKey 丹朱精英题目231 => ResKey.From("Wp.丹朱精英题目231");
			public static ResKey 丹朱精英题目232 => ResKey.From("Wp.丹朱精英题目232");
			public static ResKey 丹朱精英题目233 => ResKey.From("Wp.丹朱精英题目233");
			public static ResKey 丹朱精英题目234 => ResKey.From("Wp.丹朱精英题目234");
			public static ResKey 丹朱精英题目235 => ResKey.From("Wp.丹朱精英题目235");
			public static ResKey 丹朱精英题目236 => ResKey.From("Wp.丹朱精英题目236");
			public static ResKey 丹朱精英题目237 => ResKey.From("Wp.丹朱精英题目237");
			public static ResKey 丹朱精英题目238 => ResKey.From("Wp.丹朱精英题目238");
			public static ResKey 丹朱精英题目239 => ResKey.From("Wp.丹朱精英题目239");
			public static ResKey 丹朱精英题目240 => ResKey.From("Wp.丹朱精英题目240");
			public static ResKey 丹朱精英题目241 => ResKey.From("Wp.丹朱精英题目241");
			public static ResKey 丹朱精英题目242 => ResKey.From("Wp.丹朱精英题目242");
			public static ResKey 丹朱精英题目243 => ResKey.From("Wp.丹朱精英题目243");
			public static ResKey 丹朱精英题目244 => ResKey.From("Wp.丹朱精英题目244");
			public static ResKey 丹朱精英题目245 => ResKey.From("Wp.丹朱精英题目245");
			public static ResKey 丹朱精英题目246 => ResKey.From("Wp.丹朱精英题目246");
			public static ResKey 丹朱精英题目247 => ResKey.From("Wp.丹朱精英题目247");
			public static ResKey 丹朱精英题目248 => ResKey.From("Wp.丹朱精英题目248");
			public static ResKey 丹朱精英题目249 => ResKey.From("Wp.丹朱精英题目249");
			public static ResKey 丹朱精英题目250 => ResKey.From("Wp.丹朱精英题目250");
			public static ResKey 丹朱精英题目251 => ResKey.From("Wp.丹朱精英题目251");
			public static ResKey 丹朱精英题目252 => ResKey.From("Wp.丹朱精英题目252");
			public static ResKey 丹朱精英题目253 => ResKey.From("Wp.丹朱精英题目253");
			public static ResKey 丹朱精英题目254 => ResKey.From("Wp.丹朱精英题目254");
			public static ResKey 丹朱精英题目255 => ResKey.From("Wp.丹朱精英题目255");
			public static ResKey 丹朱精英题目256 => ResKey.From("Wp.丹朱精英题目256");
			public static ResKey 丹朱精英题目257 => ResKey.From("Wp.丹朱精英题目257");
			public static ResKey 丹朱精英题目258 => ResKey.From("Wp.丹朱精英题目258");
			public static ResKey 丹朱精英题目259 => ResKey.From("Wp.丹朱精英题目259");
			public static ResKey 丹朱精英题目260 => ResKey.From("Wp.丹朱精英题目260");
			public static ResKey 丹朱精英题目261 => ResKey.From("Wp.丹朱精英题目261");
			public static ResKey 丹朱精英题目262 => ResKey.From("Wp.丹朱精英题目262");
			public static ResKey 丹朱精英题目263 => ResKey.From("Wp.丹朱精英题目263");
			public static ResKey 丹朱精英题目264 => ResKey.From("Wp.丹朱精英题目264");
			public static ResKey 丹朱精英题目265 => ResKey.From("Wp.丹朱精英题目265");
			public static ResKey 丹朱精英题目266 => ResKey.From("Wp.丹朱精英题目266");
			public static ResKey 丹朱精英题目267 => ResKey.From("Wp.丹朱精英题目267");
			/// <summary>
			/// 丹朱精英题目268 is the highest number declared for this prefix. A new key added after it
			/// should follow the same pattern, a property whose literal is "Wp." followed by its
			/// exact name, so that the name-to-string rule holds for every member.
			/// </summary>
			public static ResKey 丹朱精英题目268 => ResKey.From("Wp.丹朱精英题目268");
		}
	}
}
