/*
 * Covers the record and text helpers. SGF game records are parsed and written back, a comment
 * holding brackets makes the round trip whole, ResKey is split into a prefix and a name, and
 * Parser converts text into values.
 */
using System;
using System.Linq;
using BelsaVo;
using BelsaVo.Wq;
using Xunit;

namespace BelsaVo.Tests
{
    public class RecordTests
    {
        /// <summary>
        /// The record has a root, two moves and two variations of two moves and one move: 1+2+2+1 =
        /// 6 nodes.
        /// </summary>
        const string Sgf = "(;GM[1]SZ[9]PB[小明]PW[小红];B[cc];W[gg](;B[cg];W[gc])(;B[gc]))";

        [Fact]
        public void Sgf_is_parsed_and_written_back()
        {
            var game = SgfHelper.ParseGame(Sgf);
            Assert.Equal(9, game.BoardSize);
            Assert.Equal(6, game.AllNodes.Count());

            var text = SgfHelper.MakeGameText(game);
            Assert.Contains("B[cc]", text);
            Assert.Contains("W[gc]", text);

            var again = SgfHelper.ParseGame(text);
            // Text written from a re-parsed game is identical to the first writing, so writing is
            // stable across one round trip.
            Assert.Equal(SgfHelper.MakeGameText(again), text);
        }

        [Fact]
        public void Comment_with_a_bracket_is_written_and_read_back_whole()
        {
            var game = SgfHelper.ParseGame(Sgf);
            // The brackets inside the comment have to survive SGF writing, where ']' would
            // otherwise end the value.
            game.AllNodes.Last().SetComment("看[1]这里");
            var again = SgfHelper.ParseGame(SgfHelper.MakeGameText(game));
            Assert.Equal("看[1]这里", again.AllNodes.Last().Comment);
        }

        [Fact]
        public void ResKey_splits_at_the_first_dot()
        {
            ResKey rk = "Misc.阴影.遮罩";
            Assert.Equal("Misc", rk.Prefix);
            Assert.Equal("阴影.遮罩", rk.Name);
            Assert.Equal("Misc.阴影.遮罩", rk.ToString());
            Assert.Equal(rk, ResKey.From("Misc.阴影.遮罩"));

            // A key with no dot has no prefix, and its text is kept whole.
            var rid = ResKey.From("AB12CD34");
            Assert.Null(rid.Prefix);
            Assert.Equal("AB12CD34", rid.ToString());
            // An empty string gives no key at all.
            Assert.Null(ResKey.From(""));
        }

        [Fact]
        public void Parser_reads_the_text_forms()
        {
            Assert.Equal(new System.Drawing.Rectangle(1, 2, 3, 4), Parser.ToRectangle("1,2,3,4"));
            // Three numbers are too few for a rectangle, so the result is Empty rather than an
            // exception.
            Assert.Equal(System.Drawing.Rectangle.Empty, Parser.ToRectangle("1,2,3"));
            Assert.True(Parser.ToBool("t"));
            Assert.False(Parser.ToBool("yes"));
            // Text that does not parse as a number gives 0.
            Assert.Equal(0, Parser.ToInt("x1"));
            Assert.Equal(new System.Drawing.PointF(30, 40), Parser.ToV2("30,40"));
            Assert.Equal(System.DayOfWeek.Friday, Parser.ToEnum<DayOfWeek>("Friday"));
        }
    }
}
