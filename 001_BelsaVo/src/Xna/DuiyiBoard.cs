/*
 * A playable board whose stones come from the assigned Game. Clicks on intersections are checked
 * against the rules, and legal ones are passed as a Move to the callback for the side to move.
 * Illegal ones are announced by speech and briefly marked. While the pointer is over the board,
 * the cursor shape reflects the game state and whose turn it is. Sounds for new moves are played
 * from the game's list-changed event.
 */
using System;

using BelsaVo.Wq;
using BelsaVo.Wq.Wd;

namespace BelsaVo.Xna
{
    // 此棋盘含数据，可以下子；模型和算法在别处，子弹化，开启事件

    public class DuiYiBoard : BoardBase, ISetGame, IHumanPlayerContainer
    {
        /// <summary>
        /// Board reads Game.Board, so SetGame must assign a game before drawing or clicking.
        /// </summary>
        public override Board Board { get { return Game.Board; } }
        Game Game { get { return (Game)base.Game; } }
        PlayManager Gpm { get { return (PlayManager)Game.GameManager; } }

        public Action<Move> MoveGenerated_Black { get; set; }
        public Action<Move> MoveGenerated_White { get; set; }

        public void SetGame(Game game)
        {
            // Setting the same game again changes nothing. A null game is stored, but no
            // initialisation or event subscription follows.
            if (Game == game) return;

            var old = base.Game = game;
            if (old == null) return;

            Initialize(Game.BoardSize);

            Game.ListChanged += GoGame_ListChanged;
            // The territory subscription waits until the game is activated.
            Game.Activated += delegate ()
            {
                Game.GameManager.ComputerAI.Territory.TerritoryChanged += TerritoryInfo_TerritoryChanged;
            };
        }

        public override void Construct(Sprite cntr, PnxElm e)
        {
            base.Construct(cntr, e);

            ClickOnPoint += DuiYiBoard_ClickOnPoint;
        }

        /// <summary>
        /// 1盘面已经改变，2没有下子音效及声音,3广播着手,4此处没有发棋子声音和语音，都是在生成下法后发的
        /// </summary>
        /// <param name="xy"></param>
        public void DuiYiBoard_ClickOnPoint(XY xy)
        {
            // Clicks are ignored while the game is waiting or finished.
            if (Game.MainStatus == GameMainState.Waiting || Game.MainStatus == GameMainState.Finish) return;

            Action<Move> gen = Game.NextColor == ColorType.黑 ? MoveGenerated_Black : MoveGenerated_White;
            // With no callback registered for the side to move, the click is ignored.
            if (gen == null) return;

            // CanPlay's result is false when the move is illegal.
            var error = Game.CanPlay(xy, Game.NextColor);
            if (!error)//不能着手的情况下
            {
                // The spoken reason is "occupied" when the point holds a stone, "rule violation"
                // when it is the ko point, and a general refusal otherwise.
                if (Game.Board[xy] != ST.空)
                    Page.Speak("这个位置不能下子！", null);
                else if (Game.Board.Ko == xy)
                    Page.Speak("这是违反规则的下法！", null);
                else
                    Page.Speak("这里不能走棋！", null);

                // Outside network games, a FORBID mark appears on the point and is removed after 2
                // seconds.
                if (Game.Info.NetPlay == ColorType.None)
                {
                    Game.Current.AddMark("FORBID", xy);
                    Wait(2000, () => { Game.Current.RemoveMark(xy, false); });
                }
                return;
            }

            var mv = new Move(xy, (ST)Game.NextColor);

            // The board itself is not changed here. The callback decides what to do with the move.
            gen(mv);
        }

        public override void Update()
        {
            if (MouseOn)
            {
                if (Game.MainStatus == GameMainState.Finish)
                {
                    Page.Cursor.SetSpecial(CursorType.禁止);
                }
                else if (Game.MainStatus == GameMainState.Edit || Game.MainStatus == GameMainState.Browse)
                {
                    Page.Cursor.SetHand();
                }
                else
                {
                    // During play the cursor shows the mover's stone when a human is to move, and
                    // the forbidden cursor while the other player moves.
                    if (Gpm.NextPlayer.IsHuman)
                    {
                        Page.Cursor.SetSpecial(Gpm.NextPlayer.Color == ColorType.黑 ? CursorType.黑子 : CursorType.白子);
                    }
                    else
                    {
                        Page.Cursor.SetSpecial(CursorType.禁止);
                    }
                }
            }
            base.Update();
        }

        private void GoGame_ListChanged(ListChangedType type, GameNode item)
        {
            // Only newly added standard nodes make a sound.
            if (type == ListChangedType.AddNew && item.IsStandard)
            {
                if (!Game.Info.Is观众)
                {
                    Speak下子声音(item);
                }
                else
                {
                    // Spectators hear a move only when the current node has no following node.
                    if (Game.Current.Next == null)
                    {
                        Speak下子声音(item);
                    }
                }
            }
        }

        private void Speak下子声音(GameNode node)
        {
            // A pass plays the paper sound, and any other move plays the stone sound.
            if (node.Xy.IsPass)
                Page.Snd.Effect.纸碎();
            else
                Page.Snd.Effect.下子();
        }

        public DuiYiBoard() : base(true) { }
    }
}
