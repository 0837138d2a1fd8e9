/*
 * Runs the game clock and the prisoner counts for whichever Game was last passed to SetGame.
 * SetGame parses the game's time limit into two ProcessingTime clocks, resets the prisoner counts
 * and subscribes to the game's status and current-node events. While the game is Playing, a
 * one-second WinForms timer steps the clock of Game.NextColor, reports each tick, and forwards
 * every non-normal TimerEvent, stopping once time runs out. Stepping forward or back through moves
 * adds or removes captured stones. Most message members read Game or the clocks, so they need
 * SetGame to have run with a parseable time limit.
 */
using System;
using System.Collections.Generic;

namespace BelsaVo.Wq.Wd
{
    public class GameProcessingInfo : ISetGame, IDisposable
    {
        /// <summary>
        /// Adds countdown stepping and byoyomi text on top of the raw remaining-time fields.
        /// </summary>
        private class ProcessingTime : ProcessingTimeData
        {
            /// <summary>
            /// Keeps the configured period length, because BjojomiLeftSecond counts down and must
            /// be refilled from this value when a new period starts.
            /// </summary>
            readonly int OriginalBjojomi;

            public ProcessingTime(int mainInMinute, int bjojomi, int bjojomiTimes)
                : base(mainInMinute, bjojomi, bjojomiTimes)
            {
                OriginalBjojomi = bjojomi;
            }

            /// <summary>
            /// For example, with 3 periods left and 30 seconds gives "3次30秒". With one period left
            /// and a full 30 seconds it gives "1次30秒", and once that period is partly used, for
            /// example at 25 seconds, it gives "最后25秒".
            /// </summary>
            public string BjojomiMessage
            {
                get
                {
                    if (this.BjojomiLeftTimes == 0) return "没有读秒";
                    if (this.BjojomiLeftTimes > 1)
                    {
                        return this.BjojomiLeftTimes.ToString() + "次" + this.BjojomiLeftSecond + "秒";
                    }
                    else
                    {
                        return (this.BjojomiLeftSecond == this.OriginalBjojomi ? "1次" : "最后")
                            + this.BjojomiLeftSecond.ToString() + "秒";
                    }
                }
            }

            /// <summary>
            /// Advances one second, using main time first and then the current period. It returns
            /// an event code by adding an offset to the base enum value. For example, with no
            /// periods, main time going from 11 to 10 returns 40 (最后10秒), and going from 2 to 1
            /// returns 49. While periods remain, main time stays 正常 until it hits 0, which returns
            /// 开始读秒.
            /// </summary>
            public TimerEvent Step1Second()
            {
                if (MainLeftSecond > 11)
                {
                    MainLeftSecond -= 1;
                    return TimerEvent.正常;
                }
                if (MainLeftSecond > 1)
                {
                    MainLeftSecond -= 1;
                    if (this.BjojomiLeftTimes > 0)
                    {
                        return TimerEvent.正常;
                    }
                    else
                    {
                        // This is reached only when there are no periods, so the last ten seconds
                        // of main time are the final warning.
                        return TimerEvent.最后10秒 + (10 - MainLeftSecond);
                    }
                }
                if (MainLeftSecond == 1)
                {
                    MainLeftSecond -= 1;

                    if (this.BjojomiLeftTimes > 0)
                    {
                        return TimerEvent.开始读秒;
                    }
                    else
                    {
                        return TimerEvent.已经超时;
                    }
                }

                // From here on, main time is 0 and the current period counts down. If a period
                // goes from 11 to 10 with more than one period left, it returns 20 (读秒10). In the
                // last period it uses the 40-range instead.
                if (BjojomiLeftSecond > 11)
                {
                    BjojomiLeftSecond -= 1;
                    return TimerEvent.正常;
                }
                if (BjojomiLeftSecond > 1)
                {
                    BjojomiLeftSecond -= 1;
                    if (this.BjojomiLeftTimes > 1)
                    {
                        return TimerEvent.读秒10 + (10 - BjojomiLeftSecond);
                    }
                    else
                    {
                        return TimerEvent.最后10秒 + (10 - BjojomiLeftSecond);
                    }
                }
                if (BjojomiLeftSecond == 1)
                {
                    BjojomiLeftSecond -= 1;
                    if (this.BjojomiLeftTimes == 1) return TimerEvent.已经超时;

                    // 进入新一轮读秒
                    this.BjojomiLeftTimes -= 1;
                    // The tick that starts the new period already uses one of its seconds, hence
                    // the minus one. For example, a period of 30 restarts at 29.
                    this.BjojomiLeftSecond = this.OriginalBjojomi - 1;
                    if (this.BjojomiLeftTimes > 5) return TimerEvent.正常;
                    // For example, 5 periods left gives 2 (还剩5次读秒), and 1 period left gives 6
                    // (最后一次读秒). With more than 5 periods left, the rollover is silent.
                    return TimerEvent.还剩5次读秒 + (5 - this.BjojomiLeftTimes);
                }
                // This is reached only when both main time and the period seconds are already 0.
                return TimerEvent.正常;
            }

