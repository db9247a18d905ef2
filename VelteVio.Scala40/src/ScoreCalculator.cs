using System.Collections.Generic;
using System.Linq;

namespace VelteVio.Scala40
{
    /// <summary>
    /// Points of a run for opening, and of the cards left in each hand when a game ends.
    /// </summary>
    public class ScoreCalculator : IRunScoreCalculator, ITotalScoreCalculator
    {
        private readonly IRunValidator RunValidator;

        public ScoreCalculator(IRunValidator runValidator)
        {
            RunValidator = runValidator;
        }

        /// <summary>
        /// The sum of the cards' values, a joker worth the card it stands for: 2-10 their rank,
        /// J/Q/K 10, an ace 11 in a group or after the king and 1 before the two. A run that does
        /// not validate scores 0.
        /// </summary>
        public int GetScore(Run run)
        {
            var validity = RunValidator.Validate(run);
            if (!validity.Valid())
                return 0;
            bool aceHigh = validity != RunValidity.ValidSequence;
            return run.Cards.Sum(c =>
            {
                // A valid run has its joker's card filled in by the validator.
                var card = c.Jolly ? run.JokerReplacement : c;
                if (card.Rank == 1) return aceHigh ? 11 : 1;
                return card.Rank >= 10 ? 10 : card.Rank;
            });
        }

        /// <summary>
        /// For each player the points left in hand: a joker 25, an ace 11, J/Q/K 10, the others
        /// their rank.
        /// </summary>
        public IList<int> GetFinalScore(GameState gs)
        {
            return gs.Players.Select(p => p.Mano.Cards.Sum(c =>
                c.Jolly ? 25 : c.Rank == 1 ? 11 : c.Rank >= 10 ? 10 : c.Rank)).ToList();
        }
    }
}
