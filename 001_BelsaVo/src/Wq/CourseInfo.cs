/*
 * Holds the header fields read for a course record, tied to the Course passed to the constructor.
 */
namespace BelsaVo.Wq
{
    /// <summary>
    /// 课件的棋谱信息（GN、DT、PB、PW、RE、MOVECOUNT、AN、SO、PLEVEL）。
    /// </summary>
    public class CourseInfo : GameInfoBase
    {
        public CourseInfo(Course game)
        {
            Game = game;
        }

        public Course Game { get; protected set; }

        public string GameName;
        public string Date;
        public string BlackName;
        public string WhiteName;
        public string Result;
        public string MoveCount;
        public string Analysis;
        public string Source;
        public int Duration;
        /// <summary>
        /// CourseLevel starts as Rank.Unknown; the string fields start null and Duration starts at
        /// 0.
        /// </summary>
        public Rank CourseLevel = Rank.Unknown;
    }
}
