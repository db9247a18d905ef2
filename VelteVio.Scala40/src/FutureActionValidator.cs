/*
 * Judges an action by the game state after it has been applied, returning an ActionValidity from
 * one visitor overload per action kind. The PickUp and MakeRun visits store the player's pending
 * picked card in a field that GetPickedCard returns, so its value comes from the most recent of
 * those visits. Discard is checked against the runs on the table and the player's hand, and PickUp
 * against the player's opened flag and run score. StartGame, Draw and ConfirmOpen always pass, and
 * a composite action gets its own result code.
 */
using System;
using System.Linq;

namespace VelteVio.Scala40
{
    public class FutureActionValidator : IActionValidator,
                                         IActionVisitor<GameState, ActionValidity>
    {
        private readonly IRunScoreCalculator ScoreCalculator;
        private readonly IRunValidator RunValidator;
        private readonly int MinScoreToOpen;

        /// <summary>
        /// Set only by the PickUp and MakeRun visits; other visits leave the previous value in
        /// place.
        /// </summary>
        private Card pickedCardToPlay;

        public FutureActionValidator(IRunScoreCalculator scoreCalculator,
                                     IRunValidator runValidator,
                                     int minScoreToOpen)
        {
            if (scoreCalculator == null) throw new ArgumentNullException("scoreCalculator");
            if (runValidator == null) throw new ArgumentNullException("runValidator");
            ScoreCalculator = scoreCalculator;
            RunValidator = runValidator;
            MinScoreToOpen = minScoreToOpen;
        }

        public Card GetPickedCard()
        {
            return pickedCardToPlay;
        }

        public ActionValidity Visit(StartGame action, GameState futureState)
        {
            return ActionValidity.Ok;
        }

        public ActionValidity Visit(Draw action, GameState futureState)
        {
            return ActionValidity.Ok;
        }

        public ActionValidity Visit(PickUp action, GameState futureState)
        {
            // The checks run in order, so a waste card still waiting to be played is reported
            // before the opening and score checks.
            pickedCardToPlay = futureState.Players[action.PlayerId].PickedWaste;
            if (pickedCardToPlay != null)
            {
                return ActionValidity.PickWasteNeedsPlay;
            }
            if (!futureState.Players[action.PlayerId].Aperto)
            {
                return ActionValidity.PickUpNeedsOpened;
            }
            // Only this player's runs are summed; with MinScoreToOpen at 40, runs scoring 25 and
            // 10 give 35 and fail.
            var score = ScoreCalculator.GetScore(futureState.Giochi.Runs.Where(r => r.Owner == action.PlayerId));
            if (score < MinScoreToOpen)
            {
                return ActionValidity.CannotOpen;
            }
            return ActionValidity.Ok;
        }

        public ActionValidity Visit(MakeRun action, GameState futureState)
        {
            // A picked joker still in the player's keeping takes priority over the opened check.
            pickedCardToPlay = futureState.Players[action.PlayerId].PickedJoker;
            if (pickedCardToPlay != null)
            {
                return ActionValidity.MustPlayPickedJoker;
            }
            return futureState.Players[action.PlayerId].Aperto
                ? ActionValidity.Ok
                : ActionValidity.MustOpen;
        }

        public ActionValidity Visit(Discard action, GameState futureState)
        {
            // A discard is tested against the table only while no winner is recorded, that is
            // while WinnerId is -1.
            if (futureState.WinnerId == -1)
            {
                //if player can make something with discarded card: invalid
                if (futureState.Giochi.Runs.Any(r => RunValidator.CanAttach(new[] { action.SelectedCard }, r)))
                {
                    //unless every card in hand can be attached to some run
                    foreach (var card in futureState.Players[action.PlayerId].Mano.Cards)
                    {
                        // One hand card that attaches nowhere makes the attachable discard
                        // invalid; Ok is reached only when every hand card attaches somewhere, or
                        // the hand is empty.
                        if (!futureState.Giochi.Runs.Any(r => RunValidator.CanAttach(new[] { card }, r)))
                        {
                            return ActionValidity.CannotDiscardAttachingCard;
                        }
                    }
                }
            }
            return ActionValidity.Ok;
        }

        public ActionValidity Visit(ConfirmOpen action, GameState futureState)
        {
            return ActionValidity.Ok;
        }

        public ActionValidity Visit(CompositeAction action, GameState futureState)
        {
            return ActionValidity.CompositeAction;
        }
    }
}
