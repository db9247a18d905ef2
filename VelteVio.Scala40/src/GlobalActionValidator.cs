/*
 * Validates an action in two phases: a local validator checks it against the current state, then
 * the action's changes are applied to a cloned state and a future validator checks the result.
 * Each single-action visit goes through CheckSingleAction. A composite action is replayed step by
 * step on one clone, so each step is locally checked against the state left by the steps before
 * it. Only after all steps are applied does each step get future-checked against the final state.
 * The first non-Ok result is returned at once.
 */
using System;

namespace VelteVio.Scala40
{
    public class GlobalActionValidator : IActionValidator,
                                         IActionVisitor<GameState, ActionValidity>
    {
        private readonly IActionValidator LocalValidator;
        private readonly IActionValidator FutureValidator;
        private readonly Func<GameState, GameState> GameStateCloner;
        private readonly IActionExecutor ActionExecutor;

        public GlobalActionValidator(IActionValidator localValidator,
                                     IActionValidator futureValidator,
                                     Func<GameState, GameState> gameStateCloner,
                                     IActionExecutor actionExecutor)
        {
            if (localValidator == null) throw new ArgumentNullException("localValidator");
            if (futureValidator == null) throw new ArgumentNullException("futureValidator");
            if (gameStateCloner == null) throw new ArgumentNullException("gameStateCloner");
            if (actionExecutor == null) throw new ArgumentNullException("actionExecutor");
            LocalValidator = localValidator;
            FutureValidator = futureValidator;
            GameStateCloner = gameStateCloner;
            ActionExecutor = actionExecutor;
        }

        public ActionValidity Visit(StartGame action, GameState gameState)
        {
            return CheckSingleAction(action, gameState);
        }

        public ActionValidity Visit(Draw action, GameState gameState)
        {
            return CheckSingleAction(action, gameState);
        }

        public ActionValidity Visit(PickUp action, GameState gameState)
        {
            return CheckSingleAction(action, gameState);
        }

        public ActionValidity Visit(MakeRun action, GameState gameState)
        {
            return CheckSingleAction(action, gameState);
        }

        public ActionValidity Visit(Discard action, GameState gameState)
        {
            return CheckSingleAction(action, gameState);
        }

        public ActionValidity Visit(ConfirmOpen action, GameState gameState)
        {
            return CheckSingleAction(action, gameState);
        }

        /// <summary>
        /// The changes go to the state returned by GameStateCloner, not to the state passed in, so
        /// the future validator sees the outcome of this action alone.
        /// </summary>
        private ActionValidity CheckSingleAction(GameAction action, GameState gameState)
        {
            var result = action.Accept(LocalValidator, gameState);
            // A local failure returns before any cloning or execution takes place.
            if (result != ActionValidity.Ok) return result;

            gameState = GameStateCloner(gameState);
            foreach (var change in action.Accept(ActionExecutor, gameState))
            {
                change.Apply(gameState);
            }
            return action.Accept(FutureValidator, gameState);
        }

        public ActionValidity Visit(CompositeAction action, GameState gameState)
        {
            // All steps share one clone, so their effects accumulate; with Draw followed by
            // Discard, the Discard is locally checked after the Draw's changes have been applied.
            var modState = GameStateCloner(gameState);
            foreach (var localAction in action.Actions)
            {
                var result = localAction.Accept(LocalValidator, modState);
                // A failing step stops the replay, so later steps are neither checked nor applied.
                if (result != ActionValidity.Ok) return result;
                foreach (var change in localAction.Accept(ActionExecutor, modState))
                {
                    change.Apply(modState);
                }
            }
            // Every step is future-checked against the same final state, not the state right after
            // that step.
            foreach (var localAction in action.Actions)
            {
                var result = localAction.Accept(FutureValidator, modState);
                if (result != ActionValidity.Ok) return result;
            }
            // A composite with no actions returns Ok.
            return ActionValidity.Ok;
        }
    }
}
