/*
 * Chooses a single card to discard at the end of a turn. Cards already committed to MakeRun
 * actions earlier in the same turn are first removed from the hand. The remaining cards that
 * cannot attach to any table run are then scored by AIFitnessCalculator. The lowest-scoring one is
 * proposed as a one-element Discard sequence, provided the bot's ActionValidator accepts it. A
 * null return signals failure, and the empty-hand case also records lastException.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace VelteVio.Scala40.AI
{
    public class DiscardPolicy_SmartDiscard: DiscardPolicy
    {
        public DiscardPolicy_SmartDiscard(ScalaBot parentBot, DiscardPolicy fallbackPolicy = null) : base(parentBot,fallbackPolicy) { }
        protected override List<GameAction> Evaluate_Internal(GameState gameState, List<GameAction> prevActions = null)
        {
            List<Card> cardsToDrop = new List<Card>();

            // Cards from earlier MakeRun actions this turn are collected once each, so the discard
            // is chosen only from cards that will still be in hand after those runs are laid.
            if (prevActions != null)
                foreach (GameAction action in prevActions)
                    if (action is MakeRun)
                        for (int i = 0; i < (action as MakeRun).SelectedCards.Count; i++)
                            if (!cardsToDrop.Contains((action as MakeRun).SelectedCards[i]))
                                cardsToDrop.Add((action as MakeRun).SelectedCards[i]);

            List<Card> remainingCards = AIHelper.GetRemainingHand(gameState.CurrentPlayer, cardsToDrop).Cards;

            AILogger.Log("SmartDiscard Evaluate Internal {0} with remaining hand {1}", gameState.CurrentPlayer.Mano, AIHelper.GetRemainingHand(gameState.CurrentPlayer, cardsToDrop));

            if (remainingCards.Count > 1)
            {
                bool cannotAttach = false;

                Card[] BestCards = new Card[3];

                int[] idxs = new int[3];

                float[] BestCardsUsefulness = new float[remainingCards.Count];

                int BestCardActualIdx = -1;
                // minUsefulness is the floor that each pass must beat strictly; starting at
                // float.MinValue lets the first pass accept any score.
                float minUsefulness = float.MinValue;

                // Up to three passes each pick the lowest score strictly above the previous pass's
                // pick, ranking distinct usefulness levels. For example, with candidate scores
                // 0.2, 0.5, 0.5 and 0.9, pass 0 picks 0.2 and pass 1 picks the first 0.5, because
                // the strict < keeps the earlier index. Pass 2 then picks 0.9.
                for (int k = 0; k < BestCards.Length; k++)
                {
                    int i = 0;
                    float localMinU = float.MaxValue;
                    for (; i < remainingCards.Count; i++)
                    {
                        Card currentCard = remainingCards[i];

                        // Only cards that cannot join any run on the table are candidates.
                        cannotAttach = !AIHelper.CanAttach(currentCard, gameState.Giochi.Runs, parentBot.RunValidator);

                        if (cannotAttach)
                        {
                            // Scores are recomputed on every pass and stored by hand index, so the
                            // final comparison can read them back through idxs.
                            BestCardsUsefulness[i] = AIFitnessCalculator.CalculateUsefulnessForMe_CardInHand(currentCard, gameState);

                            AILogger.Log("Discard card usefulness ({0}): {1}", currentCard, BestCardsUsefulness[i]);
                            
                            if (BestCardsUsefulness[i] < localMinU && BestCardsUsefulness[i]>minUsefulness)
                            {
                                localMinU = BestCardsUsefulness[i];
                                BestCardActualIdx = i;
                            }
                        }
                    }

                    if (BestCardActualIdx != -1)
                    {
                        BestCards[k] = remainingCards[BestCardActualIdx];
                        idxs[k] = BestCardActualIdx;
                    }
                    else
                    {
                        BestCards[k] = null;
                        idxs[k] = -1;
                    }

                    // The next pass must score strictly above this pass's minimum, which is why a
                    // card equal to an earlier pick is never chosen again.
                    minUsefulness = localMinU;
                }

                // Picks the lowest-scored candidate. bestIndex defaults to 0, so if no candidate
                // was found BestCards[0] is null and null is returned.
                float lowestUsefulness = float.MaxValue;
                int bestIndex = 0;

                // Compares the filled slots by their stored scores and keeps the lowest, with ties
                // keeping the earlier slot; slots marked -1 are skipped.
                for (int i = 0; i < BestCards.Length; i++)
                    if (idxs[i] != -1)
                        if (BestCardsUsefulness[idxs[i]] < lowestUsefulness)
                        {
                            lowestUsefulness = BestCardsUsefulness[idxs[i]];
                            bestIndex = i;
                        }

                if (BestCards[bestIndex] != null)
                {
                    Discard action = new Discard
                    {
                        PlayerId = gameState.CurrentPlayerId,
                        SelectedCard = BestCards[bestIndex]
                    };

                    // The discard is returned only if the bot's ActionValidator answers Ok; any
                    // other result yields null without setting lastException.
                    if (action.Accept<GameState, ActionValidity>(parentBot.ActionValidator, gameState) == ActionValidity.Ok)
                    {
                        List<GameAction> discardSequence = new List<GameAction>();
                        discardSequence.Add(action);
                        return discardSequence;
                    }
                    else
                        return null;
                }
                else
                    return null;
            }
            else if (remainingCards.Count == 1)
            {
                // With a single card left it is discarded directly, without the attach check,
                // scoring or validation used in the branch above.
                Discard action = new Discard
                {
                    PlayerId = gameState.CurrentPlayerId,
                    SelectedCard = remainingCards[0]
                };

                List<GameAction> discardSequence = new List<GameAction>();
                discardSequence.Add(action);
                return discardSequence;
            }
            else
            {
                // No cards remain after the planned runs, so the failure is recorded in
                // lastException for the caller to inspect.
                lastException = new Scala40IAException("[IA] Cannot discard (empty hand!)");
                return null;
            }
        }
    }
}
