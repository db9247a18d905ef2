using System.Collections.Generic;
using System.Linq;

namespace VelteVio.Scala40
{
    public partial class JokerPositionSelector
    {
        /// <summary>
        /// The cards of that rank, first deck, in each real suit the group lacks.
        /// </summary>
        IList<Card> GetGroupReplacements(Run run, int rank)
        {
            return Enumerable.Range(0, 4).Cast<Suit>()
                .Where(s => !run.Cards.Any(c => c.Suit == s))
                .Select(s => Card.Get(rank, s, 0))
                .ToList();
        }
    }
}
