/*
 * Reads a stage's prize from the "Prize" attribute of a "StageNN" child element and wraps the text
 * in a Prize, a NameList of named amounts. The constructor scales any nonzero experience and gold
 * by the player's level, so the stored values already include that bonus. The properties and the
 * two text renderers read these scaled values back by key.
 */
using BelsaVo.Xna.Wn;

namespace BelsaVo.Xna.Wn
{
	public class PrizeElm : ElmBase<PrizeElm>
	{
		public Prize GetStagePrize(int stage)
		{
			// The stage number is zero-padded to two digits, so stage 3 reads child "Stage03"; the
			// attribute text becomes a Prize through the implicit operator.
			return (Prize)this["Stage" + stage.ToString("00")].Attr("Prize");
		}
	}


	public class Prize : NameList
	{
		public static implicit operator Prize(string 奖励文本)
		{
			// Null or empty text yields null rather than an empty Prize, so callers must check for
			// null.
			return string.IsNullOrEmpty(奖励文本) ? null : new Prize(奖励文本);
		}

		public int 金币 { get { return Int("金币"); } }
		public bool Has金币 { get { return 金币 != 0; } }
		public int 经验 { get { return Int("经验"); } }
		public bool Has经验 { get { return Int("经验") != 0; } }
		public int 等级 { get { return Int("等级"); } }
		public bool Is等级提升 { get { return 经验 + WnData.Player.经验 >= DzData.等级Need经验Table[WnData.Player.等级]; } }
		public int 钻石 { get { return Int("钻石"); } }
		public bool Has钻石 { get { return 钻石 != 0; } }

		public string 卡片 { get { return Val("卡片"); } }

		public int 等级分 { get { return Int("等级分"); } }
		public bool Has等级分 { get { return 等级分 != 0; } }
		public int 使用天数 { get { return Int("使用天数"); } }
		public bool Has使用天数 { get { return 使用天数 != 0; } }

		public int 使用月数 { get { return Int("使用月数"); } }
		public bool Has使用月数 { get { return 使用月数 != 0; } }

		public Prize(string attrVal)
			: base(attrVal)
		{
			int exp = Int("经验");
			if (exp != 0)
			{
				Set经验Base(exp);
			}

			int gold = Int("金币");
			if (gold != 0)
			{
				Set金币Base(gold);
			}
		}

		public void Set经验Base(int val)
		{
			// Example at level 8: 100 becomes 100 + (int)(100 * 0.2) = 120.
			this["经验"] = (val + (int)(val * ((float)WnData.Player.等级 / 40))).ToString();
		}

		public void Set金币Base(int val)
		{
			// Negative gold scales by level/20 instead of level/40: at level 8, -100 becomes -100
			// + (int)(-40) = -140, while +100 becomes 120.
			this["金币"] = (val + (int)(val * ((float)WnData.Player.等级 / (val < 0 ? 20 : 40)))).ToString();
		}

		public string ToString_扣除值文本()
		{
			string s = null;
			foreach (string key in Keys)
			{
				Gbl.AddMsgSeperateComma(ref s, key + ":" + (-Int(key)));
			}
			return s;
		}

		public string ToString_考虑升级因素()
		{
			if (!Is等级提升) return base.ToString();

			string s = null;
			foreach (string key in Keys)
			{
				if (key == "经验")
				{
					Gbl.AddMsgSeperateComma(ref s, key + ":-" + WnData.Player.经验 + ",等级:1");
				}
				else if (key != "等级")
				{
					Gbl.AddMsgSeperateComma(ref s, key + ":" + this[key]);
				}
			}
			return s;
		}

		public override string ToString()
		{
			return ToString_考虑升级因素();
		}
	}
}
