/*
 * Client-side data access for the game: a socket client that builds command packets, sends them
 * through the inherited Query, and wraps each reply in a nested packet class whose properties read
 * named attributes. Static fields hold product data loaded from files (tasks, cards, prizes), the
 * logged-in player, and a shared instance So that the static task helpers query through. Login
 * chains calls: the login query, then Initialize, saving the player to AppData, and for students a
 * school-task fetch followed by a daily-task fetch before success is reported. So must be assigned
 * before a student logs in, because those helpers use So rather than the instance that called
 * Login.
 */
using System;

namespace BelsaVo.Xna.Wn
{
	public class WnData : ClientSocket
	{
		/// <summary>
		/// Shared instance that the static helpers 获取日常任务 and 获取学校任务 send their queries through; if
		/// it is null, those helpers throw a NullReferenceException.
		/// </summary>
		public static WnData So;
		public static CardInfo CardRoot;
		public static SysTask SysTaskInfoRoot;
		public static PrizeElm PrizeRoot;

		/// <summary>
		/// Runs again on every successful login, so all three static roots are replaced each time.
		/// Both task files are opened read-only, while CardInfo and Prizes are loaded with the
		/// ordinary loader.
		/// </summary>
		public static void Initialize() {
			SysTask tskSys = AppData.LoadProductFileAsReadOnly("ProblemInfo").ConvertTo<SysTask>();
			SysTask tskSenior = AppData.LoadProductFileAsReadOnly("ProblemInfo精英阶段").ConvertTo<SysTask>();

			// The two files' inner XML is joined under one SysTaskInfo element, ordinary tasks
			// first and senior-stage tasks second, so FromXml gets a single root. 调整大括号的内容 then
			// runs once on the merged tree rather than on each file.
			SysTaskInfoRoot = SysTask.FromXml("<SysTaskInfo>" + tskSys.InnerXml + tskSenior.InnerXml + "</SysTaskInfo>");
			SysTaskInfoRoot.调整大括号的内容();

			CardRoot = AppData.LoadProductFile("CardInfo").ConvertTo<CardInfo>();
			PrizeRoot = AppData.LoadProductFile("Prizes").ConvertTo<PrizeElm>();
		}
		#region *** 玩家信息

		public static PlayerData Player { get; set; }

		/// <summary>
		/// Only the login query receives callbackIfFail; the school-task and daily-task queries
		/// started afterwards are sent without a failure callback. Player is assigned inside the
		/// reply, so it is unset until the server answers.
		/// </summary>
		public void Login(string dzid, Action callbackIfSuccess, Action<string> callbackIfFail = null) {
			Query玩家登录时获取数据(dzid, rv => {
				Initialize();
				Player = rv.玩家数据;
				User.SaveToAppData(rv.AttrObj("o玩家数据"));

				// For students the daily-task fetch starts inside the school-task callback, so
				// callbackIfSuccess runs only after both replies have arrived. The non-student
				// branch does not fetch daily tasks, so Player.日常任务 is not assigned on that path.
				if(User.Info.Is学生) {
					获取学校任务(dzid, () => { 获取日常任务(callbackIfSuccess); });
				}
				else {
					// Non-students get an empty list instead of null, matching what 获取学校任务 stores
					// when the reply has no list.
					Player.学校任务 = new GsList<SchoolTask>();
					Player.正在进行的学校任务 = null;
					Gbl.Call(callbackIfSuccess);
				}
			}, callbackIfFail);
		}

		static void 获取日常任务(Action callbackIfSuccess) {
			So.Query获取日常任务(rv => {
				// The reply's l日常任务 list becomes Player's task manager, and the same packet is
				// saved to AppData under that key, so the stored copy mirrors the server reply.
				Player.日常任务 = rv.CreateOrEmpty<DailyTaskManager>("l日常任务");
				User.SaveToAppData(rv, "l日常任务");
				Gbl.Call(callbackIfSuccess);
			});
		}

		static void 获取学校任务(string dzid, Action callbackIfSuccess) {
			So.Query获取学校任务(dzid, rv1 => {
				// If the reply yields no list, the ?? gives Player an empty list. The ongoing
				// school task is cleared on every fetch, so any previously selected task is
				// dropped.
				Player.学校任务 = rv1.学校任务 ?? new GsList<SchoolTask>();
				Player.正在进行的学校任务 = null;
				User.SaveToAppData(rv1, "l学校任务");
				Gbl.Call(callbackIfSuccess);
			});
		}
		#endregion

		/// <summary>
		/// Passes the page and the fixed value 4455 to the ClientSocket constructor.
		/// </summary>
		public WnData(PageServiceBase page)
			: base(page, 4455) {
		}

