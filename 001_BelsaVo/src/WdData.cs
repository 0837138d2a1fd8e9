/*
 * Wraps a socket client's message traffic in typed packet classes, one event per incoming server
 * command and one method per outgoing request. Incoming packets reach OnPacketReceived, which
 * switches on rv.Doc.Cmd, converts rv to the matching nested PkElm subclass and hands it, with the
 * matching event, to Gbl.Call; a command with no case throws. Each Query method builds a packet
 * with PkElm.FromCommand, sets its fields and calls Query with a lambda that converts the reply
 * before handing it to the caller's callback. The nested classes only read fields by key, and
 * several keep a lazily created child object in a private field.
 */
using System;
using System.Text;
using BelsaVo.Wq.Wd;
using BelsaVo.Wq;
using System.Xml;

namespace BelsaVo
{
	/// <summary>
	/// Socket client for one service: the constructor fixes the value given to ClientSocket,
	/// OnPacketReceived routes server pushes to the events below, and the Query and Send methods
	/// issue requests.
	/// </summary>
	public class WdData : ClientSocket
	{
		/// <summary>
		/// Passes 4461 to the base constructor together with the page; both are fixed per instance.
		/// </summary>
		public WdData(PageServiceBase page)
			: base(page, 4461)
		{ }

		#region sv --> cl, c --> s

		#region 玩家获知

		/// <summary>
		/// No accessors of its own beyond those inherited from PkElm.
		/// </summary>
		public class Pk安全信息 : PkElm
		{ }

		public class Pk玩家信息 : PkElm
		{ }

		/// <summary>
		/// Read-only view of one student entry; it is the element type of Pk获取棋谱列表.学生的对局.
		/// </summary>
		public class Pk学生对局 : PkElm
		{
			public string 丹朱号 { get { return this.Attr("丹朱号"); } }
			public string 姓名 { get { return this.Attr("姓名"); } }
			/// <summary>
			/// Integer fields are read with an "i"-prefixed key while the property drops it;
			/// decimals use "m", child objects "o" and lists "l". Some integer keys, such as "ID",
			/// "赛事ID" and "总数量", have no prefix, so match the key exactly when adding fields.
			/// </summary>
			public int 对局数 { get { return this.Int("i对局数"); } }
		}

		public class Pk杂项 : PkElm
		{
			public int 黑方等级分 { get { return this.Int("i黑方等级分"); } }
			public int 白方等级分 { get { return this.Int("i白方等级分"); } }
			public string 黑方用时 { get { return this.Attr("黑方用时"); } }
			public string 白方用时 { get { return this.Attr("白方用时"); } }
			public string 备注 { get { return this.Attr("备注"); } }
		}

		public class Pk玩家 : PkElm
		{
			public string 大厅人员 { get { return this.Attr("大厅人员"); } }
			public string 棋力 { get { return this.Attr("棋力"); } }
			public int 积分 { get { return this.Int("i积分"); } }
			public int 对局数 { get { return this.Int("i对局数"); } }
			/// <summary>
			/// Read through Decimal with key "m胜率"; the scale of the value is whatever the server
			/// sends.
			/// </summary>
			public decimal 胜率 { get { return this.Decimal("m胜率"); } }
			public string 状态 { get { return this.Attr("状态"); } }
		}

		/// <summary>
		/// One stored game record. Most display fields come from the SGF text parsed in BindTo, not
		/// from packet attributes, and the class also serves list views through IListViewData.
		/// </summary>
		public class Pk棋谱 : PkElm, IListViewData
		{
			public int ID { get { return this.Int("ID"); } }
			/// <summary>
			/// Uses the packet's 备注 attribute when it is present. When it is absent, the SGF event
			/// name is used instead, except that the default event text "丹朱对弈平台上的对局" gives null.
			/// Example: no attribute and Event "春季联赛" returns "春季联赛". Game must already be set by
			/// BindTo whenever the attribute is missing.
			/// </summary>
			public string 备注 { get { return this.Attr("备注") ?? (Game.Info.Event == "丹朱对弈平台上的对局" ? null : Game.Info.Event); } }
			public string Sgf { get { return this.Attr("Sgf"); } }
			/// <summary>
			/// Parses the "o杂项" attribute again on every access and keeps no cache, so 解说 and 比赛
			/// each cost one XML parse.
			/// </summary>
			public PkElm 杂项 { get { return PkElm.FromXml(Attr("o杂项")); } }
			/// <summary>
			/// Converted from the attribute text by Parser.ToDateTime on each read.
			/// </summary>
			public DateTime 时间 { get { return Parser.ToDateTime(Attr("时间")); } }
			/// <summary>
			/// Assigned only in BindTo, so it stays null until the packet is bound to an element.
			/// </summary>
			public BelsaVo.Wq.Wd.Game Game { get; protected set; }

			#region 从棋谱中获取

			/// <summary>
			/// These accessors dereference Game.Info, so they require the SGF to have been parsed
			/// in BindTo.
			/// </summary>
			public string 黑方 { get { return this.Game.Info.Black.NameAndRank; } }
			public string 白方 { get { return this.Game.Info.White.NameAndRank; } }
			public string 黑方棋院 { get { return this.Game.Info.Black.Team; } }
			public string 白方棋院 { get { return this.Game.Info.White.Team; } }
			public string 日期 { get { return this.Game.Info.Date; } }
			public string 解说 { get { return this.杂项.Attr("解说者"); } }
			public string 比赛 { get { return this.杂项.Attr("比赛"); } }
			public BelsaVo.Wq.Wd.Result 结果 { get { return this.Game.Info.Result; } }

			#endregion

			/// <summary>
			/// Runs base.BindTo first because Sgf is read through this packet's Attr. The SGF is
			/// then parsed once, and the resulting Game feeds every SGF-derived property.
			/// </summary>
			protected override void BindTo(XmlElement e)
			{
				base.BindTo(e);
				this.Game = SgfHelper.ParseGame<BelsaVo.Wq.Wd.Game>(this.Sgf);
			}

			/// <summary>
			/// Column lookup for list views. Header columns come from the parsed Game, "结果" gives
			/// the Result's DispMsg text rather than the Result object, "解说者" reads from 杂项, and
			/// "备注" goes through the fallback above.
			/// </summary>
			string IListViewData.Attr(string name)
			{
				switch (name)
				{
					case "黑方":
						return this.Game.Info.Black.NameAndRank;
					case "黑方棋院":
						return this.Game.Info.Black.Team;
					case "白方":
						return this.Game.Info.White.NameAndRank;
					case "白方棋院":
						return this.Game.Info.White.Team;
					case "日期":
						return this.Game.Info.Date;
					case "结果":
						return this.Game.Info.Result.DispMsg;
					case "解说者":
						return this.解说;
					case "备注":
						return this.备注;
					default:
						// Inside the class, this.Attr binds to PkElm's own Attr and not to this
						// explicit interface member, so unknown names read the raw packet
						// attribute with no recursion.
						return this.Attr(name);
				}
			}
		}

