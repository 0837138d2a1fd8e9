/*
 * XY is a mutable value type for 1-based board coordinates, printed as two letters from 'a', where
 * (0,0) means pass or none and (-99,-99) means resign. Combine packs two points below 256 into one
 * XY, which the Seperate properties, Parse and ToString also handle. Direction codes 0 to 3 are
 * left, up, right and down, and 4 to 7 are the diagonals; Dir, GetDirFrom, Dir4, Dir8 and the D
 * helpers share this numbering. XYObjectCollection keeps objects in a Hashtable keyed by XY, so
 * lookups depend on XY's Equals and GetHashCode.
 */
using System;
using System.Collections.Generic;
using System.IO;
namespace BelsaVo
{
    public struct XY
    {
        public int x, y;
        /// <summary>
        /// Pass and None are both (0,0), so IsPass and IsNone match the same value.
        /// </summary>
        public static XY Pass { get { return new XY(0, 0); } }
        public static XY None { get { return new XY(0, 0); } }
        public static XY Resign { get { return new XY(-99, -99); } }
        public static XY UnKnown { get { return Resign; } }
        public XY(int xx, int yy) { x = xx; y = yy; }
        public override bool Equals(object o) { return this == (XY)o; }
        public override int GetHashCode() { return x + y * 65536; }
        public static bool operator ==(XY xy1, XY xy2) { return xy1.x == xy2.x && xy1.y == xy2.y; }
        public static bool operator !=(XY xy1, XY xy2) { return xy1.x != xy2.x || xy1.y != xy2.y; }
        public void Add(XY xy) { x += xy.x; y += xy.y; }
        public bool IsPass { get { return x == 0 && y == 0; } }
        public bool IsResign { get { return x == -99 && y == -99; } }
        public bool IsNone { get { return x == 0 && y == 0; } }
        //是否为相邻的对角点(两步的距离 )
        public bool IsNearBy(XY xy) { return Distance(xy) == 2; }
        //将两个点拼接起来(每个点需要 < 256)
        public static XY Combine(XY from, XY to) { return new XY(from.x << 16 | to.x << 8, from.y << 16 | to.y << 8); }
        //将两个点拼接起来(每个点需要 < 256)
        public static XY Combine(XY xy1, XY xy2, CombineKey key)
        {
            // AR keeps the given order, LN puts the smaller x first, and DD and SL pack the min
            // corner then the max corner: SL on (5,2) and (3,7) packs (3,2) with (5,7). Other keys
            // throw.
            switch (key)
            {
                case CombineKey.AR: return Combine(xy1, xy2);
                case CombineKey.LN: if (xy1.x <= xy2.x) return Combine(xy1, xy2); else return Combine(xy2, xy1);
                case CombineKey.DD:
                case CombineKey.SL: return Combine(new XY(Math.Min(xy1.x, xy2.x), Math.Min(xy1.y, xy2.y)), new XY(Math.Max(xy1.x, xy2.x), Math.Max(xy1.y, xy2.y)));
            }
            throw Gbl.Exception((string)null);
        }
        //得到拼接时的起始或最小点
        public XY Seperate1 { get { return new XY((x & 0x00FF0000) >> 16, (y & 0x00FF0000) >> 16); } }
        /// <summary>
        /// Example: Combine((3,4),(5,6)).x = 3&lt;&lt;16 | 5&lt;&lt;8 = 197888, so the 0xFF0000
        /// mask gives 3 here and the 0xFF00 mask gives 5 in Seperate2X.
        /// </summary>
        public int Seperate1X { get { return (x & 0x00FF0000) >> 16; } }
        public int Seperate1Y { get { return (y & 0x00FF0000) >> 16; } }
        //得到拼接时的终止或最大点
        public XY Seperate2 { get { return new XY((x & 0x0000FF00) >> 8, (y & 0x0000FF00) >> 8); } }
        public int Seperate2X { get { return (x & 0x0000FF00) >> 8; } }
        public int Seperate2Y { get { return (y & 0x0000FF00) >> 8; } }
        /// <summary>
        /// True for any pack with a nonzero x part, since either shifted part is at least 256.
        /// </summary>
        public bool IsCombine { get { return x >= 256; } }
        //四方向
        public XY Up { get { return new XY(x, y - 1); } }
        /// <summary>
        /// y grows downward: Down and Bottom add one, while Up and Top subtract one.
        /// </summary>
        public XY Down { get { return new XY(x, y + 1); } }
        public XY Left { get { return new XY(x - 1, y); } }
        public XY Right { get { return new XY(x + 1, y); } }
        //四方向(别名，开始接触本系统时容易用的方式)
        public XY Top { get { return new XY(x, y - 1); } }
        public XY Bottom { get { return new XY(x, y + 1); } }
        //对角方向
        public XY TopLeft { get { return new XY(x - 1, y - 1); } }
        public XY TopRight { get { return new XY(x + 1, y - 1); } }
        public XY BottomLeft { get { return new XY(x - 1, y + 1); } }
        public XY BottomRight { get { return new XY(x + 1, y + 1); } }
        //互换XY
        public XY Swap { get { return new XY(y, x); } }
        public override string ToString()
        {
            // Packed values print as "from:to"; otherwise 1 maps to 'a', so (4,3) prints "dc".
            if (IsCombine) return Seperate1 + ":" + Seperate2;
            if (IsPass) return "*";                           //0:0
            if (IsResign) return "Resign";                     //-99:-99
            int xx = 'a' + (x - 1), yy = 'a' + (y - 1);
            return ((char)xx) + "" + ((char)yy);
        }
        public static XY Parse(string coor)
        {
            // Accepts "*" or "pass" in any case, two letters, or "ab:cd", which is combined in the
            // given order; anything else throws, "Resign" included.
            if (coor == "*" || coor.Equals("Pass", StringComparison.CurrentCultureIgnoreCase)) return XY.Pass;
            if (coor.Length != 2 && coor.Length != 5) throw Gbl.Exception("非法坐标格式：" + coor);
            if (coor[0] < 'a' || coor[0] > 'z') throw Gbl.Exception("非法坐标格式：" + coor);
            if (coor[1] < 'a' || coor[1] > 'z') throw Gbl.Exception("非法坐标格式：" + coor);
            if (coor.Length == 2) return new XY(coor[0] - 'a' + 1, coor[1] - 'a' + 1);
            if (coor[2] != ':') throw Gbl.Exception("非法坐标格式：" + coor);
            if (coor[3] < 'a' || coor[3] > 'z') throw Gbl.Exception("非法坐标格式：" + coor);
            if (coor[4] < 'a' || coor[4] > 'z') throw Gbl.Exception("非法坐标格式：" + coor);
            XY xy1 = new XY(coor[0] - 'a' + 1, coor[1] - 'a' + 1);
            XY xy2 = new XY(coor[3] - 'a' + 1, coor[4] - 'a' + 1);
            return Combine(xy1, xy2);
        }
        /// <summary>
        /// The low byte is x and the high byte is y: (4,3) is written as 772, and 772 % 256 = 4,
        /// 772 / 256 = 3. Values outside 0..255 do not round-trip.
        /// </summary>
        public static XY Read(BinaryReader br)
        {
            ushort v = br.ReadUInt16();
            return new XY(v % 256, v / 256);
        }
        public void Write(BinaryWriter bw) { bw.Write((ushort)(x + y * 256)); }        //2 字节
        /// <summary>
        /// The larger axis difference counts twice: (1,0) gives 2 and (1,1) gives 1 + 2 = 3, so
        /// IsNearBy is true only for the four orthogonal neighbours.
        /// </summary>
        public int Distance(XY xy)
        {
            int i = Math.Abs(x - xy.x), j = Math.Abs(y - xy.y);     //和脱先量
            if (i <= j) return i + j * 2;
            return i * 2 + j;
        }
        public XY DistanceXY(XY xy) { return new XY(Math.Abs(x - xy.x), Math.Abs(y - xy.y)); }
        /// <summary>
        /// Returns the code that Dir steps in to move from this point toward xy; equal points give
        /// 1.
        /// </summary>
        public int GetDirFrom(XY xy)
        {
            if (xy.x > x) {
                if (xy.y > y) return 6; 
                else if (xy.y >= y) return 2;
                else return 5;
            }
            if (xy.x < x) {
                if (xy.y > y) return 7;
                else if (xy.y >= y) return 0;
                else return 4;
            }
            if (xy.y <= y) return 1;
            else return 3;
        }
        /// <summary>
        /// Always returns a diagonal from 4 to 7, with equal x counted as leftward. dir2 gets the
        /// dominant orthogonal code, the vertical one on ties. Example: three right and one down
        /// gives 6 with dir2 = 2.
        /// </summary>
        public int GetDirFrom(XY xy, out int dir2)
        {
            int i = Math.Abs(xy.x - x), j = Math.Abs(xy.y - y);
            if (xy.x > x)
            {
                if (xy.y > y) { dir2 = i > j ? 2 : 3; return 6; }
                else { dir2 = i > j ? 2 : 1; return 5; }
            }
            else
            {
                if (xy.y > y) { dir2 = i > j ? 0 : 3; return 7; }
                else { dir2 = i > j ? 0 : 1; return 4; }
            }
        }
        /// <summary>
        /// -1 acts as 3 and 8 acts as 4; unknown codes return an unchanged copy.
        /// </summary>
        public XY Dir(int d)
        {
            XY xy = new XY(x, y);
            switch (d)
            {
                case 0: xy.x--; break;
                case 1: xy.y--; break;
                case 2: xy.x++; break;
                case -1: case 3: xy.y++; break;
                case 4: case 8: xy.x--; xy.y--; break;
                case 5: xy.x++; xy.y--; break;
                case 6: xy.x++; xy.y++; break;
                case 7: xy.x--; xy.y++; break;
            }
            return xy;
        }
        /// <summary>
        /// Yields codes 0 to 3 in order; Dir8 then adds codes 4 to 7 in order.
        /// </summary>
        public IEnumerable<XY> Dir4 { get { yield return new XY(x - 1, y); yield return new XY(x, y - 1); yield return new XY(x + 1, y); yield return new XY(x, y + 1); } }
        public IEnumerable<XY> Dir8 { get { foreach (XY xy in Dir4) yield return xy; yield return new XY(x - 1, y - 1); yield return new XY(x + 1, y - 1); yield return new XY(x + 1, y + 1); yield return new XY(x - 1, y + 1); } }
        /// <summary>
        /// DL and DR rotate within 0 to 3, wrapping at the ends.
        /// </summary>
        public static int DL(int d) { if (d == 0) return 3; return d - 1; }
        public static int DR(int d) { if (d == 3) return 0; return d + 1; }
        /// <summary>
        /// D4 adds 4 (0 left gives 4 up-left), and D5 adds 5 except that 3 gives 4 (0 left gives 5
        /// up-right). D4B and D5B undo them.
        /// </summary>
        public static int D4(int d) { return d + 4; }    //得45度方向
        public static int D5(int d) { if (d == 3) return 4; return d + 5; }  //逆时针135度
        /// <summary>
        /// Opposite direction: 0 and 2 swap, as do 1 and 3.
        /// </summary>
        public static int DB(int d) { return (d + 2) % 4; }
        public static int D4B(int d) { return d - 4; }
        public static int D5B(int d) { if (d == 4) return 3; return d - 5; }
        /// <summary>
        /// Joins an orthogonal pair into its diagonal, e.g. 0 and 1 give 4; any other d1 gives 4.
        /// </summary>
        public static int DiagDir(int d1, int d2) { switch (d1) { case 0: return d2 == 1 ? 4 : 7; case 1: return d2 == 0 ? 4 : 5; case 2: return d2 == 1 ? 5 : 6; case 3: return d2 == 0 ? 7 : 6; } return 4; }
        /// <summary>
        /// Goes row by row over 361 points, from (1,1) to (19,19).
        /// </summary>
        public static IEnumerable<XY> EnumBoard19 { get { for (int y = 1; y <= 19; y++) for (int x = 1; x <= 19; x++) yield return new XY(x, y); } }
        public enum CombineKey { AR, LN, DD, SL }
    }


