/*
 * Exposes a fixed catalogue of BelsaVo.ResKey values as static read-only properties under the
 * nested static class RK.Wp, so callers can write RK.Wp.BF12 instead of repeating a string
 * literal. Each getter passes one string literal to BelsaVo.ResKey.From and returns whatever that
 * call yields. The literal is always "Wp." followed by the property's own name. No fields, caches
 * or other shared state exist in this code, so the properties are independent and can be read in
 * any order or not at all. RK itself holds only an empty constructor and the nested class.
 */
namespace BelsaVo.Xna.Wn {
	public partial class RK {
		/// <summary>
		/// The constructor takes no arguments and runs no code. Constructing an RK has no side
		/// effect and sets up nothing that Wp's getters read, so Wp behaves the same whether or not
		/// any RK has been created.
		/// </summary>
		public RK() {
		}
		public static partial class Wp {
			/// <summary>
			/// Every property has this shape: the getter calls BelsaVo.ResKey.From with "Wp." plus
			/// the property name and returns the result, so reading RK.Wp.GE01 calls
			/// ResKey.From("Wp.GE01"). The call runs again on each read, because this is a property
			/// body rather than a stored field. Whether two reads give the same object or equal
			/// values is decided by ResKey.From, not here. A loop that reads the same key many
			/// times pays for that call each time unless it keeps the value in a local.
			/// </summary>
			public static BelsaVo.ResKey GE01 {
				get {
					// The literal, not the property name, is what reaches ResKey.From. Nothing
					// checks that the two agree, so renaming a property without editing its
					// string, or the reverse, silently leaves them out of step. Keep both
					// identical when adding or renaming a key.
					return BelsaVo.ResKey.From("Wp.GE01");
				}
			}
			public static BelsaVo.ResKey GE02 {
				get {
					return BelsaVo.ResKey.From("Wp.GE02");
				}
			}
			public static BelsaVo.ResKey GE03 {
				get {
					return BelsaVo.ResKey.From("Wp.GE03");
				}
			}
			/// <summary>
			/// GE numbering is not contiguous: after GE03 it jumps to GE11, and later to GE21 and
			/// GE31. The names pair a first digit from 0 to 3 with a second digit from 1 to 3, so
			/// GE04, GE10 and GE14 do not exist here. Code that builds these names by counting
			/// upward from GE01 would ask for keys that no property supplies.
			/// </summary>
			public static BelsaVo.ResKey GE11 {
				get {
					return BelsaVo.ResKey.From("Wp.GE11");
				}
			}
			public static BelsaVo.ResKey GE12 {
				get {
					return BelsaVo.ResKey.From("Wp.GE12");
				}
			}
			public static BelsaVo.ResKey GE13 {
				get {
					return BelsaVo.ResKey.From("Wp.GE13");
				}
			}
			public static BelsaVo.ResKey GE21 {
				get {
					return BelsaVo.ResKey.From("Wp.GE21");
				}
			}
			public static BelsaVo.ResKey GE22 {
				get {
					return BelsaVo.ResKey.From("Wp.GE22");
				}
			}
			public static BelsaVo.ResKey GE23 {
				get {
					return BelsaVo.ResKey.From("Wp.GE23");
				}
			}
			public static BelsaVo.ResKey GE31 {
				get {
					return BelsaVo.ResKey.From("Wp.GE31");
				}
			}
			public static BelsaVo.ResKey GE32 {
				get {
					return BelsaVo.ResKey.From("Wp.GE32");
				}
			}
			/// <summary>
			/// GE33 is the highest GE name. With four first digits and three second digits the
			/// group has exactly 4 × 3 = 12 members, and no GE name ends in 0.
			/// </summary>
			public static BelsaVo.ResKey GE33 {
				get {
					return BelsaVo.ResKey.From("Wp.GE33");
				}
			}
			/// <summary>
			/// The AN group runs without gaps from AN01 to AN24, 24 properties, starting at 01 like
			/// GE rather than at 00. Both the name and the literal keep the two-digit, zero-padded
			/// form, so AN01 passes "Wp.AN01", never "Wp.AN1".
			/// </summary>
			public static BelsaVo.ResKey AN01 {
				get {
					return BelsaVo.ResKey.From("Wp.AN01");
				}
			}
			public static BelsaVo.ResKey AN02 {
				get {
					return BelsaVo.ResKey.From("Wp.AN02");
				}
			}
			public static BelsaVo.ResKey AN03 {
				get {
					return BelsaVo.ResKey.From("Wp.AN03");
				}
			}
			public static BelsaVo.ResKey AN04 {
				get {
					return BelsaVo.ResKey.From("Wp.AN04");
				}
			}
			public static BelsaVo.ResKey AN05 {
				get {
					return BelsaVo.ResKey.From("Wp.AN05");
				}
			}
			public static BelsaVo.ResKey AN06 {
				get {
					return BelsaVo.ResKey.From("Wp.AN06");
				}
			}
			public static BelsaVo.ResKey AN07 {
				get {
					return BelsaVo.ResKey.From("Wp.AN07");
				}
			}
			public static BelsaVo.ResKey AN08 {
				get {
					return BelsaVo.ResKey.From("Wp.AN08");
				}
			}
			public static BelsaVo.ResKey AN09 {
				get {
					return BelsaVo.ResKey.From("Wp.AN09");
				}
			}
			public static BelsaVo.ResKey AN10 {
				get {
					return BelsaVo.ResKey.From("Wp.AN10");
				}
			}
			public static BelsaVo.ResKey AN11 {
				get {
					return BelsaVo.ResKey.From("Wp.AN11");
				}
			}
			public static BelsaVo.ResKey AN12 {
				get {
					return BelsaVo.ResKey.From("Wp.AN12");
				}
			}
			public static BelsaVo.ResKey AN13 {
				get {
					return BelsaVo.ResKey.From("Wp.AN13");
				}
			}
			public static BelsaVo.ResKey AN14 {
				get {
					return BelsaVo.ResKey.From("Wp.AN14");
				}
			}
			public static BelsaVo.ResKey AN15 {
				get {
					return BelsaVo.ResKey.From("Wp.AN15");
				}
			}
			public static BelsaVo.ResKey AN16 {
				get {
					return BelsaVo.ResKey.From("Wp.AN16");
				}
			}
			public static BelsaVo.ResKey AN17 {
				get {
					return BelsaVo.ResKey.From("Wp.AN17");
				}
			}
			public static BelsaVo.ResKey AN18 {
				get {
					return BelsaVo.ResKey.From("Wp.AN18");
				}
			}
			public static BelsaVo.ResKey AN19 {
				get {
					return BelsaVo.ResKey.From("Wp.AN19");
				}
			}
			public static BelsaVo.ResKey AN20 {
				get {
					return BelsaVo.ResKey.From("Wp.AN20");
				}
			}
			public static BelsaVo.ResKey AN21 {
				get {
					return BelsaVo.ResKey.From("Wp.AN21");
				}
			}
			public static BelsaVo.ResKey AN22 {
				get {
					return BelsaVo.ResKey.From("Wp.AN22");
				}
			}
			public static BelsaVo.ResKey AN23 {
				get {
					return BelsaVo.ResKey.From("Wp.AN23");
				}
			}
			/// <summary>
			/// AN24 is the last AN key. The group has no AN00, so its suffixes run from 1 to 24
			/// rather than from 0 to 23.
			/// </summary>
			public static BelsaVo.ResKey AN24 {
				get {
					return BelsaVo.ResKey.From("Wp.AN24");
				}
			}
			/// <summary>
			/// GS01 to GS11 form an unbroken run of 11 properties, again starting at 01. The order
			/// of groups in this class (GE, AN, GS, WF, BF, QU, MI) is only textual: C# gives no
			/// meaning to the order of property declarations, and no getter refers to another.
			/// </summary>
			public static BelsaVo.ResKey GS01 {
				get {
					return BelsaVo.ResKey.From("Wp.GS01");
				}
			}
			public static BelsaVo.ResKey GS02 {
				get {
					return BelsaVo.ResKey.From("Wp.GS02");
				}
			}
			public static BelsaVo.ResKey GS03 {
				get {
					return BelsaVo.ResKey.From("Wp.GS03");
				}
			}
			public static BelsaVo.ResKey GS04 {
				get {
					return BelsaVo.ResKey.From("Wp.GS04");
				}
			}
			public static BelsaVo.ResKey GS05 {
				get {
					return BelsaVo.ResKey.From("Wp.GS05");
				}
			}
			public static BelsaVo.ResKey GS06 {
				get {
					return BelsaVo.ResKey.From("Wp.GS06");
				}
			}
			public static BelsaVo.ResKey GS07 {
				get {
					return BelsaVo.ResKey.From("Wp.GS07");
				}
			}
			public static BelsaVo.ResKey GS08 {
				get {
					return BelsaVo.ResKey.From("Wp.GS08");
				}
			}
			public static BelsaVo.ResKey GS09 {
				get {
					return BelsaVo.ResKey.From("Wp.GS09");
				}
			}
			public static BelsaVo.ResKey GS10 {
				get {
					return BelsaVo.ResKey.From("Wp.GS10");
				}
			}
			public static BelsaVo.ResKey GS11 {
				get {
					return BelsaVo.ResKey.From("Wp.GS11");
				}
			}
			/// <summary>
			/// WF01 through WF22 are 22 contiguous properties built the same way. Adding WF23 means
			/// copying one block and changing both the name and the literal. Nothing in this class
			/// indexes or counts its members, so no table or counter here needs updating.
			/// </summary>
			public static BelsaVo.ResKey WF01 {
				get {
					return BelsaVo.ResKey.From("Wp.WF01");
				}
			}
			public static BelsaVo.ResKey WF02 {
				get {
					return BelsaVo.ResKey.From("Wp.WF02");
				}
			}
			public static BelsaVo.ResKey WF03 {
				get {
					return BelsaVo.ResKey.From("Wp.WF03");
				}
			}
			public static BelsaVo.ResKey WF04 {
				get {
					return BelsaVo.ResKey.From("Wp.WF04");
				}
			}
			public static BelsaVo.ResKey WF05 {
				get {
					return BelsaVo.ResKey.From("Wp.WF05");
				}
			}
			public static BelsaVo.ResKey WF06 {
				get {
					return BelsaVo.ResKey.From("Wp.WF06");
				}
			}
			public static BelsaVo.ResKey WF07 {
				get {
					return BelsaVo.ResKey.From("Wp.WF07");
				}
			}
			public static BelsaVo.ResKey WF08 {
				get {
					return BelsaVo.ResKey.From("Wp.WF08");
				}
			}
			public static BelsaVo.ResKey WF09 {
				get {
					return BelsaVo.ResKey.From("Wp.WF09");
				}
			}
			public static BelsaVo.ResKey WF10 {
				get {
					return BelsaVo.ResKey.From("Wp.WF10");
				}
			}
			public static BelsaVo.ResKey WF11 {
				get {
					return BelsaVo.ResKey.From("Wp.WF11");
				}
			}
			public static BelsaVo.ResKey WF12 {
				get {
					return BelsaVo.ResKey.From("Wp.WF12");
				}
			}
			public static BelsaVo.ResKey WF13 {
				get {
					return BelsaVo.ResKey.From("Wp.WF13");
				}
			}
			public static BelsaVo.ResKey WF14 {
				get {
					return BelsaVo.ResKey.From("Wp.WF14");
				}
			}
			public static BelsaVo.ResKey WF15 {
				get {
					return BelsaVo.ResKey.From("Wp.WF15");
				}
			}
			public static BelsaVo.ResKey WF16 {
				get {
					return BelsaVo.ResKey.From("Wp.WF16");
				}
			}
			public static BelsaVo.ResKey WF17 {
				get {
					return BelsaVo.ResKey.From("Wp.WF17");
				}
			}
			public static BelsaVo.ResKey WF18 {
				get {
					return BelsaVo.ResKey.From("Wp.WF18");
				}
			}
			public static BelsaVo.ResKey WF19 {
				get {
					return BelsaVo.ResKey.From("Wp.WF19");
				}
			}
			public static BelsaVo.ResKey WF20 {
				get {
					return BelsaVo.ResKey.From("Wp.WF20");
				}
			}
			public static BelsaVo.ResKey WF21 {
				get {
					return BelsaVo.ResKey.From("Wp.WF21");
				}
			}
			/// <summary>
			/// WF22 ends the WF run; the next property, BF00, starts a group whose numbering begins
			/// at zero.
			/// </summary>
			public static BelsaVo.ResKey WF22 {
				get {
					return BelsaVo.ResKey.From("Wp.WF22");
				}
			}
			/// <summary>
			/// The BF group begins at BF00, unlike GE, AN, GS and WF, which start at 01. BF00 to
			/// BF99 cover all 100 two-digit decimal suffixes with no gaps, and the run then
			/// continues with BFA0 to BFA8. That gives 109 properties in all, the largest group in
			/// Wp.
			/// </summary>
			public static BelsaVo.ResKey BF00 {
				get {
					return BelsaVo.ResKey.From("Wp.BF00");
				}
			}
			public static BelsaVo.ResKey BF01 {
				get {
					return BelsaVo.ResKey.From("Wp.BF01");
				}
			}
			public static BelsaVo.ResKey BF02 {
				get {
					return BelsaVo.ResKey.From("Wp.BF02");
				}
			}
			public static BelsaVo.ResKey BF03 {
				get {
					return BelsaVo.ResKey.From("Wp.BF03");
				}
			}
			public static BelsaVo.ResKey BF04 {
				get {
					return BelsaVo.ResKey.From("Wp.BF04");
				}
			}
			public static BelsaVo.ResKey BF05 {
				get {
					return BelsaVo.ResKey.From("Wp.BF05");
				}
			}
			public static BelsaVo.ResKey BF06 {
				get {
					return BelsaVo.ResKey.From("Wp.BF06");
				}
			}
			public static BelsaVo.ResKey BF07 {
				get {
					return BelsaVo.ResKey.From("Wp.BF07");
				}
			}
			public static BelsaVo.ResKey BF08 {
				get {
					return BelsaVo.ResKey.From("Wp.BF08");
				}
			}
			public static BelsaVo.ResKey BF09 {
				get {
					return BelsaVo.ResKey.From("Wp.BF09");
				}
			}
			/// <summary>
			/// Zero padding matters: BF10 passes "Wp.BF10", and BF01 passes "Wp.BF01" rather than
			/// "Wp.BF1". A string built with a single digit for values under ten would therefore
			/// equal none of the literals here.
			/// </summary>
			public static BelsaVo.ResKey BF10 {
				get {
					return BelsaVo.ResKey.From("Wp.BF10");
				}
			}
			public static BelsaVo.ResKey BF11 {
				get {
					return BelsaVo.ResKey.From("Wp.BF11");
				}
			}
			public static BelsaVo.ResKey BF12 {
				get {
					return BelsaVo.ResKey.From("Wp.BF12");
				}
			}
			public static BelsaVo.ResKey BF13 {
				get {
					return BelsaVo.ResKey.From("Wp.BF13");
				}
			}
			public static BelsaVo.ResKey BF14 {
				get {
					return BelsaVo.ResKey.From("Wp.BF14");
				}
			}
			public static BelsaVo.ResKey BF15 {
				get {
					return BelsaVo.ResKey.From("Wp.BF15");
				}
			}
			public static BelsaVo.ResKey BF16 {
				get {
					return BelsaVo.ResKey.From("Wp.BF16");
				}
			}
			public static BelsaVo.ResKey BF17 {
				get {
					return BelsaVo.ResKey.From("Wp.BF17");
				}
			}
			public static BelsaVo.ResKey BF18 {
				get {
					return BelsaVo.ResKey.From("Wp.BF18");
				}
			}
			public static BelsaVo.ResKey BF19 {
				get {
					return BelsaVo.ResKey.From("Wp.BF19");
				}
			}
			public static BelsaVo.ResKey BF20 {
				get {
					return BelsaVo.ResKey.From("Wp.BF20");
				}
			}
			public static BelsaVo.ResKey BF21 {
				get {
					return BelsaVo.ResKey.From("Wp.BF21");
				}
			}
			public static BelsaVo.ResKey BF22 {
				get {
					return BelsaVo.ResKey.From("Wp.BF22");
				}
			}
			public static BelsaVo.ResKey BF23 {
				get {
					return BelsaVo.ResKey.From("Wp.BF23");
				}
			}
			public static BelsaVo.ResKey BF24 {
				get {
					return BelsaVo.ResKey.From("Wp.BF24");
				}
			}
			public static BelsaVo.ResKey BF25 {
				get {
					return BelsaVo.ResKey.From("Wp.BF25");
				}
			}
			public static BelsaVo.ResKey BF26 {
				get {
					return BelsaVo.ResKey.From("Wp.BF26");
				}
			}
			public static BelsaVo.ResKey BF27 {
				get {
					return BelsaVo.ResKey.From("Wp.BF27");
				}
			}
			public static BelsaVo.ResKey BF28 {
				get {
					return BelsaVo.ResKey.From("Wp.BF28");
				}
			}
			public static BelsaVo.ResKey BF29 {
				get {
					return BelsaVo.ResKey.From("Wp.BF29");
				}
			}
			public static BelsaVo.ResKey BF30 {
				get {
					return BelsaVo.ResKey.From("Wp.BF30");
				}
			}
			public static BelsaVo.ResKey BF31 {
				get {
					return BelsaVo.ResKey.From("Wp.BF31");
				}
			}
			public static BelsaVo.ResKey BF32 {
				get {
					return BelsaVo.ResKey.From("Wp.BF32");
				}
			}
			public static BelsaVo.ResKey BF33 {
				get {
					return BelsaVo.ResKey.From("Wp.BF33");
				}
			}
			public static BelsaVo.ResKey BF34 {
				get {
					return BelsaVo.ResKey.From("Wp.BF34");
				}
			}
			public static BelsaVo.ResKey BF35 {
				get {
					return BelsaVo.ResKey.From("Wp.BF35");
				}
			}
			public static BelsaVo.ResKey BF36 {
				get {
					return BelsaVo.ResKey.From("Wp.BF36");
				}
			}
			public static BelsaVo.ResKey BF37 {
				get {
					return BelsaVo.ResKey.From("Wp.BF37");
				}
			}
			public static BelsaVo.ResKey BF38 {
				get {
					return BelsaVo.ResKey.From("Wp.BF38");
				}
			}
			public static BelsaVo.ResKey BF39 {
				get {
					return BelsaVo.ResKey.From("Wp.BF39");
				}
			}
			public static BelsaVo.ResKey BF40 {
				get {
					return BelsaVo.ResKey.From("Wp.BF40");
				}
			}
			public static BelsaVo.ResKey BF41 {
				get {
					return BelsaVo.ResKey.From("Wp.BF41");
				}
			}
			public static BelsaVo.ResKey BF42 {
				get {
					return BelsaVo.ResKey.From("Wp.BF42");
				}
			}
			public static BelsaVo.ResKey BF43 {
				get {
					return BelsaVo.ResKey.From("Wp.BF43");
				}
			}
			public static BelsaVo.ResKey BF44 {
				get {
					return BelsaVo.ResKey.From("Wp.BF44");
				}
			}
			public static BelsaVo.ResKey BF45 {
				get {
					return BelsaVo.ResKey.From("Wp.BF45");
				}
			}
			public static BelsaVo.ResKey BF46 {
				get {
					return BelsaVo.ResKey.From("Wp.BF46");
				}
			}
			public static BelsaVo.ResKey BF47 {
				get {
					return BelsaVo.ResKey.From("Wp.BF47");
				}
			}
			public static BelsaVo.ResKey BF48 {
				get {
					return BelsaVo.ResKey.From("Wp.BF48");
				}
			}
			/// <summary>
			/// RK.Wp.BF49 calls ResKey.From("Wp.BF49"). Like every other getter it has no branch
			/// and no argument check, so it always takes that single path. Any exception thrown by
			/// ResKey.From passes straight to the caller, because nothing here catches it.
			/// </summary>
			public static BelsaVo.ResKey BF49 {
				get {
					return BelsaVo.ResKey.From("Wp.BF49");
				}
			}
			public static BelsaVo.ResKey BF50 {
				get {
					return BelsaVo.ResKey.From("Wp.BF50");
				}
			}
			public static BelsaVo.ResKey BF51 {
				get {
					return BelsaVo.ResKey.From("Wp.BF51");
				}
			}
			public static BelsaVo.ResKey BF52 {
				get {
					return BelsaVo.ResKey.From("Wp.BF52");
				}
			}
			public static BelsaVo.ResKey BF53 {
				get {
					return BelsaVo.ResKey.From("Wp.BF53");
				}
			}
			public static BelsaVo.ResKey BF54 {
				get {
					return BelsaVo.ResKey.From("Wp.BF54");
				}
			}
			public static BelsaVo.ResKey BF55 {
				get {
					return BelsaVo.ResKey.From("Wp.BF55");
				}
			}
			public static BelsaVo.ResKey BF56 {
				get {
					return BelsaVo.ResKey.From("Wp.BF56");
				}
			}
			public static BelsaVo.ResKey BF57 {
				get {
					return BelsaVo.ResKey.From("Wp.BF57");
				}
			}
			public static BelsaVo.ResKey BF58 {
				get {
					return BelsaVo.ResKey.From("Wp.BF58");
				}
			}
			public static BelsaVo.ResKey BF59 {
				get {
					return BelsaVo.ResKey.From("Wp.BF59");
				}
			}
			public static BelsaVo.ResKey BF60 {
				get {
					return BelsaVo.ResKey.From("Wp.BF60");
				}
			}
			public static BelsaVo.ResKey BF61 {
				get {
					return BelsaVo.ResKey.From("Wp.BF61");
				}
			}
			public static BelsaVo.ResKey BF62 {
				get {
					return BelsaVo.ResKey.From("Wp.BF62");
				}
			}
			public static BelsaVo.ResKey BF63 {
				get {
					return BelsaVo.ResKey.From("Wp.BF63");
				}
			}
			public static BelsaVo.ResKey BF64 {
				get {
					return BelsaVo.ResKey.From("Wp.BF64");
				}
			}
			public static BelsaVo.ResKey BF65 {
				get {
					return BelsaVo.ResKey.From("Wp.BF65");
				}
			}
			public static BelsaVo.ResKey BF66 {
				get {
					return BelsaVo.ResKey.From("Wp.BF66");
				}
			}
			public static BelsaVo.ResKey BF67 {
				get {
					return BelsaVo.ResKey.From("Wp.BF67");
				}
			}
			public static BelsaVo.ResKey BF68 {
				get {
					return BelsaVo.ResKey.From("Wp.BF68");
				}
			}
			public static BelsaVo.ResKey BF69 {
				get {
					return BelsaVo.ResKey.From("Wp.BF69");
				}
			}
			public static BelsaVo.ResKey BF70 {
				get {
					return BelsaVo.ResKey.From("Wp.BF70");
				}
			}
			public static BelsaVo.ResKey BF71 {
				get {
					return BelsaVo.ResKey.From("Wp.BF71");
				}
			}
			public static BelsaVo.ResKey BF72 {
				get {
					return BelsaVo.ResKey.From("Wp.BF72");
				}
			}
			public static BelsaVo.ResKey BF73 {
				get {
					return BelsaVo.ResKey.From("Wp.BF73");
				}
			}
			public static BelsaVo.ResKey BF74 {
				get {
					return BelsaVo.ResKey.From("Wp.BF74");
				}
			}
			public static BelsaVo.ResKey BF75 {
				get {
					return BelsaVo.ResKey.From("Wp.BF75");
				}
			}
			public static BelsaVo.ResKey BF76 {
				get {
					return BelsaVo.ResKey.From("Wp.BF76");
				}
			}
			public static BelsaVo.ResKey BF77 {
				get {
					return BelsaVo.ResKey.From("Wp.BF77");
				}
			}
			public static BelsaVo.ResKey BF78 {
				get {
					return BelsaVo.ResKey.From("Wp.BF78");
				}
			}
			public static BelsaVo.ResKey BF79 {
				get {
					return BelsaVo.ResKey.From("Wp.BF79");
				}
			}
			public static BelsaVo.ResKey BF80 {
				get {
					return BelsaVo.ResKey.From("Wp.BF80");
				}
			}
			public static BelsaVo.ResKey BF81 {
				get {
					return BelsaVo.ResKey.From("Wp.BF81");
				}
			}
			public static BelsaVo.ResKey BF82 {
				get {
					return BelsaVo.ResKey.From("Wp.BF82");
				}
			}
			public static BelsaVo.ResKey BF83 {
				get {
					return BelsaVo.ResKey.From("Wp.BF83");
				}
			}
			public static BelsaVo.ResKey BF84 {
				get {
					return BelsaVo.ResKey.From("Wp.BF84");
				}
			}
			public static BelsaVo.ResKey BF85 {
				get {
					return BelsaVo.ResKey.From("Wp.BF85");
				}
			}
			public static BelsaVo.ResKey BF86 {
				get {
					return BelsaVo.ResKey.From("Wp.BF86");
				}
			}
			public static BelsaVo.ResKey BF87 {
				get {
					return BelsaVo.ResKey.From("Wp.BF87");
				}
			}
			public static BelsaVo.ResKey BF88 {
				get {
					return BelsaVo.ResKey.From("Wp.BF88");
				}
			}
			public static BelsaVo.ResKey BF89 {
				get {
					return BelsaVo.ResKey.From("Wp.BF89");
				}
			}
			public static BelsaVo.ResKey BF90 {
				get {
					return BelsaVo.ResKey.From("Wp.BF90");
				}
			}
			public static BelsaVo.ResKey BF91 {
				get {
					return BelsaVo.ResKey.From("Wp.BF91");
				}
			}
			public static BelsaVo.ResKey BF92 {
				get {
					return BelsaVo.ResKey.From("Wp.BF92");
				}
			}
			public static BelsaVo.ResKey BF93 {
				get {
					return BelsaVo.ResKey.From("Wp.BF93");
				}
			}
			public static BelsaVo.ResKey BF94 {
				get {
					return BelsaVo.ResKey.From("Wp.BF94");
				}
			}
			public static BelsaVo.ResKey BF95 {
				get {
					return BelsaVo.ResKey.From("Wp.BF95");
				}
			}
			public static BelsaVo.ResKey BF96 {
				get {
					return BelsaVo.ResKey.From("Wp.BF96");
				}
			}
			public static BelsaVo.ResKey BF97 {
				get {
					return BelsaVo.ResKey.From("Wp.BF97");
				}
			}
			public static BelsaVo.ResKey BF98 {
				get {
					return BelsaVo.ResKey.From("Wp.BF98");
				}
			}
			/// <summary>
			/// BF99 ends the purely decimal part of the BF run; the suffix does not grow to three
			/// digits such as BF100.
			/// </summary>
			public static BelsaVo.ResKey BF99 {
				get {
					return BelsaVo.ResKey.From("Wp.BF99");
				}
			}
			/// <summary>
			/// After BF99 the suffix continues as BFA0 through BFA8: the first suffix character
			/// becomes the letter A while the second counts from 0 to 8. A caller that forms names
			/// by formatting an integer as two decimal digits can reach BF00 to BF99 but never
			/// these nine. Sorting the names ordinally places BFA0 after BF99, because digits come
			/// before letters, which matches the order written here.
			/// </summary>
			public static BelsaVo.ResKey BFA0 {
				get {
					return BelsaVo.ResKey.From("Wp.BFA0");
				}
			}
			public static BelsaVo.ResKey BFA1 {
				get {
					return BelsaVo.ResKey.From("Wp.BFA1");
				}
			}
			public static BelsaVo.ResKey BFA2 {
				get {
					return BelsaVo.ResKey.From("Wp.BFA2");
				}
			}
			public static BelsaVo.ResKey BFA3 {
				get {
					return BelsaVo.ResKey.From("Wp.BFA3");
				}
			}
			public static BelsaVo.ResKey BFA4 {
				get {
					return BelsaVo.ResKey.From("Wp.BFA4");
				}
			}
			public static BelsaVo.ResKey BFA5 {
				get {
					return BelsaVo.ResKey.From("Wp.BFA5");
				}
			}
			public static BelsaVo.ResKey BFA6 {
				get {
					return BelsaVo.ResKey.From("Wp.BFA6");
				}
			}
			public static BelsaVo.ResKey BFA7 {
				get {
					return BelsaVo.ResKey.From("Wp.BFA7");
				}
			}
			/// <summary>
			/// BFA8 is the last BF key; no BFA9 or later exists here.
			/// </summary>
			public static BelsaVo.ResKey BFA8 {
				get {
					return BelsaVo.ResKey.From("Wp.BFA8");
				}
			}
			/// <summary>
			/// QU00 to QU27 are 28 contiguous properties, starting at 00 like BF. The getters take
			/// no parameters, and nothing here maps an integer to a property, so the only way to
			/// get a given QU key is to name its property.
			/// </summary>
			public static BelsaVo.ResKey QU00 {
				get {
					return BelsaVo.ResKey.From("Wp.QU00");
				}
			}
			public static BelsaVo.ResKey QU01 {
				get {
					return BelsaVo.ResKey.From("Wp.QU01");
				}
			}
			public static BelsaVo.ResKey QU02 {
				get {
					return BelsaVo.ResKey.From("Wp.QU02");
				}
			}
			public static BelsaVo.ResKey QU03 {
				get {
					return BelsaVo.ResKey.From("Wp.QU03");
				}
			}
			public static BelsaVo.ResKey QU04 {
				get {
					return BelsaVo.ResKey.From("Wp.QU04");
				}
			}
			public static BelsaVo.ResKey QU05 {
				get {
					return BelsaVo.ResKey.From("Wp.QU05");
				}
			}
			public static BelsaVo.ResKey QU06 {
				get {
					return BelsaVo.ResKey.From("Wp.QU06");
				}
			}
			public static BelsaVo.ResKey QU07 {
				get {
					return BelsaVo.ResKey.From("Wp.QU07");
				}
			}
			public static BelsaVo.ResKey QU08 {
				get {
					return BelsaVo.ResKey.From("Wp.QU08");
				}
			}
			public static BelsaVo.ResKey QU09 {
				get {
					return BelsaVo.ResKey.From("Wp.QU09");
				}
			}
			public static BelsaVo.ResKey QU10 {
				get {
					return BelsaVo.ResKey.From("Wp.QU10");
				}
			}
			public static BelsaVo.ResKey QU11 {
				get {
					return BelsaVo.ResKey.From("Wp.QU11");
				}
			}
			public static BelsaVo.ResKey QU12 {
				get {
					return BelsaVo.ResKey.From("Wp.QU12");
				}
			}
			public static BelsaVo.ResKey QU13 {
				get {
					return BelsaVo.ResKey.From("Wp.QU13");
				}
			}
			public static BelsaVo.ResKey QU14 {
				get {
					return BelsaVo.ResKey.From("Wp.QU14");
				}
			}
			public static BelsaVo.ResKey QU15 {
				get {
					return BelsaVo.ResKey.From("Wp.QU15");
				}
			}
			public static BelsaVo.ResKey QU16 {
				get {
					return BelsaVo.ResKey.From("Wp.QU16");
				}
			}
			public static BelsaVo.ResKey QU17 {
				get {
					return BelsaVo.ResKey.From("Wp.QU17");
				}
			}
			public static BelsaVo.ResKey QU18 {
				get {
					return BelsaVo.ResKey.From("Wp.QU18");
				}
			}
			public static BelsaVo.ResKey QU19 {
				get {
					return BelsaVo.ResKey.From("Wp.QU19");
				}
			}
			public static BelsaVo.ResKey QU20 {
				get {
					return BelsaVo.ResKey.From("Wp.QU20");
				}
			}
			public static BelsaVo.ResKey QU21 {
				get {
					return BelsaVo.ResKey.From("Wp.QU21");
				}
			}
			public static BelsaVo.ResKey QU22 {
				get {
					return BelsaVo.ResKey.From("Wp.QU22");
				}
			}
			public static BelsaVo.ResKey QU23 {
				get {
					return BelsaVo.ResKey.From("Wp.QU23");
				}
			}
			public static BelsaVo.ResKey QU24 {
				get {
					return BelsaVo.ResKey.From("Wp.QU24");
				}
			}
			public static BelsaVo.ResKey QU25 {
				get {
					return BelsaVo.ResKey.From("Wp.QU25");
				}
			}
			public static BelsaVo.ResKey QU26 {
				get {
					return BelsaVo.ResKey.From("Wp.QU26");
				}
			}
			/// <summary>
			/// QU27 is the last QU key, so QU suffixes span 00 to 27 inclusive, 28 values.
			/// </summary>
			public static BelsaVo.ResKey QU27 {
				get {
					return BelsaVo.ResKey.From("Wp.QU27");
				}
			}
			/// <summary>
			/// The MI group runs from MI00 to MI47 without gaps, 48 properties, and is the last
			/// group in Wp.
			/// </summary>
			public static BelsaVo.ResKey MI00 {
				get {
					return BelsaVo.ResKey.From("Wp.MI00");
				}
			}
			public static BelsaVo.ResKey MI01 {
				get {
					return BelsaVo.ResKey.From("Wp.MI01");
				}
			}
			public static BelsaVo.ResKey MI02 {
				get {
					return BelsaVo.ResKey.From("Wp.MI02");
				}
			}
			public static BelsaVo.ResKey MI03 {
				get {
					return BelsaVo.ResKey.From("Wp.MI03");
				}
			}
			public static BelsaVo.ResKey MI04 {
				get {
					return BelsaVo.ResKey.From("Wp.MI04");
				}
			}
			public static BelsaVo.ResKey MI05 {
				get {
					return BelsaVo.ResKey.From("Wp.MI05");
				}
			}
			public static BelsaVo.ResKey MI06 {
				get {
					return BelsaVo.ResKey.From("Wp.MI06");
				}
			}
			public static BelsaVo.ResKey MI07 {
				get {
					return BelsaVo.ResKey.From("Wp.MI07");
				}
			}
			public static BelsaVo.ResKey MI08 {
				get {
					return BelsaVo.ResKey.From("Wp.MI08");
				}
			}
			public static BelsaVo.ResKey MI09 {
				get {
					return BelsaVo.ResKey.From("Wp.MI09");
				}
			}
			public static BelsaVo.ResKey MI10 {
				get {
					return BelsaVo.ResKey.From("Wp.MI10");
				}
			}
			public static BelsaVo.ResKey MI11 {
				get {
					return BelsaVo.ResKey.From("Wp.MI11");
				}
			}
			public static BelsaVo.ResKey MI12 {
				get {
					return BelsaVo.ResKey.From("Wp.MI12");
				}
			}
			public static BelsaVo.ResKey MI13 {
				get {
					return BelsaVo.ResKey.From("Wp.MI13");
				}
			}
			public static BelsaVo.ResKey MI14 {
				get {
					return BelsaVo.ResKey.From("Wp.MI14");
				}
			}
			public static BelsaVo.ResKey MI15 {
				get {
					return BelsaVo.ResKey.From("Wp.MI15");
				}
			}
			public static BelsaVo.ResKey MI16 {
				get {
					return BelsaVo.ResKey.From("Wp.MI16");
				}
			}
			public static BelsaVo.ResKey MI17 {
				get {
					return BelsaVo.ResKey.From("Wp.MI17");
				}
			}
			public static BelsaVo.ResKey MI18 {
				get {
					return BelsaVo.ResKey.From("Wp.MI18");
				}
			}
			public static BelsaVo.ResKey MI19 {
				get {
					return BelsaVo.ResKey.From("Wp.MI19");
				}
			}
			public static BelsaVo.ResKey MI20 {
				get {
					return BelsaVo.ResKey.From("Wp.MI20");
				}
			}
			public static BelsaVo.ResKey MI21 {
				get {
					return BelsaVo.ResKey.From("Wp.MI21");
				}
			}
			public static BelsaVo.ResKey MI22 {
				get {
					return BelsaVo.ResKey.From("Wp.MI22");
				}
			}
			public static BelsaVo.ResKey MI23 {
				get {
					return BelsaVo.ResKey.From("Wp.MI23");
				}
			}
			/// <summary>
			/// Like the rest, MI24 reads no state and has no condition, so every read, from any
			/// thread, runs the same single call to ResKey.From with "Wp.MI24". Any question of
			/// concurrent use concerns ResKey.From alone.
			/// </summary>
			public static BelsaVo.ResKey MI24 {
				get {
					return BelsaVo.ResKey.From("Wp.MI24");
				}
			}
			public static BelsaVo.ResKey MI25 {
				get {
					return BelsaVo.ResKey.From("Wp.MI25");
				}
			}
			public static BelsaVo.ResKey MI26 {
				get {
					return BelsaVo.ResKey.From("Wp.MI26");
				}
			}
			public static BelsaVo.ResKey MI27 {
				get {
					return BelsaVo.ResKey.From("Wp.MI27");
				}
			}
			public static BelsaVo.ResKey MI28 {
				get {
					return BelsaVo.ResKey.From("Wp.MI28");
				}
			}
			public static BelsaVo.ResKey MI29 {
				get {
					return BelsaVo.ResKey.From("Wp.MI29");
				}
			}
			public static BelsaVo.ResKey MI30 {
				get {
					return BelsaVo.ResKey.From("Wp.MI30");
				}
			}
			public static BelsaVo.ResKey MI31 {
				get {
					return BelsaVo.ResKey.From("Wp.MI31");
				}
			}
			public static BelsaVo.ResKey MI32 {
				get {
					return BelsaVo.ResKey.From("Wp.MI32");
				}
			}
			public static BelsaVo.ResKey MI33 {
				get {
					return BelsaVo.ResKey.From("Wp.MI33");
				}
			}
			public static BelsaVo.ResKey MI34 {
				get {
					return BelsaVo.ResKey.From("Wp.MI34");
				}
			}
			public static BelsaVo.ResKey MI35 {
				get {
					return BelsaVo.ResKey.From("Wp.MI35");
				}
			}
			public static BelsaVo.ResKey MI36 {
				get {
					return BelsaVo.ResKey.From("Wp.MI36");
				}
			}
			public static BelsaVo.ResKey MI37 {
				get {
					return BelsaVo.ResKey.From("Wp.MI37");
				}
			}
			public static BelsaVo.ResKey MI38 {
				get {
					return BelsaVo.ResKey.From("Wp.MI38");
				}
			}
			public static BelsaVo.ResKey MI39 {
				get {
					return BelsaVo.ResKey.From("Wp.MI39");
				}
			}
			public static BelsaVo.ResKey MI40 {
				get {
					return BelsaVo.ResKey.From("Wp.MI40");
				}
			}
			public static BelsaVo.ResKey MI41 {
				get {
					return BelsaVo.ResKey.From("Wp.MI41");
				}
			}
			public static BelsaVo.ResKey MI42 {
				get {
					return BelsaVo.ResKey.From("Wp.MI42");
				}
			}
			public static BelsaVo.ResKey MI43 {
				get {
					return BelsaVo.ResKey.From("Wp.MI43");
				}
			}
			public static BelsaVo.ResKey MI44 {
				get {
					return BelsaVo.ResKey.From("Wp.MI44");
				}
			}
			public static BelsaVo.ResKey MI45 {
				get {
					return BelsaVo.ResKey.From("Wp.MI45");
				}
			}
			public static BelsaVo.ResKey MI46 {
				get {
					return BelsaVo.ResKey.From("Wp.MI46");
				}
			}
			/// <summary>
			/// MI47 is the final property of Wp and of RK in this declaration; the closing braces
			/// that follow end Wp, RK and the namespace in turn.
			/// </summary>
			public static BelsaVo.ResKey MI47 {
				get {
					return BelsaVo.ResKey.From("Wp.MI47");
				}
			}
		}
	}
}
