/*
 * Runs a live game between two Player objects, each a human, a computer engine or a network side
 * chosen from the game's PlayerSetting. Initialize assigns the players, hands the game to every
 * ISetGame item and subscribes to StatusChanged. Each status change then starts or stops the
 * player whose turn it is. A player reports its move through Player_ThinkingResult, which records
 * the move and toggles the status toward the other colour. Dispose drops the pass handler, stops
 * both players and releases the processing info and engine.
 */
using System;

namespace BelsaVo.Wq.Wd
{
    public class PlayManager : GameManager, IDisposable
    {
        /// <summary>
        /// 对弈双方连续Pass时触发。
        /// </summary>
        public event Action 对弈双方PassOccupied;

        public void Dispose()
        {
            对弈双方PassOccupied = null;
            StopThinking();
            ProcessingInfo.Dispose();
            if (ComputerAI != null) ComputerAI.Dispose();
        }

        public Player Black, White;
        public Player NextPlayer { get { return Game.NextColor == ColorType.黑 ? Black : White; } }
        public void StopThinking() { Black.StopThinking(); White.StopThinking(); }
        public GameProcessingInfo ProcessingInfo { get; private set; }
        public TorraNia.TerritoryService Territory { get { return ComputerAI.Territory; } }
        public IHumanPlayerContainer HumanPlayer { get; private set; }
        public NetPlayer NetPlayer { get; private set; }

        public PlayManager(PageServiceBase page, IHumanPlayerContainer human, NetPlayer net)
            : base(page)
        {
            Page.Add(this);
            HumanPlayer = human;
            NetPlayer = net;
            ProcessingInfo = new GameProcessingInfo();
            AddItem(ProcessingInfo);
            ComputerAI = new TorraNia(Page);
            // The engine goes to the front of Items, so Initialize passes it the game before
            // ProcessingInfo.
            this.Items.Insert(0, ComputerAI);
        }
        public override void Initialize(Game game)
        {
            // Players are set up before Game is assigned, so an unsupported setting throws here
            // and leaves Game as it was.
            InitializePlayerSetting(game);
            Game = game;
            if (Game != null)
            {
                foreach (ISetGame s in Items) s.SetGame(Game);
                Game.StatusChanged += new Action<GameState>(Game_StatusChanged);
            }
            // Time and capture displays are refreshed for both colours even when game is null.
            ProcessingInfo.OnValueChanged用时信息(ColorType.黑);
            ProcessingInfo.OnValueChanged用时信息(ColorType.白);
            ProcessingInfo.OnValueChanged提子信息();
            if (Game != null) Game.RaiseListChanged(ListChangedType.Reset, null, false); // 要先设置ProcessingInfo
            if (Game != null) Game.RaiseCurrentChanged(CurrentChangedType.Initialize, null);
            if (Game != null) Game.MoveToEnd();
        }
        private void InitializePlayerSetting(Game game)
        {
            // Throws for the 默认 setting, or when the setting needs a human or network side for
            // which the constructor received no object.
            if (game.Info.PlayerSetting == PlayerSettingType.默认 || (HumanPlayer == null && game.Info.HumanPlay != ColorType.None) || (NetPlayer == null && game.Info.NetPlay != ColorType.None)) throw Gbl.Exception("未指定或者不支持的对局类型：" + game.Info.PlayerSetting);
            switch (game.Info.PlayerSetting)
            {
                case PlayerSettingType.玩家对玩家:
                    Black = new HumanPlayer(HumanPlayer, ColorType.黑); White = new HumanPlayer(HumanPlayer, ColorType.白);
                    break;
                case PlayerSettingType.玩家对电脑:
                    Black = new HumanPlayer(HumanPlayer, ColorType.黑); White = ComputerAI; White.Color = ColorType.白;
                    break;
                case PlayerSettingType.电脑对玩家:
                    Black = ComputerAI; Black.Color = ColorType.黑; White = new HumanPlayer(HumanPlayer, ColorType.白);
                    break;
                case PlayerSettingType.玩家对网络:
                    Black = new HumanPlayer(HumanPlayer, ColorType.黑); White = NetPlayer; White.Color = ColorType.白;
                    break;
                case PlayerSettingType.网络对玩家:
                    Black = NetPlayer; Black.Color = ColorType.黑; White = new HumanPlayer(HumanPlayer, ColorType.白);
                    break;
                case PlayerSettingType.电脑对电脑:
                    // White gets its own TorraNia, so each side has a separate engine.
                    Black = ComputerAI; Black.Color = ColorType.黑; White = new TorraNia(Page); White.Color = ColorType.白;
                    break;
                case PlayerSettingType.电脑对网络:
                    Black = ComputerAI; Black.Color = ColorType.黑; White = NetPlayer; White.Color = ColorType.白;
                    break;
                case PlayerSettingType.网络对电脑:
                    Black = NetPlayer; Black.Color = ColorType.黑; White = ComputerAI; White.Color = ColorType.白;
                    break;
                case PlayerSettingType.网络对网络:
                    // Both colours share one NetPlayer, and its Color is left as it was.
                    Black = White = NetPlayer; break;
            }
        }
        
        public void 准备下一手()
        {
            Game.Status = (Game.NextColor == ColorType.黑 ? GameState.Playing_Black : GameState.Playing_White);
        }
        private void Game_StatusChanged(GameState status)
        {
            // A finished game stops both players. Otherwise only the Playing main state starts
            // thinking, and any other state does nothing.
            if (Game.IsFinished) StopThinking();
            else if (Game.MainStatus == GameMainState.Playing) StartThinking();
        }
        public void StartThinking()
        {
            // Any status other than Playing_Black hands the turn to White.
            if (Game.Status == GameState.Playing_Black)
                Black.ThinkNext(ColorType.黑, new PlayerDelegate(Player_ThinkingResult));
            else
                White.ThinkNext(ColorType.白, new PlayerDelegate(Player_ThinkingResult));
        }
        public bool CheckCanPlay(XY xy, ColorType bw)
        {
            if (!Game.CanPlay(xy, bw)) { Page.Prompt(SW.走子非法); return false; }
            return true;
        }
        private void Player_ThinkingResult(Player engine, Move result)
        {
            // If the current node already has a continuation, the move goes through
            // 在正常对局流程之后添加标准着手 instead of AddStandardNode.
            if (Game.Current.HasNext) Game.在正常对局流程之后添加标准着手(result.Xy);
            else Game.AddStandardNode(result.Xy);

            // After two passes in a row, with a listener attached, the handler runs and the method
            // returns without toggling the status.
            if (对弈双方PassOccupied != null && Game.IsDoublePass)
            { 对弈双方PassOccupied(); return; }

            // The XOR flips the Playing_SwapPlayerMask bits of Status, which StartThinking reads
            // to pick the side to move.
            Game.Status ^= GameState.Playing_SwapPlayerMask;
        }
        public void 退出对弈()
        {
        }
    }
}
