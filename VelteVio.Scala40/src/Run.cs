using System.Collections.Generic;
using System.Linq;

namespace VelteVio.Scala40
{
    /// <summary>
    /// A group or sequence of cards on the table. JokerReplacement is the card its joker stands
    /// for; it is a field so that the run validator can fill it in.
    /// </summary>
    public class Run
    {
        public List<Card> Cards { get; set; }
        public int Id { get; set; }
        public int Owner { get; set; }
        public Card JokerReplacement;

        public Run()
        {
            Cards = new List<Card>();
        }

        public override string ToString()
        {
            return "[" + string.Join(", ", Cards.Select(c => c.ToString())) + "]";
        }
    }
}
