/*
 * Runs browse mode over a game. Initialize attaches an AI item, saves the game's two display
 * settings and SGF text, switches them to browse values, hands the game to every item and raises
 * reset and initialize events. The navigation methods step Current along Next and Prev links, and
 * each checks for a link before moving. The saved state is restored at most once, either through
 * an explicit RestoreGameTo call or automatically when the game's main status becomes 开始.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace BelsaVo.Wq.Wd
{
    public class BrowseManager : GameManager
    {
        /// <summary>
        /// Non-null only while saved state is waiting to be restored; both restore paths set it to
        /// null.
        /// </summary>
        private string BackupSgf;
        private BoardNextPromptType BackupNextPrompt;
        private BoardSequenceType BackupSequence;

        public BrowseManager(PageServiceBase page) : base(page) { }

        public override void Initialize(Game game)
        {
            ComputerAI = new TorraNia(this.Page);
            AddItem(ComputerAI);
            this.Game = game;
            // Backup must run before the two display settings below are overwritten, or a restore
            // would bring back the browse values.
            this.BackupGame(this.Game);
            this.Game.BoardNextPrompt = BoardNextPromptType.提示变化图;
            this.Game.BoardSequence = BoardSequenceType.使用数字指示最后一手;
            foreach (ISetGame item in this.Items)
            {
                item.SetGame(this.Game);
            }
            this.Game.Status = GameState.Browse;
            this.Game.RaiseListChanged(ListChangedType.Reset, null, false);
            this.Game.RaiseCurrentChanged(CurrentChangedType.Initialize, null);
        }

        public void OnGotoNext()
        {
            if (this.Game.Current.Next != null)
                this.Game.MoveNext();
        }

        public void OnGotoPrev()
        {
            if (this.Game.Current.Prev != null)
                this.Game.MovePrev();
        }

        /// <summary>
        /// Follows Next links to the end of the current line.
        /// </summary>
        public void OnGotoEnd()
        {
            while (this.Game.Current.Next != null)
            {
                this.Game.MoveNext();
            }
        }

        public void OnGotoBegin()
        {
            // Rewinds to the node GetVarParent returns, or to Root when it returns null, taking
            // one MovePrev per step.
            GameNode node = this.Game.Current.GetVarParent() ?? this.Game.Root;
            while (this.Game.Current != node)
            {
                this.Game.MovePrev();
            }
        }

        /// <summary>
        /// Moves at most ten steps and stops early at the end of the line, because each step checks
        /// Next first.
        /// </summary>
        public void OnGotoNext10()
        {
            for (int i = 0; i < 10; i++)
            {
                if (this.Game.Current.Next != null)
                {
                    this.Game.MoveNext();
                }
            }
        }

        public void OnGotoPrev10()
        {
            for (int i = 0; i < 10; i++)
            {
                if (this.Game.Current.Prev != null)
                {
                    this.Game.MovePrev();
                }
            }
        }

        protected void BackupGame(Game game)
        {
            this.BackupNextPrompt = game.BoardNextPrompt;
            this.BackupSequence = game.BoardSequence;
            this.BackupSgf = game.SgfText;
            // The handler is never removed. After the first restore it finds BackupSgf null and
            // does nothing.
            game.MainStatusChanged += delegate(GameMainState mm)
            {
                if ((this.BackupSgf != null) && (mm == GameMainState.开始))
                {
                    this.RestoreGameTo(game);
                    this.BackupSgf = null;
                }
            };
        }

        public void RestoreGameTo(Game game)
        {
            if (this.BackupSgf != null)
            {
                // Rewinds before restoring the settings and reloading the saved SGF text, so the
                // game is rebuilt from its start.
                game.MoveToBegin();
                game.BoardSequence = this.BackupSequence;
                game.BoardNextPrompt = this.BackupNextPrompt;
                SgfHelper.InitializeGame(game, this.BackupSgf);
                this.BackupSgf = null;
            }
        }
    }
}