    public class XYObjectCollection<T> : System.Collections.Hashtable where T : class             //XY 关键字的多值
    {
        /// <summary>
        /// Assigning null removes the key, so these indexers never store null, and a missing key
        /// reads as null.
        /// </summary>
        public T this[XY xy] { get { return (T)base[xy]; } set { if (value == null) Remove(xy); else base[xy] = value; } }
        public T this[int x, int y] { get { return (T)base[new XY(x, y)]; } set { if (value == null) Remove(new XY(x, y)); else base[new XY(x, y)] = value; } }
        /// <summary>
        /// Counts through the Hashtable's key order, which is not insertion order; returns null
        /// when pos is past the end.
        /// </summary>
        public T this[int pos] { get { foreach (XY xy in Keys) if (pos-- == 0) return this[xy]; return null; } }
        public new IEnumerable<XY> Keys { get { foreach (XY xy in base.Keys) yield return xy; } }
        /// <summary>
        /// Enumeration yields the values only.
        /// </summary>
        public new System.Collections.IEnumerator GetEnumerator() { foreach (T p in Values) yield return p; }
        /// <summary>
        /// Returns Resign when the collection is empty.
        /// </summary>
        public XY FirstXY { get { foreach (XY xy in Keys) return xy; return XY.Resign; } }
        public T FirstValue { get { foreach (XY xy in Keys) return this[xy]; return null; } }
        /// <summary>
        /// Copies the entries only, so the T objects are shared. CopyTo clears the target first.
        /// </summary>
        public XYObjectCollection<T> Clone() { XYObjectCollection<T> obj = new XYObjectCollection<T>(); foreach (XY xy in Keys) obj.Add(xy, this[xy]); return obj; }
        public void CopyTo(XYObjectCollection<T> obj) { obj.Clear(); foreach (XY xy in Keys) obj.Add(xy, this[xy]); }
    }
}
