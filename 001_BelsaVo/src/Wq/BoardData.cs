/*
 * Stores one T per point of a square board in a flat row-major array, addressed with 1-based x and
 * y. SetSize reallocates the array and clears it. Clone and CopyTo copy it element by element, and
 * the enumerator walks every point row by row.
 */
using System.Collections.Generic;

namespace BelsaVo.Wq
{
    public class BoardData<T>
    {
 		public int Size { get; private set; }
		public T[] Data;
        public void SetSize(int size)
        {
            Size = size;
            Data = new T[size * size];
            Clear();
        }

        public T this[XY xy]
        {
            // Maps 1-based coordinates to the flat index: on a 19 board, (1,1) is 0, (19,1) is 18
            // and (1,2) is 19.
            get { return Data[(xy.y - 1) * Size + xy.x - 1]; }
            set { Data[(xy.y - 1) * Size + xy.x - 1] = value; }
        }
        public T this[int x, int y]
        {
            get { return this[new XY(x, y)]; }
            set { this[new XY(x, y)] = value; }
        }
        public BoardData(int size) { SetSize(size); }
        public BoardData<T> Clone()
        {
            var clone = new BoardData<T>(Size);
            CopyTo(clone); return clone;
        }
        public void CopyTo(BoardData<T> obj)
        {
            for (int i = 0; i < Data.Length; i++)
                obj.Data[i] = Data[i];
        }
        public void Clear() { for (int i = 0; i < Size * Size; i++) Data[i] = default(T); }
        public System.Collections.Generic.IEnumerator<XY> GetEnumerator()
        {
            // Starts one column before (1,1), so the first step yields (1,1).
            XY xy = new XY(0, 1);
            while (true)
            {
                if (xy.x == Size)
                {
                    if (xy.y == Size) break;
                    xy.x = 1;
                    xy.y++;
                }
                else xy.x++;
                yield return xy;
            }
        }
    }
}
