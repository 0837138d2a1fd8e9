/*
 * Models a Go game record as a tree: each GameNode may hold a standard move, setup stones, marks
 * and a Gsx list, with one Prev and ordered Nexts. In Nexts, index 0 continues the main line and
 * later indexes start variations. Move numbers and node IDs come from walking back through
 * ancestors, stopping at a variation's first move unless the game is a problem. Colour swaps
 * rewrite the whole subtree, and mirrors do so optionally. AddSetup writes through to Game.Board
 * and corrects OrgSt on the nearest later setups at the same point; RootNode heads the tree and
 * can place handicap stones.
 */
using System.Collections.Generic;
using System.Linq;

namespace BelsaVo.Wq
{
	/// <summary>
	/// The Val format depends on the key. AIR starts with a two-character point, then a direction
	/// name from the fourth character on. CAP is a single point, and MOVE is "rk,seconds".
	/// </summary>
	public class GsxManager : GsxManagerBase
	{
		public static string[] Keys = new string[] { "AIR", "CAP", "EYE", "MOVE", "SCALE", "FADE" };

		// 返回以此点为起点的箭头，无则返回Dir.无
		public Dir GetAir(XY xy)
		{
			var item = this.FirstOrDefault(i => (i.Key == "AIR" && SgfHelperBase.ParseXY(i.Val.Substring(0, 2)) == xy));
			if (item == null)
				return Dir.无;
			return Parser.ToEnum<Dir>(item.Val.Substring(3));
		}
		// 返回是否此点有吃子图
		public bool IsCapture(XY xy)
		{
			return this.Any(i => (i.Key == "CAP" && SgfHelperBase.ParseXY(i.Val) == xy));
		}
		// 返回此变化图中该变化的动画时间
		public float GetMoveSecond(string rk)
		{
			// The trailing comma keeps rk "a" from matching an entry for "ab". With no match, the
			// method returns 0.
			var item = this.FirstOrDefault(i => (i.Key == "MOVE" && i.Val.StartsWith(rk + ",")));
			if (item == null)
			    return 0f;
			return Parser.ToFloat(item.Val.Substring(rk.Length + 1));
		}
	}

	/// <summary>
	/// 保存GameMove和主变位置信息的对象
	/// </summary>
	[System.Diagnostics.DebuggerDisplay("{ToString()}")]
	public class GameNode : GameNodeBase<GameNode>
	{
		public override IBoardMisc BoardMisc { get { return Game.Board; } }

		public new GameSequence Game { get { return (GameSequence)base.Game; } }

		public Move Move { get; set; }

		/// <summary>
		/// A node is standard exactly when it carries a Move; nodes that only hold setups have
		/// none.
		/// </summary>
		public override bool IsStandard { get { return (this.Move != null); } }

		// 返回此着法的落子色。
		public ST St { get { return this.Move.St; } }

		// 返回此着法的落子位置。
		public XY Xy { get { return this.Move.Xy; } }

		/// <summary>
		/// 取得此结点在整盘棋的着数位置（白1，白2）。只有标准着法才有。
		/// </summary>
		public int Number
		{
			// Counts standard nodes from this one back toward the root, and the root is never
			// reached. Outside problem games, the count includes the first node with Is变化图的第一手 and
			// stops there. For example, three standard moves before this one give 4.
			get
			{
				if (this.Move == null)
					return 0;
				var n = 0;
				foreach (var item in this.CurrentAndPrevList)
				{
					if (item.IsStandard)
						n++;
					if (!Game.Info.Is题目 && item.Is变化图的第一手)
						break;
				}
				return n;
			}
		}
		public int 当前序列总手数
		{
			get
			{
				var n = this.Number;
				var x = this;
				// Follows Next to the end of the line, then walks back to the nearest standard
				// node and returns its Number. Walking past the root yields 0.
				while (x.Next != null)
					x = x.Next;
				while (true)
				{
					if (x.IsStandard)
						return x.Number;
					x = x.Prev;
					if (x == null)
						return 0;
				}
			}
		}

