using System;
using System.Linq;

namespace VelteVio.Scala40
{
    /// <summary>
    /// The whole state of a game. Mazzo is the stock and Scarti the discards, each with its top
    /// card last; Giochi holds the runs on the table. WinnerId is -1 while nobody has won.
    /// </summary>
    public class GameState
    {
        public GameVariants Variants { get; set; }
        public SimpleZone Mazzo { get; set; }
        public SimpleZone Scarti { get; set; }
        public Player[] Players { get; set; }
        public int CurrentPlayerId { get; set; }
        public TurnPhase TurnPhase { get; set; }
        public int StartingPlayerId { get; set; }
        public int WinnerId { get; set; }
        public RunZone Giochi { get; set; }
        public int CumulatedTurn { get; set; }

        public GameState()
        {
        }

        /// <summary>
        /// A game not started yet: empty hands and the 108 cards shuffled in Mazzo.
        /// </summary>
        public GameState(GameInitializer initializer)
        {
            Variants = initializer.variants;
            Players = Enumerable.Range(0, initializer.numberOfPlayers)
                .Select(i => new Player { Id = i })
                .ToArray();
            Mazzo = new SimpleZone(Card.AllCards);
            Shuffle(Mazzo, new Random(initializer.randomSeed));
            Scarti = new SimpleZone();
            Giochi = new RunZone();
            WinnerId = -1;
            TurnPhase = TurnPhase.None;
        }

        public Player CurrentPlayer
        {
            get { return Players == null ? null : Players[CurrentPlayerId]; }
        }

        public int NumberOfPlayers
        {
            get { return Players.Length; }
        }

        internal static void Shuffle(SimpleZone zone, Random random)
        {
            var cards = zone.Cards;
            for (int i = cards.Count - 1; i > 0; i--)
            {
                int j = random.Next(i + 1);
                var card = cards[i];
                cards[i] = cards[j];
                cards[j] = card;
            }
        }
    }
}