            /// <summary>
            /// This is true once main time is used up, meaning the player is in byoyomi.
            /// </summary>
            public bool 正在读秒
            {
                get { return this.MainLeftSecond == 0; }
            }

            public override string ToString()
            {
                return this.FullMessage;
            }
        }
        /// <summary>
        /// 数值范围：40-49表示最后10-1秒，20-29表示读通常读秒的10-1秒，2-6表示还剩5-1次读秒，其他值都无特殊意思。
        /// </summary>
        public enum TimerEvent
        {
            正常 = 0,

            开始读秒 = 1,

            还剩5次读秒 = 2,

            还剩4次读秒 = 3,

            还剩3次读秒 = 4,

            还剩2次读秒 = 5,

            最后一次读秒 = 6,

            读秒10 = 20,

            读秒9 = 21,

            读秒8 = 22,

            读秒7 = 23,

            读秒6 = 24,

            读秒5 = 25,

            读秒4 = 26,

            读秒3 = 27,

            读秒2 = 28,

            读秒1 = 29,

            最后10秒 = 40,

            最后9秒 = 41,

            最后8秒 = 42,

            最后7秒 = 43,

            最后6秒 = 44,

            最后5秒 = 45,

            最后4秒 = 46,

            最后3秒 = 47,

            最后2秒 = 48,

            最后1秒 = 49,

            /// <summary>
            /// When this is returned, Timer_Tick stops the timer. Step1Second builds codes by
            /// arithmetic on 40, 20 and 2, so those ranges must stay contiguous.
            /// </summary>
            已经超时 = 50,
        }

        /// <summary>
        /// This is null until SetGame receives a game. NextColor-based members dereference it
        /// without a check.
        /// </summary>
        private Game Game;

        /// <summary>
        /// BlackTime and WhiteTime are both null when the game's time limit is missing or fails to
        /// parse.
        /// </summary>
        private ProcessingTime BlackTime;

        private ProcessingTime WhiteTime;

        /// <summary>
        /// A WinForms timer raises Tick through the message loop of the UI thread. The constructor
        /// sets it to a 1000 ms interval and starts it only through Game_StatusChanged.
        /// </summary>
        private readonly System.Windows.Forms.Timer Timer;

        private Action prisonerChangedHandler;

        private Action<ColorType> timeChangedHandler;

        private Action<TimerEvent> timerEventHandler;

        public event Action ValueChanged提子信息
        {
            add
            {
                // This is a lock-free add. It builds the combined delegate and swaps it in only if
                // the field still holds the value just read, and retries otherwise. The other two
                // events use the same loop.
                for (; ; )
                {
                    Action oldv = prisonerChangedHandler;
                    var newv = (Action)Delegate.Combine(oldv, value);
                    if (System.Threading.Interlocked.CompareExchange(ref prisonerChangedHandler, newv, oldv) == oldv)
                        return;
                }
            }
            remove
            {
                for (; ; )
                {
                    Action oldv = prisonerChangedHandler;
                    var newv = (Action)Delegate.Remove(oldv, value);
                    if (System.Threading.Interlocked.CompareExchange(ref prisonerChangedHandler, newv, oldv) == oldv)
                        return;
                }
            }
        }

        /// <summary>
        /// Subscribers receive the color whose clock changed.
        /// </summary>
        public event Action<ColorType> ValueChanged用时信息
        {
            add
            {
                for (; ; )
                {
                    Action<ColorType> oldv = timeChangedHandler;
                    var newv = (Action<ColorType>)Delegate.Combine(oldv, value);
                    if (System.Threading.Interlocked.CompareExchange(ref timeChangedHandler, newv, oldv) == oldv)
                        return;
                }
            }
            remove
            {
                for (; ; )
                {
                    Action<ColorType> oldv = timeChangedHandler;
                    var newv = (Action<ColorType>)Delegate.Remove(oldv, value);
                    if (System.Threading.Interlocked.CompareExchange(ref timeChangedHandler, newv, oldv) == oldv)
                        return;
                }
            }
        }