		/// <summary>
		/// 根结点为0，其他结点从第1位开始计数。
		/// </summary>
		public int NodeID
		{
			// Uses the same walk as Number but counts every node, standard or not, so the root
			// gives 0 and its first child gives 1.
			get
			{
				var n = 0;
				foreach (var item in this.CurrentAndPrevList)
				{
					n++;
					if (!Game.Info.Is题目 && item.Is变化图的第一手)
						break;
				}
				return n;
			}
		}
		public int 当前序列NodeCount
		{
			get
			{
				// Adds the nodes that follow along Next; for example, NodeID 3 with two following
				// nodes gives 5.
				var n = this.NodeID;
				for (var x = this.Next; x != null; x = x.Next)
				    ++n;
				return n;
			}
		}

		public GameNode PrevStandard
		{
			get
			{
				var i = Prev;
				while (true)
				{
					if (i == null || i.IsStandard)
						return i;
					i = i.Prev;
				}
			}
		}

		public GameNode PrevStandardOrRoot
		{
			get
			{
				// Must be called on a non-root node, since the walk reads Prev before any check
				// and stops only at a standard node or the root.
				var i = Prev;
				while (true)
				{
					if (i.IsStandard || i.IsRoot)
						return i;
					i = i.Prev;
				}
			}
		}

		/// <summary>
		/// 取得此结点在前一个标准结点中前进的结点的index，-1表示没有。
		/// </summary>
		public int IndexOfPrevStandard
		{
			get
			{
				// Recurses through non-standard ancestors until the parent is standard or the
				// root, then returns the index of the child on this node's path. For example, if
				// that anchor's Nexts are [a, b] and this node descends from b through setup
				// nodes, the result is 1.
				if (Prev.IsStandard || Prev.IsRoot)
					return Prev.Nexts.IndexOf(this);
				else
					return Prev.IndexOfPrevStandard;
			}
		}

		// 后续的结点，只包括标准着法
		public IEnumerable<GameNode> NextStandardNodes
		{
			get
			{
				// Depth-first in Nexts order, looking through non-standard children; the children
				// of a standard node are not visited.
				foreach (var item in this.Nexts)
				{
					if (item.IsStandard)
						yield return item;
					else
						foreach (var node in item.NextStandardNodes)
							yield return node;
				}
			}
		}

		// 交换黑白。对标准着法、布子都有效
		public void SwapBlackWhite()
		{
			// Always recurses into every child, so the whole subtree flips. OrgSt flips only when
			// it holds a stone, so an empty original stays empty.
			if (this.IsStandard)
				this.Move.St = this.Move.St.Opp;
			foreach (var item in this.Setups)
			{
				item.St = item.St.Opp;
				if (item.OrgSt.IsStone)
					item.OrgSt = item.OrgSt.Opp;
			}
			foreach (var item in this.Nexts)
				item.SwapBlackWhite();
		}

		// 交换米字（对角线对称交换）。对标准着法、布子都有效
		public void SwapXY(bool includeChildren)
		{
			if (this.IsStandard)
			{
				this.Move.Xy = this.Move.Xy.Swap;
				if (this.Move.HasPrisoner)
				{
					for (var x = 0; x < this.Move.Prisoners.Count; x++)
						this.Move.Prisoners[x] = this.Move.Prisoners[x].Swap;
				}
			}
			foreach (var item in this.Setups)
				item.Xy = item.Xy.Swap;
			foreach (var item in this.Marks)
				item.Xy = item.Xy.Swap;
			foreach (var item in this.Presents)
				item.Xy = item.Xy.Swap;
			foreach (var item in this.Backward.Marks)
				item.Xy = item.Xy.Swap;
			foreach (var item in this.Backward.Presents)
				item.Xy = item.Xy.Swap;
			if (includeChildren)
			{
				foreach (var item in this.Nexts)
					item.SwapXY(includeChildren);
			}
		}

