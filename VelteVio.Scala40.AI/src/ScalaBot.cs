/*
 * Picks one player's game actions each turn by running ordered lists of draw, play and discard
 * policies chosen by the turn phase. Policies queued in policiesToAdd and policiesToRemove are
 * applied at the start of each CalculatePlay call, before any evaluation. In the Draw phase the
 * first draw policy returning a list wins; in the Play phase play policies run first, and discard
 * policies run only when no play policy produced an action. A per-card confidence dictionary is
 * built lazily on the first call from the deck and the owner's hand. Skill parameters are fixed
 * values looked up by key.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace VelteVio.Scala40.AI
{
    public class ScalaBot : IBot
    {
        /// <summary>
        /// Keys for GetVariableSkillParameters, which maps each of them to a fixed number.
        /// </summary>
        public enum SkillParameters
        {
            OpeningRunsSearchDepth,
            OpeningRunsSearchLimit,
            NewRunsSearchDepth,
            NewRunsSearchLimit,
            AbilityToRememberMoves
        }

        /// <summary>
        /// Policy collections. You can access, add or remove policies from the corresponding collection. Policies are
        /// sequentially evaluated in order to create a set of game actions; Creation ends if at least one action is returned 
        /// by a policy. For example, consider theese draw policies: playerA ={ OpenAndDrop, Draw }, playerB = { Draw }.
        /// playerA will first try to check if he can open from pit and, if possible, drop cards and return 
        /// the action set  = { GetCardFromPit!(2), Play([cards])! } (or similar actions). If he can't he evaluates its next
        /// policy --> Draw action search. He will find an action (assuming the talon has at least one card -- otherwise
        /// returns an empty list), in this case he will return { GetCardFromTalon! }.
        /// </summary>
        public List<DrawPolicy> DrawPolicies { get; protected set;}
        /// <summary>
        /// Tried in order in the Play phase; the first non-empty result ends the search, and in
        /// that case no discard is added to the reply.
        /// </summary>
        public List<PlayPolicy> PlayPolicies { get; protected set; }
        /// <summary>
        /// Tried only when no play policy produced actions; each receives the actions gathered so
        /// far, always an empty list, as prevActions.
        /// </summary>
        public List<DiscardPolicy> DiscardPolicies { get; protected set; }
        /// <summary>
        /// Its Id picks which player's hand gets full confidence in ResetKnowledge.
        /// </summary>
        public Player Owner { get; private set; }
        public IRunValidator RunValidator { get; private set; }
        /// <summary>
        /// Used here only to print each returned action's validity in debug output; returned
        /// actions are not filtered by it.
        /// </summary>
        public readonly IActionValidator ActionValidator;

        /// <summary>
        /// Queued changes, applied at the start of the next CalculatePlay; additions run before
        /// removals, so a policy queued in both lists ends up removed.
        /// </summary>
        public List<BotPolicy> policiesToRemove { get; protected set; }
        public List<BotPolicy> policiesToAdd { get; protected set; }

        public ScalaBot( Player owner, IRunValidator runValidator, IActionValidator actionValidator )
        {
            // The order of the Add calls below is the evaluation order: pit drawing is tried
            // before the talon, and SmartDiscard before DiscardFirst.
            DrawPolicies = new List<DrawPolicy>();
            PlayPolicies = new List<PlayPolicy>();
            DiscardPolicies = new List<DiscardPolicy>();
            Owner = owner;
            RunValidator = runValidator;
            ActionValidator = actionValidator;

            // Add policies
            DrawPolicies.Add( new DrawPolicy_TryFromPit( this ) );
            DrawPolicies.Add( new DrawPolicy_AlwaysDrawFromTalon( this ) );
            PlayPolicies.Add( new PlayPolicy_TryToOpen( this ) );
            DiscardPolicies.Add( new DiscardPolicy_SmartDiscard( this ) );
            DiscardPolicies.Add( new DiscardPolicy_DiscardFirst( this ) );

            // Both queues start empty, so the first CalculatePlay skips both update passes unless
            // a caller queues something first.
            policiesToAdd = new List<BotPolicy>();
            policiesToRemove = new List<BotPolicy>();
        }

        public void OnGameStateChange(IGameStateChange change)
        {
            // for now, update knowledge adequately to change
            UpdateKnowledge(change);
        }

        
        /// <summary>
        /// Returns an empty list when the state or its current player is missing, throws when the
        /// phase's policy lists are empty, and returns null for phases other than Draw and Play.
        /// </summary>
        public IEnumerable<GameAction> CalculatePlay(GameState gameState)
        {
            if (gameState == null || gameState.CurrentPlayer == null)
                return new List<GameAction>();

            AILogger.Log("---------------------- PLAYER {0} {1}----------------------", gameState.CurrentPlayerId, gameState.CurrentPlayer.Aperto ? "(Opened)" : "");

            // Knowledge is built only on the first call, from the state seen then, and is not
            // rebuilt on later calls.
            if (cardConfidency == null)
                ResetKnowledge(gameState);

            // Add new policies if any
            if (policiesToAdd.Count > 0)
            {
                foreach (var pol in policiesToAdd)
                {
                    // Each policy goes to the list matching its runtime type; a BotPolicy of none
                    // of these three types is not added anywhere.
                    if (pol is DrawPolicy)
                        DrawPolicies.Add((DrawPolicy)pol);
                    else if (pol is PlayPolicy)
                        PlayPolicies.Add((PlayPolicy)pol);
                    else if (pol is DiscardPolicy)
                        DiscardPolicies.Add((DiscardPolicy)pol);
                }

                // Debug listing of play and draw policies only; discard policies are not printed.
                foreach (var ppol in PlayPolicies)
                    Console.WriteLine("POLICY: " + ppol);
                foreach (var ppol in DrawPolicies)
                    Console.WriteLine("POLICY: " + ppol);

                // Clearing makes each queued policy get added once rather than on every call.
                policiesToAdd.Clear();
            }

            // Remove policies if any
            if (policiesToRemove.Count > 0)
            {
                foreach (var pol in policiesToRemove)
                {
                    // List.Remove drops only the first matching entry, so a policy present twice
                    // keeps one copy after a single removal.
                    if (pol is DrawPolicy && DrawPolicies.Contains((DrawPolicy)pol))
                        DrawPolicies.Remove((DrawPolicy)pol);
                    else if (pol is PlayPolicy && PlayPolicies.Contains((PlayPolicy)pol))
                        PlayPolicies.Remove((PlayPolicy)pol);
                    else if (pol is DiscardPolicy && DiscardPolicies.Contains((DiscardPolicy)pol))
                        DiscardPolicies.Remove((DiscardPolicy)pol);
                }

                Console.WriteLine(".............");
                foreach (var ppol in DrawPolicies)
                    Console.WriteLine("POLICY: " + ppol);
                foreach (var ppol in PlayPolicies)
                    Console.WriteLine("POLICY: " + ppol);

                policiesToRemove.Clear();
            }

            // First check draw policies

            switch (gameState.TurnPhase)
            {
                // The first policy returning a non-null list wins, even an empty one, so under
                // EmptyList handling a failing policy stops the search with no action.
                case TurnPhase.Draw:
                    AILogger.Log("Player {0} ----> DRAW **********", gameState.CurrentPlayer.Id);

                    if (DrawPolicies != null && DrawPolicies.Count > 0)
                    {
                        // Go throught the policies until one returns something
                        for (int i = 0; i < DrawPolicies.Count; i++)
                        {
                            List<GameAction> actions = null;
                            // Under default settings Evaluate throws when a policy finds nothing,
                            // so moving on to the next draw policy needs this flag set, or Null
                            // handling, where a null result skips ahead.
                            if (Scala40AIConfig.CatchReasoningExceptions == true)
                            {
                                try
                                {
                                    actions = DrawPolicies[i].Evaluate(gameState);
                                }
                                catch (Scala40IAException e)
                                {
                                    Console.WriteLine("[IA] Exception in draw reasoning: " + e.Message);
                                }
                            }
                            else
                            {
                                // Without the flag any exception leaves CalculatePlay, so later
                                // draw policies are never tried.
                                actions = DrawPolicies[i].Evaluate(gameState);
                            }

                            // For example, if TryFromPit returns null under Null handling, the
                            // loop goes on and AlwaysDrawFromTalon's list is returned.
                            if (actions != null)
                            {
                                // Debug
                                for (int k = 0; k < actions.Count; k++)
                                    Console.WriteLine("Returning action {0} for {1} ({2})", actions[k], gameState.CumulatedTurn, actions[k].Accept(ActionValidator, gameState) == ActionValidity.Ok);

                                return actions;
                            }
                        }

                        // No valid game actions found
                        return null;
                    }
                    else
                    {
                        // Reached when the draw list is empty, regardless of the exception
                        // settings.
                        throw new Scala40IAException("[IA] Bot have no draw policies!");
                    }
                case TurnPhase.Play:
                    AILogger.Log("Player {0} ----> PLAY", gameState.CurrentPlayer.Id);

                    // Entered when either list is non-empty; with no play policies the loop below
                    // does nothing and the bot goes straight to discarding.
                    if ((PlayPolicies != null && PlayPolicies.Count > 0)
                        || (DiscardPolicies != null && DiscardPolicies.Count > 0))
                    {
                        List<GameAction> actions = null;

                        // First play while possible
                        bool done = false;
                        // Stops at the first play policy yielding a non-empty list; a null or
                        // empty result, as EmptyList handling gives, moves on to the next.
                        for (int i = 0; i < PlayPolicies.Count && done == false; i++)
                        {
                            if (Scala40AIConfig.CatchReasoningExceptions == true)
                            {
                                try
                                {
                                    List<GameAction> localActions = PlayPolicies[i].Evaluate(gameState);
                                    if (localActions != null && localActions.Count > 0)
                                    {
                                        if (actions == null)
                                            actions = new List<GameAction>();
                                        actions.AddRange(localActions);
                                        done = true;
                                    }

                                }
                                catch (Scala40IAException e)
                                {
                                    Console.WriteLine("[IA] Exception in play reasoning: " + e.Message);
                                }
                            }
                            else
                            {
                                List<GameAction> localActions = PlayPolicies[i].Evaluate(gameState);
                                if (localActions != null && localActions.Count > 0)
                                {
                                    if (actions == null)
                                        actions = new List<GameAction>();
                                    actions.AddRange(localActions);
                                    done = true;
                                }
                            }
                        }

                        // Play actions are returned without a discard, so a discard is only
                        // produced on a call where no play policy found anything.
                        if (actions != null && actions.Count > 0)
                        {
                            // Debug
                            for (int k = 0; k < actions.Count; k++)
                                Console.WriteLine("Returning action {0} for {1}", actions[k], gameState.CumulatedTurn);

                            return actions;
                        }

                        // At this point actions is null or empty; it is made an empty list so
                        // discard policies always get a non-null prevActions.
                        if (actions == null)
                            actions = new List<GameAction>();

                        AILogger.Log("Player {0} ----> DISCARD", gameState.CurrentPlayer.Id);

                        // Otherwise discard
                        bool needToDiscard = false;
                        // Stops at the first discard policy yielding a non-empty list; its actions
                        // are appended to the empty list.
                        for (int i = 0; i < DiscardPolicies.Count && needToDiscard == false; i++)
                        {
                            if (Scala40AIConfig.CatchReasoningExceptions == true)
                            {
                                try
                                {
                                    List<GameAction> localActions = DiscardPolicies[i].Evaluate(gameState, actions);
                                    if (localActions != null && localActions.Count > 0)
                                    {
                                        actions.AddRange(localActions);
                                        needToDiscard = true;
                                    }
                                }
                                catch (Scala40IAException e)
                                {
                                    Console.WriteLine("[IA] Exception in discard reasoning: " + e.Message);
                                }
                            }
                            else
                            {
                                List<GameAction> localActions = DiscardPolicies[i].Evaluate(gameState, actions);
                                if (localActions != null && localActions.Count > 0)
                                {
                                    actions.AddRange(localActions);
                                    needToDiscard = true;
                                }
                            }
                        }

                        // Return the found actions
                        if (actions != null)
                        {
                            // Debug
                            for (int k = 0; k < actions.Count; k++)
                                Console.WriteLine("Returning action {0} for {1} ({2})", actions[k], gameState.CumulatedTurn, actions[k].Accept(ActionValidator, gameState));

                            // May be an empty list when no discard policy produced anything.
                            return actions;
                        }
                        else
                            return null;
                    }
                    else
                    {
                        throw new Scala40IAException("[IA] Bot have no play/discard policies!");
                    }
            }

            // Reached only for turn phases other than Draw and Play.
            return null;
        }

        public void Kill()
        {
        }

        #region Knowledge/Memory

        /// <summary>
        /// Card Id-indexed dictionary containing the bot's confidency about each card.
        /// </summary>
        private Dictionary<int, float> cardConfidency;

        /// <summary>
        /// Deck cards start at 0 and the owner's hand cards are set to 1 afterwards, so a card in
        /// both ends at 1; cards in neither get no entry. For example, a hand of three cards yields
        /// three ids mapped to 1f.
        /// </summary>
        private void ResetKnowledge(GameState gameState)
        {
            // Full confidency on all hand cards, none on the other
            cardConfidency = new Dictionary<int, float>();
            foreach (var c in gameState.Mazzo.Cards)
                cardConfidency[c.Id] = 0f;

            foreach (var pl in gameState.Players)
            {
                // Matched by Id, so the owner's hand is found only if some player in
                // gameState.Players shares Owner's Id.
                if (pl.Id == Owner.Id) // Our own hand
                {
                    for (int k = 0; k < pl.Mano.Cards.Count; k++)
                    {
                        cardConfidency[pl.Mano.Cards[k].Id] = 1f;
                    }
                }
            }
        }

        private void UpdateKnowledge(IGameStateChange gameChange)
        {
        }
        #endregion

        #region Skill parameters
        /// <summary>
        /// skillLevel is ignored; each listed key returns a constant, e.g. NewRunsSearchDepth gives
        /// 2 and OpeningRunsSearchLimit 1000, and any other key returns 0.
        /// </summary>
        public static float GetVariableSkillParameters(SkillParameters para, float skillLevel = 0)
        {
            switch(para)
            {
                // Opening with runs
                case SkillParameters.OpeningRunsSearchDepth:
                    return 3;
                case SkillParameters.OpeningRunsSearchLimit:
                    return 1000;

                // New runs
                case SkillParameters.NewRunsSearchDepth:
                    return 2;
                case SkillParameters.NewRunsSearchLimit:
                    return 1000;

                case SkillParameters.AbilityToRememberMoves:
                    return 1;
                default:
                    return 0;
            }
        }

        #endregion
    }
}
