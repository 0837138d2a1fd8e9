/*
 * Holds one game record received from the server. GetFromPacket fills the fields from a packet
 * element, parses the Sgf into a Game and creates a NetPlayer for it. Attr turns fields into
 * display strings for list views, and Status raises StateChanged only when its value changes.
 * 设置网络对局PlayerType needs GetFromPacket to have run first, since it writes into the parsed Game's
 * info.
 */
using System;
using static BelsaVo.WdData;

namespace BelsaVo.Wq.Wd
{
	/// <summary>对弈服务器传来的数据：对局</summary>
	public class OlGame : IPacketData, IListViewData
	{
		/// <summary>编号</summary>
		public string 编号;
		/// <summary>当前局面棋谱，包括让子、特殊局面等信息</summary>
		public string Sgf;
		/// <summary>黑方</summary>
		public HumanUser 黑方用户;
		/// <summary>白方</summary>
		public HumanUser 白方用户;
		/// <summary>黑方棋院</summary>
		public School 黑方棋院;
		/// <summary>白方棋院</summary>
		public School 白方棋院;
		/// <summary>杂项（除规则时间让子规则外的规则设置，以及时制规则的已用时间）</summary>
		public WdData.Pk杂项 杂项;
		/// <summary>组别</summary>
		public string 组别;
		/// <summary>状态</summary>
		private OgState status;
		/// <summary>当对局的状态发生修改时触发</summary>
		public event Action<OlGame> StateChanged;
		public OgState Status
		{
			get
			{
				return status;
			}
			set
			{
				// Equal assignments are ignored, so listeners see each state change once.
				if (status != value)
				{
					status = value;
					Console.WriteLine("对局状态已修改为：" + Status);
					if (StateChanged != null)
					{
						StateChanged(this);
					}
				}
			}
		}

		public bool Is丹朱积分赛
		{
			get
			{
				// Depends on 编号 having been read; a null 编号 throws here.
				return 编号.StartsWith("DZ");
			}
		}

		public Game Game
		{
			get;
			private set;
		}

		/// <summary>按赛事ID找到对应的赛事</summary>
		public MatchBase Match
		{
			get
			{
				// Searched on every access; returns null when no match has this 赛事ID.
				return Dy.Matches.Find(m => m.ID == 赛事ID);
			}
		}
		/// <summary>棋手</summary>
		public NetPlayer Np
		{
			get;
			set;
		}

		public int 赛事ID;

		public string Attr(string name)
		{
			switch (name)
			{
				case "编号":
					return 编号;
				case "黑方":
					return 黑方用户.Name+"("+黑方用户.丹朱号+")";
				case "黑方棋院":
					return 黑方棋院.名称;
				case "白方":
					return 白方用户.Name + "(" + 白方用户.丹朱号 + ")";
				case "白方棋院":
					return 白方棋院.名称;
				case "状态":
					return Status.ToString();
				case "杂项":
					return 杂项.XmlText;
				case "组别":
					return 组别;
				default:
					// Unknown column names yield null rather than an error.
					return null;
			}
		}

		/// <summary>根据通讯协议包构造一个完整的对象</summary>
		public void GetFromPacket(PkElm rv)
		{
			赛事ID = rv.Int("赛事ID");
			编号 = rv.Attr("编号");
			Sgf = rv.Attr("Sgf");
			黑方用户 = rv.Create<HumanUser>("o黑方用户");
			白方用户 = rv.Create<HumanUser>("o白方用户");
			黑方棋院 = rv.Create<School>("o黑方棋院");
			白方棋院 = rv.Create<School>("o白方棋院");
			杂项 = rv.AttrObj<Pk杂项>("o杂项");

			// Each call replaces Game and Np with new objects built from this packet.
			Game = SgfHelper.ParseGame<Game>(Sgf);
			Np = new NetPlayer(this);
		}

		/// <summary>根据本方颜色设置网络对局的对弈方式</summary>
		/// <param name="本方颜色"></param>
		public void 设置网络对局PlayerType(int 本方颜色)
		{
			switch (本方颜色)
			{
				case 0:	//旁观
					Game.Info.PlayerSetting = PlayerSettingType.网络对网络;
					break;
				case 1:	//下棋方为黑
					// For the local side, the setting depends on whether that side's user is an
					// NPC; values other than 0, 1 and 2 throw.
					Game.Info.PlayerSetting = 黑方用户.IsNPC ? PlayerSettingType.电脑对网络 : PlayerSettingType.玩家对网络;
					break;
				case 2:	//下棋方为白
					Game.Info.PlayerSetting = 白方用户.IsNPC ? PlayerSettingType.网络对电脑 : PlayerSettingType.网络对玩家;
					break;
				default:
					throw Gbl.Exception();
			}
		}

	}
}