		// 水平对称交换。对标准着法、布子都有效
		public void SwapHorizental(bool includeChildren)
		{
			if (this.IsStandard)
			{
				if (this.Move.Xy != XY.Pass)    // 填着不变
				{
					// For example, with Size1 = 20 a point at x = 4 moves to 16 while y is kept.
					// Captured points are mirrored the same way, so they still match the move.
					this.Move.Xy = new XY(this.Game.Board.Size1 - this.Move.Xy.x, this.Move.Xy.y);
					if (this.Move.HasPrisoner)
					{
						for (var x = 0; x < this.Move.Prisoners.Count; x++)
							this.Move.Prisoners[x] = new XY(this.Game.Board.Size1 - this.Move.Prisoners[x].x, this.Move.Prisoners[x].y);
					}
				}
			}
			foreach (var item in this.Setups)
				item.Xy = new XY(this.Game.Board.Size1 - item.Xy.x, item.Xy.y);
			foreach (var item in this.Marks)
				item.Xy = new XY(this.Game.Board.Size1 - item.Xy.x, item.Xy.y);
			foreach (var item in this.Presents)
				item.Xy = new XY(this.Game.Board.Size1 - item.Xy.x, item.Xy.y);
			foreach (var item in this.Backward.Marks)
				item.Xy = new XY(this.Game.Board.Size1 - item.Xy.x, item.Xy.y);
			foreach (var item in this.Backward.Presents)
				item.Xy = new XY(this.Game.Board.Size1 - item.Xy.x, item.Xy.y);
			if (includeChildren)
			{
				foreach (var item in this.Nexts)
					item.SwapHorizental(includeChildren);
			}
		}

		// 垂直对称交换。对标准着法、布子都有效
		public void SwapVertical(bool includeChildren)
		{
			if (this.IsStandard)
			{
				if (this.Move.Xy != XY.Pass)    // 填着不变
				{
					this.Move.Xy = new XY(this.Move.Xy.x, this.Game.Board.Size1 - this.Move.Xy.y);
					if (this.Move.HasPrisoner)
					{
						for (var x = 0; x < this.Move.Prisoners.Count; x++)
							this.Move.Prisoners[x] = new XY(this.Move.Prisoners[x].x, this.Game.Board.Size1 - this.Move.Prisoners[x].y);
					}
				}
			}
			foreach (var item in this.Setups)
				item.Xy = new XY(item.Xy.x, this.Game.Board.Size1 - item.Xy.y);
			foreach (var item in this.Marks)
				item.Xy = new XY(item.Xy.x, this.Game.Board.Size1 - item.Xy.y);
			foreach (var item in this.Presents)
				item.Xy = new XY(item.Xy.x, this.Game.Board.Size1 - item.Xy.y);
			foreach (var item in this.Backward.Marks)
				item.Xy = new XY(item.Xy.x, this.Game.Board.Size1 - item.Xy.y);
			foreach (var item in this.Backward.Presents)
				item.Xy = new XY(item.Xy.x, this.Game.Board.Size1 - item.Xy.y);
			if (includeChildren)
			{
				foreach (var item in this.Nexts)
					item.SwapVertical(includeChildren);
			}
		}

		// 布子
		public List<SetupMove> Setups = new List<SetupMove>();

		public bool IsSetup { get { return this.Setups.Count > 0; } }

		public void AddSetup(XY xy, ST st)
		{
			// Setup stones only go on non-standard nodes, so the call does nothing on a move node.
			if (this.IsStandard)
				return;

			var oldSt = this.Game.Board[xy];
			if (oldSt == st)
				return;

			// An existing setup at xy is removed when st restores its original colour; otherwise
			// only its colour changes. A new setup records the board's current colour as OrgSt.
			var item = this.Setups.FirstOrDefault(i => i.Xy == xy);
			if (item == null)
				this.Setups.AddCore(new SetupMove(xy, st) { OrgSt = this.Game.Board[xy] });
			else
			{
				if (item.OrgSt == st)
					this.Setups.Remove(item);
				else
					item.St = st;
			}
			// Later setups at xy start from st after this edit, so their OrgSt is updated to
			// match.
			foreach (var r in this.Nexts)
				OnSetupChanging调整后续着手(r, st, xy);
			// The board is written last, so the OrgSt read for a new setup is the colour from
			// before this edit.
			this.Game.Board[xy] = st;
			this.OnPropertyChanged(CurrentPropertyChangedType.Setup, xy);
		}