		#region *** ValumeApi: Data

		/// <summary>
		/// Every Query method follows this pattern: create a packet from a command name, set
		/// attributes or sub-packets, send it, and on reply convert it to the matching nested Pk
		/// class before handing it to the callback through Gbl.Call. callbackIfFail is passed
		/// straight to the base Query.
		/// </summary>
		public void Query玩家登录时获取数据(string 丹朱号, Action<Pk玩家登录时获取数据> callback, Action<string> callbackIfFail = null) {
			PkElm pkLocal = PkElm.FromCommand("q玩家登录时获取数据");
			pkLocal.SetAttr("丹朱号", 丹朱号);
			Query(pkLocal, rv => { Gbl.Call(callback, rv.Convert<Pk玩家登录时获取数据>()); }, callbackIfFail);
		}

		/// <summary>
		/// The 玩家数据 reply property creates its PlayerData on first access and caches it in the
		/// backing field, so later reads return that same object. The other reply classes with a
		/// backing field work the same way.
		/// </summary>
		public class Pk玩家登录时获取数据 : PkElm
		{
			public PlayerData 玩家数据 { get { return _玩家数据 ?? (_玩家数据 = Create<PlayerData>("o玩家数据")); } }
			PlayerData _玩家数据;
		}

		public void Query领取礼包(PkElm o礼包, PkElm o奖励, Action<Pk领取礼包> callback, Action<string> callbackIfFail = null) {
			PkElm pkLocal = PkElm.FromCommand("q领取礼包");
			pkLocal.SetPacket("o礼包", o礼包);
			pkLocal.SetPacket("o奖励", o奖励);
			Query(pkLocal, rv => { Gbl.Call(callback, rv.Convert<Pk领取礼包>()); }, callbackIfFail);
		}

		public class Pk领取礼包 : PkElm
		{
			public PlayerData 玩家数据 { get { return _玩家数据 ?? (_玩家数据 = Create<PlayerData>("o玩家数据")); } }
			PlayerData _玩家数据;
		}

		public void Query获取学校任务(string 丹朱号, Action<Pk获取学校任务> callback, Action<string> callbackIfFail = null) {
			PkElm pkLocal = PkElm.FromCommand("n获取学校任务");
			pkLocal.SetAttr("丹朱号", 丹朱号);
			Query(pkLocal, rv => { Gbl.Call(callback, rv.Convert<Pk获取学校任务>()); }, callbackIfFail);
		}

		public class Pk获取学校任务 : PkElm
		{
			public GsList<SchoolTask> 学校任务 { get { return _学校任务 ?? (_学校任务 = Create<GsList<SchoolTask>>("l学校任务")); } }
			GsList<SchoolTask> _学校任务;
		}

		public void Query提交学校任务(int ID, PkList l结果, Prize nPrize, PkList l拥有卡片
						, Action<Pk提交学校任务> callback, Action<string> callbackIfFail = null) {
			PkElm pkLocal = PkElm.FromCommand("q提交学校任务");
			pkLocal.SetInt("ID", ID);
			pkLocal.SetPacket("l结果", l结果);
			pkLocal.SetPacket("nPrize", nPrize);
			pkLocal.SetPacket("l拥有卡片", l拥有卡片);

			Query(pkLocal, rv => { Gbl.Call(callback, rv.Convert<Pk提交学校任务>()); }, callbackIfFail);
		}

		public class Pk提交学校任务 : PkElm
		{
			public PlayerData 玩家数据 { get { return _玩家数据 ?? (_玩家数据 = Create<PlayerData>("o玩家数据")); } }
			PlayerData _玩家数据;

			public GsList<SchoolTask> 学校任务 { get { return _学校任务 ?? (_学校任务 = Create<GsList<SchoolTask>>("l学校任务")); } }
			GsList<SchoolTask> _学校任务;
		}

		public void Query获取日常任务(Action<Pk获取日常任务> callback, Action<string> callbackIfFail = null) {
			PkElm pkLocal = PkElm.FromCommand("n获取日常任务");
			Query(pkLocal, rv => { Gbl.Call(callback, rv.Convert<Pk获取日常任务>()); }, callbackIfFail);
		}

		public class Pk获取日常任务 : PkElm
		{
			/// <summary>
			/// Not cached: each read calls AttrList again.
			/// </summary>
			public PkList 日常任务 { get { return AttrList("l日常任务"); } }
		}