		/// <summary>
		/// Match summary. Name and ID use unprefixed keys, while 轮次 uses "i轮次".
		/// </summary>
		public class Pk比赛 : PkElm
		{
			public string Name { get { return this.Attr("Name"); } }
			public string 分类 { get { return this.Attr("分类"); } }
			public string 举办棋院号 { get { return this.Attr("举办棋院号"); } }
			public int 轮次 { get { return this.Int("i轮次"); } }
			public int ID { get { return Int("ID"); } }
		}

		/// <summary>
		/// Payload of the "s比赛内容" push, delivered through On比赛内容.
		/// </summary>
		public class Pk比赛内容 : PkElm
		{
			/// <summary>
			/// Caches the MatchElm built from "o比赛内容", so later reads return the same instance. If
			/// Create returns null, the ?? makes the next read try again.
			/// </summary>
			MatchElm _比赛内容;
			public int 赛事ID { get { return Int("赛事ID"); } }
			/// <summary>
			/// Lazy pattern used across this file: the first read creates and stores the child, and
			/// later reads return the stored one.
			/// </summary>
			public MatchElm 比赛内容 { get { return _比赛内容 ?? (_比赛内容 = this.Create<MatchElm>("o比赛内容")); } }
			public int 开赛轮次 { get { return Int("i开赛轮次"); } }
			public DateTime 服务器当前时间 { get { return Parser.ToDateTime(Attr("服务器当前时间")); } }
		}

		public class Pk在线信息改变 : PkElm
		{
			public int 赛事ID { get { return this.Int("赛事ID"); } }
			/// <summary>
			/// Returned as a plain PkElm, so callers pick its fields by key themselves.
			/// </summary>
			public PkElm 内容 { get { return this.AttrObj("o内容"); } }
		}

		public class Pk玩家列表改变 : PkElm
		{
			/// <summary>
			/// Built by AttrList on every read, with no cache.
			/// </summary>
			public PkList 更改记录 { get { return this.AttrList("l更改记录"); } }
		}

		public class Pk对局列表改变 : PkElm
		{
			public PkList 更改记录 { get { return this.AttrList("l更改记录"); } }
		}

		/// <summary>
		/// Invitation push. Its 赛事ID is the same kind of value that Query对弈请求指定玩家_同意对局 and _拒绝对局
		/// send back, together with an 邀请方.
		/// </summary>
		public class Pk对弈请求指定玩家_邀请你对弈 : PkElm
		{
			public int 赛事ID { get { return this.Int("赛事ID"); } }
			public string 邀请方姓名 { get { return this.Attr("邀请方姓名"); } }
			public string 邀请方丹朱号 { get { return this.Attr("邀请方丹朱号"); } }
			public string 所属棋院 { get { return this.Attr("所属棋院"); } }
			public string 对弈方式 { get { return this.Attr("对弈方式"); } }
		}

		public class Pk对弈请求指定玩家_对方已拒绝 : PkElm
		{
			public int 赛事ID { get { return this.Int("赛事ID"); } }
			public string 对手 { get { return this.Attr("对手"); } }
		}

		public class Pk对弈请求指定玩家_对方已同意 : PkElm
		{
			public int 赛事ID { get { return this.Int("赛事ID"); } }
		}

		public class Pk对手已签到 : PkElm
		{
			public int 赛事ID { get { return this.Int("赛事ID"); } }
		}

		public class Pk对手已弃权 : PkElm
		{
			public int 赛事ID { get { return this.Int("赛事ID"); } }
			/// <summary>
			/// The server's time as text, converted on each read by Parser.ToDateTime.
			/// </summary>
			public DateTime 服务器当前时间 { get { return Parser.ToDateTime(Attr("服务器当前时间")); } }
		}

		/// <summary>
		/// Game creation push: the game object is cached lazily, and 本方颜色 is an integer read from
		/// "i本方颜色".
		/// </summary>
		public class Pk创建对局 : PkElm
		{
			OlGame _对局;
			public int 赛事ID { get { return this.Int("赛事ID"); } }
			public OlGame 对局 { get { return _对局 ?? (_对局 = this.Create<OlGame>("o对局")); } }
			public int 本方颜色 { get { return this.Int("i本方颜色"); } }
		}

		public class Pk对手已准备 : PkElm
		{
			public int 赛事ID { get { return this.Int("赛事ID"); } }
		}

		public class Pk对手已就绪 : PkElm
		{
			public int 赛事ID { get { return this.Int("赛事ID"); } }
		}

		public class Pk开始对局 : PkElm
		{
			public string 对局号 { get { return this.Attr("对局号"); } }
		}

		public class Pk对手已取消对局 : PkElm
		{
			public int 赛事ID { get { return this.Int("赛事ID"); } }
		}

		public class Pk对手已走子 : PkElm
		{
			public string 对局号 { get { return this.Attr("对局号"); } }
			public string 位置 { get { return this.Attr("位置"); } }
			public string 实际用时 { get { return this.Attr("实际用时"); } }
			/// <summary>
			/// Read through Bool. On the sending side, Query走子 adds this flag only when it is true.
			/// </summary>
			public bool Is吃子游戏已获胜 { get { return this.Bool("Is吃子游戏已获胜"); } }
		}

		public class Pk非强制局面对手请求数棋 : PkElm
		{
			public string 对局号 { get { return this.Attr("对局号"); } }
		}

		public class Pk非强制局面对手已同意数棋 : PkElm
		{
			public string 对局号 { get { return this.Attr("对局号"); } }
		}

		public class Pk非强制局面对手已拒绝数棋 : PkElm
		{
			public string 对局号 { get { return this.Attr("对局号"); } }
		}

		public class Pk强制局面对手请求数棋 : PkElm
		{
			public string 对局号 { get { return this.Attr("对局号"); } }
		}

		public class Pk强制局面对手已同意数棋 : PkElm
		{
			public string 对局号 { get { return this.Attr("对局号"); } }
		}

		public class Pk强制局面对手已拒绝数棋 : PkElm
		{
			public string 对局号 { get { return this.Attr("对局号"); } }
		}

		public class Pk强制局面对手已同意继续对局 : PkElm
		{
			public string 对局号 { get { return this.Attr("对局号"); } }
		}

		public class Pk强制局面对手已强制数棋 : PkElm
		{
			public string 对局号 { get { return this.Attr("对局号"); } }
		}

		public class Pk双方PASS对手已同意数棋 : PkElm
		{
			public string 对局号 { get { return this.Attr("对局号"); } }
		}

		public class Pk双方PASS对手已拒绝数棋 : PkElm
		{
			public string 对局号 { get { return this.Attr("对局号"); } }
		}

		public class Pk对手已认输 : PkElm
		{
			public string 对局号 { get { return this.Attr("对局号"); } }
			/// <summary>
			/// An integer side value, passed through as the server sends it.
			/// </summary>
			public int 认输方 { get { return this.Int("i认输方"); } }
		}

		public class Pk对手已超时 : PkElm
		{
			public string 对局号 { get { return this.Attr("对局号"); } }
			public int 超时方 { get { return this.Int("i超时方"); } }
		}

		public class Pk对局结束 : PkElm
		{
			public string 对局号 { get { return this.Attr("对局号"); } }
			public string 信息 { get { return this.Attr("信息"); } }
			/// <summary>
			/// The rating value carried in the game-end message, read from "i等级分".
			/// </summary>
			public int 等级分 { get { return this.Int("i等级分"); } }
		}

