using System;
using System.Collections.Generic;
using System.Linq;

namespace VelteVio.Scala40
{
    /// <summary>
    /// The changes that ActionExecutor builds. Each factory reads the state as it is when the
    /// change is created, so the changes of one action must be applied in turn as they come.
    /// </summary>
    public class GameStateChange : IGameStateChange
    {
        private readonly Action<GameState> apply;

        private GameStateChange(Action<GameState> apply)
        {
            this.apply = apply;
        }

        public void Apply(GameState gameState)
        {
            apply(gameState);
        }

        public static IGameStateChange DrawCard(GameState gameState)
        {
            return Move(gameState.Mazzo, gameState.CurrentPlayer.Mano, gameState.Mazzo.Cards.Last());
        }

        /// <summary>
        /// Every discard but the top one goes back to the stock.
        /// </summary>
        public static IGameStateChange RiciclaScarti(GameState gameState)
        {
            var cards = gameState.Scarti.Cards;
            return Move(gameState.Scarti, gameState.Mazzo, cards.Take(cards.Count - 1).ToArray());
        }

        /// <summary>
        /// Seeded from the turn count, so a replay shuffles the same way.
        /// </summary>
        public static IGameStateChange MischiaMazzo(GameState gameState)
        {
            int seed = gameState.CumulatedTurn;
            return new GameStateChange(gs => GameState.Shuffle(gs.Mazzo, new Random(seed)));
        }

        public static IGameStateChange SetTurnPhase(GameState gameState, TurnPhase phase)
        {
            return new TurnStateChange
            {
                PreviousPlayerId = gameState.CurrentPlayerId,
                NextPlayerId = gameState.CurrentPlayerId,
                PreviousPhase = gameState.TurnPhase,
                NextPhase = phase,
                PreviousTurn = gameState.CumulatedTurn,
                NextTurn = gameState.CumulatedTurn
            };
        }

        public static IGameStateChange PickUpTopWaste(GameState gameState, out Card pickedCard)
        {
            pickedCard = gameState.Scarti.Cards.Last();
            return Move(gameState.Scarti, gameState.CurrentPlayer.Mano, pickedCard);
        }

        /// <summary>
        /// The picked discard that the current player must play this turn; null clears it.
        /// </summary>
        public static IGameStateChange MustPlayWaste(GameState gameState, Card card)
        {
            return new GameStateChange(gs => gs.CurrentPlayer.PickedWaste = card);
        }

        /// <summary>
        /// The joker taken from the table that the current player must play; null clears it.
        /// </summary>
        public static IGameStateChange MustPlayJoker(GameState gameState, Card card)
        {
            return new GameStateChange(gs => gs.CurrentPlayer.PickedJoker = card);
        }

        /// <summary>
        /// Moves the cards from the hand into the run, or into a new run of the current player
        /// when run is null.
        /// </summary>
        public static IGameStateChange MakeRun(GameState gameState, IList<Card> cards, Run run)
        {
            var played = cards.ToList();
            RunId target = run;
            int newId = gameState.Giochi.Runs.Select(r => r.Id).DefaultIfEmpty(0).Max() + 1;
            return new GameStateChange(gs =>
            {
                gs.CurrentPlayer.Mano.RemoveCards(played);
                if (target != null)
                    gs.Giochi.GetRun(target).Cards.AddRange(played);
                else
                    gs.Giochi.Runs.Add(new Run { Id = newId, Owner = gs.CurrentPlayerId, Cards = played.ToList() });
            });
        }

        public static IGameStateChange SetJokerReplaces(GameState gameState, Run run, Card card)
        {
            RunId target = run;
            return new GameStateChange(gs => gs.Giochi.GetRun(target).JokerReplacement = card);
        }

        /// <summary>
        /// Moves the run's joker to the current player's hand.
        /// </summary>
        public static IGameStateChange PickUpJoker(GameState gameState, Run run, out Card pickedJoker)
        {
            var joker = run.Cards.First(c => c.Jolly);
            RunId target = run;
            pickedJoker = joker;
            return new GameStateChange(gs =>
            {
                gs.Giochi.GetRun(target).Cards.Remove(joker);
                gs.CurrentPlayer.Mano.Cards.Add(joker);
            });
        }

        public static IGameStateChange Discard(GameState gameState, Card card)
        {
            return Move(gameState.CurrentPlayer.Mano, gameState.Scarti, card);
        }

        public static EndGameChange EndGame(GameState gameState, Player winner, ITotalScoreCalculator scoreCalculator)
        {
            return new EndGameChange(winner.Id, scoreCalculator);
        }

        /// <summary>
        /// Passes the turn to the next seat, which starts by drawing.
        /// </summary>
        public static IGameStateChange NextTurn(GameState gameState)
        {
            return new TurnStateChange
            {
                PreviousPlayerId = gameState.CurrentPlayerId,
                NextPlayerId = (gameState.CurrentPlayerId + 1) % gameState.NumberOfPlayers,
                PreviousPhase = gameState.TurnPhase,
                NextPhase = TurnPhase.Draw,
                PreviousTurn = gameState.CumulatedTurn,
                NextTurn = gameState.CumulatedTurn + 1
            };
        }

        /// <summary>
        /// Records the current turn as the one in which the current player opened.
        /// </summary>
        public static IGameStateChange Open(GameState gameState)
        {
            return new GameStateChange(gs => gs.CurrentPlayer.Apertura = gs.CumulatedTurn);
        }

        private static CardStateChange Move(SimpleZone from, SimpleZone to, params Card[] cards)
        {
            return new CardStateChange { FromZone = from, ToZone = to, AffectedCards = cards };
        }
    }
}
