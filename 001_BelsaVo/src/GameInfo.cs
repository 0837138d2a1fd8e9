/*
 * Holds a game's player setup and its text metadata. The color helpers read PlayerSetting on every
 * call and map each setup to the side played by humans, the computer or the network. The metadata
 * setters turn an empty string into null, so an unset value and a blank value read back the same
 * way.
 */
using System;
using System.Windows.Forms;

using BelsaVo.Wq.Wd;

namespace BelsaVo
{
    /// <summary>
    /// Only subclasses can create this, through the protected constructor. It adds the player setup
    /// and the descriptive fields on top of GameInfoBase.
    /// </summary>
    public abstract class GameInfoDuiYiBase : GameInfoBase
    {
        /// <summary>
        /// This is a public field that nothing caches. Changing it changes every helper property
        /// below on its next read.
        /// </summary>
        public PlayerSettingType PlayerSetting;

        #region 棋局相关属性时的辅助属性
        /// <summary>
        /// This checks the text of the enum member's name, not its value. For example, 电脑对网络 gives
        /// true. If a member is renamed, the result changes.
        /// </summary>
        public bool HasComputerPlayer
        {
            get { return this.PlayerSetting.ToString().Contains("电脑"); }
        }

        /// <summary>
        /// This works the same way as HasComputerPlayer, but looks for "网络" in the member name. For
        /// example, 玩家对网络 gives true.
        /// </summary>
        public bool HasNetPlayer
        {
            get { return this.PlayerSetting.ToString().Contains("网络"); }
        }

        /// <summary>
        /// The side named first maps to 黑 and the side named second maps to 白. For example, 玩家对电脑
        /// gives 黑. Setups with no human side, such as 电脑对电脑, fall to None.
        /// </summary>
        public ColorType HumanPlay
        {
            get
            {
                switch (this.PlayerSetting)
                {
                    case PlayerSettingType.玩家对玩家:
                        return ColorType.Both;
                    case PlayerSettingType.玩家对电脑:
                    case PlayerSettingType.玩家对网络:
                        return ColorType.黑;
                    case PlayerSettingType.电脑对玩家:
                    case PlayerSettingType.网络对玩家:
                        return ColorType.白;
                    default:
                        return ColorType.None;
                }
            }
        }

        /// <summary>
        /// This uses the same first-side-is-黑 mapping as HumanPlay, but for the computer side. For
        /// example, 网络对电脑 gives 白.
        /// </summary>
        public ColorType ComputerPlay
        {
            get
            {
                switch (this.PlayerSetting)
                {
                    case PlayerSettingType.电脑对电脑:
                        return ColorType.Both;
                    case PlayerSettingType.电脑对玩家:
                    case PlayerSettingType.电脑对网络:
                        return ColorType.黑;
                    case PlayerSettingType.玩家对电脑:
                    case PlayerSettingType.网络对电脑:
                        return ColorType.白;
                    default:
                        return ColorType.None;
                }
            }
        }

        /// <summary>
        /// This is the network counterpart of HumanPlay. For example, 网络对玩家 gives 黑, and 玩家对电脑
        /// gives None.
        /// </summary>
        public ColorType NetPlay
        {
            get
            {
                switch (this.PlayerSetting)
                {
                    case PlayerSettingType.网络对网络:
                        return ColorType.Both;
                    case PlayerSettingType.网络对玩家:
                    case PlayerSettingType.网络对电脑:
                        return ColorType.黑;
                    case PlayerSettingType.玩家对网络:
                    case PlayerSettingType.电脑对网络:
                        return ColorType.白;
                    default:
                        return ColorType.None;
                }
            }
        }
        #endregion

        #region 棋局相关属性
        private string gameName;
        public string GameName
        {
            get { return this.gameName; }
            // An empty string is stored as null, and a null value stays null. Every metadata
            // setter below follows the same rule.
            set { this.gameName = value == "" ? null : value; }
        }

        private string gameComment;
        public string GameComment
        {
            get { return this.gameComment; }
            set { this.gameComment = value == "" ? null : value; }
        }

        private string date;
        public string Date
        {
            get { return date; }
            set { date = value == "" ? null : value; }
        }

        private string user;
        public string User
        {
            get { return user; }
            set { user = value == "" ? null : value; }
        }

        private string event_;
        public string Event
        {
            get { return event_; }
            set { event_ = value == "" ? null : value; }
        }

        public string EventAndRound
        {
            // This is null whenever Event is null, even if Round is set. For example, Event "X"
            // with Round "3" gives "X(3)", and with Round null it gives "X", because adding null
            // adds nothing.
            get { return Event == null ? null : Event + (this.Round == null ? null : "(" + this.Round + ")"); }
        }

        private string place;
        public string Place
        {
            get { return place; }
            set { place = value == "" ? null : value; }
        }

        private string round;
        public string Round
        {
            get { return round; }
            set { round = value == "" ? null : value; }
        }

        private string source;
        public string Source
        {
            get { return source; }
            set { source = value == "" ? null : value; }
        }

        private string analysis;
        public string Analysis
        {
            get { return analysis; }
            set { analysis = value == "" ? null : value; }
        }

        private string recorder;
        public string Recorder
        {
            get { return recorder; }
            set { recorder = value == "" ? null : value; }
        }

        private string copywrite;
        public string Copywrite
        {
            get { return copywrite; }
            set { copywrite = value == "" ? null : value; }
        }
        #endregion

        protected GameInfoDuiYiBase()
        {
        }
    }
}