		public class Pk对局结束_观众 : PkElm
		{
			public string 对局号 { get { return this.Attr("对局号"); } }
			public string 结果 { get { return this.Attr("结果"); } }
			public string 信息 { get { return this.Attr("信息"); } }
		}

		public class Pk对手请求再来一盘 : PkElm
		{
			public string 对局号 { get { return this.Attr("对局号"); } }
		}

		public class Pk对手已离开 : PkElm
		{
			public string 对局号 { get { return this.Attr("对局号"); } }
		}

		/// <summary>
		/// Same game and colour fields as Pk创建对局 but without 赛事ID.
		/// </summary>
		public class Pk与相同对手重新开始对局 : PkElm
		{
			OlGame _对局;
			public OlGame 对局 { get { return _对局 ?? (_对局 = this.Create<OlGame>("o对局")); } }
			public int 本方颜色 { get { return this.Int("i本方颜色"); } }
		}

		public class Pk对手已断线 : PkElm
		{
			public string 对局号 { get { return this.Attr("对局号"); } }
		}

		public class Pk对手已重新进入对局 : PkElm
		{
			public string 对局号 { get { return this.Attr("对局号"); } }
		}

		public class Pk对手请求接管对局 : PkElm
		{
			public string 对局号 { get { return this.Attr("对局号"); } }
			public string 对手丹朱号 { get { return this.Attr("对手丹朱号"); } }
		}

		/// <summary>
		/// Same shape as Pk创建对局; it is delivered through On接管对局信息.
		/// </summary>
		public class Pk接管对局信息 : PkElm
		{
			OlGame _对局;
			public int 赛事ID { get { return this.Int("赛事ID"); } }
			public OlGame 对局 { get { return _对局 ?? (_对局 = this.Create<OlGame>("o对局")); } }
			public int 本方颜色 { get { return this.Int("i本方颜色"); } }
		}

		#endregion

		#region 玩家请求

		#region 对弈状态

		/// <summary>
		/// Typed reply of Query对弈登录. 对局 is cached after the first read, while 玩家 calls AttrObj
		/// again on every access.
		/// </summary>
		public class Pk对弈登录 : PkElm
		{
			OlGame _对局;
			public Pk玩家 玩家 { get { return this.AttrObj<Pk玩家>("o玩家"); } }
			public string 对局号 { get { return this.Attr("对局号"); } }
			public OlGame 对局 { get { return _对局 ?? (_对局 = this.Create<OlGame>("o对局")); } }
			public int 本方颜色 { get { return this.Int("i本方颜色"); } }
		}

		public class Pk对弈请求指定玩家 : PkElm
		{ }

		public class Pk对弈请求指定玩家_同意对局 : PkElm
		{ }

		public class Pk签到 : PkElm
		{ }

		/// <summary>
		/// Typed reply of Query同意重新进入对局, with a lazily cached game and a colour field.
		/// </summary>
		public class Pk同意重新进入对局 : PkElm
		{
			OlGame _对局;
			public string 对局号 { get { return this.Attr("对局号"); } }
			public OlGame 对局 { get { return _对局 ?? (_对局 = this.Create<OlGame>("o对局")); } }
			public int 本方颜色 { get { return this.Int("i本方颜色"); } }
		}

		#endregion

		#region NPC

		public class Pk获取NPC登录ID : PkElm
		{
			public string 丹朱号 { get { return this.Attr("丹朱号"); } }
		}

		#endregion

		/// <summary>
		/// Typed reply of Query观看对局, with the same lazy game caching as the other game-carrying
		/// packets.
		/// </summary>
		public class Pk观看对局 : PkElm
		{
			OlGame _对局;
			public OlGame 对局 { get { return _对局 ?? (_对局 = this.Create<OlGame>("o对局")); } }
			public int 本方颜色 { get { return this.Int("i本方颜色"); } }
		}

		public class Pk开始观看对局 : PkElm
		{
			/// <summary>
			/// Raw SGF text. Unlike Pk棋谱, nothing here parses it.
			/// </summary>
			public string Sgf { get { return this.Attr("Sgf"); } }
		}

		#region 棋谱中心

		/// <summary>
		/// Typed reply of Query获取棋谱列表: one integer per category plus a cached list of student
		/// entries.
		/// </summary>
		public class Pk获取棋谱列表 : PkElm
		{
			GsList<Pk学生对局> _学生的对局;
			public int 我的棋谱 { get { return this.Int("i我的棋谱"); } }
			public int 最近赛事 { get { return this.Int("i最近赛事"); } }
			public int 我的网络对局 { get { return this.Int("i我的网络对局"); } }
			public GsList<Pk学生对局> 学生的对局 { get { return _学生的对局 ?? (_学生的对局 = this.Create<GsList<Pk学生对局>>("l学生的对局")); } }
		}

		/// <summary>
		/// One page of records for Query获取我的棋谱. 总数量 is read with the unprefixed key, and the list
		/// is cached after the first read.
		/// </summary>
		public class Pk获取我的棋谱 : PkElm
		{
			PkList<Pk棋谱> _我的棋谱;
			public int 总数量 { get { return this.Int("总数量"); } }
			public PkList<Pk棋谱> 我的棋谱 { get { return _我的棋谱 ?? (_我的棋谱 = this.Create<PkList<Pk棋谱>>("l我的棋谱")); } }
		}

		public class Pk获取最近赛事 : PkElm
		{
			PkList<Pk棋谱> _最近赛事;
			public int 总数量 { get { return this.Int("总数量"); } }
			public PkList<Pk棋谱> 最近赛事 { get { return _最近赛事 ?? (_最近赛事 = this.Create<PkList<Pk棋谱>>("l最近赛事")); } }
		}

		public class Pk获取我的网络对局 : PkElm
		{
			GsList<Pk棋谱> _我的网络对局;
			public int 总数量 { get { return this.Int("总数量"); } }
			/// <summary>
			/// The same paging shape, with a GsList in place of a PkList; the element type is still
			/// Pk棋谱.
			/// </summary>
			public GsList<Pk棋谱> 我的网络对局 { get { return _我的网络对局 ?? (_我的网络对局 = this.Create<GsList<Pk棋谱>>("l我的网络对局")); } }
		}

		public class Pk获取学生的对局 : PkElm
		{
			GsList<Pk棋谱> _学生的对局;
			public int 总数量 { get { return this.Int("总数量"); } }
			public GsList<Pk棋谱> 学生的对局 { get { return _学生的对局 ?? (_学生的对局 = this.Create<GsList<Pk棋谱>>("l学生的对局")); } }
		}

		public class Pk添加棋谱 : PkElm
		{
			/// <summary>
			/// Identifier that the server returns after Query添加棋谱.
			/// </summary>
			public int ID { get { return this.Int("ID"); } }
		}

		#endregion

		#endregion

		#region 比赛

		public class Pk获取举办赛事信息 : PkElm
		{
			/// <summary>
			/// The list is rebuilt by AttrList on every read.
			/// </summary>
			public PkList 赛事列表 { get { return this.AttrList("l赛事列表"); } }
		}


		#endregion

		#endregion

