/*
 * Maps fixed member names onto BelsaVo.ResKey values, so callers write RK.Wp.丹朱精英题目345 or
 * RK.TacticsProblem._01反客为主 instead of typing key text. Every property is a static getter with no
 * backing field. Each read calls ResKey.From with a string literal made of the nested class name,
 * a dot and the entry name, and returns whatever From gives back. Nothing here is stored or shared
 * between calls, so reads need no order and no setup beyond whatever From itself requires. The key
 * text is typed by hand next to each member name, and the compiler does not check that the two
 * agree.
 */
namespace BelsaVo.Xna.Wn {
public partial class RK {
	public static partial class Wp {
		/// <summary>
		/// This is the only numbered entry below 320 in this class. The other numbered entries come
		/// in blocks of fifty, x20 through x69, for 3, 4, 5 and 6 in the hundreds. So 269 is
		/// followed directly by 320, and there is no getter here for 270 to 319.
		/// </summary>
		public static BelsaVo.ResKey 丹朱精英题目269 {
			get {
				// The literal starts with Wp, not RK, so the outer class plays no part in the key.
				// Reading RK.Wp.丹朱精英题目269 passes the text Wp.丹朱精英题目269 to From. Editing this
				// literal silently changes which resource is looked up, with no compile error.
				// Renaming the property instead breaks its callers at compile time.
				return BelsaVo.ResKey.From("Wp.丹朱精英题目269");
			}
		}
		/// <summary>
		/// Start of the 320 block, which runs without gaps through 369: fifty getters in all. Each
		/// differs from its neighbours only in the trailing number, which appears once in the
		/// member name and once in the literal, and must be changed in both.
		/// </summary>
		public static BelsaVo.ResKey 丹朱精英题目320 {
			get {
				// From is called afresh on every read, because a getter body runs each time it is
				// accessed. A caller that reads the same property inside a loop makes one From
				// call per iteration. Whether those calls return equal or identical objects is
				// decided by From, not here.
				return BelsaVo.ResKey.From("Wp.丹朱精英题目320");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目321 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目321");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目322 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目322");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目323 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目323");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目324 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目324");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目325 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目325");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目326 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目326");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目327 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目327");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目328 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目328");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目329 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目329");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目330 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目330");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目331 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目331");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目332 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目332");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目333 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目333");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目334 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目334");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目335 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目335");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目336 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目336");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目337 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目337");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目338 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目338");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目339 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目339");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目340 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目340");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目341 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目341");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目342 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目342");
			}
		}
		/// <summary>
		/// Worked example: the entry ending in 343 is the twenty-fourth getter of its block (343
		/// minus 320 plus 1). Its literal carries the same 343, so reading it hands Wp.丹朱精英题目343 to
		/// From.
		/// </summary>
		public static BelsaVo.ResKey 丹朱精英题目343 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目343");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目344 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目344");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目345 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目345");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目346 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目346");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目347 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目347");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目348 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目348");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目349 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目349");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目350 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目350");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目351 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目351");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目352 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目352");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目353 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目353");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目354 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目354");
			}
		}
		/// <summary>
		/// Position in this listing does not affect any key, because C# member order has no meaning
		/// for property lookup. Reordering the getters changes nothing for callers, and only the
		/// literal inside each body decides the result.
		/// </summary>
		public static BelsaVo.ResKey 丹朱精英题目355 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目355");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目356 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目356");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目357 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目357");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目358 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目358");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目359 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目359");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目360 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目360");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目361 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目361");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目362 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目362");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目363 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目363");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目364 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目364");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目365 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目365");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目366 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目366");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目367 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目367");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目368 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目368");
			}
		}
		/// <summary>
		/// Last of the 320 block. The next member jumps to 420, so numbers 370 to 419 have no
		/// getter here.
		/// </summary>
		public static BelsaVo.ResKey 丹朱精英题目369 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目369");
			}
		}
		/// <summary>
		/// Start of the 420 block: again fifty consecutive numbers ending at 469, laid out exactly
		/// like the 320 block.
		/// </summary>
		public static BelsaVo.ResKey 丹朱精英题目420 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目420");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目421 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目421");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目422 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目422");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目423 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目423");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目424 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目424");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目425 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目425");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目426 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目426");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目427 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目427");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目428 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目428");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目429 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目429");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目430 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目430");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目431 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目431");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目432 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目432");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目433 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目433");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目434 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目434");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目435 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目435");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目436 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目436");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目437 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目437");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目438 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目438");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目439 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目439");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目440 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目440");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目441 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目441");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目442 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目442");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目443 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目443");
			}
		}
		/// <summary>
		/// Two getters with the same literal would both compile and resolve to one key. Two
		/// properties with the same name anywhere in Wp would not compile. A copied block must
		/// therefore have its literals renumbered along with its names, or the duplicate keys go
		/// unnoticed.
		/// </summary>
		public static BelsaVo.ResKey 丹朱精英题目444 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目444");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目445 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目445");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目446 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目446");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目447 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目447");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目448 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目448");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目449 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目449");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目450 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目450");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目451 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目451");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目452 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目452");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目453 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目453");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目454 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目454");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目455 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目455");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目456 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目456");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目457 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目457");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目458 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目458");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目459 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目459");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目460 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目460");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目461 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目461");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目462 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目462");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目463 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目463");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目464 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目464");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目465 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目465");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目466 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目466");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目467 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目467");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目468 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目468");
			}
		}
		/// <summary>
		/// End of the 420 block; numbering resumes at 520, leaving 470 to 519 without a getter
		/// here.
		/// </summary>
		public static BelsaVo.ResKey 丹朱精英题目469 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目469");
			}
		}
		/// <summary>
		/// Start of the 520 block, x20 through x69 like the others, fifty getters.
		/// </summary>
		public static BelsaVo.ResKey 丹朱精英题目520 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目520");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目521 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目521");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目522 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目522");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目523 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目523");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目524 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目524");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目525 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目525");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目526 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目526");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目527 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目527");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目528 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目528");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目529 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目529");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目530 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目530");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目531 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目531");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目532 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目532");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目533 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目533");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目534 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目534");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目535 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目535");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目536 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目536");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目537 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目537");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目538 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目538");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目539 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目539");
			}
		}
		/// <summary>
		/// These are properties rather than const fields, since const only allows built-in and enum
		/// types. A ResKey therefore cannot appear as a switch case label or an attribute argument.
		/// Callers must compare or pass the returned value at run time.
		/// </summary>
		public static BelsaVo.ResKey 丹朱精英题目540 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目540");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目541 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目541");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目542 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目542");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目543 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目543");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目544 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目544");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目545 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目545");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目546 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目546");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目547 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目547");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目548 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目548");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目549 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目549");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目550 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目550");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目551 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目551");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目552 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目552");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目553 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目553");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目554 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目554");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目555 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目555");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目556 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目556");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目557 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目557");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目558 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目558");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目559 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目559");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目560 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目560");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目561 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目561");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目562 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目562");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目563 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目563");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目564 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目564");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目565 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目565");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目566 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目566");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目567 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目567");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目568 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目568");
			}
		}
		/// <summary>
		/// End of the 520 block; the 620 block follows directly.
		/// </summary>
		public static BelsaVo.ResKey 丹朱精英题目569 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目569");
			}
		}
		/// <summary>
		/// Start of the 620 block, the last numbered run. It ends at 669, just before the two named
		/// entries.
		/// </summary>
		public static BelsaVo.ResKey 丹朱精英题目620 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目620");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目621 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目621");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目622 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目622");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目623 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目623");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目624 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目624");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目625 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目625");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目626 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目626");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目627 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目627");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目628 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目628");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目629 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目629");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目630 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目630");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目631 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目631");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目632 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目632");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目633 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目633");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目634 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目634");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目635 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目635");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目636 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目636");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目637 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目637");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目638 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目638");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目639 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目639");
			}
		}
		/// <summary>
		/// Wp is a static class nested in RK, so it cannot be instantiated, and reading RK.Wp.Name
		/// involves no RK instance.
		/// </summary>
		public static BelsaVo.ResKey 丹朱精英题目640 {
			get {
				// Each getter has no parameters and no branches, so it always passes one fixed
				// text. Nothing here checks that the text names an existing resource; what happens
				// for an unknown key is left to From and to whoever uses the returned ResKey.
				return BelsaVo.ResKey.From("Wp.丹朱精英题目640");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目641 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目641");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目642 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目642");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目643 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目643");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目644 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目644");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目645 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目645");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目646 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目646");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目647 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目647");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目648 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目648");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目649 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目649");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目650 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目650");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目651 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目651");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目652 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目652");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目653 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目653");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目654 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目654");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目655 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目655");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目656 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目656");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目657 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目657");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目658 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目658");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目659 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目659");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目660 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目660");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目661 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目661");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目662 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目662");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目663 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目663");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目664 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目664");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目665 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目665");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目666 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目666");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目667 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目667");
			}
		}
		public static BelsaVo.ResKey 丹朱精英题目668 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目668");
			}
		}
		/// <summary>
		/// Last numbered entry. Across the four blocks plus 269, this class declares 201 numbered
		/// getters here.
		/// </summary>
		public static BelsaVo.ResKey 丹朱精英题目669 {
			get {
				return BelsaVo.ResKey.From("Wp.丹朱精英题目669");
			}
		}
		/// <summary>
		/// Unlike the numbered entries, this key uses the member name unchanged after the Wp
		/// prefix: the getter hands Wp.ProblemOL to From.
		/// </summary>
		public static BelsaVo.ResKey ProblemOL {
			get {
				return BelsaVo.ResKey.From("Wp.ProblemOL");
			}
		}
		/// <summary>
		/// Final member of Wp. Its literal Wp.Course follows the same prefix-dot-name rule as every
		/// other key in this class.
		/// </summary>
		public static BelsaVo.ResKey Course {
			get {
				return BelsaVo.ResKey.From("Wp.Course");
			}
		}
	}
	public static partial class TacticsProblem {
		/// <summary>
		/// The member name needs a leading underscore because a C# identifier cannot start with a
		/// digit, but the literal leaves it out. The key is TacticsProblem.01反客为主, not
		/// TacticsProblem._01反客为主. Code that builds key text from member names, for example by
		/// reflection, would get a different string for this entry, unlike the Wp entries where
		/// name and key match.
		/// </summary>
		public static BelsaVo.ResKey _01反客为主 {
			get {
				// The prefix here is TacticsProblem, the enclosing nested class. Keys from this
				// class and from Wp therefore stay distinct even if an entry name repeats, as long
				// as each literal keeps its own prefix.
				return BelsaVo.ResKey.From("TacticsProblem.01反客为主");
			}
		}
	}
}
}
