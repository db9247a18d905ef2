/*
 * Checks MatchState against a 101-point target: a score of 101 or more counts as Lost, and the
 * remaining scores decide current scores, respawn score and match end.
 */
using System;
using System.Collections.Generic;
using VelteVio.Scala40;
using Xunit;

namespace VelteVio.Tests
{
    public class MatchTests
    {
        static MatchState Match(params int[] scores) => new MatchState { targetScore = 101, scores = new List<int>(scores) };

        [Fact]
        public void AMatchIsFollowedAcrossGames()
        {
            var match = Match(50, 120, 80);
            // Seat 1 is out at 120, so the two game scores fill seats 0 and 2 and seat 1 gets 0;
            // three scores for two live seats throw.
            Assert.Equal(new[] { 10, 0, 20 }, match.ExpandCurrentScores(new[] { 10, 20 }));
            Assert.Throws<InvalidOperationException>(() => match.ExpandCurrentScores(new[] { 10, 20, 30 }));
            Assert.Empty(match.ExpandCurrentScores(new int[0]));
            Assert.Equal(MatchResult.Lost, match.GetMatchResult(1));
            Assert.Equal(MatchResult.Unfinished, match.GetMatchResult(0));
            Assert.Equal(MatchResult.Unfinished, match.GetMatchResult(5));
            Assert.False(match.IsMatchOver());
            // 80 is the higher of the two scores still under 101.
            Assert.Equal(80, match.GetRespawnScore());

            var over = Match(50, 120, 101);
            Assert.True(over.IsMatchOver());
            Assert.Equal(MatchResult.Won, over.GetMatchResult(0));
            Assert.Equal(MatchResult.Lost, over.GetMatchResult(2));
            // A null receiver gives ArgumentNullException, not NullReferenceException, so
            // IsMatchOver runs as an extension method.
            Assert.Throws<ArgumentNullException>(() => ((MatchState)null).IsMatchOver());
        }
    }
}