		/// <summary>
		/// 服务器有信息，通知给指定客户端。客户端无需回复确认
		/// </summary>
		public event Action<WdData.Pk比赛内容> On比赛内容;
		/// <summary>
		/// Each event below is raised from exactly one case in OnPacketReceived, carrying the
		/// packet converted to the class of the same name.
		/// </summary>
		public event Action<WdData.Pk在线信息改变> On在线信息改变;
		public event Action<WdData.Pk玩家列表改变> On玩家列表改变;
		public event Action<WdData.Pk对局列表改变> On对局列表改变;
		public event Action<WdData.Pk对弈请求指定玩家_邀请你对弈> On对弈请求指定玩家_邀请你对弈;
		public event Action<WdData.Pk对弈请求指定玩家_对方已拒绝> On对弈请求指定玩家_对方已拒绝;
		public event Action<WdData.Pk对弈请求指定玩家_对方已同意> On对弈请求指定玩家_对方已同意;
		public event Action<WdData.Pk对手已签到> On对手已签到;
		public event Action<WdData.Pk对手已弃权> On对手已弃权;
		public event Action<WdData.Pk创建对局> On创建对局;
		public event Action<WdData.Pk对手已准备> On对手已准备;
		public event Action<WdData.Pk对手已就绪> On对手已就绪;
		public event Action<WdData.Pk开始对局> On开始对局;
		public event Action<WdData.Pk对手已取消对局> On对手已取消对局;
		public event Action<WdData.Pk对手已走子> On对手已走子;
		public event Action<WdData.Pk非强制局面对手请求数棋> On非强制局面对手请求数棋;
		public event Action<WdData.Pk非强制局面对手已同意数棋> On非强制局面对手已同意数棋;
		public event Action<WdData.Pk非强制局面对手已拒绝数棋> On非强制局面对手已拒绝数棋;
		public event Action<WdData.Pk强制局面对手请求数棋> On强制局面对手请求数棋;
		public event Action<WdData.Pk强制局面对手已同意数棋> On强制局面对手已同意数棋;
		public event Action<WdData.Pk强制局面对手已拒绝数棋> On强制局面对手已拒绝数棋;
		public event Action<WdData.Pk强制局面对手已同意继续对局> On强制局面对手已同意继续对局;
		public event Action<WdData.Pk强制局面对手已强制数棋> On强制局面对手已强制数棋;
		public event Action<WdData.Pk双方PASS对手已同意数棋> On双方PASS对手已同意数棋;
		public event Action<WdData.Pk双方PASS对手已拒绝数棋> On双方PASS对手已拒绝数棋;
		public event Action<WdData.Pk对手已认输> On对手已认输;
		public event Action<WdData.Pk对手已超时> On对手已超时;
		public event Action<WdData.Pk对局结束> On对局结束;
		public event Action<WdData.Pk对局结束_观众> On对局结束_观众;
		public event Action<WdData.Pk对手请求再来一盘> On对手请求再来一盘;
		public event Action<WdData.Pk对手已离开> On对手已离开;
		public event Action<WdData.Pk与相同对手重新开始对局> On与相同对手重新开始对局;
		public event Action<WdData.Pk对手已断线> On对手已断线;
		public event Action<WdData.Pk对手已重新进入对局> On对手已重新进入对局;
		public event Action<Pk对手请求接管对局> On对手请求接管对局;
		public event Action<Pk接管对局信息> On接管对局信息;

		/// <summary>
		/// Receives the unconverted packet, because the "s启动NPC" case passes rv through as is.
		/// </summary>
		public event Action<PkElm> On启动NPC;

		/// <summary>
		/// Backing field for AssociatedDzID; null means "use the current user".
		/// </summary>
		string associatedDzID;
		public string AssociatedDzID
		{
			set { this.associatedDzID = value; }
			// Returns the stored value or, while it is null, User.DzID. Assigning null therefore
			// restores the fallback.
			get { return this.associatedDzID ?? User.DzID; }
		}

