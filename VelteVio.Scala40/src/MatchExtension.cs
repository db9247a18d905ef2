/*
 * Reads a match's per-player scores against its target: an entry at or above targetScore marks
 * that player out. Each method finds active players by that same test, and the index into scores
 * serves as the player id.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace VelteVio.Scala40
{
    public static class MatchExtension
    {		
		public static IList<int> ExpandCurrentScores(this MatchState matchState, IList<int> gameScores)
		{
			if (matchState == null)
				throw new ArgumentNullException("matchState");
			if (matchState.scores == null || matchState.scores.Count == 0)
				return new int[0];
			if (gameScores == null || gameScores.Count == 0)
				return new int[0];
			if (gameScores.Count != matchState.scores.Count(s => s < matchState.targetScore))
				throw new InvalidOperationException("gameScores count must be equal to active players");

			// Example: scores [50, 120, 80], target 101 and gameScores [10, 25] give [10, 0, 25];
			// active players take game scores in order, eliminated ones get 0.
			var expanded = new List<int>();
			int indexGameScores = 0;
			foreach (int matchScore in matchState.scores)
			{
				if (matchScore < matchState.targetScore)
					expanded.Add(gameScores[indexGameScores++]);
				else
					expanded.Add(0);
			}
			return expanded;			
		}
		

		public static MatchResult GetMatchResult(this MatchState matchState, int playerId)
		{
			if (matchState == null)
				throw new ArgumentNullException("matchState");
			if (matchState.scores == null || playerId < 0 || playerId >= matchState.scores.Count)
				return MatchResult.Unfinished;
			if (matchState.scores[playerId] >= matchState.targetScore)
				return MatchResult.Lost;
			// Reached only for a player still below target, so being the lone survivor means
			// winning.
			if (matchState.scores.Count(s => s < matchState.targetScore) == 1)
				return MatchResult.Won;
			return MatchResult.Unfinished;
		}

		public static bool IsMatchOver(this MatchState matchState)
		{
			if (matchState == null)
				throw new ArgumentNullException("matchState");
			// If every player has reached the target the count is zero, so this returns false.
			return matchState.scores.Count(s => s < matchState.targetScore) == 1;
		}
		
		public static int GetRespawnScore(this MatchState matchState)
		{
			if (matchState == null)
				throw new ArgumentNullException("matchState");
			// Highest score among players still in; Max throws InvalidOperationException when
			// nobody is below target.
			return matchState.scores.Where(s => s < matchState.targetScore).Max();
		}
	}
}
