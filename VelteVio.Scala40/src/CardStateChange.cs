using System.Collections.Generic;

namespace VelteVio.Scala40
{
    /// <summary>
    /// Moves cards from one zone to the end of another.
    /// </summary>
    public class CardStateChange : IGameStateChange
    {
        public SimpleZone FromZone { get; set; }
        public SimpleZone ToZone { get; set; }
        public IList<Card> AffectedCards { get; set; }

        public void Apply(GameState gameState)
        {
            FromZone.RemoveCards(AffectedCards);
            ToZone.Cards.AddRange(AffectedCards);
        }
    }
}
