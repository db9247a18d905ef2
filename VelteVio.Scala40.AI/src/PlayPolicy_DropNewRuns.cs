/*
 * Lays down new runs from the current player's hand once that player has opened. It asks
 * AIHelper.GetRunsOfValue for candidate groups of runs and takes the first group. Each run in that
 * group becomes a MakeRun action carrying its cards and joker replacements. Every action must pass
 * the bot's ActionValidator, and if any one fails the whole result is null. A hand of three or
 * fewer cards makes the policy record an error and queue itself in parentBot.policiesToRemove.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace VelteVio.Scala40.AI
{
    public class PlayPolicy_DropNewRuns:PlayPolicy
    {
        public PlayPolicy_DropNewRuns(ScalaBot parentBot, PlayPolicy fallbackPolicy = null) : base(parentBot, fallbackPolicy) { }
        protected override List<GameAction> Evaluate_Internal(GameState gameState, List<GameAction> prevActions = null)
        {
            Console.WriteLine("Drop new runs EvalInternal {0}: {1}", gameState.CurrentPlayer.Mano.Cards.Count, gameState.CurrentPlayer.Mano);

            // Only hands of more than three cards proceed to the search.
            if (gameState.CurrentPlayer.Mano.Cards.Count>3) //poka yoke
            {
                bool player_opened = gameState.CurrentPlayer.Aperto;

                bool jokerFlag = false;

                //Policy evaluation
                if (!player_opened)
                {
                    // A player who has not opened yet cannot lay new runs, so the policy fails
                    // with null.
                    lastException = new Scala40IAException("[IA] DropNewRuns policy: player didn't open yet!");
                    return null;
                }

                for (int i = 0; i < gameState.CurrentPlayer.Mano.Cards.Count && !jokerFlag; i++)
                    if (gameState.CurrentPlayer.Mano.Cards[i].Jolly)
                        jokerFlag = true;


                //Action execution
                List<GameAction> toDo = new List<GameAction>();


                /* TEST 1: find one run with target value */

                List<List<Run>> runsToDrop = AIHelper.GetRunsOfValue(gameState.CurrentPlayer.Mano.Cards, (int)ScalaBot.GetVariableSkillParameters(ScalaBot.SkillParameters.NewRunsSearchDepth, 1), (int)ScalaBot.GetVariableSkillParameters(ScalaBot.SkillParameters.NewRunsSearchLimit, 1),6, gameState, parentBot.RunValidator, null);

                // Search depth and limit come from the bot's variable skill parameters. Only the
                // first group returned (idx 0) is used, and its runs are emitted in the order
                // given.
                if (runsToDrop != null && runsToDrop.Count > 0)
                {
                    int idx = 0;

                    for (int i=0; i<runsToDrop[idx].Count; i++)
                    {
                        // PlayerId is taken from parentBot.Owner.Id rather than from
                        // gameState.CurrentPlayerId.
                        MakeRun runToInstantiate = new MakeRun
                        {
                            PlayerId = parentBot.Owner.Id,
                            SelectedCards = runsToDrop[idx][i].Cards,
                            JokerReplaces=runsToDrop[idx][i].JokerReplacement
                        };

                        // Validation is all-or-nothing: one rejected run drops every MakeRun built
                        // so far and returns null.
                        if (runToInstantiate.Accept<GameState, ActionValidity>(parentBot.ActionValidator, gameState) == ActionValidity.Ok)
                        {
                            toDo.Add(runToInstantiate);
                        }
                        else
                        {
                            lastException = new Scala40IAException("[IA] One of the runs of the game is invalid!");
                            return null;
                        }
                    }
                }
                else
                    lastException = new Scala40IAException("[IA] No opening runs");
                

                // When no runs were found this returns an empty list rather than null, with
                // lastException set.
                return toDo;
            }
            else
            {
                lastException = new Scala40IAException("[IA] cannot drop new runs with less than 3 cards in hand!");
                // Unlike the other failure paths, this one also queues the policy in
                // parentBot.policiesToRemove.
                parentBot.policiesToRemove.Add(this);
                return null;
            }
        }
    }
}