		/// <summary>
		/// Calls the base handler first, then dispatches on the command string. A new server
		/// command needs its own case here, because the default branch throws for any unlisted
		/// command.
		/// </summary>
		public override void OnPacketReceived(PkElm rv)
		{
			base.OnPacketReceived(rv);
			switch (rv.Doc.Cmd)
			{
				// 消息组：比赛内容
				case "s比赛内容":
					// Conversion happens before Gbl.Call, so each handler receives the typed
					// wrapper and never the raw packet.
					Gbl.Call(this.On比赛内容, rv.Convert<Pk比赛内容>());
					break;

				#region 消息组：比赛信息改变

				case "s在线信息改变":
					Gbl.Call(this.On在线信息改变, rv.Convert<Pk在线信息改变>());
					break;

				case "s玩家列表改变":
					Gbl.Call(this.On玩家列表改变, rv.Convert<Pk玩家列表改变>());
					break;

				case "s对局列表改变":
					Gbl.Call(this.On对局列表改变, rv.Convert<Pk对局列表改变>());
					break;

				#endregion
				// 消息组：对弈请求指定玩家
				case "s对弈请求指定玩家_邀请你对弈":
					Gbl.Call(this.On对弈请求指定玩家_邀请你对弈, rv.Convert<Pk对弈请求指定玩家_邀请你对弈>());
					break;
				case "s对弈请求指定玩家_对方已拒绝":
					Gbl.Call(this.On对弈请求指定玩家_对方已拒绝, rv.Convert<Pk对弈请求指定玩家_对方已拒绝>());
					break;
				case "s对弈请求指定玩家_对方已同意":
					Gbl.Call(this.On对弈请求指定玩家_对方已同意, rv.Convert<Pk对弈请求指定玩家_对方已同意>());
					break;
				// 消息组：启动对弈
				case "s对手已签到":
					Gbl.Call(this.On对手已签到, rv.Convert<Pk对手已签到>());
					break;
				case "s对手已弃权":
					Gbl.Call(this.On对手已弃权, rv.Convert<Pk对手已弃权>());
					break;
				case "s创建对局":
					Gbl.Call(this.On创建对局, rv.Convert<Pk创建对局>());
					break;
				case "s对手已准备":
					Gbl.Call(this.On对手已准备, rv.Convert<Pk对手已准备>());
					break;
				case "s对手已就绪":
					Gbl.Call(this.On对手已就绪, rv.Convert<Pk对手已就绪>());
					break;
				case "s开始对局":
					Gbl.Call(this.On开始对局, rv.Convert<Pk开始对局>());
					break;
				case "s对手已取消对局":
					Gbl.Call(this.On对手已取消对局, rv.Convert<Pk对手已取消对局>());
					break;
				// 消息组：对弈中
				case "s对手已走子":
					Gbl.Call(this.On对手已走子, rv.Convert<Pk对手已走子>());
					break;
				case "s非强制局面对手请求数棋":
					Gbl.Call(this.On非强制局面对手请求数棋, rv.Convert<Pk非强制局面对手请求数棋>());
					break;
				case "s非强制局面对手已同意数棋":
					Gbl.Call(this.On非强制局面对手已同意数棋, rv.Convert<Pk非强制局面对手已同意数棋>());
					break;
				case "s非强制局面对手已拒绝数棋":
					Gbl.Call(this.On非强制局面对手已拒绝数棋, rv.Convert<Pk非强制局面对手已拒绝数棋>());
					break;
				case "s强制局面对手请求数棋":
					Gbl.Call(this.On强制局面对手请求数棋, rv.Convert<Pk强制局面对手请求数棋>());
					break;
				case "s强制局面对手已同意数棋":
					Gbl.Call(this.On强制局面对手已同意数棋, rv.Convert<Pk强制局面对手已同意数棋>());
					break;
				case "s强制局面对手已拒绝数棋":
					Gbl.Call(this.On强制局面对手已拒绝数棋, rv.Convert<Pk强制局面对手已拒绝数棋>());
					break;
				case "s强制局面对手已同意继续对局":
					Gbl.Call(this.On强制局面对手已同意继续对局, rv.Convert<Pk强制局面对手已同意继续对局>());
					break;
				case "s强制局面对手已强制数棋":
					Gbl.Call(this.On强制局面对手已强制数棋, rv.Convert<Pk强制局面对手已强制数棋>());
					break;
				case "s双方PASS对手已同意数棋":
					Gbl.Call(this.On双方PASS对手已同意数棋, rv.Convert<Pk双方PASS对手已同意数棋>());
					break;
				case "s双方PASS对手已拒绝数棋":
					Gbl.Call(this.On双方PASS对手已拒绝数棋, rv.Convert<Pk双方PASS对手已拒绝数棋>());
					break;
				case "s对手已认输":
					Gbl.Call(this.On对手已认输, rv.Convert<Pk对手已认输>());
					break;
				case "s对手已超时":
					Gbl.Call(this.On对手已超时, rv.Convert<Pk对手已超时>());
					break;
				// 消息组：对局结束
				case "s对局结束":
					Gbl.Call(this.On对局结束, rv.Convert<Pk对局结束>());
					break;
				case "s对局结束_观众":
					Gbl.Call(this.On对局结束_观众, rv.Convert<Pk对局结束_观众>());
					break;
				case "s对手请求再来一盘":
					Gbl.Call(this.On对手请求再来一盘, rv.Convert<Pk对手请求再来一盘>());
					break;
				case "s对手已离开":
					Gbl.Call(this.On对手已离开, rv.Convert<Pk对手已离开>());
					break;
				case "s与相同对手重新开始对局":
					Gbl.Call(this.On与相同对手重新开始对局, rv.Convert<Pk与相同对手重新开始对局>());
					break;
				// 消息组：有人连接或断线
				case "s对手已断线":
					Gbl.Call(this.On对手已断线, rv.Convert<Pk对手已断线>());
					break;
				case "s对手已重新进入对局":
					Gbl.Call(this.On对手已重新进入对局, rv.Convert<Pk对手已重新进入对局>());
					break;
				// 消息组：对手断线后，电脑接管
				case "s对手请求接管对局":
					Gbl.Call(this.On对手请求接管对局, rv.Convert<Pk对手请求接管对局>());
					break;
				// 消息组：接管对局信息
				case "s接管对局信息":
					Gbl.Call(this.On接管对局信息, rv.Convert<Pk接管对局信息>());
					break;

				// 消息组：启动NPC
				case "s启动NPC":
					// Passed without Convert, matching the PkElm type of On启动NPC.
					Gbl.Call(this.On启动NPC, rv);
					break;

				default:
					// Reached for any command that no case above lists, including ones that only
					// differ by prefix or spelling.
					throw BelsaVo.Gbl.Exception();
			}
		}

		#region cl -> sv

		#region 玩家请求

		#region 对弈状态

		/// <summary>
		/// Each Query method follows this shape: build the command packet, set the fields, and let
		/// Query carry the reply to callback. callbackIfFail is forwarded untouched and defaults to
		/// null.
		/// </summary>
		public void Query对弈登录(string 丹朱号, Action<Pk对弈登录> callback, Action<string> callbackIfFail = null)
		{
			var q = PkElm.FromCommand("q对弈登录");
			q.SetAttr("丹朱号", 丹朱号);

			// The reply is converted inside the lambda, so Pk对弈登录 is built only once a reply has
			// arrived.
			this.Query(q, rv => Gbl.Call(callback, rv.Convert<Pk对弈登录>()), callbackIfFail);
		}

		public void Query在线信息(int 赛事ID, SyncDataType 操作, Action<PkElm> callback, Action<string> callbackIfFail = null)
		{
			var q = PkElm.FromCommand("q在线信息");
			q.SetInt("赛事ID", 赛事ID);
			// The SyncDataType value is written through SetEnum under the key "操作".
			q.SetEnum("操作", 操作);

			this.Query(q, rv => Gbl.Call(callback, rv), callbackIfFail);
		}

		public void Query玩家列表(SyncDataType 操作, Action<PkElm> callback, Action<string> callbackIfFail = null)
		{
			var q = PkElm.FromCommand("q玩家列表");
			q.SetEnum("操作", 操作);

			this.Query(q, rv => Gbl.Call(callback, rv), callbackIfFail);
		}

		public void Query对局列表(SyncDataType 操作, Action<PkElm> callback, Action<string> callbackIfFail = null)
		{
			var q = PkElm.FromCommand("q对局列表");
			q.SetEnum("操作", 操作);

			this.Query(q, rv => Gbl.Call(callback, rv), callbackIfFail);
		}

		public void Query对弈请求指定玩家(int 赛事ID, string 对手, string 对弈方式, Action<Pk对弈请求指定玩家> callback, Action<string> callbackIfFail = null)
		{
			var q = PkElm.FromCommand("q对弈请求指定玩家");
			q.SetInt("赛事ID", 赛事ID);
			q.SetAttr("对手", 对手);
			q.SetAttr("对弈方式", 对弈方式);

			this.Query(q, rv => Gbl.Call(callback, rv.Convert<Pk对弈请求指定玩家>()), callbackIfFail);
		}

		public void Query对弈请求指定玩家_拒绝对局(int 赛事ID, string 邀请方, Action<PkElm> callback, Action<string> callbackIfFail = null)
		{
			var q = PkElm.FromCommand("q对弈请求指定玩家_拒绝对局");
			q.SetInt("赛事ID", 赛事ID);
			q.SetAttr("邀请方", 邀请方);

			this.Query(q, rv => Gbl.Call(callback, rv), callbackIfFail);
		}

		public void Query对弈请求指定玩家_同意对局(int 赛事ID, string 邀请方, string 对弈方式, Action<Pk对弈请求指定玩家_同意对局> callback, Action<string> callbackIfFail = null)
		{
			var q = PkElm.FromCommand("q对弈请求指定玩家_同意对局");
			q.SetInt("赛事ID", 赛事ID);
			q.SetAttr("邀请方", 邀请方);
			q.SetAttr("对弈方式", 对弈方式);

			this.Query(q, rv => Gbl.Call(callback, rv.Convert<Pk对弈请求指定玩家_同意对局>()), callbackIfFail);
		}

		public void Query报名(int 赛事ID, string 所属棋院, Action<PkElm> callback, Action<string> callbackIfFail = null)
		{
			var q = PkElm.FromCommand("q报名");
			q.SetInt("赛事ID", 赛事ID);
			q.SetAttr("所属棋院", 所属棋院);

			this.Query(q, rv => Gbl.Call(callback, rv), callbackIfFail);
		}

