/*
 * Ends a game when applied: it records the winner on the state, sets the phase to None so no turn
 * action passes, then asks the score calculator for every player's points.
 */
using System.Collections.Generic;

namespace VelteVio.Scala40
{
    /// <summary>
    /// Ends the game with a winner; once applied, FinalScores holds each player's points.
    /// </summary>
    public class EndGameChange : IGameStateChange
    {
        private readonly ITotalScoreCalculator ScoreCalculator;

        public int WinnerId { get; private set; }
        public IList<int> FinalScores { get; private set; }

        public EndGameChange(int winnerId, ITotalScoreCalculator scoreCalculator)
        {
            WinnerId = winnerId;
            ScoreCalculator = scoreCalculator;
        }

        public void Apply(GameState gameState)
        {
            gameState.WinnerId = WinnerId;
            gameState.TurnPhase = TurnPhase.None;
            // Scores are computed after the winner and phase are set, so the calculator sees the
            // ended state; FinalScores stays null until Apply runs.
            FinalScores = ScoreCalculator.GetFinalScore(gameState);
        }
    }
}
