/*
 * Keeps a board point as one int inside a value type, with cheap equality, casts to and from
 * ColorType and int, and the SGF color letters; Opp swaps 1 and 2 by computing 3 - v.
 */
namespace BelsaVo.Wq
{
    /// <summary>
    /// 棋盘上一个点的内容：空、黑子、白子，或棋盘外的边。
    /// 数值与 ColorType 相同（空 0，黑 1，白 2），引擎也使用这组数值；边为 3。
    /// default(ST) 为空。
    /// </summary>
    public struct ST
    {
        public static readonly ST 空 = new ST(0), 黑 = new ST(1), 白 = new ST(2), 边 = new ST(3);
        public static readonly ST No = 空, Black = 黑, White = 白, Wall = 边;

        private readonly int v;

        public ST(int v) { this.v = v; }

        public int Int { get { return v; } }
        public ColorType Color { get { return (ColorType)v; } }

        public bool IsEmpty { get { return v == 0; } }
        public bool IsBlack { get { return v == 1; } }
        public bool IsWhite { get { return v == 2; } }
        public bool IsStone { get { return v == 1 || v == 2; } }

        /// <summary>对方的颜色；空和边不变。</summary>
        public ST Opp { get { return IsStone ? new ST(3 - v) : this; } }

        /// <summary>SGF 的颜色字符：E（AE）、B、W。</summary>
        public char Char { get { return "EBW"[v]; } }
        /// <summary>
        /// IndexOf maps E, B and W to 0, 1 and 2, so FromChar('W') == 白; any other character gives
        /// -1.
        /// </summary>
        public static ST FromChar(char c) { return new ST("EBW".IndexOf(c)); }

        public static explicit operator ST(ColorType c) { return new ST((int)c); }
        public static explicit operator ST(int n) { return new ST(n); }

        public static bool operator ==(ST a, ST b) { return a.v == b.v; }
        public static bool operator !=(ST a, ST b) { return a.v != b.v; }
        /// <summary>
        /// Equality and hashing use only v, so two STs are equal exactly when their ints match.
        /// </summary>
        public override bool Equals(object obj) { return obj is ST && ((ST)obj).v == v; }
        public override int GetHashCode() { return v; }

        /// <summary>空、黑、白、边；Move.Parse 按首字读回颜色。</summary>
        public override string ToString() { return "空黑白边"[v].ToString(); }
    }
}