		private static void OnSetupChanging调整后续着手(GameNode node, ST st, XY xy)
		{
			// Stops descending a branch at the first node that sets up xy, since nodes below it
			// see that node's colour. SingleOrDefault throws if a node has two setups at one
			// point.
			var s = node.Setups.SingleOrDefault(i => i.Xy == xy);
			if (s != null)
			{
				s.OrgSt = st;
				return;
			}
			foreach (var r in node.Nexts)
				OnSetupChanging调整后续着手(r, st, xy);
		}


		public void ClearSetups()
		{
			// Raises a notification only when something is removed, and reports XY.Pass as the
			// point.
			if (Setups.Count > 0)
			{
				this.Setups.Clear();
				this.OnPropertyChanged(CurrentPropertyChangedType.Setup, XY.Pass);
			}
		}

		/// <summary>
		/// 依附的gsx管理器
		/// </summary>
		public GsxManager Gsx = new GsxManager();

		protected GameNode(GameSequence game)
			: base(null)
		{
			base.Game = game;
		}

		/// <summary>
		/// 构造函数，以一个前一着构建
		/// </summary>
		/// <param name="prev">前一着</param>
		public GameNode(GameNode prev)
			: base(prev)
		{
		}

		// 防止自己变成根结点
		public void ChangePrev(GameNode newPrev)
		{
			// The node and its subtree go to the end of newPrev's Nexts, which makes them a
			// variation unless newPrev had no children. A non-null Prev and newPrev are both
			// required.
			if (this.Prev == newPrev)
				return;
			this.Prev.Nexts.Remove(this);
			this.Prev = newPrev;
			newPrev.Nexts.Add(this);
		}


		/// <summary>
		/// 是否位于变化图中
		/// </summary>
		public bool InVariation
		{
			get
			{
				return this.GetVarParent() != null;
			}
		}

		/// <summary>
		/// 若位于变化图中，则取得变化图父结点，否则返回null
		/// </summary>
		/// <returns></returns>
		public GameNode GetVarParent()
		{
			if (this.IsRoot)
				return null;
			// Example: root → a → [b, c] → d. For d, c sits at index 1 under a, so a is returned.
			// For b, every step is at index 0 and the walk reaches the root, giving null.
			var n = this;
			do
			{
				var x = n.Prev.Nexts.IndexOf(n);
				if (x == 0)		// 如果是主路则继续追溯
					n = n.Prev;
				else if (x > 0)	// 如果是分路则返回主路父着
					return n.Prev;
				else
					return null;
			} while (!n.IsRoot);
			return null;        // 如果根结点都追溯到了，说明位于主路
		}

		// Gets the IEnumerable<GameNode> of current GameNode and its ancestors.
		public IEnumerable<GameNode> CurrentAndPrevList
		{
			get
			{
				var gs = this;
				// 不含虚拟手即根结点。这样条件就不用判断是否Root以提高效率
				while (gs.Prev != null)
				{
					yield return gs;
					gs = gs.Prev;
				}
			}
		}

		// Gets the IEnumerable<GameNode> of current GameNode and its ancestors.
		public IEnumerable<GameNode> CurrentAndPrevList当前序列
		{
			get
			{
				// Like CurrentAndPrevList, but it yields the first node with Is变化图的第一手 and then
				// stops.
				var gs = this;
				// 不含虚拟手即根结点。这样条件就不用判断是否Root以提高效率
				while (gs.Prev != null)
				{
					yield return gs;
					if (gs.Is变化图的第一手)
						break;
					gs = gs.Prev;
				}
			}
		}

		/// <summary>
		/// 取得下、变化之一的index
		/// </summary>
		/// <param name="xy"></param>
		/// <returns>-2:没有后续着，-1：当前有后续着但该后续着不存在，其他：指定的第n个后续着</returns>
		public int IndexOfNextVariation(XY xy)
		{
			// Every child must carry a Move, because g.Move.Xy is read without a check.
			if (this.Next == null)
				return -2;
			for (var i = 0; i < this.Nexts.Count; i++)
			{
				var g = this.Nexts[i];
				if (g.Move.Xy == xy)
					return i;
			}
			return -1;
		}

