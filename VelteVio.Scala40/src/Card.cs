/*
 * Models a 108-card deck made of two 52-card decks plus four jokers. Each card is one shared
 * instance, found by its index in AllCards, and its rank and suit are worked out from that index.
 * SerializedCard stores only the id for protobuf and converts both ways implicitly, mapping back
 * to the shared instance. Identity equality compares ids. Face equality ignores which deck a card
 * came from and treats all jokers as equal.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using ProtoBuf;

namespace VelteVio.Scala40
{
    [ProtoContract]
    public class SerializedCard
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _id;

        [ProtoMember(1)]
        public int Id { get { return _id; } set { _id = value; } }

        public static implicit operator Card(SerializedCard sc)
        {
            if (sc == null) return null;
            // Reads the array directly with no range check, so an id outside 0..107 throws from
            // the array index rather than from the check in Get.
            return Card.AllCards[sc.Id];
        }

        public static implicit operator SerializedCard(Card c)
        {
            if (c == null) return null;
            var sc = new SerializedCard();
            sc.Id = c.Id;
            return sc;
        }
    }

    public sealed class Card : IEquatable<Card>, IProtoSerializable
    {
        public const Int32 JollyValue = UInt16.MaxValue;
        private static readonly String[] ranks = { "Asso", "2", "3", "4", "5", "6", "7", "8", "9", "10", "Jack", "Donna", "Re" };

        private readonly Int32 _id;

        /// <summary>
        /// The constructor is private and only AllCards calls it, so each id has exactly one Card
        /// instance.
        /// </summary>
        private Card(Int32 id)
        {
            this._id = id;
        }

        public Int32 Id
        {
            get { return this._id; }
        }

        public Int32 Rank
        {
            // Ranks run 1..13 within each block of 13 ids; for example, id 66 gives 66 % 13 = 1,
            // so rank 2.
            get { return !this.Jolly ? (this.Id % 13 + 1) : JollyValue; }
        }

        public Suit Suit
        {
            // Blocks of 13 ids cycle through four suits, and the second deck repeats them; for
            // example, id 66 gives 66 / 13 = 5, and 5 % 4 = 1.
            get { return (Suit)(!this.Jolly ? (this.Id / 13 % 4) : JollyValue); }
        }

        public Boolean Jolly
        {
            // Ids 104..107 are the four jokers; ids 0..103 are the two decks.
            get { return this.Id >= 104; }
        }

        public String PrintableRank
        {
            get { return !this.Jolly ? ranks[this.Id % 13] : "_"; }
        }

        public override String ToString()
        {
            return String.Format(!this.Jolly ? "{1} di {2} ({0})" : "Jolly ({0})",
                this.Id, this.PrintableRank, this.Suit);
        }

        public override Boolean Equals(Object obj)
        {
            return this.Equals(obj as Card);
        }

        public override Int32 GetHashCode()
        {
            return this.Id.GetHashCode();
        }

        public static Boolean operator ==(Card c1, Card c2)
        {
            if (Object.ReferenceEquals(c1, c2)) return true;
            if (Object.ReferenceEquals(c1, null) ||
                Object.ReferenceEquals(c2, null)) return false;
            return c1.Id == c2.Id;
        }

        public static Boolean operator !=(Card c1, Card c2)
        {
            return !(c1 == c2);
        }

        public Boolean Equals(Card other)
        {
            return other != null && this.Id == other.Id;
        }

        public Boolean EqualsFaceValue(Card other)
        {
            if (this.Jolly) return other != null && other.Jolly;
            // Ids 14 and 66 match here even though their ids differ, because both have rank 2 and
            // suit 1.
            return other != null && this.Rank == other.Rank && this.Suit == other.Suit;
        }

        public static Card Get(int id)
        {
            if (id < 0 || id >= AllCards.Length) throw new ArgumentOutOfRangeException("id", id, "deve essere compreso tra 0 e " + (AllCards.Length - 1));
            return AllCards[id];
        }

        public static Card Get(Int32 rank, Suit suit, Int32 deckNumber = 0)
        {
            if (rank < 1 || rank > 13) throw new ArgumentOutOfRangeException("rank", rank, "deve essere compreso tra 1(A) e 13(K)");
            if (!Enum.IsDefined(typeof(Suit), suit) || suit == Suit.Jolly) throw new ArgumentOutOfRangeException("suit", suit, "seme non valido");
            if (deckNumber < 0 || deckNumber > 1) throw new ArgumentOutOfRangeException("deckNumber", deckNumber, "deve essere compreso tra 0 e 1");
            // Inverts the Rank and Suit arithmetic; for example, rank 1, suit 2 and deck 1 give 0
            // + 26 + 52 = 78.
            return AllCards[rank - 1 + (Int32)suit * 13 + deckNumber * 52];
        }

        public static Card GetJoker(Int32 jokerNum)
        {
            if (jokerNum < 0 || jokerNum > 3) throw new ArgumentOutOfRangeException("jokerNum", jokerNum, "deve essere compreso tra 0 e 3");
            return AllCards[jokerNum + 104];
        }

        public static readonly Card[] AllCards =
            Enumerable.Range(0, 108)
                .Select(i=>new Card(i))
                .ToArray();
        public static readonly IEqualityComparer<Card> FaceEqualityComparer = new CardFaceEqualityComparer();



        private class CardFaceEqualityComparer : IEqualityComparer<Card>
        {
            #region IEqualityComparer<Card> Members

            public Boolean Equals(Card x, Card y)
            {
                return x.EqualsFaceValue(y);
            }

            public Int32 GetHashCode(Card c)
            {
                // Both deck copies of a face hash to the same value because of id % 52, and every
                // joker hashes to JollyValue, which keeps the hash consistent with
                // EqualsFaceValue.
                return !c.Jolly ? c.Id % 52 : JollyValue;
            }

            #endregion
        }
    }
}
