/*
 * Extends the stone grid with board annotations: two mark layers, a comment, freehand strings and
 * pictures. The copy constructor builds new Mark and List instances from the source's contents,
 * and Clear empties every layer. The Swap methods flip or transpose the position: stones are
 * exchanged pairwise in place, and each item on both mark layers moves to the matching point.
 * Freehands and pictures are left as they are by the swaps.
 */
using System.Collections.Generic;

namespace BelsaVo.Wq
{
    public class Board : StoneBoard, IBoardMisc
    {
        public Mark Marks { get; set; }   // 标记
        public Mark Presents { get; set; } // 预置标记
        /// <summary>
        /// Ordinary marks take priority: a preset mark is returned only where Marks has nothing at
        /// that point.
        /// </summary>
        public string PresentOrMark(XY xy)
        {
            return Marks[xy] ?? Presents[xy];
        }
        public string Comment { get; set; }
        public List<string> Freehands { get; set; }
        public List<PicBoardData> Pictures { get; set; }

        public void Clear()
        {
            base.Clear();
            Marks.Clear();
            Presents.Clear();
            Comment = null;
            Freehands.Clear();
            Pictures.Clear();
        }

        public Board(int size)
            : base(size)
        {
            Marks = new Mark();
            Presents = new Mark();

            Freehands = new List<string>();
            Pictures = new List<PicBoardData>();
        }
        public Board(Board src)
            : base(src)
        {
            Marks = new Mark(src.Marks);
            Presents = new Mark(src.Presents);
            Comment = src.Comment;
            Freehands = new List<string>(src.Freehands);
            Pictures = new List<PicBoardData>(src.Pictures);
        }

        public void SwapBlackWhite()
        {
            // Only points holding a stone change colour; every other ST value is kept.
            foreach (XY xy in this)
            {
                ST st = this[xy];
                if (st.IsStone) this[xy] = st.Opp;
            }
        }
        public void SwapXY()
        {
            // Transposes across the main diagonal by swapping each (x,y) that has y greater than x
            // with (y,x), so each pair is exchanged once and the diagonal stays put. x stops
            // before Size because the last column has no y above it.
            for (int x = 1; x < Size; x++)
            {
                for (int y = x + 1; y <= Size; y++)
                {
                    XY posFrom = new XY(x, y);
                    XY posTo = new XY(y, x);
                    ST st = this[posFrom];
                    this[posFrom] = this[posTo];
                    this[posTo] = st;
                }
            }
            foreach (MarkItem i in Marks)
            {
                i.Xy = i.Xy.Swap;
            }
            foreach (MarkItem i in Presents)
            {
                i.Xy = i.Xy.Swap;
            }
        }
        public void SwapHorizental()
        {
            // Only the first half of the columns is walked, so each mirrored pair is swapped once.
            // On an odd size such as 19, x runs 1 to 9 and the middle column 10 is not touched.
            for (int x = 1; x <= Size / 2; x++)
            {
                for (int y = 1; y <= Size; y++)
                {
                    XY posFrom = new XY(x, y);
                    XY posTo = new XY(Size1 - x, y);
                    ST st = this[posFrom];
                    this[posFrom] = this[posTo];
                    this[posTo] = st;
                }
            }
            foreach (MarkItem i in Marks)
            {
                i.Xy = new XY(Size1 - i.Xy.x, i.Xy.y);
            }
            foreach (MarkItem i in Presents)
            {
                i.Xy = new XY(Size1 - i.Xy.x, i.Xy.y);
            }
        }
        public void SwapVertical()
        {
            for (int x = 1; x <= Size; x++)
            {
                // Same halving as SwapHorizental, applied to rows instead of columns.
                for (int y = 1; y <= Size / 2; y++)
                {
                    XY posFrom = new XY(x, y);
                    XY posTo = new XY(x, Size1 - y);
                    ST st = this[posFrom];
                    this[posFrom] = this[posTo];
                    this[posTo] = st;
                }
            }
            foreach (MarkItem i in Marks)
            {
                i.Xy = new XY(i.Xy.x, Size1 - i.Xy.y);
            }
            foreach (MarkItem i in Presents)
            {
                i.Xy = new XY(i.Xy.x, Size1 - i.Xy.y);
            }
        }
    }
}
