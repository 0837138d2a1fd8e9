/*
 * Provides navigation and editing commands over the managed game, plus an aggregated Modified
 * flag. Edits first pass CheckAllowEdit, which requires an unfinished game in Edit mode that is
 * showing its last node. OnCurrentChanged prepares each newly current game: it sets the board
 * display modes, hands the game to every ISetGame item, and raises the reset and initialize
 * events.
 */
using System;

namespace BelsaVo.Wq.Wp
{
	public class EditManager : GameManagerBase
	{
		public bool Modified
		{
			get
			{
				return modified;
			}
			set
			{
				if (modified == value)
				{
					return;
				}

				modified = value;

				// Clearing the flag also clears it on every game; setting it leaves the games
				// alone.
				if (!modified)
				{
					foreach (Game s in this)
					{
						s.Modified = false;
					}
				}

				if (ModifiedChanged != null)
				{
					ModifiedChanged(this, EventArgs.Empty);
				}
			}
		}
		public event EventHandler ModifiedChanged;

		private bool modified;

		public EditManager(string sgfText)
			: base(sgfText)
		{
		}

		public void OnGotoNext()
		{
			if (Game.Current.HasNext)
			{
				Game.MoveNext();
			}
		}

		public void OnGotoPrev()
		{
			if (Game.Current.Prev != null)
			{
				Game.MovePrev();
			}
		}

		public void OnGotoEnd()
		{
			while (Game.Current.Next != null)
			{
				Game.MoveNext();
			}
		}

		public void OnGotoBegin()
		{
			// Goes back to the start of the current variation, or to the root when there is none.
			var v = Game.Current.GetVarParent() ?? Game.Root;
			while (Game.Current != v)
			{
				Game.MovePrev();
			}
		}

		public void OnGotoNext10()
		{
			// Each of the ten steps is skipped once there is no next node, so fewer moves happen
			// near the end.
			for (int i = 0; i < 10; i++)
			{
				if (Game.Current.Next != null)
				{
					Game.MoveNext();
				}
			}
		}

		public void OnGotoPrev10()
		{
			for (int i = 0; i < 10; i++)
			{
				if (Game.Current.Prev != null)
				{
					Game.MovePrev();
				}
			}
		}

		public bool CanEdit
		{
			get
			{
				if (ReadOnly || Game == null || Game.IsFinished)
				{
					return false;
				}

				// Editing is possible only on the last node of the line.
				return Game.Current.Next == null;
			}
		}

		public bool CheckAllowEdit()
		{
			if (Game.IsFinished)
			{
				Page.Prompt(SW.对局已经结束_不能再对棋谱进行任何修改);
				return false;
			}
			if (Game.MainStatus != GameMainState.Edit)
			{
				return false;
			}
			if (Game.Current.Next != null)
			{
				Page.Prompt(SW.如需修改棋谱_请先显示至最后面);
				return false;
			}
			return true;
		}

		public int IndexOfNextPositionStone(XY xy)
		{
			for (int i = 0; i < Game.Current.Nexts.Count; i++)
			{
				if (Game.Current.Nexts[i].Xy == xy)
				{
					return i;
				}
			}

			// -1 means no next node is at that point.
			return -1;
		}

		public void OnEditDeleteLast()
		{
			if (!CheckAllowEdit())
			{
				return;
			}
			if (Game.InBeginPosition)
			{
				return;	//空局时不可抹子
			}
			Game.UndoNode();
		}

		public void OnEditPass()
		{
			if (!CheckAllowEdit())
			{
				return;
			}

			Game.AddStandardNode(XY.Pass);
		}

		protected override void OnCurrentChanged()
		{
			base.OnCurrentChanged();

			if (Game == null)
			{
				return;
			}

			if (Game.Modified)
			{
				Modified = true;
			}
			// A later ModifyChanged on the game sets this manager's flag; clearing the game's flag
			// does not clear it here.
			Game.ModifyChanged += delegate
			{
				if (Game.Modified)
				{
					Modified = true;
				}
			};

			Game.BoardNextPrompt = BoardNextPromptType.总是提示;
			Game.BoardSequence = BoardSequenceType.显示所有棋子顺序WP;

			foreach (ISetGame i in Items)
			{
				i.SetGame(Game);
			}

			Game.RaiseListChanged(ListChangedType.Reset, null, false);

			if (Game.Status == GameState.Inactive)
			{
				Game.Status = GameState.Edit;
			}

			Game.RaiseCurrentChanged(CurrentChangedType.Initialize, null);
		}
	}
}