		public void Query提交日常任务(int ID, PkList l结果, Prize nPrize, PkList l拥有卡片
						, Action<Pk提交日常任务> callback, Action<string> callbackIfFail = null) {
			PkElm pkLocal = PkElm.FromCommand("q提交日常任务");
			pkLocal.SetInt("ID", ID);
			pkLocal.SetPacket("l结果", l结果);
			pkLocal.SetPacket("nPrize", nPrize);
			pkLocal.SetPacket("l拥有卡片", l拥有卡片);

			Query(pkLocal, rv => { Gbl.Call(callback, rv.Convert<Pk提交日常任务>()); }, callbackIfFail);
		}

		public class Pk提交日常任务 : PkElm
		{
			public PlayerData 玩家数据 { get { return _玩家数据 ?? (_玩家数据 = Create<PlayerData>("o玩家数据")); } }
			PlayerData _玩家数据;

			public PkList 日常任务 { get { return AttrList("l日常任务"); } }
		}

		public void Query调整数据(string 丹朱号, Prize nPrize, Action<Pk调整数据> callback, Action<string> callbackIfFail = null) {
			PkElm pkLocal = PkElm.FromCommand("q调整数据");
			pkLocal.SetAttr("丹朱号", 丹朱号);
			pkLocal.SetPacket("nPrize", nPrize);

			Query(pkLocal, rv => { Gbl.Call(callback, rv.Convert<Pk调整数据>()); }, callbackIfFail);
		}

		public class Pk调整数据 : PkElm
		{
			public PlayerData 玩家数据 { get { return _玩家数据 ?? (_玩家数据 = Create<PlayerData>("o玩家数据")); } }
			PlayerData _玩家数据;
		}

		public void Query提交系统任务(string 名称, PkList l内容, Prize nPrize, PkList l拥有卡片
						, Action<Pk提交系统任务> callback, Action<string> callbackIfFail = null) {
			PkElm pkLocal = PkElm.FromCommand("q提交系统任务");
			pkLocal.SetAttr("名称", 名称);
			pkLocal.SetPacket("l内容", l内容);
			pkLocal.SetPacket("nPrize", nPrize);
			pkLocal.SetPacket("l拥有卡片", l拥有卡片);

			Query(pkLocal, rv => { Gbl.Call(callback, rv.Convert<Pk提交系统任务>()); }, callbackIfFail);
		}

		public class Pk提交系统任务 : PkElm
		{
			public PlayerData 玩家数据 { get { return _玩家数据 ?? (_玩家数据 = Create<PlayerData>("o玩家数据")); } }
			PlayerData _玩家数据;
		}

		public void Query购买卡片(PkList l新列表, int i金币, int i钻石, Action<Pk购买卡片> callback, Action<string> callbackIfFail = null) {
			PkElm pkLocal = PkElm.FromCommand("q购买卡片");
			pkLocal.SetPacket("l新列表", l新列表);
			// Zero amounts are left out of the packet rather than sent as 0. For example, i金币 = 0
			// and i钻石 = 5 sends only l新列表 and i钻石.
			if(i金币 != 0) pkLocal.SetInt("i金币", i金币);
			if(i钻石 != 0) pkLocal.SetInt("i钻石", i钻石);

			Query(pkLocal, rv => { Gbl.Call(callback, rv.Convert<Pk购买卡片>()); }, callbackIfFail);
		}

		public class Pk购买卡片 : PkElm
		{
			public PlayerData 玩家数据 { get { return _玩家数据 ?? (_玩家数据 = Create<PlayerData>("o玩家数据")); } }
			PlayerData _玩家数据;
		}

		public void Query领取卡片(PkElm o礼包, PkList l新列表, Action<Pk领取卡片> callback, Action<string> callbackIfFail = null) {
			PkElm pkLocal = PkElm.FromCommand("q领取卡片");
			pkLocal.SetPacket("o礼包", o礼包);
			pkLocal.SetPacket("l新列表", l新列表);

			Query(pkLocal, rv => { Gbl.Call(callback, rv.Convert<Pk领取卡片>()); }, callbackIfFail);
		}

		public class Pk领取卡片 : PkElm
		{
			public PlayerData 玩家数据 { get { return _玩家数据 ?? (_玩家数据 = Create<PlayerData>("o玩家数据")); } }
			PlayerData _玩家数据;
		}

		public void Query充值(string 密码, string 丹朱号,
					Action<Pk充值> callback, Action<string> callbackIfFail = null) {
			PkElm pkLocal = PkElm.FromCommand("q充值");
			pkLocal.SetAttr("密码", 密码);
			pkLocal.SetAttr("丹朱号", 丹朱号);

			Query(pkLocal, rv => { Gbl.Call(callback, rv.Convert<Pk充值>()); }, callbackIfFail);
		}