        /// <summary>
        /// Receives every non-正常 code from a timer tick, including 已经超时.
        /// </summary>
        public event Action<TimerEvent> TimerEventOccupied
        {
            add
            {
                for (; ; )
                {
                    Action<TimerEvent> oldv = timerEventHandler;
                    var newv = (Action<TimerEvent>)Delegate.Combine(oldv, value);
                    if (System.Threading.Interlocked.CompareExchange(ref timerEventHandler, newv, oldv) == oldv)
                        return;
                }
            }
            remove
            {
                for (; ; )
                {
                    Action<TimerEvent> oldv = timerEventHandler;
                    var newv = (Action<TimerEvent>)Delegate.Remove(oldv, value);
                    if (System.Threading.Interlocked.CompareExchange(ref timerEventHandler, newv, oldv) == oldv)
                        return;
                }
            }
        }

        public virtual void OnValueChanged提子信息()
        {
            if (prisonerChangedHandler != null) prisonerChangedHandler();
        }

        public virtual void OnValueChanged用时信息(ColorType who)
        {
            if (timeChangedHandler != null) timeChangedHandler(who);
        }

        #region 简化接口
        /// <summary>
        /// 黑棋被提子数量
        /// </summary>
        public int BlackPrisoner { get; private set; }

        /// <summary>
        /// 白棋被提子数量
        /// </summary>
        public int WhitePrisoner { get; private set; }

        /// <summary>
        /// 总用时，单位为分钟
        /// </summary>
        private int Main { get; set; }

        /// <summary>
        /// 读秒用时，单位为秒
        /// </summary>
        private int Bjojomi { get; set; }

        /// <summary>
        /// 读秒次数
        /// </summary>
        private int BjojomiTimes { get; set; }

        /// <summary>
        /// 黑棋用时状态信息
        /// </summary>
        public string BlackTimeMessage
        {
            // The getter returns null when there is no clock. The setter parses a
            // FullMessage-style string into the existing clock, so BlackTime must not be null, and
            // then reports a change for 黑.
            get { return BlackTime == null ? null : BlackTime.FullMessage; }
            set
            {
                BlackTime.Parse(value);
                this.OnValueChanged用时信息(ColorType.黑);
            }
        }

        /// <summary>
        /// 白棋用时状态信息
        /// </summary>
        public string WhiteTimeMessage
        {
            // This mirrors BlackTimeMessage for the white clock and reports a change for 白.
            get { return WhiteTime == null ? null : WhiteTime.FullMessage; }
            set
            {
                WhiteTime.Parse(value);
                this.OnValueChanged用时信息(ColorType.白);
            }
        }

        public string NextPlayerTimeMessage
        {
            // This selects the clock of the side to move. Any NextColor other than 黑 selects
            // white.
            get { return this.Game.NextColor == ColorType.黑 ? this.BlackTimeMessage : this.WhiteTimeMessage; }
            set
            {
                if (this.Game.NextColor == ColorType.黑)
                {
                    this.BlackTimeMessage = value;
                }
                else
                {
                    this.WhiteTimeMessage = value;
                }
            }
        }

        public string OpponentPlayerTimeMessage
        {
            // This gives the side not to move. NextColor 白 selects black, and anything else
            // selects white.
            get { return this.Game.NextColor == ColorType.白 ? this.BlackTimeMessage : this.WhiteTimeMessage; }
            set
            {
                if (this.Game.NextColor == ColorType.黑)
                {
                    this.WhiteTimeMessage = value;
                }
                else
                {
                    this.BlackTimeMessage = value;
                }
            }
        }

        /// <summary>
        /// The main-time and byoyomi text getters dereference the clocks without a null check, so
        /// they need a parsed time limit.
        /// </summary>
        public string BlackMainTimeMessage { get { return BlackTime.MainMessage; } }

        public string WhiteMainTimeMessage { get { return WhiteTime.MainMessage; } }

