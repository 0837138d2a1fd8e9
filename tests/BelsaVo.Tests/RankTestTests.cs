using System;
using BelsaVo.Wq;
using BelsaVo.Wq.Wp;
using Xunit;

namespace BelsaVo.Tests
{
    /// <summary>
    /// The first rank test (自我评测室) of an unrated player, run from the lobby of the program started by its own Main
    /// (ExerciseTests.Driver), against the in-process stand-in.
    /// </summary>
    public class RankTestTests
    {
        [Fact]
        public void First_rank_test_rates_an_unrated_player_and_the_server_keeps_the_rating()
        {
            int rating;
            GameServer.Account a;
            using (var program = new ExerciseTests.Program(new string[0]))
            {
                a = program.A;
                rating = program.Driver.RankTest(true);
            }
            Assert.Equal(Rank.From("1段").To标准等级分(), rating);
            lock (StandIn.Server.Store)
            {
                Assert.Equal(rating, a.等级分);
                Assert.True(a.Info.Bool("Is已评测"));
            }
        }
    }

    /// <summary>The rules of RankTestPolicy第一次考级 and RankTestPolicy升降级 that walk the levels by the answers and map them
    /// to a rank or a change of rating.</summary>
    public class RankTestRulesTests
    {
        static Rank FirstRankTest(bool well)
        {
            var policy = new RankTestPolicy第一次考级();
            for (int i = 0; i < 20; i++)
            {
                policy.Make下一个级别();
                if (well) policy.Run答对(); else policy.Run答错();
            }
            return policy.On测试完毕();
        }

        [Fact]
        public void First_rank_test_gives_1_dan_for_all_right_answers_and_25_kyu_for_all_wrong()
        {
            Assert.Equal(Rank.From("1段").Val, FirstRankTest(true).Val);
            Assert.Equal(Rank.From("25级").Val, FirstRankTest(false).Val);
        }

        [Fact]
        public void Rank_test_of_a_rated_player_missing_every_problem_takes_70_off_the_rating()
        {
            var policy = new RankTestPolicy升降级(Rank.From("1段").To标准等级分());
            for (int i = 0; i < 20; i++)
            {
                policy.Make下一个级别();
                policy.Run答错();
            }
            Assert.Equal(-70, policy.On测试完毕());
        }
    }
}