		public class Pk充值 : PkElm
		{
			public class Pk激活卡资料 : PkElm
			{
				public string 卡号 { get { return Attr("卡号"); } }
				public string 密码 { get { return Attr("密码"); } }
				/// <summary>
				/// The date string is parsed through Parser.ToDateTime on every access, not once.
				/// </summary>
				public DateTime 失效日期 { get { return Parser.ToDateTime(Attr("失效日期")); } }
				public string 绑定账号 { get { return Attr("绑定账号"); } }
				/// <summary>
				/// These nested sub-objects are read through AttrObj on each access, unlike the
				/// cached 玩家数据 and 所属棋院 below.
				/// </summary>
				public Pk内容 内容 { get { return AttrObj<Pk内容>("o内容"); } }
				public Pk销售信息 销售信息 { get { return AttrObj<Pk销售信息>("o销售信息"); } }
				public Pk激活信息 激活信息 { get { return AttrObj<Pk激活信息>("o激活信息"); } }
			}

			public class Pk销售信息 : PkElm
			{
				public string 棋院号 { get { return Attr("棋院号"); } }
				public string 备注 { get { return Attr("备注"); } }
				public string 操作员 { get { return Attr("操作员"); } }
				public DateTime 时间 { get { return Parser.ToDateTime(Attr("时间")); } }
			}

			public class Pk内容 : PkElm
			{
				public Decimal 面值 { get { return Decimal("m面值"); } }
				public 使用时效State 使用时效 { get { return Enum<使用时效State>("使用时效"); } }
				public enum 使用时效State { 一年, 半年, 三个月, 一个月, 十五天, 七天, 临时 }
			}

			public class Pk激活信息 : PkElm
			{
				public int 赠送钻石 { get { return Int("i赠送钻石"); } }
				public string 充值时段 { get { return Attr("充值时段"); } }
				public string 备注 { get { return Attr("备注"); } }
				public string 操作员 { get { return Attr("操作员"); } }
				public DateTime 时间 { get { return Parser.ToDateTime(Attr("时间")); } }
			}

			public PlayerData 玩家数据 { get { return _玩家数据 ?? (_玩家数据 = Create<PlayerData>("o玩家数据")); } }
			PlayerData _玩家数据;

			/// <summary>
			/// Cached on first access, like 玩家数据, so one reply always yields the same School
			/// instance.
			/// </summary>
			public School 所属棋院 { get { return _所属棋院 ?? (_所属棋院 = Create<School>("o所属棋院")); } }
			School _所属棋院;
		}

		public void Query获取排行信息(string 省份, string 地区, Action<Pk获取排行信息> callback, Action<string> callbackIfFail = null) {
			PkElm pkLocal = PkElm.FromCommand("q获取排行信息");
			pkLocal.SetAttr("省份", 省份);
			pkLocal.SetAttr("地区", 地区);

			Query(pkLocal, rv => { Gbl.Call(callback, rv.Convert<Pk获取排行信息>()); }, callbackIfFail);
		}


		public class Pk获取排行信息 : PkElm
		{
			/// <summary>
			/// 分数 and 排行List are read straight from the reply attributes each time, without
			/// caching.
			/// </summary>
			public int 分数 { get { return Int("i分数"); } }

			public PkList 排行List { get { return AttrList("l排行List"); } }

		}


		#endregion
		#region *** ValumeApi: 找不同游戏

		public void Query获取找不同游戏棋谱(Action<Pk获取找不同游戏棋谱> callback, Action<string> callbackIfFail = null)
		{
			PkElm pkLocal = PkElm.FromCommand("q获取找不同游戏棋谱");
			Query(pkLocal, rv => {Gbl.Call(callback, rv.Convert<Pk获取找不同游戏棋谱>());}, callbackIfFail);
		}

		public class Pk获取找不同游戏棋谱 : PkElm
		{
			/// <summary>
			/// The lSgf list is returned as a raw PkList, so callers read its entries by attribute
			/// name.
			/// </summary>
			public PkList Sgf { get {return AttrList("lSgf"); } }
		}
		#endregion
		#region *** ValumeApi: 计费游戏比赛

		public void Query获取比赛信息(Action<Pk获取比赛信息> callback, Action<string> callbackIfFail = null) {
			PkElm pkLocal = PkElm.FromCommand("q获取比赛信息");
			Query(pkLocal, rv => { Gbl.Call(callback, rv.Convert<Pk获取比赛信息>()); }, callbackIfFail);
		}

		public class Pk获取比赛信息 : PkElm
		{
			/// <summary>
			/// Returns the untyped o参赛信息 packet, so callers read its fields by attribute name.
			/// </summary>
			public PkElm 参赛信息 { get { return AttrObj("o参赛信息"); } }
		}
		#endregion
	}
}