        public string NextPlayerMainTimeMessage { get { return this.Game.NextColor == ColorType.黑 ? this.BlackMainTimeMessage : this.WhiteMainTimeMessage; } }

        public string OpponentMainTimeMessage { get { return this.Game.NextColor == ColorType.白 ? this.BlackMainTimeMessage : this.WhiteMainTimeMessage; } }

        public string GetMainTimeMessage(ColorType who)
        {
            return who == ColorType.黑 ? this.BlackMainTimeMessage : this.WhiteMainTimeMessage;
        }

        public string GetTimeMessage(ColorType who)
        {
            return who == ColorType.黑 ? this.BlackTimeMessage : this.WhiteTimeMessage;
        }

        public string BlackBjojomiTimeMessage { get { return BlackTime.BjojomiMessage; } }

        public string WhiteBjojomiTimeMessage { get { return WhiteTime.BjojomiMessage; } }

        public string NextPlayerBjojomiTimeMessage { get { return this.Game.NextColor == ColorType.黑 ? this.BlackBjojomiTimeMessage : this.WhiteBjojomiTimeMessage; } }

        public string OpponentBjojomiTimeMessage { get { return this.Game.NextColor == ColorType.白 ? this.BlackBjojomiTimeMessage : this.WhiteBjojomiTimeMessage; } }

        public string GetBjojomiTimeMessage(ColorType who)
        {
            return who == ColorType.黑 ? this.BlackBjojomiTimeMessage : this.WhiteBjojomiTimeMessage;
        }

        #endregion

        /// <summary>
        /// A Main value of -1 marks that no time limit has been parsed, and ToString relies on
        /// this. The timer is created stopped.
        /// </summary>
        internal GameProcessingInfo()
        {
            Main = -1;

            this.Timer = new System.Windows.Forms.Timer();
            this.Timer.Interval = 1000;
            this.Timer.Tick += new EventHandler(Timer_Tick);
        }

        /// <summary>
        /// When play resumes, a player who is already in byoyomi gets the full period back, and the
        /// UI is told the time changed.
        /// </summary>
        void 正在读秒时恢复读秒时间()
        {
            var time = GetProcessingTime(this.Game.NextColor);
            if (!time.正在读秒) return;            

            time.BjojomiLeftSecond = this.Bjojomi;
            this.OnValueChanged用时信息(this.Game.NextColor);
        }

        /// <summary>
        /// Steps only the clock of the side to move. It reports the time change on every tick, but
        /// forwards an event only when it is not 正常. On a timeout, the timer is stopped before
        /// subscribers hear of it.
        /// </summary>
        void Timer_Tick(object sender, EventArgs e)
        {
            var time = GetProcessingTime(this.Game.NextColor);
            var used = time.Step1Second();
            this.OnValueChanged用时信息(this.Game.NextColor);
            if (used == TimerEvent.正常) return;
            if (used == TimerEvent.已经超时)
            {
                this.Timer.Stop();
            }
            OnTimerEventOccupied(used);
        }

        public void OnTimerEventOccupied(TimerEvent ev)
        {
            if (this.timerEventHandler != null) timerEventHandler(ev);
        }

        private ProcessingTime GetProcessingTime(ColorType who)
        {
           return who == ColorType.黑 ? BlackTime : WhiteTime;
        }

        #region ISetGame 成员

        /// <summary>
        /// Detaches from the previous game first so its events no longer reach this object. It then
        /// stops the timer. A null game just detaches, leaving the counts and clocks unchanged.
        /// </summary>
        public void SetGame(Game game)
        {
            if (this.Game != null)
            {
                this.Game.StatusChanged -= new Action<GameState>(Game_StatusChanged);
                this.Game.CurrentChanged -= new Action<CurrentChangedType, GameNode, GameNode>(Game_CurrentChanged);
            }
            this.Game = game;
            Timer.Stop();
            if (this.Game == null) return;

            // For example, a TimeLimit of "60,30/3" gives each side a clock of 3600 seconds,
            // 30-second periods and 3 periods.
            if (Parse(this.Game.Info.TimeLimit))
            {
                BlackTime = new ProcessingTime(Main, Bjojomi, BjojomiTimes);
                WhiteTime = new ProcessingTime(Main, Bjojomi, BjojomiTimes);
            }
            else
            {
                BlackTime = WhiteTime = null;
            }

            this.BlackPrisoner = this.WhitePrisoner = 0;
                        
            // Handlers are added on every call; those on the previous game are removed above.
            this.Game.StatusChanged += new Action<GameState>(Game_StatusChanged);
            this.Game.CurrentChanged += new Action<CurrentChangedType, GameNode, GameNode>(Game_CurrentChanged);
        }

