/*
 * Holds the games parsed from an SGF text and tracks which one is current. Registered ISetGame
 * items that also implement IGameListChanged hear of list changes. When the current game changes,
 * the previous game is detached and marked Inactive, and the new one is given this manager.
 * AnswerManager is the read-only variant for solving problems. On each change it prepares the
 * game, backs up its SGF and hands the game to every item. The backup is restored when the game's
 * main status returns to Stop.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
namespace BelsaVo.Wq.Wp
{
    public abstract class GameManagerBase : GsListBase<Game>
    {
        public List<ISetGame> Items = new List<ISetGame>();
        public Rank Level;
        Game oldCurrent;

        public GameManagerBase(string sgfText)
        {
            int pos = 0;
            // ParseFirstGame takes the text by ref, so the loop runs until the remaining text is
            // null or empty.
            while (!string.IsNullOrEmpty(sgfText))
            {
                Game game = SgfHelper.ParseFirstGame(ref sgfText);
                if (game == null)
                {
                    // A piece that is not a Go SGF reports an error and ends the loop; games
                    // parsed before it stay in the list.
                    Gbl.Error(SW.Sgf文件非围棋文件格式); return;//非Sgf文件不能创建Game
                }
                game.Modified = false;
                // Positions count from 0 in text order, e.g. 0, 1, 2 for three games.
                game.Position = pos++;
                AddCore(game);
            }
        }

        public virtual void AddItem(ISetGame item)
        {
            if (item == null) throw Gbl.Exception();
            Items.Add(item);
            // An item that listens to the list hears an Add as soon as it is registered.
            if (item is IGameListChanged) ((IGameListChanged)item).OnGameListChanged(this, CollectionChangeAction.Add);
        }

        public override void OnCollectionChanged(Game item, CollectionChangeAction action)
        {
            foreach (IGameListChanged a in Items.OfType<IGameListChanged>())
            {
                a.OnGameListChanged(this, action);
            }
            // Listeners are told before the base handling runs.
            base.OnCollectionChanged(item, action);
        }
        
        public PageServiceBase Page { get; set; }
        
        //是否只读
        public bool ReadOnly
        {
            get
            {
                // True for AnswerManager and any subclass of it.
                return this is AnswerManager;
            }
        }
        
        #region IGameManager 成员
        public Game Game
        {
            get
            {
                return Current;
            }
            set
            {
                if (Current == value) return;
                Current = value;
            }
        }
        //是否有上一个Game，即当前Game不是第一个Game
        public bool HasPrevGame
        {
            get
            {
                return CurrentPos >= 1;
            }
        }

        public bool HasNextGame
        {
            get
            {
                // With Count 3, CurrentPos 1 gives true and CurrentPos 2 gives false; with no game
                // it is false.
                return Game != null && CurrentPos < Count - 1;
            }
        }
        
        public string SgfText
        {
            get
            {
                // An empty list gives null, not an empty string; each game's text ends with CRLF.
                string s = null;
                foreach (Game g in this) s += g.SgfText + "\r\n";
                return s;
            }
        }
        #endregion
        protected override void OnCurrentChanged()
        {
            base.OnCurrentChanged();
            // oldCurrent is needed because Current already holds the new game here.
            if (oldCurrent != null)
            {
                oldCurrent.GameManager = null;
                oldCurrent.Status = GameState.Inactive;
            }
            oldCurrent = Current;
            if (Game == null) return;
            Game.GameManager = this;
        }

        public string Make内容概要()
        {
            return this.DistinctJoin<Game>(g => g.Info.ProblemTitle);
        }
    }

    public class AnswerManager : GameManagerBase
    {
        string BackupSgf;
        BoardNextPromptType BackupNextPrompt;
        BoardSequenceType BackupSequence;

        public AnswerManager(string sgfText)
            : base(sgfText)
        {
        }
        
        public void Set答题结果(bool correct, bool is使用落子指示答案)//AnswerManager SetAnswerResult
        {
            if (correct)
            {
                // A correct answer is "A"; a wrong one is "0:" followed by a comma list of points.
                Game.AnswerFlags = "A";
                return;
            }
            string s = null;
            // The move sequence is listed only with move-indication answers and a current node
            // past the root. The single FORBID point follows, e.g. "0:a,b,f"; with neither, the
            // flags are just "0:".
            if (is使用落子指示答案 && !Game.Current.IsRoot)
            {
                foreach (GameNode gn in Game.GetSequenceNodes(Game.Root, Game.Current))
                    Gbl.AddMsgSeperateComma(ref s, gn.Xy.ToString());
            }
            {
                XY storeXy = Get非法着手错误位置();
                if (!storeXy.IsPass) Gbl.AddMsgSeperateComma(ref s, storeXy.ToString());
                Game.AnswerFlags = "0:" + s;
            }
        }
        //使用非法着手手数标记标注错误点的情况
        public XY Get非法着手错误位置()
        {
            IEnumerable<MarkItem> isForbid = Game.Current.Marks["FORBID"];
            // Zero or several FORBID marks give Pass, so no point is added.
            if (isForbid.Count() != 1) return XY.Pass;
            return isForbid.First().Xy;
        }

        protected void BackupGame(Game game)
        {
            BackupNextPrompt = game.BoardNextPrompt;
            BackupSequence = game.BoardSequence;
            // BackupSgf also acts as the flag that allows one restore; it is cleared after
            // restoring.
            BackupSgf = game.SgfText;
            //状态为停止时才会还原
            game.MainStatusChanged += state =>
            {
                if (BackupSgf != null && state == GameMainState.Stop)
                {
                    RestoreGame(game);
                    BackupSgf = null;
                }
            };
        }
        public void RestoreGame(Game game)
        {
            // The game moves to its beginning before the sequence, prompt and SGF are put back.
            game.MoveToBegin();
            game.BoardSequence = BackupSequence;
            game.BoardNextPrompt = BackupNextPrompt;
            SgfHelper.InitializeGame(game, BackupSgf);
        }
        /// <summary>
        /// 此处的AnswerManager以Game对象为单位构成,此函数的作用是开始做题
        /// </summary>
        protected override void OnCurrentChanged()
        {
            base.OnCurrentChanged();
            if (Game == null) return;
            Game.BoardNextPrompt = BoardNextPromptType.不提示;
            Game.根据题目等级设置做题时的BoardSequence();
            BackupGame(Game);
            // Every item receives the game before the status is set and before the Reset and
            // Initialize events are raised.
            foreach (ISetGame item in Items) item.SetGame(Game);
            Game.Status = GameState.Browse_DoingProblem;//在做题状态
            Game.RaiseListChanged(ListChangedType.Reset, null, false);
            Game.RaiseCurrentChanged(CurrentChangedType.Initialize, null);
        }
    }
}
