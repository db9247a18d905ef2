/*
 * Contract for computing a list of final scores from a game state.
 */
using System.Collections.Generic;

namespace VelteVio.Scala40
{
    public interface ITotalScoreCalculator 
    {
		IList<int> GetFinalScore(GameState gs);
    }
}