		public void Query签到(int 赛事ID, Action<Pk签到> callback, Action<string> callbackIfFail = null)
		{
			var q = PkElm.FromCommand("q签到");
			q.SetInt("赛事ID", 赛事ID);

			this.Query(q, rv => Gbl.Call(callback, rv.Convert<Pk签到>()), callbackIfFail);
		}

		public void Query我方已准备(int 赛事ID, Action<PkElm> callback, Action<string> callbackIfFail = null)
		{
			var q = PkElm.FromCommand("q我方已准备");
			q.SetInt("赛事ID", 赛事ID);

			this.Query(q, rv => Gbl.Call(callback, rv), callbackIfFail);
		}

		public void Query我方已就绪(int 赛事ID, Action<PkElm> callback, Action<string> callbackIfFail = null)
		{
			var q = PkElm.FromCommand("q我方已就绪");
			q.SetInt("赛事ID", 赛事ID);

			this.Query(q, rv => Gbl.Call(callback, rv), callbackIfFail);
		}

		public void Query匹配过程取消对弈(int 赛事ID, Action<PkElm> callback, Action<string> callbackIfFail = null)
		{
			var q = PkElm.FromCommand("q匹配过程取消对弈");
			q.SetInt("赛事ID", 赛事ID);

			this.Query(q, rv => Gbl.Call(callback, rv), callbackIfFail);
		}

		/// <summary>
		/// Sends one move. 位置 and 用时 are sent as the caller formats them, and no conversion happens
		/// here.
		/// </summary>
		public void Query走子(string 对局号, string 位置, string 用时, bool Is吃子游戏已获胜, Action<PkElm> callback, Action<string> callbackIfFail = null)
		{
			var q = PkElm.FromCommand("q走子");
			q.SetAttr("对局号", 对局号);
			q.SetAttr("位置", 位置);
			q.SetAttr("用时", 用时);
			// The flag is written only when it is true, so a false value leaves the key out of the
			// packet entirely.
			if (Is吃子游戏已获胜)
				q.SetBool("Is吃子游戏已获胜", Is吃子游戏已获胜);

			this.Query(q, rv => Gbl.Call(callback, rv), callbackIfFail);
		}

		/// <summary>
		/// Passes the caller's 结果 text along with the game number. Nothing here computes or checks
		/// the count result.
		/// </summary>
		public void Query非强制局面请求数棋(string 对局号, string 结果, Action<PkElm> callback, Action<string> callbackIfFail = null)
		{
			var q = PkElm.FromCommand("q非强制局面请求数棋");
			q.SetAttr("对局号", 对局号);
			q.SetAttr("结果", 结果);

			this.Query(q, rv => Gbl.Call(callback, rv), callbackIfFail);
		}

		public void Query非强制局面同意数棋(string 对局号, string 结果, Action<PkElm> callback, Action<string> callbackIfFail = null)
		{
			var q = PkElm.FromCommand("q非强制局面同意数棋");
			q.SetAttr("对局号", 对局号);
			q.SetAttr("结果", 结果);

			this.Query(q, rv => Gbl.Call(callback, rv), callbackIfFail);
		}

		public void Query非强制局面拒绝数棋(string 对局号, Action<PkElm> callback, Action<string> callbackIfFail = null)
		{
			var q = PkElm.FromCommand("q非强制局面拒绝数棋");
			q.SetAttr("对局号", 对局号);

			this.Query(q, rv => Gbl.Call(callback, rv), callbackIfFail);
		}

		public void Query强制局面请求数棋(string 对局号, string 结果, Action<PkElm> callback, Action<string> callbackIfFail = null)
		{
			var q = PkElm.FromCommand("q强制局面请求数棋");
			q.SetAttr("对局号", 对局号);
			q.SetAttr("结果", 结果);

			this.Query(q, rv => Gbl.Call(callback, rv), callbackIfFail);
		}

		public void Query强制局面同意数棋(string 对局号, string 结果, Action<PkElm> callback, Action<string> callbackIfFail = null)
		{
			var q = PkElm.FromCommand("q强制局面同意数棋");
			q.SetAttr("对局号", 对局号);
			q.SetAttr("结果", 结果);

			this.Query(q, rv => Gbl.Call(callback, rv), callbackIfFail);
		}

		public void Query强制局面拒绝数棋(string 对局号, Action<PkElm> callback, Action<string> callbackIfFail = null)
		{
			var q = PkElm.FromCommand("q强制局面拒绝数棋");
			q.SetAttr("对局号", 对局号);

			this.Query(q, rv => Gbl.Call(callback, rv), callbackIfFail);
		}

		public void Query强制局面对手拒绝数棋时同意继续对局(string 对局号, Action<PkElm> callback, Action<string> callbackIfFail = null)
		{
			var q = PkElm.FromCommand("q强制局面对手拒绝数棋时同意继续对局");
			q.SetAttr("对局号", 对局号);

			this.Query(q, rv => Gbl.Call(callback, rv), callbackIfFail);
		}

		/// <summary>
		/// Carries 结果, unlike Query强制局面对手拒绝数棋时同意继续对局, which sends only the game number.
		/// </summary>
		public void Query强制局面对手拒绝数棋时强制数棋(string 对局号, string 结果, Action<PkElm> callback, Action<string> callbackIfFail = null)
		{
			var q = PkElm.FromCommand("q强制局面对手拒绝数棋时强制数棋");
			q.SetAttr("对局号", 对局号);
			q.SetAttr("结果", 结果);

			this.Query(q, rv => Gbl.Call(callback, rv), callbackIfFail);
		}

		public void Query双方PASS同意数棋(string 对局号, string 结果, Action<PkElm> callback, Action<string> callbackIfFail = null)
		{
			var q = PkElm.FromCommand("q双方PASS同意数棋");
			q.SetAttr("对局号", 对局号);
			q.SetAttr("结果", 结果);

			this.Query(q, rv => Gbl.Call(callback, rv), callbackIfFail);
		}

		public void Query双方PASS拒绝数棋(string 对局号, Action<PkElm> callback, Action<string> callbackIfFail = null)
		{
			var q = PkElm.FromCommand("q双方PASS拒绝数棋");
			q.SetAttr("对局号", 对局号);

			this.Query(q, rv => Gbl.Call(callback, rv), callbackIfFail);
		}

		public void Query认输(string 对局号, Action<PkElm> callback, Action<string> callbackIfFail = null)
		{
			var q = PkElm.FromCommand("q认输");
			q.SetAttr("对局号", 对局号);

			this.Query(q, rv => Gbl.Call(callback, rv), callbackIfFail);
		}

		public void Query超时(string 对局号, Action<PkElm> callback, Action<string> callbackIfFail = null)
		{
			var q = PkElm.FromCommand("q超时");
			q.SetAttr("对局号", 对局号);

			this.Query(q, rv => Gbl.Call(callback, rv), callbackIfFail);
		}

		public void Query对局结束_离开(string 对局号, Action<PkElm> callback, Action<string> callbackIfFail = null)
		{
			var q = PkElm.FromCommand("q对局结束_离开");
			q.SetAttr("对局号", 对局号);

			this.Query(q, rv => Gbl.Call(callback, rv), callbackIfFail);
		}

