using System.Linq;

namespace VelteVio.Scala40
{
    public partial class RunSorter
    {
        /// <summary>
        /// The real suit a group lacks, its joker counted as the card it stands for; null when no
        /// suit is lacking.
        /// </summary>
        private static Suit? GetMissingSuit(Run run)
        {
            var suits = run.Cards
                .Select(c => c.Jolly && run.JokerReplacement != null ? run.JokerReplacement.Suit : c.Suit)
                .ToList();
            return Enumerable.Range(0, 4).Cast<Suit>().Where(s => !suits.Contains(s)).Cast<Suit?>().FirstOrDefault();
        }
    }
}
