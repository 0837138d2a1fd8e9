/*
 * Holds game-level metadata shared by game info classes. The constructor sizes the board from the
 * current project setting in DzData.项目, and ProblemType decides whether the record is a plain
 * record, courseware, a review or a problem.
 */
using System;
using System.Windows.Forms;

namespace BelsaVo
{
    public abstract class GameInfoBase
    {
        public GameInfoBase()
        {
            // Go sets only Size (19) and leaves SizeY at 0. Chinese chess gets 9 by 10 and chess
            // gets 8 by 8, and any other project value throws.
            switch (DzData.项目)
            {
                case "围棋":
                    Size = 19;
                    return;
                case "象棋":
                    Size = 9;
                    SizeY = 10;
                    return;
                case "国象":
                    Size = 8;
                    SizeY = 8;
                    return;
            }
            throw Gbl.Exception();
        }

        public int Size;    // 围棋时=19
        public int SizeY;   // used by Xq: Size9 * SizeY10

        /// <summary>
        /// Independent of DzData.项目; GameType maps 围棋 and 象棋 to names and everything else to Chess.
        /// </summary>
        string gameTypeChn = "围棋";

        public string GameType {
            get
            {
                if (gameTypeChn == "围棋") return "Go";
                if (gameTypeChn == "象棋") return "XiangQi";
                return "Chess";
            }
        }
        public string GameTypeChn {
            get { return gameTypeChn; }
            set {
                gameTypeChn = value;
            }
        }

        string problemType;
        public string ProblemType
        {
            get
            {
                return problemType;
            }
            set
            {
                // Empty input is stored as null, so an empty type counts as 棋谱 just like an unset
                // one, and 题目 is any other non-null type.
                problemType = value == "" ? null : value;
            }
        }

        public bool Is课件 { get { return ProblemType == "课件"; } }
        public bool Is复盘 { get { return ProblemType == "复盘"; } }
        public bool Is棋谱 { get { return ProblemType == null; } }
        public bool Is题目 { get { return !Is棋谱 && !Is课件 && !Is复盘; } }

        public string FEN { get; set; }

        public string Application = "BelsaVo:SgfParser.V2";
        public int FileFormat = 4;
    }
}
