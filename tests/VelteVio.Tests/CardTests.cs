/*
 * Checks how Card values are found by id or by rank, suit and deck, and how they print. It covers
 * the ranges Card.Get and Card.GetJoker refuse, and face equality, which ignores which deck a card
 * comes from.
 */
using System;
using VelteVio.Scala40;
using Xunit;
using static VelteVio.Tests.Game;

namespace VelteVio.Tests
{
    public class CardTests
    {
        [Fact]
        public void CardsAreIdentifiedAndPrinted()
        {
            var card = C(1, Suit.Fiori, 1);
            // The ids fit rank−1 + 13·suit + 52·deck: ace of Fiori in deck 1 is 0 + 26 + 52 = 78,
            // the king of Cuori is 12, and jokers start after 103.
            Assert.Equal(78, card.Id);
            Assert.Same(card, Card.Get(78));
            Assert.Equal(Suit.Fiori, card.Suit);
            Assert.Equal("Asso di Fiori (78)", card.ToString());
            Assert.Equal("Re di Cuori (12)", C(13, Suit.Cuori).ToString());
            Assert.Equal("Jolly (105)", Joker(1).ToString());
            Assert.Equal(Suit.Jolly, Joker(1).Suit);
            // Converting to SerializedCard and back returns the same instance, not a copy.
            Assert.Same(card, (Card)(SerializedCard)card);
        }

        [Fact]
        public void OutOfRangeCardsAreRefused()
        {
            Assert.Throws<ArgumentOutOfRangeException>(() => Card.Get(-1));
            Assert.Throws<ArgumentOutOfRangeException>(() => Card.Get(108));
            // Rank must be 1-13, the suit must not be Jolly, and the deck must be 0 or 1; jokers
            // run 0-3.
            Assert.Throws<ArgumentOutOfRangeException>(() => Card.Get(0, Suit.Cuori));
            Assert.Throws<ArgumentOutOfRangeException>(() => Card.Get(14, Suit.Cuori));
            Assert.Throws<ArgumentOutOfRangeException>(() => Card.Get(5, Suit.Jolly));
            Assert.Throws<ArgumentOutOfRangeException>(() => Card.Get(5, Suit.Cuori, 2));
            Assert.Throws<ArgumentOutOfRangeException>(() => Card.GetJoker(4));
            Assert.Equal(107, Card.GetJoker(3).Id);
        }

        [Fact]
        public void FaceEqualityIgnoresTheDeck()
        {
            var a = C(5, Suit.Quadri, 0);
            var b = C(5, Suit.Quadri, 1);
            // Cards from different decks are distinct, yet FaceEqualityComparer treats them as one
            // and hashes them alike.
            Assert.NotEqual(a, b);
            Assert.True(a.EqualsFaceValue(b));
            Assert.False(a.EqualsFaceValue(C(5, Suit.Cuori)));
            Assert.True(Joker(0).EqualsFaceValue(Joker(3)));
            Assert.False(Joker(0).EqualsFaceValue(a));
            Assert.True(Card.FaceEqualityComparer.Equals(a, b));
            Assert.Equal(Card.FaceEqualityComparer.GetHashCode(a), Card.FaceEqualityComparer.GetHashCode(b));
        }
    }
}
