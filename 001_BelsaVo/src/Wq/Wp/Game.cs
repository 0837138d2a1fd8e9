/*
 * Models a go problem on top of GameSequence, adding problem info, answer flags and a manager that
 * decides ReadOnly. Calc有效区域 scans every node's moves, setup stones and marks to choose either the
 * whole board or a corner window of 9 to 13 lines, encoded by the nested EffectiveArea.
 * CreateThumbnailBitmap uses that window to draw the position at the root into a small bitmap.
 * Other methods set the move-number display by problem level and select candidate phrases from
 * Global.xml and WpWords.xml by problem level, root marks and the current node.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

namespace BelsaVo.Wq.Wp
{
    public class Game : GameSequence
    {
        /// <summary>
        /// 在做题模式下指示后继的状况。
        /// null 无后继
        ///  "VarOK" 有一个后继，是一个变化。
        ///  "VarNG" 有一个后继，是一个变化, 是个错误的变化。
        ///  "MainOK" 有一个后继，在主干上，通往做题成功。
        ///  "MainNG" 有一个后继，在主干上，这个变化方向不符合要求。
        ///  "MainNG2" 有一个后继，在主干上，这个变化方向不符合要求。
        ///  其余的字符串，假定为"MainNG"
        /// </summary>
        public string AnswerFlags;

        public GameManagerBase GameManager { get; set; }

        /// <summary>
        /// A game with no manager is read-only.
        /// </summary>
        public override bool ReadOnly
        {
            get { return this.GameManager == null || this.GameManager.ReadOnly; }
        }

        /// <summary>
        /// 知识题
        /// </summary>
        public bool Is知识题
        {
            get
            {
                // True only when the root has no following move, no setup and no marks, and
                // CheckComment returns null for the problem's demand and result text.
                return Root.Next == null && Root.IsSetup == false && Root.HasMark == false 
                    && ExeciseSolutionBase.选择题方案.CheckComment(Info.ProblemDemand, Info.ProblemResult) == null;
            }
        }

        public int Position { get; set; }

        public ResKey Rk { get; set; }

        public new GameInfo Info { get { return (GameInfo)base.Info; } }

        public Game()
            : base()
        {
            // Stores a GameInfo in base.Info, which the hiding Info property depends on when it
            // casts.
            base.Info = new GameInfo(this);
        }

        /// <summary>
        /// 该棋局中的所有落子所占据的范围（有效区域）
        /// 计算出来的有效区域的范围至少是9
        /// </summary>
        public EffectiveArea Calc有效区域()
        {
            if (BoardSize <= 10)
                return EffectiveArea.全盘(BoardSize);
            // x1 and y1 collect the largest coordinates and x2 and y2 the smallest; they start at
            // opposite extremes so that the first item found replaces them.
            int x1 = 1; // bx
            int y1 = 1; // by
            int x2 = BoardSize; // ex
            int y2 = BoardSize; // ey

            foreach (GameNode nd in AllNodes)
            {
                if (nd.IsStandard)
                {
                    if (nd.Xy.x < x2) x2 = nd.Xy.x;
                    if (nd.Xy.x > x1) x1 = nd.Xy.x;
                    if (nd.Xy.y < y2) y2 = nd.Xy.y;
                    if (nd.Xy.y > y1) y1 = nd.Xy.y;
                }
                foreach (SetupMove setup in nd.Setups)
                {
                    if (setup.Xy.x < x2) x2 = setup.Xy.x;
                    if (setup.Xy.x > x1) x1 = setup.Xy.x;
                    if (setup.Xy.y < y2) y2 = setup.Xy.y;
                    if (setup.Xy.y > y1) y1 = setup.Xy.y;
                }
                foreach (MarkItem item in nd.Marks)
                {
                    if (item.Xy.x < x2) x2 = item.Xy.x;
                    if (item.Xy.x > x1) x1 = item.Xy.x;
                    if (item.Xy.y < y2) y2 = item.Xy.y;
                    if (item.Xy.y > y1) y1 = item.Xy.y;
                }
            }
            // Turns the smallest coordinate into a span from the far edge: on 19 lines a smallest
            // x of 2 gives 18. x1 is then the width needed from the left edge and x2 the width
            // needed from the right.
            x2 = BoardSize + 1 - x2;
            y2 = BoardSize + 1 - y2;

            // The shorter span on each axis decides how tightly the content fits into a corner.
            // With nothing placed, x1=1 and x2=1, which ends as a 9-line top-left window.
            int min_x1_x2 = Math.Min(x1, x2);
            int min_y1_y2 = Math.Min(y1, y2);
            // A span over 11 on either axis cannot fit a 13-line window.
            if (min_x1_x2 > 11 || min_y1_y2 > 11)
                return EffectiveArea.全盘(BoardSize);

            // 排除以下情况：
            //  点在9行或9列
            if (Math.Max(min_x1_x2, min_y1_y2) >= BoardSize - 3)
                return EffectiveArea.全盘(BoardSize);

            // 维正：07线最小形式为左上角09,
            if (min_x1_x2 < 7)
                min_x1_x2 = 7;
            if (min_y1_y2 < 7)
                min_y1_y2 = 7;
            // The window side is the span plus two, never less than 9: spans up to 7 give delta 0
            // (9 lines) and 11 gives delta 4 (13 lines). The checks above keep delta within 0..4,
            // which EffectiveArea's enum blocks rely on.
            int deltaFrom9 = Math.Max(min_x1_x2, min_y1_y2) - 7;

            // The side with the smaller span wins, and ties go to left and top. On 19 lines, x
            // from 14 to 17 gives x1=17 and x2=6, so the right side is chosen.
            if (x1 <= x2)
            {
                if (y1 <= y2)
                    return EffectiveArea.左上角(BoardSize, deltaFrom9);
                else
                    return EffectiveArea.左下角(BoardSize, deltaFrom9);
            }
            else
            {
                if (y1 <= y2)
                    return EffectiveArea.右上角(BoardSize, deltaFrom9);
                else
                    return EffectiveArea.右下角(BoardSize, deltaFrom9);
            }
        }

        public Bitmap CreateThumbnailBitmap(int mapSize = 32)
        {
            var ea = Calc有效区域();
            int size = ea.Size;
            Bitmap map = new Bitmap(mapSize, mapSize);
            // Integer cell size plus a centering offset. A 32-pixel map over a 9-line window gives
            // blockSize 3, otherSize 2 and ee 29; over 19 lines it gives blockSize 1, otherSize 6
            // and ee 25.
            int blockSize = mapSize / size;
            int otherSize = (mapSize - blockSize * size) / 2;
            int ee = otherSize + size * blockSize;
            int stoneSize = blockSize;

            int left = 1, right = BoardSize, top = 1, bottom = BoardSize;
            // If Current is elsewhere, it rewinds with change notifications off before Board is
            // read, and afterwards returns to the same node and turns notifications back on.
            GameNode start = Current;
            if (!start.IsRoot)
            {
                this.ShouldRaiseCurrentChanged = false;
                this.MoveToBegin();
            }

            using (var g = Graphics.FromImage(map))
            {
                Brush boardColor = new SolidBrush(Color.FromArgb(240, 200, 150));
                g.FillRectangle(boardColor, otherSize, otherSize, size * blockSize, size * blockSize);
                if (ea.Is全盘)
                {
                    g.DrawRectangle(Pens.DarkRed, otherSize, otherSize, ee - otherSize - 1, ee - otherSize - 1);
                }
                else
                {
                    // A corner draws only the two edges lying on the real board edge. left, top,
                    // right and bottom pick the board cells shown, so a 9-line top-right window on
                    // 19 lines reads columns 11..19.
                    if (ea.Is左上角)
                    {
                        right = size; bottom = size;
                        g.DrawLines(Pens.DarkRed, new[] { new Point(otherSize, ee), new Point(otherSize, otherSize), new Point(ee, otherSize) });
                    }
                    else if (ea.Is右上角)
                    {
                        left = BoardSize - size + 1; bottom = size;
                        g.DrawLines(Pens.DarkRed, new[] { new Point(otherSize, otherSize), new Point(ee, otherSize), new Point(ee, ee) });
                    }
                    else if (ea.Is左下角)
                    {
                        right = size;
                        top = BoardSize - size + 1;
                        g.DrawLines(Pens.DarkRed, new[] { new Point(otherSize, otherSize), new Point(otherSize, ee), new Point(ee, ee) });
                    }
                    else
                    {
                        left = BoardSize - size + 1; top = BoardSize - size + 1;
                        g.DrawLines(Pens.DarkRed, new[] { new Point(otherSize, ee), new Point(ee, ee), new Point(ee, otherSize) });
                    }
                }
                for (int y = top; y <= bottom; y++)
                {
                    for (int x = left; x <= right; x++)
                    {
                        ST st = this.Board[x, y];
                        if (st.IsEmpty)
                            continue;
                        Brush color = st.IsBlack ? Brushes.Black : Brushes.White;
                        // Cells of 3 pixels or less are filled as squares and larger ones as
                        // circles.
                        if (stoneSize > 3)
                            g.FillEllipse(color, otherSize + (x - left) * blockSize, otherSize + (y - top) * blockSize, stoneSize, stoneSize);
                        else
                            g.FillRectangle(color, otherSize + (x - left) * blockSize, otherSize + (y - top) * blockSize, stoneSize, stoneSize);
                    }
                }
            }
            if (!start.IsRoot)
            {
                this.MoveCurrentTo(start);
                this.ShouldRaiseCurrentChanged = true;
            }
            return map;
        }

        /// <summary>
        /// Elite-stage problems show the order of all stones, problems past the beginner stage
        /// number the last move, and the rest mark the last move with an emoticon.
        /// </summary>
        public void 根据题目等级设置做题时的BoardSequence()
        {
            var rank = Info.ProblemLevel;
            if (rank.Is精英阶段)
            {
                this.BoardSequence = BoardSequenceType.显示所有棋子顺序WP;
            }
            else if (Info.ProblemLevel.Is越过入门阶段后)
            {
                this.BoardSequence = BoardSequenceType.使用数字指示最后一手;
            }
            else
            {
                this.BoardSequence = BoardSequenceType.使用表情指示最后一手;
            }
        }

        public IEnumerable<GsElm> 根据当前局面枚举句子内容()
        {
            return 根据当前局面获取句子根元素();
        }

        /// <summary>
        /// 枚举当前局面下常见的“题目要求”
        /// 从Global.xml读取
        /// </summary>
        public IEnumerable<GsElm> 根据当前局面枚举题目要求()
        {
            // Global.xml is loaded again on every call.
            GsElm elm = GsElm.LoadAsReadOnly(AppData.GetProductPath("Global.xml"));
            // Elite-level problems of any type other than 基础 or 其他 use the elite section, filtered
            // by its Type attribute.
            if (Info.ProblemLevel.Is精英阶段 && Info.ProblemType != "基础" && Info.ProblemType != "其他")
            {
                return elm.Child("围棋题目常用语音_精英阶段").FindChildren(ee => ee.Attr("Type") == Info.ProblemType);
            }

            // is白1标记 means the root has an LB:1 label on a white stone, and is没有标记 means no TR
            // mark sits on a stone. Without such marks only entries flagged Is没有标记 are offered.
            // With marks that flag is ignored, and in both cases Is白1标记 must match.
            bool is白1标记 = Root.Marks.Any(mi => mi.Key == "LB:1" && Board[mi.Xy].IsWhite);
            bool is没有标记 = !Root.Marks.Any(mi=> mi.Key == "TR" && Board[mi.Xy].IsStone);
            if (is没有标记)
                return elm.Child("围棋题目常用语音").Children.Where(e => e.Bool("Is没有标记") && e.Bool("Is白1标记") == is白1标记);
            else
                return elm.Child("围棋题目常用语音").Children.Where(e => e.Bool("Is白1标记") == is白1标记);
        }

        /// <summary>
        /// 枚举指定类型的常见的“题目要求”
        /// 从Global.xml读取
        /// </summary>
        public IEnumerable<GsElm> 根据指定类型枚举题目要求(string type)
        {
            // 根据必要条件进行第一次筛选
            GsElm elm = GsElm.LoadAsReadOnly(AppData.GetProductPath("Global.xml"));
            // Same selection as 根据当前局面枚举题目要求, but the caller supplies the type instead of
            // Info.ProblemType.
            if (Info.ProblemLevel.Is精英阶段 && type != "基础" && type != "其他")
            {
                return elm.Child("围棋题目常用语音_精英阶段").FindChildren(ee => ee.Attr("Type") == type);
            }

            bool is白1标记 = Root.Marks.Any(mi => mi.Key == "LB:1" && Board[mi.Xy].IsWhite);
            bool is没有标记 = !Root.Marks.Any(mi => mi.Key == "TR" && Board[mi.Xy].IsStone);
            if (is没有标记)
                return elm.Child("围棋题目常用语音").Children.Where(e => e.Bool("Is没有标记") && e.Bool("Is白1标记") == is白1标记);
            else
                return elm.Child("围棋题目常用语音").Children.Where(e => e.Bool("Is白1标记") == is白1标记);
        }

        /// <summary>
        /// 枚举与当前局面相符合的“句子”的顶级元素（在全局WpWords.xml中）
        /// </summary>
        IEnumerable<GsElm> 根据当前局面获取句子根元素()
        {
            // A standard white move at Current selects the wrong-answer categories.
            bool is答错句子 = this.Current.IsStandard && this.Current.St.IsWhite;
            GsElm elm = GsElm.LoadAsReadOnly(AppData.GetProductPath("WpWords.xml"));
            string type;
            // The root gets 题目要求 phrases and a node with no successor gets result phrases. Any
            // other node returns null, so callers must accept null.
            if (this.Current.IsRoot)
            {
                type = "题目要求";
            }
            else if (!this.Current.HasNext)
            {
                string  pd = Info.ProblemDemand;
                // Removing a trailing 。 lets "黑先活。" match "黑先活".
                if (pd != null && pd.EndsWith("。")) pd = pd.Substring(0, pd.Length -1);
                type = is答错句子 ? "答错文本-所有" : "正解文本-所有";
                // Live and kill demands get their specific category plus the general one: a white
                // leaf move under 黑先劫杀 yields 答错文本-杀棋部分 and 答错文本-所有. Other demands reach only the
                // general category held in type.
                if (is答错句子)
                {
                    switch (pd)
                    {
                        case "黑先活": case "黑先劫活":
                            return elm.FindChildren(ee => ee.Attr("类别") == "答错文本-做活部分" || ee.Attr("类别") == "答错文本-所有");
                        case "黑先杀白": case "黑先劫杀":
                            return elm.FindChildren(ee => ee.Attr("类别") == "答错文本-杀棋部分" || ee.Attr("类别") == "答错文本-所有");
                    }
                }
                switch (pd)
                {
                    case "黑先活": case "黑先劫活":
                        return elm.FindChildren(ee => ee.Attr("类别") == "正解文本-做活部分" || ee.Attr("类别") == "正解文本-所有");
                    case "黑先杀白": case "黑先劫杀":
                        return elm.FindChildren(ee => ee.Attr("类别") == "正解文本-杀棋部分" || ee.Attr("类别") == "正解文本-所有");
                }
            }
            else
            {
                return null;
            }
            return elm.FindChildren(ee => ee.Attr("类别") == type);
        }

        public override string ToString()
        {
            return "题目状态:" + Status + "(" + Info + ")(" + base.ToString() + ")";
        }

        /// <summary>
        /// 该棋局所有落子所占据的显示区域
        /// </summary>
        public class EffectiveArea
        {
            /// <summary>
            /// Each corner owns a block of five values starting at 1, 6, 11 and 16. The position
            /// inside a block is deltaFrom9, so the side length is 9 plus that position.
            /// </summary>
            enum EffectiveAreaType { 全盘,
                左上角09 = 1, 左上角10, 左上角11, 左上角12, 左上角13,
                右上角09 = 6, 右上角10, 右上角11, 右上角12, 右上角13,
                左下角09 = 11, 左下角10, 左下角11, 左下角12, 左下角13,
                右下角09 = 16, 右下角10, 右下角11, 右下角12, 右下角13,
            }
            int FullSize;
            EffectiveAreaType ea;
            public static EffectiveArea 全盘(int boardSize)
            {
                return new EffectiveArea(boardSize) { ea = EffectiveAreaType.全盘 };
            }
            /// <summary>
            /// The factories add deltaFrom9 to the block start. Callers must keep it within 0..4,
            /// or the value falls into another corner's block or past the last one.
            /// </summary>
            public static EffectiveArea 左上角(int boardSize, int deltaFrom9) 
            {
                return new EffectiveArea(boardSize) { ea = (EffectiveAreaType)(1 + deltaFrom9) };
            }
            public static EffectiveArea 右上角(int boardSize, int deltaFrom9)
            {
                return new EffectiveArea(boardSize) { ea = (EffectiveAreaType)(6 + deltaFrom9) };
            }
            public static EffectiveArea 左下角(int boardSize, int deltaFrom9)
            {
                return new EffectiveArea(boardSize) { ea = (EffectiveAreaType)(11 + deltaFrom9) };
            }
            public static EffectiveArea 右下角(int boardSize, int deltaFrom9)
            {
                return new EffectiveArea(boardSize) { ea = (EffectiveAreaType)(16 + deltaFrom9) };
            }

            EffectiveArea(int boardSize)
            {
                this.FullSize = boardSize;
            }
            public bool Is全盘 { get { return ea == EffectiveAreaType.全盘; } }
            public bool Is左上角 { get { return ea >= EffectiveAreaType.左上角09 && ea <= EffectiveAreaType.左上角13; } }
            public bool Is右上角 { get { return ea >= EffectiveAreaType.右上角09 && ea <= EffectiveAreaType.右上角13; } }
            public bool Is左下角 { get { return ea >= EffectiveAreaType.左下角09 && ea <= EffectiveAreaType.左下角13; } }
            public bool Is右下角 { get { return ea >= EffectiveAreaType.右下角09 && ea <= EffectiveAreaType.右下角13; } }
            /// <summary>
            /// 是否没有左边界
            /// </summary>
            public bool Is左无边
            {
                get { return Is右上角 || Is右下角; }
            }
            /// <summary>
            /// Each 无边 flag marks a side that faces the board's interior: left corners are open on
            /// the right, and top corners are open at the bottom.
            /// </summary>
            public bool Is右无边
            {
                get { return Is左上角 || Is左下角; }
            }
            public bool Is上无边
            {
                get { return Is左下角 || Is右下角; }
            }
            public bool Is下无边
            {
                get { return Is左上角 || Is右上角; }
            }

            public int Size {
                get 
                {
                    if (ea == EffectiveAreaType.全盘)
                        return FullSize;
                    // For example, 右下角11 is 18, and (18-1)%5+9 gives 11.
                    return ((int)ea - 1) % 5 + 9;
                }
            }
            /// <summary>
            /// Window bounds in board coordinates. On 19 lines, 右下角11 gives Xb=Yb=9 and Xe=Ye=19,
            /// while 左上角 windows run from 1 to Size.
            /// </summary>
            public int Xb { get { return Is左无边 ? FullSize - this.Size + 1 : 1; } }
            public int Xe { get { return Is右无边 ? this.Size : FullSize; } }
            public int Yb { get { return Is上无边 ? FullSize - this.Size + 1 : 1; } }
            public int Ye { get { return Is下无边 ? this.Size : FullSize; } }
        }
    }
}
