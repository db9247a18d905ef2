using System.Collections.Generic;

namespace VelteVio.Scala40
{
    /// <summary>
    /// A match across games: each player's total score, who came back in, and how many games
    /// were played. A player whose score reaches targetScore is out.
    /// </summary>
    public class MatchState
    {
        public int targetScore;
        public List<int> scores;
        public List<bool> respawned;
        public int gamesPlayed;
    }
}
