/*
 * Picks a random card for a bot to discard from the part of the current player's hand not used by
 * runs made earlier in the same turn. The pick becomes a Discard action that is checked by the
 * bot's action validator. The result is a one-item list when the validator accepts it, and null
 * when it is rejected or no cards remain.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace VelteVio.Scala40.AI
{
    public class DiscardPolicy_DiscardRandom : DiscardPolicy
    {
        public DiscardPolicy_DiscardRandom (ScalaBot parentBot, DiscardPolicy fallbackPolicy = null) : base (parentBot, fallbackPolicy)
        {

        }

        protected override List<GameAction> Evaluate_Internal (GameState gameState, List<GameAction> prevActions = null)
        {

            // Collects the cards selected by previous MakeRun actions, each kept once, so they are
            // excluded from the random draw.
            List<Card> cards = new List<Card>();
            if (prevActions != null)
            {
                foreach (GameAction a in prevActions)
                {
                    if (a is MakeRun)
                    {
                        for (int i = 0; i < ((MakeRun)a).SelectedCards.Count; i++)
                            if (!cards.Contains(((MakeRun)a).SelectedCards[i]))
                                cards.Add(((MakeRun)a).SelectedCards[i]);
                    }
                }
            }
            List<Card> remainHand = AIHelper.GetRemainingHand(gameState.CurrentPlayer, cards).Cards;
            if (remainHand.Count > 0)
            {
                bool valid = false;
                Card selCard = null;

                // Holds indices into remainHand that can still be drawn; a drawn index is removed
                // so it cannot come up again.
                List<int> availableIndeces = new List<int>();
                for (int i = 0; i < remainHand.Count; i++)
                    availableIndeces.Add(i);

                Random rnd = new Random();
                // valid is set to true on the first draw, so the body runs once. The discard is a
                // single uniform pick among the remaining cards, with no check against the runs on
                // the table.
                while (selCard == null && availableIndeces.Count > 0 && !valid)
                {
                    int index = rnd.Next(0, availableIndeces.Count);
                    selCard = remainHand[availableIndeces[index]];
                    valid = true;
                    availableIndeces.RemoveAt(index);
                }
                if (selCard != null) {
                    Console.Out.WriteLine("CALLING DISCARD");
                    GameAction action = new Discard() {
                        PlayerId = gameState.CurrentPlayerId,
                        SelectedCard = selCard
                    };
                    // A rejected action returns null and leaves lastException unchanged; only the
                    // empty-hand branch below sets it.
                    if (action.Accept(parentBot.ActionValidator, gameState) == ActionValidity.Ok)
                    {
                        List<GameAction> actions = new List<GameAction>();
                        actions.Add(action);
                        return actions;
                    }
                    else
                    {
                        return null;
                    }
                }
                else {
                    return null;
                }
            }
            else
            {
                // Reached when the hand is empty or all of its cards were used in runs this turn,
                // for example 5 cards all placed.
                lastException = new Scala40IAException("[IA] Cannot discard (empty hand!)");
                return null;
            }
        }
    }
}
