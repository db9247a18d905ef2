using System.Collections.Generic;
using System.Linq;

namespace VelteVio.Scala40
{
    /// <summary>
    /// A pile of cards: the stock, the discards or a hand. The last card is the top one.
    /// </summary>
    public class SimpleZone
    {
        public List<Card> Cards { get; set; }

        public SimpleZone()
        {
            Cards = new List<Card>();
        }

        public SimpleZone(IEnumerable<Card> cards)
        {
            Cards = new List<Card>(cards);
        }

        public Card this[int index]
        {
            get { return Cards[index]; }
        }

        public void RemoveCards(IEnumerable<Card> cards)
        {
            foreach (var card in cards)
                Cards.Remove(card);
        }

        public override string ToString()
        {
            return "[" + string.Join(", ", Cards.Select(c => c.ToString())) + "]";
        }
    }
}