		public void Query邀请对方再来一盘(string 对局号, Action<PkElm> callback, Action<string> callbackIfFail = null)
		{
			var q = PkElm.FromCommand("q邀请对方再来一盘");
			q.SetAttr("对局号", 对局号);

			this.Query(q, rv => Gbl.Call(callback, rv), callbackIfFail);
		}

		/// <summary>
		/// Takes both 赛事ID and 对局号, while the matching invite request sends only 对局号.
		/// </summary>
		public void Query取消邀请对方再来一盘(int 赛事ID, string 对局号, Action<PkElm> callback, Action<string> callbackIfFail = null)
		{
			var q = PkElm.FromCommand("q取消邀请对方再来一盘");
			q.SetInt("赛事ID", 赛事ID);
			q.SetAttr("对局号", 对局号);

			this.Query(q, rv => Gbl.Call(callback, rv), callbackIfFail);
		}

		public void Query对手断线电脑接管(string 对局号, Action<PkElm> callback, Action<string> callbackIfFail = null)
		{
			var q = PkElm.FromCommand("q对手断线电脑接管");
			q.SetAttr("对局号", 对局号);

			this.Query(q, rv => Gbl.Call(callback, rv), callbackIfFail);
		}

		public void Query对手断线放弃继续对局(string 对局号, Action<PkElm> callback, Action<string> callbackIfFail = null)
		{
			var q = PkElm.FromCommand("q对手断线放弃继续对局");
			q.SetAttr("对局号", 对局号);

			this.Query(q, rv => Gbl.Call(callback, rv), callbackIfFail);
		}

		public void Query对手断线已超时(string 对局号, Action<PkElm> callback, Action<string> callbackIfFail = null)
		{
			var q = PkElm.FromCommand("q对手断线已超时");
			q.SetAttr("对局号", 对局号);

			this.Query(q, rv => Gbl.Call(callback, rv), callbackIfFail);
		}

		public void Query对手断线次数已超额(string 对局号, Action<PkElm> callback, Action<string> callbackIfFail = null)
		{
			var q = PkElm.FromCommand("q对手断线次数已超额");
			q.SetAttr("对局号", 对局号);

			this.Query(q, rv => Gbl.Call(callback, rv), callbackIfFail);
		}

		/// <summary>
		/// The only reply in the reconnect group that is converted to a typed class; the others
		/// pass the raw PkElm.
		/// </summary>
		public void Query同意重新进入对局(string 对局号, Action<Pk同意重新进入对局> callback, Action<string> callbackIfFail = null)
		{
			var q = PkElm.FromCommand("q同意重新进入对局");
			q.SetAttr("对局号", 对局号);

			this.Query(q, rv => Gbl.Call(callback, rv.Convert<Pk同意重新进入对局>()), callbackIfFail);
		}

		public void Query拒绝重新进入对局(string 对局号, Action<PkElm> callback, Action<string> callbackIfFail = null)
		{
			var q = PkElm.FromCommand("q拒绝重新进入对局");
			q.SetAttr("对局号", 对局号);

			this.Query(q, rv => Gbl.Call(callback, rv), callbackIfFail);
		}

		/// <summary>
		/// Sends the opponent's 丹朱号 with the game number, using the same field name as in
		/// Pk对手请求接管对局.
		/// </summary>
		public void Query同意对手接管对局(string 对局号, string 对手丹朱号, Action<PkElm> callback, Action<string> callbackIfFail = null)
		{
			var q = PkElm.FromCommand("q同意对手接管对局");
			q.SetAttr("对局号", 对局号);
			q.SetAttr("对手丹朱号", 对手丹朱号);

			this.Query(q, rv => Gbl.Call(callback, rv), callbackIfFail);
		}

		#endregion

		#region NPC

		/// <summary>
		/// The request carries no fields, only the command name.
		/// </summary>
		public void Query获取NPC登录ID(Action<Pk获取NPC登录ID> callback, Action<string> callbackIfFail = null)
		{
			var q = PkElm.FromCommand("q获取NPC登录ID");

			this.Query(q, rv => Gbl.Call(callback, rv.Convert<Pk获取NPC登录ID>()), callbackIfFail);
		}

		public void Query对弈登录NPC自动匹配当前玩家(string 丹朱号, string 目标丹朱号, Action<PkElm> callback, Action<string> callbackIfFail = null)
		{
			var q = PkElm.FromCommand("q对弈登录NPC自动匹配当前玩家");
			q.SetAttr("丹朱号", 丹朱号);
			q.SetAttr("目标丹朱号", 目标丹朱号);

			this.Query(q, rv => Gbl.Call(callback, rv), callbackIfFail);
		}

		#endregion

		public void Query观看对局(string 对局号, Action<Pk观看对局> callback, Action<string> callbackIfFail = null)
		{
			var q = PkElm.FromCommand("q观看对局");
			q.SetAttr("对局号", 对局号);

			this.Query(q, rv => Gbl.Call(callback, rv.Convert<Pk观看对局>()), callbackIfFail);
		}

		public void Query开始观看对局(string 对局号, Action<Pk开始观看对局> callback, Action<string> callbackIfFail = null)
		{
			var q = PkElm.FromCommand("q开始观看对局");
			q.SetAttr("对局号", 对局号);

			this.Query(q, rv => Gbl.Call(callback, rv.Convert<Pk开始观看对局>()), callbackIfFail);
		}

		public void Query取消观看对局(string 对局号, Action<PkElm> callback, Action<string> callbackIfFail = null)
		{
			var q = PkElm.FromCommand("q取消观看对局");
			q.SetAttr("对局号", 对局号);

			this.Query(q, rv => Gbl.Call(callback, rv), callbackIfFail);
		}

		#region 棋谱中心

		/// <summary>
		/// 登录棋院 is sent as a string attribute, and the reply is converted to Pk获取棋谱列表.
		/// </summary>
		public void Query获取棋谱列表(string 登录棋院, Action<Pk获取棋谱列表> callback, Action<string> callbackIfFail = null)
		{
			var q = PkElm.FromCommand("q获取棋谱列表");
			q.SetAttr("登录棋院", 登录棋院);

			this.Query(q, rv => Gbl.Call(callback, rv.Convert<Pk获取棋谱列表>()), callbackIfFail);
		}

		/// <summary>
		/// Paging: 每页数量 is always sent, and 起始行ID only when it is non-zero. Example: (20, 0) sends
		/// just 每页数量=20, while (20, 135) also sends 起始行ID=135.
		/// </summary>
		public void Query获取我的棋谱(int 每页数量, int 起始行ID, Action<Pk获取我的棋谱> callback, Action<string> callbackIfFail = null)
		{
			var q = PkElm.FromCommand("q获取我的棋谱");
			q.SetInt("每页数量", 每页数量);
			// A value of 0 here means "not given"; it is left out of the packet rather than sent
			// as zero.
			if (起始行ID != 0)
				q.SetInt("起始行ID", 起始行ID);

			this.Query(q, rv => Gbl.Call(callback, rv.Convert<Pk获取我的棋谱>()), callbackIfFail);
		}

