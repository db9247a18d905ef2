/*
 * Chooses the card a bot discards. Cards already used by runs earlier in this turn are left out,
 * and from the rest of the hand it takes the first card that cannot attach to any run on the
 * table. The card is wrapped in a Discard action and checked by the bot's action validator, giving
 * a one-item list or null.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace VelteVio.Scala40.AI
{
    public class DiscardPolicy_DiscardFirst : DiscardPolicy
    {
        public DiscardPolicy_DiscardFirst (ScalaBot parentBot, DiscardPolicy fallbackPolicy = null) : base (parentBot, fallbackPolicy)
        {

        }

        protected override List<GameAction> Evaluate_Internal (GameState gameState, List<GameAction> prevActions = null)
        {

            // Cards selected by earlier MakeRun actions this turn, each kept once even if several
            // runs list it; they are not discard candidates.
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
            // For example, a 7-card hand with 3 cards placed in a run leaves 4 candidates.
            List<Card> remainHand = AIHelper.GetRemainingHand(gameState.CurrentPlayer, cards).Cards;
            Console.WriteLine("remain {0}", AIHelper.GetRemainingHand(gameState.CurrentPlayer, cards));
            if (remainHand.Count > 0)
            {
                bool valid = false;
                Card selCard = null;
                int i2 = 0;
                // Scans in hand order and stops at the first card that fits no existing run; if
                // every card can attach, the loop runs out with selCard holding the last card, and
                // that card is discarded.
                while (i2 < remainHand.Count && !valid)
                {
                    selCard = remainHand[i2++];
                    valid = !AIHelper.CanAttach(selCard, gameState.Giochi.Runs, parentBot.RunValidator);
                    Console.WriteLine("dis -> {0} {1}", selCard, valid);
                }
                if (selCard != null) {
                    Console.Out.WriteLine("CALLING DISCARD");
                    GameAction action = new Discard() {
                        PlayerId = gameState.CurrentPlayerId,
                        SelectedCard = selCard
                    };
                    // Only an Ok result is returned; any other validity gives null without setting
                    // lastException.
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
                // Reached when the hand is empty or every card went into runs this turn.
                lastException = new Scala40IAException("[IA] Cannot discard (empty hand!)");
                return null;
            }
        }
    }
}