        /// <summary>
        /// Every status change stops the timer. It restarts, with a fresh one-second interval, only
        /// when clocks exist and the game's main status is Playing.
        /// </summary>
        void Game_StatusChanged(GameState mode)
        {
            this.Timer.Stop();
            var use = this.BlackTime != null && this.Game.MainStatus == GameMainState.Playing;
            if (use)
            {
                this.Timer.Start();
                this.正在读秒时恢复读秒时间();
            }
        }

        /// <summary>
        /// MoveNext adds the captures of the node now current, and MovePrev removes those of the
        /// node just left. This keeps the counts matched to the position. Other change types leave
        /// the counts alone.
        /// </summary>
        void Game_CurrentChanged(CurrentChangedType type, GameNode old, GameNode curr)
        {
            if (type == CurrentChangedType.MoveNext)
            {
                if (curr.IsStandard && curr.Move.HasPrisoner)
                {
                    this.ChangePrisoner(curr.Move);
                }
            }
            else if (type == CurrentChangedType.MovePrev)
            {
                if (old.IsStandard && old.Move.HasPrisoner)
                {
                    this.UnChangePrisoner(old.Move);
                }
            }
        }

        /// <summary>
        /// The captured count is added under the color of the move's St, and then subscribers are
        /// notified.
        /// </summary>
        void ChangePrisoner(Move r)
        {
            var num = r.Prisoners.Count;
            if (r.St == ST.Black)
            {
                this.BlackPrisoner += num;
            }
            else
            {
                this.WhitePrisoner += num;
            }
            if (prisonerChangedHandler != null) prisonerChangedHandler();
        }

        void UnChangePrisoner(Move r)
        {
            var num = r.Prisoners.Count;
            // A move with no captures changes nothing, so no notification is sent.
            if (num == 0) return;
            if (r.St == ST.Black)
            {
                this.BlackPrisoner -= num;
            }
            else
            {
                this.WhitePrisoner -= num;
            }
            if (prisonerChangedHandler != null) prisonerChangedHandler();
        }
        #endregion



        /// <summary>
        /// Reads "main,bjojomi/times", with main in minutes. For example, "60,30/3" gives 60, 30
        /// and 3, "60" gives only Main, and "60,30" leaves BjojomiTimes at 0. The values are reset
        /// first, so a string that is empty or has a bad first part leaves Main at -1. A bad later
        /// part returns false after Main has already been set.
        /// </summary>
        private bool Parse(string stdTimeLimit)
        {
            Main = -1;
            Bjojomi = 0;
            BjojomiTimes = 0;
            if (string.IsNullOrEmpty(stdTimeLimit)) return false;
            int minutes;
            string[] parts = stdTimeLimit.Split(',');
            if (!int.TryParse(parts[0], out minutes)) return false;
            this.Main = minutes;
            if (parts.Length == 1) return true;

            string[] parts2 = parts[1].Split('/');
            if (!int.TryParse(parts2[0], out minutes)) return false;

            this.Bjojomi = minutes;
            if (parts2.Length < 2) return true;

            if (!int.TryParse(parts2[1], out minutes)) return false;
            this.BjojomiTimes = minutes;
            return true;
        }

        /// <summary>
        /// 用于调试的时候打印信息。
        /// </summary>
        public override string ToString()
        {
            // Clock details are added only after a time limit has been parsed, which is when Main
            // is 0 or more.
            string str = "提子数(黑" + BlackPrisoner + ",白" + WhitePrisoner + ")";
            if (this.Main >= 0)
            {
                str = str + ",TM[" + this.Main + ","
                    + (this.Bjojomi == 0 ? "没有读秒" : this.Bjojomi.ToString() + "/" + this.BjojomiTimes) + "]";
                str = str + ",黑(" + this.BlackTime + "),白(" + this.WhiteTime + ")";
            }
            return str;
        }

        #region IDisposable 成员

        /// <summary>
        /// Releases the WinForms timer. Game subscriptions are removed only by SetGame.
        /// </summary>
        public void Dispose()
        {
            this.Timer.Dispose();
        }

        #endregion

    }
}
