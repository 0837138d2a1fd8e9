/*
 * Stores a Go rank as one integer, Val, and turns it into text through the WqData title tables:
 * amateur values index the amateur table, values of 100 and up are looked up in the professional
 * table, and anything else becomes Unknown. The From overloads are the only way DispMsg gets
 * filled. Stage checks split the amateur range, and equality and ordering compare only Val.
 */
using System;
using System.Linq;

namespace BelsaVo.Wq
{
	public struct Rank
	{
		/// <summary>
		/// 指示是未知段位
		/// </summary>
		public static Rank Unknown = new Rank() { Val = -25 };

		public int Val { get; private set; }
		public string DispMsg { get; private set; }
		public string DispMsg包括阶段
		{
			get
			{
				if (this.DispMsg == null)
				{
					return null;
				}

				if (this.DispMsg.Contains("阶段"))
				{
					return this.DispMsg;
				}
				else
				{
					return this.阶段名称 + "阶段 - " + this.DispMsg;
				}
			}
		}

		public string StdMsg
		{
			get
			{
				if (this.IsUnknown)
				{
					return null;
				}

				if (this.Is专业阶段)
				{
					// Column 2 of a title row holds the standard name, and the row index is the
					// offset from that table's lowest value.
					return WqData.专业级别称号[this.Val - WqData.专业最低等级值][2];
				}
				else
				{
					return WqData.业余级别称号[this.Val - WqData.业余最低等级值][2];
				}
			}
		}

		public string 阶段名称
		{
			get
			{
				return Get阶段名称(this.Val);
			}
		}

		private static string Get阶段名称(int val)
		{
			// Bands are -24..-19, -18..-14, -13..-9, -8..-4, -3..0, 1..99, then 100 and above.
			if (val <= -25)
			{
				return null;
			}
			if (val <= -19)
			{
				return SV.启蒙;
			}
			else if (val <= -14)
			{
				return SV.入门;
			}
			else if (val <= -9)
			{
				return SV.初级;
			}
			else if (val <= -4)
			{
				return SV.中级;
			}
			else if (val <= 0)
			{
				return SV.高级;
			}
			else if (val < 100)
			{
				return SV.精英;
			}
			else
			{
				return SV.专业;
			}
		}

		public bool IsUnknown { get { return this.Val < -24; } }
		/// <summary>
		/// 是否级位
		/// </summary>
		public bool Is级位 { get { return this.Val >= -24 && this.Val <= 0; } }
		public bool Is启蒙阶段 { get { return this.Val >= -24 && this.Val <= -19; } }
		public bool Is入门阶段 { get { return this.Val >= -18 && this.Val <= -14; } }
		public bool Is越过入门阶段后 { get { return this.Val >= -13; } }
		public bool Is越过入门阶段后或未指定 { get { return this.IsUnknown || this.Is越过入门阶段后; } }
		public bool Is初级阶段 { get { return this.Val >= -13 && this.Val <= -9; } }
		public bool Is中级阶段 { get { return this.Val >= -8 && this.Val <= -4; } }
		public bool Is高级阶段 { get { return this.Val >= -3 && this.Val <= 0; } }
		public bool Is精英阶段 { get { return this.Val >= 1 && this.Val < 100; } }
		public bool Is专业阶段 { get { return this.Val > 100; } }

		public Rank Add(int delta)
		{
			// The result is clamped to the amateur bounds, so adding to a professional rank gives
			// an amateur one.
			return From(Math.Max(WqData.业余最低等级值, Math.Min(WqData.业余最高等级值, this.Val + delta)));
		}

		public Rank Minus(int delta)
		{
			return From(Math.Max(WqData.业余最低等级值, Math.Min(WqData.业余最高等级值, this.Val - delta)));
		}

		public static Rank From(int val)
		{
			if (val < WqData.业余最低等级值)
			{
				return Unknown;
			}
			if (val <= WqData.业余最高等级值)
			{
				return new Rank() { Val = val, DispMsg = WqData.业余级别称号[val - WqData.业余最低等级值][0] };
			}
			if (val < 100)
			{
				return Unknown;
			}
			string s = val.ToString();
			// Professional rows match on column 1, the value as text, and SingleOrDefault throws
			// if two rows match.
			string[] a = WqData.专业级别称号.SingleOrDefault(ss => ss[1] == s);
			if (a != null)
			{
				return new Rank() { Val = val, DispMsg = a[0] };
			}
			return Unknown;
		}

		public static Rank From(string dispMsg)
		{
			if (dispMsg == null)
			{
				return Unknown;
			}
			// A row matches if any of its columns equals dispMsg, and the caller's text is kept as
			// DispMsg.
			string[] a = WqData.业余级别称号.SingleOrDefault(ss => ss.Contains(dispMsg));
			if (a != null)
			{
				return new Rank() { Val = WqData.业余级别称号.IndexOf(a) + WqData.业余最低等级值, DispMsg = dispMsg };
			}
			a = WqData.专业级别称号.SingleOrDefault(ss => ss.Contains(dispMsg));
			if (a != null)
			{
				return new Rank() { Val = WqData.专业级别称号.IndexOf(a) + WqData.专业最低等级值, DispMsg = dispMsg };
			}
			return Unknown;
		}
		public static Rank From等级分(int i等级分)
		{
			// Integer division drops the remainder, so 1750 gives 17 - 25 = -8.
			return From(i等级分 / 100 - 25);
		}

		public int To标准等级分()
		{
			// Every professional rank maps to 3999, and other ranks reverse From等级分, so -8 gives
			// 1700 and Unknown gives 0.
			if (this.Val > 100)
			{
				return 3999;
			}
			return (this.Val + 25) * 100;
		}

		public override string ToString()
		{
			return this.DispMsg;
		}

		/// <summary>
		/// Only Val is compared, so ranks with different DispMsg text but the same Val are equal.
		/// </summary>
		public static bool operator ==(Rank r1, Rank r2)
		{
			return r1.Val == r2.Val;
		}

		public static bool operator !=(Rank r1, Rank r2)
		{
			return r1.Val != r2.Val;
		}

		public override bool Equals(object obj)
		{
			return obj is Rank && (Rank)obj == this;
		}

		public override int GetHashCode()
		{
			return this.Val;
		}

		public static bool operator >(Rank r1, Rank r2)
		{
			return r1.Val > r2.Val;
		}

		public static bool operator <(Rank r1, Rank r2)
		{
			return r1.Val < r2.Val;
		}
	}
}
