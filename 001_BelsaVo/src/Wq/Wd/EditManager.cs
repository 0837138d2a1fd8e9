/*
 * Game manager for editing a record. Initialize attaches a TorraNia computer player and passes the
 * game to every item. It then puts the game in edit mode with next-move hints and numbered last
 * moves, raises reset and initialize notifications, and sets Modified whenever the game reports a
 * change. Editing is allowed only at the last node of an unfinished game. The delete and pass
 * commands check this first through CheckAllowEdit, which prompts the user in those two cases.
 */
using System.ComponentModel;

namespace BelsaVo.Wq.Wd
{
    public class EditManager : GameManager
    {
        public string FileID { get; set; }
        public string FilePath { get; set; }
        public bool FilePathIs棋谱 { get { return this.FilePath == "我的棋谱" || this.FilePath == "最近赛事"; } }

        public EditManager(PageServiceBase page)
            : base(page) { }
        public override void Initialize(Game game)
        {
            ComputerAI = new TorraNia(Page);
            AddItem(ComputerAI);
            Game = game;
            this.Game.BoardNextPrompt = BoardNextPromptType.总是提示;
            this.Game.BoardSequence = BoardSequenceType.使用数字指示最后一手;
            foreach (ISetGame item in Items)
            {
                item.SetGame(this.Game);
            }
            this.Game.Status = GameState.Edit;
            this.Game.RaiseListChanged(ListChangedType.Reset, null);
            this.Game.RaiseCurrentChanged(CurrentChangedType.Initialize, null);
            // These handlers only ever set the manager's flag to true; nothing here clears it.
            if (this.Game.Modified)
                Modified = true;
            this.Game.ModifyChanged += (a, b) =>
            {
                if (this.Game.Modified)
                    Modified = true;
            };
        }

        public bool CanEdit
        {
            get
            {
                if (ReadOnly || this.Game == null || this.Game.IsFinished) return false;
                return this.Game.Current.Next == null;
            }
        }

        public bool CheckAllowEdit()
        {
            if (this.Game.IsFinished)
            {
                Page.Prompt(SW.对局已经结束_不能再对棋谱进行任何修改);
                return false;
            }
            // Unlike the other two checks, a main state other than edit returns false without
            // showing a prompt.
            if (this.Game.MainStatus != GameMainState.Edit) return false;
            if (this.Game.Current.Next != null)
            {
                Page.Prompt(SW.如需修改棋谱_请先显示至最后面);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the index in Current.Nexts of the branch whose move is at xy, or -1 if there is
        /// none.
        /// </summary>
        public int IndexOfNextPositionStone(XY xy)
        {
            for (int i = 0; i < this.Game.Current.Nexts.Count; i++)
            {
                if (this.Game.Current.Nexts[i].Xy == xy) return i;
            }
            return -1;
        }
        public void OnEditDeleteLast()
        {
            if (!CheckAllowEdit()) return;
            if (this.Game.InBeginPosition) return;
            this.Game.UndoNode();
        }
        public void OnEditPass()
        {
            if (!CheckAllowEdit()) return;
            this.Game.AddStandardNode(XY.Pass);
        }
    }
}
