/*
 * Stores a Go board as a flat, padded array of ST values. Playable points have x and y from 1 to
 * Size and sit at index y*Size1+x, and every other cell is Wall, so a neighbour step of ±1 or
 * ±Size1 from any playable point stays inside the array. InitBoard sizes the array and fills it
 * with walls, Clear empties the playable points, and the enumerator walks them row by row.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace BelsaVo.Wq
{
    public class BoardBase : IEnumerable<XY>
	{
		public int Length	{ get { return length; } }
		public ST[]	Data;
		public XY Ko;

		/// <summary>
		/// For size 19 this gives 20*20+20+1 = 421 cells; the extra row lets the highest point
		/// (19,19) step to (20,20), which is index 420.
		/// </summary>
		int		length = (19+1)*(19+1)+(19+1)+1; // = size1*size1+size1+1

		int		size = 19;
		int		size1 = 20;		// size+1
		int		half = 10;		// (size+1)/2, center

		public int Size { get { return size; } }
		public int Size1 { get { return size1; } }
		public int Half { get { return half; } }

        public event Action<int> SizeChanged;

        public void InitBoard(int size)
        {
            int old_size = this.size;
			this.size = size;
			size1 = size+1;
			half = size1/2;
			length = size1*size1 + size1 + 1;
			Data = new ST[this.Length];
            // Raised only when the size actually changes, and before the new array is filled with
            // walls and cleared.
            if (old_size != size && SizeChanged != null)
                SizeChanged(size);
			for (int i = 0; i < this.Length; i++ )
				Data[i] = ST.Wall;
			Clear();
		}

		public void Clear() 
		{
			foreach (XY pt in this)
				this[pt] = ST.No;
			Ko = XY.Pass;
        }

        public BoardBase(int size) 
		{
			InitBoard(size);
		}

		public BoardBase(BoardBase src) 
		{
			// Field initializers first give this object size 19. CopyTo then re-initializes it to
			// the source size and copies every cell, walls included, plus Ko.
			src.CopyTo(this);
		}

		public void CopyTo(BoardBase bd) 
		{
			bd.InitBoard(this.Size);
			for (int i = 0; i < this.Length; i++ )
				bd.Data[i] = Data[i];
			bd.Ko = this.Ko;
		}

		public ST this[XY xy] 
		{
			get { return Data[xy.y*Size1+xy.x]; }
			set 
			{
				int index = xy.y*Size1+xy.x;
				if (Data[index] == value) return;
				Data[index] = value;
			}
		}

		public ST this[int x, int y] 
		{
			get { return Data[y*Size1+x]; }
			set { this[new XY(x,y)] = value; }
		}

		public void Invert() 
		{
			foreach (XY pt in this)
			{
				ST st = this[pt];
				if (st.IsStone)
					this[pt] = this[pt].Opp;
			}
		}

		public void SetGroup(Group grp) 
		{
			foreach (XY pt in grp)
				this[pt] = grp.St;
		}

		public bool InBoard(XY xy) 
		{
			return (xy.x > 0 && xy.y > 0 && xy.x <= Size && xy.y <= Size);
		}

		public bool InBoardOrPass(XY xy) 
		{
			return (xy.IsPass || InBoard(xy));
		}

		public int LineNum(XY xy)
		{
			int x = xy.x > Half ? Size1-xy.x    : xy.x;
			int y = xy.y > Half ? Size1-xy.y    : xy.y;
			return (Math.Min(x,y));
		}

        public XY LineXY(XY xy)
        {
			int x = xy.x;
			if (x > Half)
				x = Size1-x;
			int y = xy.y;
			if (y > Half)
				y = Size1-y;
            return (x < y ? new XY(x, y) : new XY(y, x));
        }

        public int LineNumXY(XY xy)
        {
			int x = xy.x;
			if (x > Half)
				x = Size1-x;
			int y = xy.y;
			if (y > Half)
				y = Size1-y;
            // Encodes the folded pair with the smaller number first: (17,4) folds to (3,4) and
            // yields 34.
            return (x < y ? x*10 + y : y*10 + x);
        }

		private bool Next(ref XY xy)
		{
            if (xy.x == Size)
            {
                if (xy.y == Size)
                    return false;
                xy.x = 1;
                xy.y += 1;
            }
            else
                xy.x += 1;
            return true;
		}

		public IEnumerator<XY> GetEnumerator() 
		{
			// Starting at column 0 makes the first Next step land on (1,1); the walk ends after
			// (Size,Size).
			XY xy = new XY(0, 1);
			while (Next(ref xy))
				yield return xy;
		}

		System.Collections.IEnumerator IEnumerable.GetEnumerator()
		{
			throw Gbl.Exception("The method or operation is not implemented.");
		}
	}
}
