/*
 * Runs a rank test. Make下一个级别 sets CurrentLevel, then RandomLoad draws a problem for that level
 * from the RankProblems.xml index. Run答对 or Run答错 records the answer against CurrentRank, which is
 * CurrentLevel offset by WqData.业余最低等级值. The 升降级 policy moves one level per block of five answers
 * and scores the run against the user's rating. The 第一次考级 policy bisects after each answer and
 * averages weighted answers into a rank.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BelsaVo.Wq.Wp
{
	public abstract class RankTestPolicyBase
	{
		protected int CurrentLevel;

		protected RankTestPolicyBase() { }

		public abstract Rank Make下一个级别();

		protected static int UpperLevel { get { return 丹朱题目体系难度最大的级别 + 1; } }
		public Rank CurrentRank { get { return Rank.From(CurrentLevel + WqData.业余最低等级值); } }

		public struct AnswerData { public Rank Rank; public bool Result; }
		public List<AnswerData> Answers = new List<AnswerData>();

		public static int 丹朱题目体系难度最大的级别 = Rank.From("1段").Val - WqData.业余最低等级值;

		public void Run答对()
		{
			this.Answers.Add(new AnswerData { Rank = Rank.From(this.CurrentLevel + WqData.业余最低等级值), Result = true });
		}

		public void Run答错()
		{
			this.Answers.Add(new AnswerData { Rank = Rank.From(this.CurrentLevel + WqData.业余最低等级值), Result = false });
		}

		public Game RandomLoad()
		{
			var testFile = AppData.GetProductPath("RankProblems.xml");
			var doc = ElmBase<PageConfigElm.PageConfigDoc, PageConfigElm>.LoadAsReadOnly(testFile);
			var rank = this.CurrentRank;
			var rk = rank.Val <= 1 ? rank.Val : 1;
			var part = doc.FindChild(e1 => (e1.Attr("ID") == rk.ToString() && e1.NodeName == "Part"));
			var count = 0;
			foreach (var item in part)
				count += item.Int("Count");
			string rpath = null;
			// Selection is weighted by each entry's Count. If Counts are 3 and 5 and Gbl.Rand
			// gives 4, the first entry is skipped (i becomes 1) and the second file is used at
			// position 1.
			var i = Gbl.Rand(count);
			foreach (var e in part)
			{
				var e1 = e.Int("Count");
				if (i < e1)
				{
					rpath = e.Attr("RPath");
					break;
				}
				i -= e1;
			}
			var position = i;
			Console.WriteLine("正在装入(" + this.CurrentRank.DispMsg + "," + rpath + "," + i + ")的题目");
			var txt = EncodingHelper.ReadAllTextPrompt(ResElm.GetPath((ResKey)rpath));
			Game r = null;
			// Parses games off the front of txt until the i-th one counting from 0, so position 1
			// returns the second game. If the file runs out first, the last parsed game is kept.
			while (!string.IsNullOrEmpty(txt))
			{
				r = SgfHelper.ParseFirstGame(ref txt);
				if (--i < 0)
					break;
			}
			if (r != null)
			{
				r.Rk = (ResKey)rpath;
				r.Position = position;
			}
			return r;
		}
	}

	public class RankTestPolicy升降级 : RankTestPolicyBase
	{
		private Rank 用户原等级 { get; set; }
		private int 用户原等级分 { get; set; }

		public RankTestPolicy升降级(int 等级分)
		{
			this.用户原等级分 = 等级分;
			this.用户原等级 = Rank.From等级分(this.用户原等级分);
		}

		public override Rank Make下一个级别()
		{
			this.CurrentLevel = this.Make下一个级别Core();
			return this.CurrentRank;
		}
		private int Make下一个级别Core()
		{
			var a = this.Answers.Count;
			// 首次从普通开始
			if (a == 0)
				return this.用户原等级.Val - WqData.业余最低等级值;
			// 如果未满五道，则继续本等级
			if (a % 5 != 0)
				return this.CurrentLevel;
			// 否则，对本等级的这五道进行判定
			var r5 = 0;
			// Examines the last five answers, for example indices 5–9 after ten answers. Moving up
			// stops at the top problem level and moving down stops at 0.
			for (var i = a - 5; i < a; i++)
			{
				if (this.Answers[i].Result)
					r5++;
			}
			// 答对4道，升级；
			if (r5 >= 4)
				return Math.Min(丹朱题目体系难度最大的级别, this.CurrentLevel + 1);
			// 答对2.3道，不变；
			if (r5 >= 2)
				return this.CurrentLevel;
			// 答对0.1道，降低一个等级；
			return Math.Max(0, this.CurrentLevel - 1);
		}

		/// <summary>
		/// The score is at least 100 minus the original rating; for example, a rating of 120 gives
		/// a floor of -20.
		/// </summary>
		public int On测试完毕()
		{
			var v = this.On测试完毕Core();
			var v2 = 100 - 用户原等级分;
			if (v < v2)
				v = v2;
			return v;
		}
		private int On测试完毕Core()
		{
			var t = 0f;
			// With d as the answer's rank minus the original rank, a right answer adds 1 + 0.4·d
			// and a wrong one subtracts 3.5 - 0.4·d. So two ranks up, a right answer adds 1.8 and
			// a wrong one subtracts 2.7.
			foreach (var a in this.Answers)
			{
				var r = a.Rank;
				var l = r.Val - this.用户原等级.Val;
				if (a.Result)
					t += 1f + .4f * l;
				else
					t -= 3.5f - .4f * l;
			}
			// 顶尖高手（5段以上，难度值在最左右）
			if (t >= 36)
				return 130;
			// 低段高手
			if (t >= 20)
				return 50 + (int)(t - 20) * 5;
			// 一般水平附近
			if (t >= -20)
				return -30 + (int)(t + 20) * 2;
			// 低于14级水平
			if (t >= -60)
				return -70 + (int)(t + 60);
			// Reached only below -60. As an example of the bands above, t = 25.5 gives 50 + 5·5 =
			// 75.
			return -70;
		}

	}

	public class RankTestPolicy第一次考级 : RankTestPolicyBase
	{
		public override Rank Make下一个级别()
		{
			this.CurrentLevel = this.Make下一个级别Core();
			return this.CurrentRank;
		}

		private int Make下一个级别Core()
		{
			var a = this.Answers.Count;
			// 首次从普通开始
			if (a == 0)
				return UpperLevel / 2;
			// After a right answer, the level moves up by half the gap to UpperLevel times the
			// share of right answers; after a wrong one, it moves down by half the level times the
			// share of wrong answers. For example, with UpperLevel 20, level 10 and 3 of 4 right,
			// 10 + 5·0.75 + 0.49 truncates to 14.
			if (this.Answers[a - 1].Result)
			{
				var p = this.Answers.Count(i => i.Result) / (float)a;
				// 此次答对，则进入偏高一侧，即偏正
				return (int)(this.CurrentLevel + (UpperLevel - this.CurrentLevel) / 2f * p + .49f);
			}
			var p1 = this.Answers.Count(i => (i.Result == false)) / (float)a;
			// 此次答错，则进入偏低一侧，即偏负
			return (int)(this.CurrentLevel - this.CurrentLevel / 2f * p1 + .49f);
		}

		public Rank On测试完毕()
		{
			var t = 0f;
			var n1 = 10;
			var n2 = 0;
			// n2 = 10 + … + 30 = 420, the weight total for 21 answers. Answers are weighted 10,
			// 11, 12 and so on in order, so later answers count more.
			for (var i = n1; i <= n1 + 20; i++)
				n2 += i;
			foreach (var a in this.Answers)
			{
				var t2 = a.Rank.Val + (a.Result ? 1 : -3.5f);
				t += (t2 * n1);
				n1++;
			}
			var res = (int)(.49f + t / n2);
			return Rank.From(res);
		}
	}
}