		public void Query获取最近赛事(int 每页数量, int 起始行ID, Action<Pk获取最近赛事> callback, Action<string> callbackIfFail = null)
		{
			var q = PkElm.FromCommand("q获取最近赛事");
			q.SetInt("每页数量", 每页数量);
			if (起始行ID != 0)
				q.SetInt("起始行ID", 起始行ID);

			this.Query(q, rv => Gbl.Call(callback, rv.Convert<Pk获取最近赛事>()), callbackIfFail);
		}

		public void Query获取我的网络对局(int 每页数量, int 起始行ID, Action<Pk获取我的网络对局> callback, Action<string> callbackIfFail = null)
		{
			var q = PkElm.FromCommand("q获取我的网络对局");
			q.SetInt("每页数量", 每页数量);
			if (起始行ID != 0)
				q.SetInt("起始行ID", 起始行ID);

			this.Query(q, rv => Gbl.Call(callback, rv.Convert<Pk获取我的网络对局>()), callbackIfFail);
		}

		/// <summary>
		/// Same paging rule as the other list queries, plus the target 丹朱号.
		/// </summary>
		public void Query获取学生的对局(string 丹朱号, int 每页数量, int 起始行ID, Action<Pk获取学生的对局> callback, Action<string> callbackIfFail = null)
		{
			var q = PkElm.FromCommand("n获取学生的对局");
			q.SetAttr("丹朱号", 丹朱号);
			q.SetInt("每页数量", 每页数量);
			if (起始行ID != 0)
				q.SetInt("起始行ID", 起始行ID);

			this.Query(q, rv => Gbl.Call(callback, rv.Convert<Pk获取学生的对局>()), callbackIfFail);
		}

		/// <summary>
		/// 所属老师 and 备注 are sent as given, and the new record's ID comes back in Pk添加棋谱.
		/// </summary>
		public void Query添加棋谱(string Sgf, string 所属老师, string 备注, Action<Pk添加棋谱> callback, Action<string> callbackIfFail = null)
		{
			var q = PkElm.FromCommand("q添加棋谱");
			q.SetAttr("Sgf", Sgf);
			q.SetAttr("所属老师", 所属老师);
			q.SetAttr("备注", 备注);

			this.Query(q, rv => Gbl.Call(callback, rv.Convert<Pk添加棋谱>()), callbackIfFail);
		}

		public void Query保存棋谱(int ID, string Sgf, Action<PkElm> callback, Action<string> callbackIfFail = null)
		{
			var q = PkElm.FromCommand("q保存棋谱");
			q.SetInt("ID", ID);
			q.SetAttr("Sgf", Sgf);

			this.Query(q, rv => Gbl.Call(callback, rv), callbackIfFail);
		}

		public void Query保存对局(int ID, string Sgf, Action<PkElm> callback, Action<string> callbackIfFail = null)
		{
			var q = PkElm.FromCommand("q保存对局");
			q.SetInt("ID", ID);
			q.SetAttr("Sgf", Sgf);

			this.Query(q, rv => Gbl.Call(callback, rv), callbackIfFail);
		}

		/// <summary>
		/// The ID list goes out as one string, and its format is whatever the caller builds.
		/// </summary>
		public void Query删除棋谱(string 棋谱ID列表, Action<PkElm> callback, Action<string> callbackIfFail = null)
		{
			var q = PkElm.FromCommand("q删除棋谱");
			q.SetAttr("棋谱ID列表", 棋谱ID列表);

			this.Query(q, rv => Gbl.Call(callback, rv), callbackIfFail);
		}

		public void Query修改棋谱备注信息(int ID, string 备注, Action<PkElm> callback, Action<string> callbackIfFail = null)
		{
			var q = PkElm.FromCommand("q修改棋谱备注信息");
			q.SetInt("ID", ID);
			q.SetAttr("备注", 备注);

			this.Query(q, rv => Gbl.Call(callback, rv), callbackIfFail);
		}

		/// <summary>
		/// o杂项 is attached as a nested packet through SetPacket rather than written as a flat
		/// attribute.
		/// </summary>
		public void Query修改对局信息(int ID, string Sgf, PkElm o杂项, Action<PkElm> callback, Action<string> callbackIfFail = null)
		{
			var q = PkElm.FromCommand("q修改对局信息");
			q.SetInt("ID", ID);
			q.SetAttr("Sgf", Sgf);
			q.SetPacket("o杂项", o杂项);

			Query(q, rv => Gbl.Call(callback, rv), callbackIfFail);
		}

		#endregion

		public void Query关闭指定连接(int 连接ID, Action<PkElm> callback, Action<string> callbackIfFail = null)
		{
			var q = PkElm.FromCommand("q关闭指定连接");
			q.SetInt("连接ID", 连接ID);

			Query(q, rv => Gbl.Call(callback, rv), callbackIfFail);
		}

		#region 比赛

		/// <summary>
		/// The whole match definition travels as the nested packet "o比赛内容".
		/// </summary>
		public void Query添加比赛(PkElm o比赛内容, Action<PkElm> callback, Action<string> callbackIfFail = null)
		{
			var q = PkElm.FromCommand("q添加比赛");
			q.SetPacket("o比赛内容", o比赛内容);

			Query(q, rv => Gbl.Call(callback, rv), callbackIfFail);
		}

		public void Query获取举办赛事信息(string 棋院号, Action<Pk获取举办赛事信息> callback, Action<string> callbackIfFail = null)
		{
			var q = PkElm.FromCommand("q获取举办赛事信息");
			q.SetAttr("棋院号", 棋院号);

			Query(q, rv => Gbl.Call(callback, rv.Convert<Pk获取举办赛事信息>()), callbackIfFail);
		}

		/// <summary>
		/// Sends the match content under the same "o比赛内容" key as Query添加比赛, plus the 赛事ID to
		/// update.
		/// </summary>
		public void Query保存比赛(int 赛事ID, PkElm o比赛内容, Action<PkElm> callback, Action<string> callbackIfFail = null)
		{
			var q = PkElm.FromCommand("q保存比赛");
			q.SetInt("赛事ID", 赛事ID);
			q.SetPacket("o比赛内容", o比赛内容);

			Query(q, rv => Gbl.Call(callback, rv), callbackIfFail);
		}

		/// <summary>
		/// Sends the rating under the "i"-prefixed key, matching how rating fields are read
		/// elsewhere in this file.
		/// </summary>
		public void Query调整等级分(string 丹朱号, int i等级分, Action<PkElm> callback, Action<string> callbackIfFail = null)
		{
			var q = PkElm.FromCommand("q调整等级分");
			q.SetAttr("丹朱号", 丹朱号);
			q.SetInt("i等级分", i等级分);

			Query(q, rv => Gbl.Call(callback, rv), callbackIfFail);
		}

		#endregion

		/// <summary>
		/// One-way message: it goes out through Send, with no callback and no failure handler.
		/// </summary>
		public void Send清除断线对局(string 黑方, string 白方)
		{
			var q = PkElm.FromCommand("c清除断线对局");
			q.SetAttr("黑方", 黑方);
			q.SetAttr("白方", 白方);

			Send(q);
		}

		#endregion

		#endregion
	}
}
