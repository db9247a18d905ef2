using System.Collections.Generic;
using System.Linq;

namespace VelteVio.Scala40
{
    public partial class RunValidator
    {
        /// <summary>
        /// The one real suit that is not in the set.
        /// </summary>
        private static Suit MissingSuit(ISet<Suit> suits)
        {
            return Enumerable.Range(0, 4).Cast<Suit>().First(s => !suits.Contains(s));
        }
    }
}
