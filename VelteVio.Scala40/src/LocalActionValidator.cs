/*
 * Checks a single action against the current game state and returns the first rule it breaks, or
 * Ok. Each turn action first passes CheckTurn, then its phase and card checks in order, so the
 * earliest failing check decides the code. Runs and attachments are judged by the run validator,
 * and the opening score by the score calculator against a minimum given at construction. Composite
 * actions are not judged here.
 */
using System;
using System.Linq;

namespace VelteVio.Scala40
{
    /// <summary>
    /// Checks an action against the rules on the current state, before it is played.
    /// </summary>
    public class LocalActionValidator : IActionValidator,
                                        IActionVisitor<GameState, ActionValidity>
    {
        private readonly IRunScoreCalculator ScoreCalculator;
        private readonly IRunValidator RunValidator;
        private readonly int MinScoreToOpen;

        public LocalActionValidator(IRunScoreCalculator scoreCalculator,
                                    IRunValidator runValidator,
                                    int minScoreToOpen)
        {
            // Both collaborators are required, so a null one fails at construction rather than at
            // the first MakeRun or ConfirmOpen.
            if (scoreCalculator == null) throw new ArgumentNullException("scoreCalculator");
            if (runValidator == null) throw new ArgumentNullException("runValidator");
            ScoreCalculator = scoreCalculator;
            RunValidator = runValidator;
            MinScoreToOpen = minScoreToOpen;
        }

        public ActionValidity Visit(StartGame action, GameState gameState)
        {
            // A game counts as started once a phase is set or any turn has been counted, so a
            // second StartGame is refused.
            if (gameState.TurnPhase != TurnPhase.None || gameState.CumulatedTurn > 0)
                return ActionValidity.GameStarted;
            return ActionValidity.Ok;
        }

        public ActionValidity Visit(Draw action, GameState gameState)
        {
            var result = CheckTurn(action, gameState);
            if (result != ActionValidity.Ok) return result;
            // Drawing is only allowed at the start of a turn, while the phase is still Draw.
            if (gameState.TurnPhase != TurnPhase.Draw) return ActionValidity.WrongTurnPhase;
            if (gameState.Mazzo.Cards.Count == 0) return ActionValidity.EmptyStock;
            return ActionValidity.Ok;
        }

        public ActionValidity Visit(PickUp action, GameState gameState)
        {
            var result = CheckTurn(action, gameState);
            if (result != ActionValidity.Ok) return result;
            if (gameState.TurnPhase != TurnPhase.Draw) return ActionValidity.WrongTurnPhase;
            if (gameState.Scarti.Cards.Count == 0) return ActionValidity.EmptyWaste;
            return ActionValidity.Ok;
        }

        public ActionValidity Visit(MakeRun action, GameState gameState)
        {
            var result = CheckTurn(action, gameState);
            if (result != ActionValidity.Ok) return result;
            // Runs may be laid in any phase after drawing, so only Draw is refused.
            if (gameState.TurnPhase == TurnPhase.Draw) return ActionValidity.MustDrawFirst;
            var cards = action.SelectedCards;
            if (cards == null || cards.Count == 0) return ActionValidity.NoCardSelected;
            var hand = gameState.CurrentPlayer.Mano.Cards;
            if (cards.Any(c => !hand.Contains(c))) return ActionValidity.CardNotInYourHand;
            // One card must stay in hand for the closing discard: a hand of 3 with all 3 selected
            // gives MustDiscardToClose.
            if (hand.Count - cards.Count < 1) return ActionValidity.MustDiscardToClose;

            bool ambiguousJoker;
            // Attaching needs the player to have opened and the named run to exist.
            if (action.AttachTo != null)
            {
                if (!gameState.CurrentPlayer.Aperto) return ActionValidity.AttachNeedsOpened;
                var run = gameState.Giochi.GetRun(action.AttachTo);
                if (run == null) return ActionValidity.CannotAttach;
                if (RunValidator.CanAttach(cards, run, out ambiguousJoker, action.JokerReplaces))
                    return ActionValidity.Ok;
                // When the run validator reports the joker's place as ambiguous and no
                // JokerReplaces was given, the caller is asked to choose one; otherwise the attach
                // simply fails.
                return ambiguousJoker && action.JokerReplaces == null
                    ? ActionValidity.NeedsJokerReplacement
                    : ActionValidity.CannotAttach;
            }
            if (RunValidator.CanMakeRun(cards, out ambiguousJoker, action.JokerReplaces))
                return ActionValidity.Ok;
            return ambiguousJoker && action.JokerReplaces == null
                ? ActionValidity.NeedsJokerReplacement
                : ActionValidity.InvalidRun;
        }

        public ActionValidity Visit(Discard action, GameState gameState)
        {
            var result = CheckTurn(action, gameState);
            if (result != ActionValidity.Ok) return result;
            if (gameState.TurnPhase == TurnPhase.Draw) return ActionValidity.MustDrawFirst;
            var hand = gameState.CurrentPlayer.Mano.Cards;
            // A held card is checked first. With one card left this discard closes the game, which
            // with 4 players is refused while CumulatedTurn is 4 or less.
            if (!hand.Contains(action.SelectedCard)) return ActionValidity.CardNotInYourHand;
            // Nobody may close in the first round of turns.
            if (hand.Count == 1 && gameState.CumulatedTurn <= gameState.NumberOfPlayers)
                return ActionValidity.CannotCloseFirstTurn;
            return ActionValidity.Ok;
        }

        public ActionValidity Visit(ConfirmOpen action, GameState gameState)
        {
            var result = CheckTurn(action, gameState);
            if (result != ActionValidity.Ok) return result;
            if (gameState.TurnPhase == TurnPhase.Draw) return ActionValidity.MustDrawFirst;
            var player = gameState.CurrentPlayer;
            // Opening needs the runs this player owns on the table to score at least
            // MinScoreToOpen together; a player already open can't confirm again.
            if (player.Aperto
                || ScoreCalculator.GetScore(gameState.Giochi.Runs.Where(r => r.Owner == player.Id)) < MinScoreToOpen)
                return ActionValidity.CannotOpen;
            return ActionValidity.Ok;
        }

        /// <summary>
        /// Always answers CompositeAction, never Ok, so callers must check the steps elsewhere.
        /// </summary>
        public ActionValidity Visit(CompositeAction action, GameState gameState)
        {
            // GlobalActionValidator checks the steps one by one.
            return ActionValidity.CompositeAction;
        }

        private static ActionValidity CheckTurn(GameAction action, GameState gameState)
        {
            // Phase None holds before StartGame and after EndGameChange, so every turn action then
            // fails with WrongTurnPhase before the player is checked.
            if (gameState.TurnPhase == TurnPhase.None) return ActionValidity.WrongTurnPhase;
            if (action.PlayerId != gameState.CurrentPlayerId) return ActionValidity.NotYourTurn;
            return ActionValidity.Ok;
        }
    }
}