		public override string ToString()
		{
			string res = null;
			if (this.Move != null)
				res = this.Move + res;
			if (this.Nexts.Count > 1)
				res = res + "(Next=" + this.Nexts.Count + ")";
			if (this.IsSetup)
			{
				res += "(Setup=" + this.Setups.Count();
				foreach (var item in this.Setups)
					res += "," + item.St + item.Xy;
				res += ")";
			}
			res += base.ToString();
			if (this.Gsx.Count > 0)
				res = res + "(Gsx" + (this.Gsx.Count == 1 ? null : "=" + this.Gsx.Count) + ")";
			if (this.IsCurrent)
				res = "*" + res;

			return res;
		}
	}

	public class RootNode : GameNode
	{
		public RootNode(GameSequence game)
			: base(game)
		{
			this.FirstPlayer = ColorType.黑;
		}

		public ColorType FirstPlayer;

		public void Clear()
		{
			this.Move = null;
			this.Nexts.Clear();
			this.Marks.Clear();
			this.Setups.Clear();
			this.Freehands.Clear();
			this.Pictures.Clear();
			this.Snd = null;
			this.Comment = null;
		}

		public void 根据让子数创建Setup棋子(int boardSize, int handicap)
		{
			// Does nothing if setups already exist, so stones are never added twice.
			if (this.IsSetup)
				return;
			// dq is the offset from the edge (3 on a 9 board, otherwise 4), dt = boardSize + 1 -
			// dq is the mirrored line, and mm is the centre; boardSize 19 gives 4, 16 and 10.
			var dq = (sbyte)(boardSize == 9 ? 3 : 4);
			var dt = (sbyte)(boardSize + 1 - dq);
			var mm = (sbyte)((boardSize + 1) / 2);

			XY xy;
			for (int i = 1; i <= handicap; i++)
			{
				// Stones 1–4 take the corners. With 5 or 7 stones the last one takes the centre;
				// otherwise 5–8 fill the side midpoints and 9 the centre. For example, handicap 5
				// on 19 gives (16,4), (4,16), (4,4), (16,16), (10,10).
				switch (i)
				{
					case 1: xy.x = dt; xy.y = dq; break;
					case 2: xy.x = dq; xy.y = dt; break;
					case 3: xy.x = xy.y = dq; break;
					case 4: xy.x = xy.y = dt; break;
					case 5:
						if (handicap == 5)
							xy.x = xy.y = mm;
						else
						{
							xy.x = dq;
							xy.y = mm;
						}
						break;
					case 6: xy.x = dt; xy.y = mm; break;
					case 7:
						if (handicap == 7)
							xy.x = xy.y = mm;
						else
						{
							xy.x = mm;
							xy.y = dq;
						}
						break;
					case 8: xy.x = mm; xy.y = dt; break;
					case 9: xy.x = xy.y = mm; break;
					// From the tenth stone on, points are fixed whatever boardSize is, and
					// anything past 25 gives XY.Pass.
					case 10: xy.x = 3; xy.y = 7; break;
					case 11: xy.x = 17; xy.y = 13; break;
					case 12: xy.x = 7; xy.y = 17; break;
					case 13: xy.x = 13; xy.y = 3; break;
					case 14: xy.x = 7; xy.y = 3; break;
					case 15: xy.x = 13; xy.y = 17; break;
					case 16: xy.x = 3; xy.y = 13; break;
					case 17: xy.x = 17; xy.y = 7; break;
					case 18: xy.x = xy.y = 3; break;
					case 19: xy.x = xy.y = 17; break;
					case 20: xy.x = 3; xy.y = 17; break;
					case 21: xy.x = 17; xy.y = 3; break;
					case 22: xy.x = xy.y = 7; break;
					case 23: xy.x = xy.y = 13; break;
					case 24: xy.x = 7; xy.y = 13; break;
					case 25: xy.x = 13; xy.y = 7; break;
					default: xy = XY.Pass; break;
				}
				// Stones go straight into Setups, without AddSetup's board update or notification.
				this.Setups.AddCore(new SetupMove(xy, ST.黑));
			}

		}

		public override string ToString()
		{
			return "(Root)" + base.ToString();
		}
	}
}
