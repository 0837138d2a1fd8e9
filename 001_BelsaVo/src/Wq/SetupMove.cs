/*
 * Board moves. SetupMove pairs a point with a stone colour and prints as colour followed by point.
 * Move adds captured stones and a ko point, which starts as XY.Pass, so HasKo is false until Ko is
 * set. Parse reads a one-character colour prefix and treats the rest as a point, ignoring any
 * parenthesised suffix such as the capture list that ToString appends.
 */
using System;
using System.Runtime.CompilerServices;

namespace BelsaVo.Wq
{
    public class SetupMove
    {
        public XY Xy;
        public ST St;
        public ST OrgSt;

        public SetupMove() { }

        public SetupMove(XY xy, ST st)
        {
            this.Xy = xy; this.St = st;
        }

        public override string ToString()
        {
            return St.ToString() + Xy;
        }
    }
    public class Move : SetupMove
    {
        public Group Prisoners;
        public Move Clone()
        {
            // MemberwiseClone copies fields shallowly. Replacing Prisoners with Prisoners.Clone()
            // stops the copy from holding the same Group reference.
            var rt = (Move)MemberwiseClone();
            if (Prisoners != null)
                rt.Prisoners = Prisoners.Clone();
            return rt;
        }
        public static implicit operator XY(Move r)
        {
            return r.Xy;
        }
        public XY Ko = XY.Pass;

        public Move() { }

        public Move(XY xy) { Xy = xy; St = ST.空; }

        public Move(XY xy, ST st)
        {
            Xy = xy; St = st;
        }

        public bool HasPrisoner { get { return !(Prisoners == null); } }

        public bool HasKo { get { return !Ko.IsPass; } }

        public static Move Parse(string text)
        {
            int i = text.IndexOf('(');
            // Only a '(' after index 0 cuts the text. The capture list written by ToString is
            // removed here.
            if (i > 0) text = text.Substring(0, i);
            var starter = text.Substring(0, 1);
            // Accepts 黑 or B for black and 白 or W for white; any other first character gives ST.空.
            // An empty text makes Substring throw.
            var st = starter == "黑" || starter == "B" ? ST.黑 : starter == "白" || starter == "W" ? ST.白 : ST.空;
            var xy = XY.Parse(text.Substring(1));
            return new Move(xy, st);
        }

        public override string ToString()
        {
            var s = base.ToString();
            // Appends the captured points inside "(提子:" ... ")", which Parse discards when reading
            // back.
            if (HasPrisoner) s += ("(提子:" + Prisoners.StrJoin<XY>(xy => xy.ToString()) + ")");
            return s;
        }
    }
}
