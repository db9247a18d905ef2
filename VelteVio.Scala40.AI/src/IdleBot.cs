/*
 * Plays the minimal legal turn. In the draw phase it yields a Draw, and in the play phase it
 * discards the first card in hand that the action validator accepts. State-change notices and Kill
 * do nothing.
 */
using System.Collections.Generic;
using System.Linq;

namespace VelteVio.Scala40.AI
{
    public class IdleBot : IBot
    {
        private readonly IActionValidator ActionValidator;

        public IdleBot(IActionValidator actionValidator)
        {
            if (actionValidator == null) throw new System.ArgumentNullException("actionValidator");

            ActionValidator = actionValidator;
        }

        public void OnGameStateChange(IGameStateChange change)
        {
        }

        /// <summary>
        /// This is a lazy iterator, so nothing runs until the result is enumerated. Phases other
        /// than Draw and Play yield no action.
        /// </summary>
        public IEnumerable<GameAction> CalculatePlay(GameState gameState)
        {
            var phase = gameState.TurnPhase;

            if (phase == TurnPhase.Draw)
            {           
                yield return new Draw 
                { 
                    PlayerId = gameState.CurrentPlayerId 
                };
            }
            else if (phase == TurnPhase.Play)
            {
                // Tries each card of the current player's Mano in order as a Discard and yields
                // the first one rated ActionValidity.Ok. If no card qualifies, including when the
                // hand is empty, First throws InvalidOperationException.
                yield return gameState
                    .CurrentPlayer
                    .Mano
                    .Cards
                    .Select(card => new

                    {
                        Card = card,
                        Action = new Discard
                        {
                            PlayerId = gameState.CurrentPlayerId,
                            SelectedCard = card
                        }
                    })
                    .Where(a => a.Action.Accept(ActionValidator, gameState) == ActionValidity.Ok)
                    .Select(a => a.Action)
                    .First();
            }
        }

        public void Kill() { }
    }
}
