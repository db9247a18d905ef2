using System.Collections.Generic;
using System.Linq;
using VelteVio.Scala40;

namespace VelteVio.Tests
{
    /// <summary>
    /// The rules joined as a game joins them, with helpers to arrange cards.
    /// </summary>
    public class Game
    {
        public static readonly Scala40Serializer Serializer = new Scala40Serializer();
        public readonly RunValidator RunValidator = new RunValidator();
        public readonly ScoreCalculator Scores;
        public readonly ActionExecutor Executor;
        public readonly LocalActionValidator Local;
        public readonly GlobalActionValidator Validator;
        public readonly GameState State;

        public Game(int players = 2, int seed = 7, bool start = true)
        {
            Scores = new ScoreCalculator(RunValidator);
            Executor = new ActionExecutor(Scores, RunValidator);
            Local = new LocalActionValidator(Scores, RunValidator, 40);
            Validator = new GlobalActionValidator(Local, new FutureActionValidator(Scores, RunValidator, 40),
                gs => (GameState)Serializer.DeepClone(gs), Executor);
            State = new GameState(new GameInitializer { numberOfPlayers = players, randomSeed = seed });
            if (start)
                Play(new StartGame());
        }

        public static Card C(int rank, Suit suit, int deck = 0) => Card.Get(rank, suit, deck);
        public static Card Joker(int n = 0) => Card.GetJoker(n);

        public ActionValidity Judge(GameAction action) => action.Accept(Validator, State);

        /// <summary>Plays the action when it is judged Ok, and returns the judgement.</summary>
        public ActionValidity Play(GameAction action)
        {
            var validity = Judge(action);
            if (validity == ActionValidity.Ok)
                Apply(action);
            return validity;
        }

        public List<IGameStateChange> Apply(GameAction action)
        {
            var changes = new List<IGameStateChange>();
            foreach (var change in action.Accept(Executor, State))
            {
                change.Apply(State);
                changes.Add(change);
            }
            return changes;
        }

        IEnumerable<List<Card>> Zones() =>
            new[] { State.Mazzo.Cards, State.Scarti.Cards }
                .Concat(State.Players.Select(p => p.Mano.Cards))
                .Concat(State.Giochi.Runs.Select(r => r.Cards));

        /// <summary>Takes the cards from wherever they are and puts them at the end of the zone.</summary>
        public void Place(List<Card> zone, params Card[] cards)
        {
            foreach (var z in Zones())
                z.RemoveAll(cards.Contains);
            zone.AddRange(cards);
        }

        /// <summary>Gives the player exactly these cards; the old ones go under the stock.</summary>
        public void SetHand(int player, params Card[] cards)
        {
            var hand = State.Players[player].Mano.Cards;
            State.Mazzo.Cards.InsertRange(0, hand.Except(cards));
            hand.Clear();
            Place(hand, cards);
        }

        /// <summary>Puts a run of the player on the table, as if played before.</summary>
        public Run Table(int owner, params Card[] cards)
        {
            var run = new Run { Id = State.Giochi.Runs.Count + 100, Owner = owner };
            State.Giochi.Runs.Add(run);
            Place(run.Cards, cards);
            RunValidator.Validate(run);
            return run;
        }
    }
}
