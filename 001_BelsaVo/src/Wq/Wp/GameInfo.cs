/*
 * Adds Go problem details to GameInfoBase for one Game. Level, solution, result texts and title
 * are held here, with empty strings stored as null, while the demand text is read from and written
 * to the game root's comment. Construction runs the base constructor, which throws for an unknown
 * project.
 */
using System.Windows.Forms;

namespace BelsaVo.Wq.Wp
{
    public class GameInfo : GameInfoBase
    {
        public GameInfo(Game game)
        {
            Game = game;
        }

        public Game Game { get; protected set; }

        public Rank ProblemLevel
        {
            get
            {
                return problemLevel;
            }
            set
            {
                problemLevel = value;
            }
        }

        string problemSolution;
        public string ProblemSolution
        {
            get
            {
                return problemSolution;
            }
            set
            {
                problemSolution = value == "" ? null : value;
            }
        }

        string problemResult;
        public string ProblemResult
        {
            get
            {
                return problemResult;
            }
            set
            {
                problemResult = value == "" ? null : value;
            }
        }

        string problemResultText;
        public string ProblemResultText
        {
            get
            {
                return problemResultText;
            }
            set
            {
                problemResultText = value == "" ? null : value;
            }
        }

        string problemTitle;
        public string ProblemTitle
        {
            get
            {
                string s = problemTitle;
                if (s == null)
                {
                    // When no title has been set, only elite-stage levels get the default title,
                    // ProblemType plus 题; all other levels get null.
                    if (!ProblemLevel.Is精英阶段) return null;
                    s = ProblemType + "题";
                }
                return s;
            }
            set
            {
                // Storing null for the default title keeps it derived from the current type. With
                // type 死活, setting 死活题 stores null, and the getter rebuilds it only at an elite
                // level.
                problemTitle = value == "" || value == ProblemType + "题" ? null : value;
            }
        }

        public string ProblemDemand
        {
            get
            {
                // Has no field of its own; the text lives in the root node's comment.
                return Game.Root.Comment;
            }
            set
            {
                Game.Root.SetComment(value);
            }
        }

        public bool Is允许打劫 { get { return ProblemResult.In("KO", "劫", "黑先劫活", "黑先劫杀"); } }

        Rank problemLevel = Rank.Unknown;
        public string ProblemSearchPoints;
        public string ProblemBorderPoints;
        public string Source;

        public override string ToString()
        {
            // The type is always written, even when null. The title goes in front, and the other
            // parts are appended only when set.
            string str = "类型:" + ProblemType;
            if (ProblemTitle != null) str = "标题:" + ProblemTitle + "," + str;
            if (ProblemDemand != null) str += ",要求:" + ProblemDemand;
            if (ProblemSolution != null) str += ",方案:" + ProblemSolution;
            if (ProblemResult != null) str += ",正解:" + ProblemResult;
            if (ProblemResultText != null) str += ",正解文字:" + ProblemResultText;
            return str;
        }
    }
}
