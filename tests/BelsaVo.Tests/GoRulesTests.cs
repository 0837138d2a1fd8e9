/*
 * Checks StoneBoard's Go rules on 9-line boards: capture and undo, a single-stone ko, suicide,
 * liberty counting of a trial move, and XY direction arithmetic. Positions are built either
 * through Play or by writing stones into the indexer.
 */
using BelsaVo;
using BelsaVo.Wq;
using Xunit;

namespace BelsaVo.Tests
{
    public class GoRulesTests
    {
        /// <summary>
        /// Plays with capture and returns the move, so a test can read its Prisoners and Ko or pass
        /// it to UndoMove.
        /// </summary>
        static Move Play(StoneBoard bd, int x, int y, ST st)
        {
            var m = new Move(new XY(x, y), st);
            bd.PlayMoveAndMakePrisoner(m);
            return m;
        }

        [Fact]
        public void Move_captures_stone_without_liberties_and_undo_restores_it()
        {
            var bd = new StoneBoard(9);
            Play(bd, 1, 1, ST.白);
            Play(bd, 2, 1, ST.黑);
            var m = Play(bd, 1, 2, ST.黑);

            Assert.Single(m.Prisoners);
            Assert.Equal(ST.空, bd[1, 1]);
            // The capturing stone at (1,2) keeps other liberties, such as (1,1) and (2,2), so this
            // is no ko and Ko stays XY.Pass.
            Assert.Equal(XY.Pass, bd.Ko);

            bd.UndoMove(m);
            Assert.Equal(ST.白, bd[1, 1]);
            Assert.Equal(ST.空, bd[1, 2]);
        }

        [Fact]
        public void Single_stone_recapture_is_a_ko_and_refused()
        {
            var bd = new StoneBoard(9);
            foreach (var p in new[] { new XY(2, 1), new XY(1, 2), new XY(2, 3) }) bd[p] = ST.黑;
            foreach (var p in new[] { new XY(3, 1), new XY(2, 2), new XY(4, 2), new XY(3, 3) }) bd[p] = ST.白;

            // ST.黑 at (3,2) takes the ST.白 stone at (2,2). The new stone's only liberty is then
            // (2,2), so retaking there is a ko.
            var m = Play(bd, 3, 2, ST.黑);

            Assert.Equal(new XY(2, 2), m.Ko);
            Assert.False(bd.CanPlay(new XY(2, 2), ST.白));
            Assert.True(bd.Is局面存在劫争);
        }

        [Fact]
        public void Liberty_count_of_a_trial_move_keeps_the_ko_point()
        {
            var bd = new StoneBoard(9);
            foreach (var p in new[] { new XY(2, 1), new XY(1, 2), new XY(2, 3) }) bd[p] = ST.黑;
            foreach (var p in new[] { new XY(3, 1), new XY(2, 2), new XY(4, 2), new XY(3, 3) }) bd[p] = ST.白;
            Play(bd, 3, 2, ST.黑);

            // (7,7) is open on four sides, hence 4. Counting must not clear the ko, as the next
            // line checks.
            Assert.Equal(4, bd.GetEnterStoneLib(new XY(7, 7), ST.白));
            Assert.False(bd.CanPlay(new XY(2, 2), ST.白));
        }

        [Fact]
        public void Direction_toward_each_neighbour_leads_to_it()
        {
            var p = new XY(5, 5);
            foreach (var n in p.Dir8)
            {
                Assert.Equal(n, p.Dir(p.GetDirFrom(n)));
                // Only diagonal neighbours differ in both coordinates. They are also checked
                // through the overload with a second direction.
                if (n.x == p.x || n.y == p.y) continue;
                int dir2;
                Assert.Equal(n, p.Dir(p.GetDirFrom(n, out dir2)));
            }
        }

        [Fact]
        public void Suicide_is_refused_unless_it_captures()
        {
            var bd = new StoneBoard(9);
            bd[new XY(2, 1)] = ST.白;
            bd[new XY(1, 2)] = ST.白;
            // ST.黑 here would have no liberty and capture nothing.
            Assert.False(bd.CanPlay(new XY(1, 1), ST.黑));
            Assert.True(bd.CanPlay(new XY(1, 1), ST.白));
            Assert.False(bd.CanPlay(new XY(2, 1), ST.黑));
        }
    }
}
