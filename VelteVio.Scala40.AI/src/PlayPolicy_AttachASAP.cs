using System;
using System.Collections.Generic;
using System.Linq;

namespace VelteVio.Scala40.AI
{
    /// <summary>
    /// Attach policy driven by a ScalaBot; the optional fallbackPolicy goes unchanged to the
    /// PlayPolicy base, and a null result from Evaluate_Internal comes with lastException set.
    /// </summary>
    public class PlayPolicy_AttachASAP : PlayPolicy
    {
        /// <summary>
        /// When true, a hand card equal in rank and suit to the card a run's jolly replaces is
        /// never picked for that run, so no jolly is freed and the freed-jolly path below is never
        /// entered.
        /// </summary>
        public bool avoidJollysPickup;

        public PlayPolicy_AttachASAP(ScalaBot parentBot, bool avoidJollysPickup, PlayPolicy fallbackPolicy = null) : base(parentBot, fallbackPolicy)
        {
            this.avoidJollysPickup = avoidJollysPickup;
        }

        /// <summary>
        /// Returns null with lastException set when the hand has one card or none, or when the
        /// player has not opened; otherwise returns the planned actions, possibly an empty list.
        /// prevActions is used only by the retry instance.
        /// </summary>
        protected override List<GameAction> Evaluate_Internal(GameState gameState, List<GameAction> prevActions = null)
        {
            Console.WriteLine("AttachASAP EvalInternal {0}: {1}", gameState.CurrentPlayer.Mano.Cards.Count, gameState.CurrentPlayer.Mano);

            // With one card or none, nothing is planned and the else branch at the end records the
            // reason.
            if (gameState.CurrentPlayer.Mano.Cards.Count > 1)
            {
                bool hasOpened = gameState.CurrentPlayer.Aperto;
                bool hasJolly = false;

                // Attaching to table runs is only planned after the player has opened (Aperto).
                if (!hasOpened)
                {
                    this.lastException = new Scala40IAException("[IA] TryToOpen policy: player didn't open yet!");
                    return null;
                }
                else
                {
                    for (int i = 0; i < gameState.CurrentPlayer.Mano.Cards.Count && !hasJolly; i++)
                    {
                        if (gameState.CurrentPlayer.Mano.Cards[i].Jolly)
                        {
                            hasJolly = true;
                        }
                    }

                    // Collects the actions for every run visited, in order; each entry is a
                    // MakeRun, which the pivot checks below rely on when they iterate it as
                    // MakeRun.
                    List<GameAction> retActions = new List<GameAction>();

                    // Create a copy of cards to work with:
                    List<Card> cardsToAttach = new List<Card>(gameState.CurrentPlayer.Mano.Cards);

                    // Zero-based round number from the global turn counter. Example with 4
                    // players: CumulatedTurn 1 to 4 gives 0, 5 to 8 gives 1, 9 gives 2. In round 0
                    // neither keep-card condition below holds, so no card is attached.
                    int turn = ((gameState.CumulatedTurn - 1) / gameState.Players.Length);

                    // cardsToAttach is shared across iterations: the cards planned for one run are
                    // removed from it before the next run is tried.
                    foreach (Run r in gameState.Giochi.Runs)
                    {
                        List<Card> selectedCards = new List<Card>();

                        // Counts the cards accepted for this run; it feeds the count of cards that
                        // would remain and tells whether anything was picked.
                        int cardsPickedIdx = 0;

                        // Greedy pass in hand order: each card is appended on trial and kept only
                        // if the whole selection still attaches. A rejected card is dropped from
                        // the end and the scan goes on, so a card refused early is not retried
                        // after later cards change the selection.
                        for (int i = 0; i < cardsToAttach.Count; i++)
                        {
                            selectedCards.Add(cardsToAttach[i]);

                            AILogger.Log("Trying to attach {0} to run: {1}", string.Join(",", selectedCards.Select(ca => ca.ToString()).ToArray()), r);

                            // The keep rule counts the cards left after this pick as
                            // cardsToAttach.Count - cardsPickedIdx - 1. From round 2 on at least
                            // one must stay; in round 1 at least two. Example: with 4 cards and 2
                            // already picked, a third pick leaves 1, which is allowed in round 2
                            // but refused in round 1.
                            if ((parentBot.RunValidator.CanAttach(selectedCards, r)))
                            {
                                // check if we are not (potentially) closing
                                if (
                                    ((turn > 1) && 
                                    (cardsToAttach.Count - cardsPickedIdx - 1 >= 1)) // always keep at least 1 card... can plan to discard on next move
                                    || (((turn == 1) &&
                                    (cardsToAttach.Count - cardsPickedIdx - 1 > 1)))
                                    )
                                {
                                    // check if we are not (potentially) closing
                                    // Check also if the jolly is needed by the policy...
                                    if (!avoidJollysPickup || r.JokerReplacement == null
                                        || (cardsToAttach[i].Rank != r.JokerReplacement.Rank || cardsToAttach[i].Suit != r.JokerReplacement.Suit))
                                    {
                                        // The card is accepted. With avoidJollysPickup set, a card
                                        // matching the run's JokerReplacement in both rank and
                                        // suit is refused at this point and removed below, so it
                                        // cannot free that run's jolly. The continue skips the
                                        // removal that undoes a rejected pick.
                                        cardsPickedIdx++;
                                        continue;
                                    }
                                }
                            }

                            // last card has been added, outside of previous scope:
                            selectedCards.RemoveAt(selectedCards.Count - 1);
                        }

                        // From here the selection for run r is final; the branches below decide
                        // what, if anything, is planned for it.
                        if (cardsPickedIdx > 0)
                        {
                            Card freedJolly = null;
                            bool jollyWasPickedUp = false;


                            // If a selected card has the rank and suit of the card the run's jolly
                            // stands for, attaching it frees that jolly. freedJolly then holds
                            // that jolly, which lands back in hand.
                            if (r.JokerReplacement != null)
                            {
                                foreach (Card c in selectedCards)
                                {
                                    if (!c.Jolly
                                        && c.Rank == r.JokerReplacement.Rank && c.Suit == r.JokerReplacement.Suit)
                                    {
                                        for (int j = 0; j < r.Cards.Count; j++)
                                        {
                                            if (r.Cards[j].Jolly)
                                                freedJolly = r.Cards[j];
                                        }
                                    }
                                }
                            }

                            // remove cards from the virtual hand:
                            for (int i = 0; i < selectedCards.Count; i++)
                            {
                                // Removes each selected card from the working hand by Id, so
                                // look-alike cards with different Ids stay apart.
                                for (int j = 0; j < cardsToAttach.Count; j++)
                                {
                                    if (cardsToAttach[j].Id == selectedCards[i].Id)
                                    {
                                        cardsToAttach.RemoveAt(j);
                                        // Records whether the selection includes a jolly from the
                                        // hand, for which a JokerReplaces position is computed
                                        // below.
                                        jollyWasPickedUp = jollyWasPickedUp || selectedCards[i].Jolly;
                                    }
                                }
                            }

                            // No jolly freed: plan the plain attach, subject to the lone-jolly
                            // rule, and move on to the next run.
                            if (freedJolly == null)
                            {
                                bool attachConditionMatches = false;

                                // A selection made of only a jolly puts the hand's jolly on the
                                // table. It is allowed when exactly one card is left, or when some
                                // opponent holds three cards or fewer. Otherwise nothing is
                                // planned for this run, while its cards stay out of cardsToAttach
                                // for later runs.
                                if (selectedCards.Count == 1 && selectedCards[0].Jolly)
                                {
                                    // we are picking up a jolly:
                                    // this is fine only if we are not closing, or if we are going to close next turn by releasing the jolly
                                    if (cardsToAttach.Count == 1)
                                    {
                                        // player is about to close:
                                        attachConditionMatches = true;
                                    }

                                    // Checks every player except the current one; a single match
                                    // is enough.
                                    foreach (Player p in gameState.Players)
                                    {
                                        if (p.Id != gameState.CurrentPlayerId && p.Mano.Cards.Count <= 3)
                                        {
                                            // init or close in the next turn
                                            attachConditionMatches = true;
                                        }
                                    }

                                }
                                else
                                {
                                    // Any selection other than a lone jolly is planned.
                                    attachConditionMatches = true;
                                }

                                if (attachConditionMatches)
                                {

                                    AILogger.Log(string.Format("[IA] Attaching cards {0} to run {1} {2}",
                                                 string.Join(",", selectedCards.Select(cr => cr.ToString()).ToArray()), r.Id,
                                                 string.Join(",", r.Cards.Select(cr => cr.ToString()).ToArray())));

                                    Card jollyRepReplace = null;

                                    if (jollyWasPickedUp)
                                    {
                                        jollyRepReplace = AIFitnessCalculator.GetBestJokerPosition_AttachToRun(r, parentBot.RunValidator,
                                                                                                            gameState,
                                                                                                            selectedCards.Where(c => !c.Jolly).ToList());

                                    }

                                    // we have a compatible run that we can attach to:
                                    retActions.Add(new MakeRun { PlayerId = gameState.CurrentPlayerId, SelectedCards = selectedCards, AttachTo = r, JokerReplaces = jollyRepReplace });
                                }
                                
                                // Continues with the next table run, using the reduced
                                // cardsToAttach.
                                continue;
                                // Now prepares computations for the next run, the algorithm works iteratively
                            }
                            else
                            {
                                // Freed-jolly path: each plan returned directly below pairs the
                                // attach to r with a second MakeRun.
                                AILogger.Log("Picked Up jolly, it is needed to drop it immediately {0} {1} ", freedJolly, avoidJollysPickup);
                            }

                            // with Jolly replacements:
                            List<int[,]> results = CardsMatrix.GetValidMatrices(CardsMatrix.GetMatrixFromCardsList(cardsToAttach), true);

                            // New-run attempt: GetValidMatrices lists candidate groupings of the
                            // remaining hand, with jolly replacements allowed. It is tried only
                            // when at least 4 cards remain. If no candidate yields a run, nothing
                            // is planned for r and the loop moves on to the next run.
                            if (results != null && results.Count > 0 && cardsToAttach.Count >= 4)
                            {
                                // discard jolly, is only needed to replace in other run:
                                foreach (int[,] m in results)
                                {
                                    Card jolly = null;
                                    // freedJolly is added to a copy of the remaining cards so that
                                    // the matrix can be turned back into cards that include it;
                                    // cardsToAttach itself is left unchanged.
                                    List<Card> cards2MakeRun = new List<Card>(cardsToAttach);
                                    // simulate it is needed to discard jolly with the run:
                                    cards2MakeRun.Add(freedJolly);

                                    // The out parameter jolly receives a card from the conversion;
                                    // a plan is made only when it is set and the resulting run has
                                    // at least three cards.
                                    IList<Card> newRun = CardsMatrix.GetCardsListFromMatrix(m, cards2MakeRun, out jolly);

                                    if (jolly != null && newRun.Count >= 3)
                                    {
                                        // Discard the jolly as the fastest things to reduce the hand
                                        retActions.Add(new MakeRun { PlayerId = gameState.CurrentPlayerId, SelectedCards = selectedCards, AttachTo = r, JokerReplaces = null});

                                        retActions.Add(new MakeRun { PlayerId = gameState.CurrentPlayerId, SelectedCards = newRun, JokerReplaces = jolly });

                                        for (int j = 0; j < newRun.Count; j++)
                                        {
                                            for (int i = 0; i < cardsToAttach.Count; i++)
                                            {
                                                if (cardsToAttach[i].Id == newRun[j].Id)
                                                {
                                                    cardsToAttach.RemoveAt(i);
                                                }
                                            }
                                        }

                                        return retActions;
                                    }
                                }
                            }
                            else
                            {
                                // n.b. the loop above should find the missing card...
                                
                                bool jollyPivotSuccedeed = false;
                                // cardsToAttach plus selectedCards gives the working hand before
                                // this run's picks. At 2, exactly one card was selected and one
                                // remains, because the keep rule forbids taking both. The freed
                                // jolly is then attached alone to some table run, leaving the last
                                // card.
                                if (cardsToAttach.Count + selectedCards.Count == 2)
                                {
                                    // we have a move that closes:
                                    // we need to recognize if we have a run where we can attach the jolly:
                                    AILogger.Log("Trying final jolly pivot move...");
                                    // Stops at the first run where the jolly fits alone and agrees
                                    // with the actions already planned.
                                    for (int i = 0; !jollyPivotSuccedeed && i < gameState.Giochi.Runs.Count; i++)
                                    {
                                        AILogger.Log("Can attach jolly {0} to run {1}? {2}", freedJolly, gameState.Giochi.Runs[i],
                                            parentBot.RunValidator.CanAttach(new List<Card>() { freedJolly }, gameState.Giochi.Runs[i]));

                                        if (parentBot.RunValidator.CanAttach(new List<Card>() { freedJolly }, gameState.Giochi.Runs[i]))
                                        {
                                            // we can attach the jolly to this run:
                                            // check if this keeps the validity of moves to place with this move:
                                            jollyPivotSuccedeed = true;
                                            // is it possible to attach the jolly to this run?
                                            List<Card> checkList = new List<Card>();

                                            // Every previously planned selection goes into
                                            // checkList for the jolly placement. For an action on
                                            // this same run, the jolly is tested again against the
                                            // run's cards plus that selection, since both would
                                            // land on the run in one move.
                                            foreach(MakeRun ac in retActions)
                                            {
                                                checkList.AddRange(ac.SelectedCards);

                                                if (ac.AttachTo.Value == gameState.Giochi.Runs[i].Id)
                                                {
                                                    List<Card> newCards = new List<Card>(gameState.Giochi.Runs[i].Cards);
                                                    newCards.AddRange(ac.SelectedCards);
                                                    
                                                    if (!(parentBot.RunValidator.CanAttach(new List<Card>() { freedJolly }, new Run() { Cards = newCards })))
                                                    {
                                                        // cannot select anything more than jolReplacements in this
                                                        // run!... Therefore there is no way trying to put the jolly with
                                                        // the selected cards...
                                                        jollyPivotSuccedeed = false;
                                                    }
                                                }
                                            }

                                            if (jollyPivotSuccedeed)
                                            {
                                                retActions.Add(new MakeRun { PlayerId = gameState.CurrentPlayerId, SelectedCards = selectedCards, AttachTo = r, JokerReplaces = null });
                                                retActions.Add(new MakeRun { PlayerId = gameState.CurrentPlayerId, SelectedCards = new List<Card>() { freedJolly },
                                                    AttachTo = gameState.Giochi.Runs[i],
                                                    JokerReplaces = AIFitnessCalculator.GetBestJokerPosition_AttachToRun(gameState.Giochi.Runs[i],
                                                                                                                            parentBot.RunValidator,
                                                                                                                            gameState, checkList) });

                                                AILogger.Log("Attaching jolly {0} to run {1} and going for closure! ", freedJolly, gameState.Giochi.Runs[i]);
                                                return retActions;
                                            }

                                        }

                                    }
                                } else if (cardsToAttach.Count + selectedCards.Count == 3)
                                {
                                    // with one single more card we are likely to close, three cards at the end shuold be final cards to add in two more runs with the jolly:

                                    AILogger.Log("Trying final jolly attach move...");
                                    // With three cards before this run's picks, the freed jolly is
                                    // paired with one remaining card and attached to a table run;
                                    // every run and every remaining card is tried in turn.
                                    for (int i = 0; !jollyPivotSuccedeed && i < gameState.Giochi.Runs.Count; i++)
                                    {

                                        // try matching with all the remaining cards:
                                        foreach (Card c in cardsToAttach)
                                        {
                                            AILogger.Log("Can attach jolly {0} and card {3} to run {1}? {2}", freedJolly, gameState.Giochi.Runs[i],
                                                 parentBot.RunValidator.CanAttach(new List<Card>() { freedJolly, c }, gameState.Giochi.Runs[i]), c);

                                            // The jolly and c must attach together; planned
                                            // actions on the same run are then checked as in the
                                            // two-card case.
                                            if (parentBot.RunValidator.CanAttach(new List<Card>() { freedJolly, c }, gameState.Giochi.Runs[i]))
                                            {
                                                jollyPivotSuccedeed = true;

                                                List<Card> checkList = new List<Card>();

                                                // we can attach the jolly to this run:
                                                // check if this keeps the validity of moves to place with this move:
                                                // is it possible to attach the jolly to this run?
                                                

                                                foreach (MakeRun ac in retActions)
                                                {
                                                    checkList.AddRange(ac.SelectedCards);

                                                    if (ac.AttachTo.Value == gameState.Giochi.Runs[i].Id)
                                                    {
                                                        List<Card> newCards = new List<Card>(gameState.Giochi.Runs[i].Cards);
                                                        newCards.AddRange(ac.SelectedCards);

                                                        if (!(parentBot.RunValidator.CanAttach(new List<Card>() { freedJolly, c }, new Run() { Cards = newCards })))
                                                        {
                                                            // cannot select anything more than jolReplacements in this
                                                            // run!... Therefore there is no way trying to put the jolly with
                                                            // the selected cards...
                                                            jollyPivotSuccedeed = false;
                                                        }
                                                    }
                                                }


                                                if (jollyPivotSuccedeed)
                                                {
                                                    // try to position jolly at the end of the run
                                                    Card jolReplacePosition = AIFitnessCalculator.GetBestJokerPosition_AttachToRun(gameState.Giochi.Runs[i],
                                                                                                                parentBot.RunValidator,
                                                                                                                gameState, checkList);

                                                    MakeRun testRun = new MakeRun { PlayerId = gameState.CurrentPlayerId, SelectedCards = new List<Card>() { freedJolly, c},
                                                        AttachTo = gameState.Giochi.Runs[i],
                                                        JokerReplaces = jolReplacePosition };

                                                    if (this.parentBot.ActionValidator.Visit(testRun, gameState) != ActionValidity.Ok)
                                                    {
                                                        // add missing card at the end, in case jolly must be positioned at the start
                                                        checkList.Add(jolReplacePosition);

                                                        // try to position jolly at the end of the run
                                                        jolReplacePosition = AIFitnessCalculator.GetBestJokerPosition_AttachToRun(gameState.Giochi.Runs[i],
                                                                                                            parentBot.RunValidator,
                                                                                                            gameState, checkList);

                                                        testRun = new MakeRun
                                                        {
                                                            PlayerId = gameState.CurrentPlayerId,
                                                            SelectedCards = new List<Card>() { freedJolly, c },
                                                            AttachTo = gameState.Giochi.Runs[i],
                                                            JokerReplaces = jolReplacePosition
                                                        };
                                                    }

                                                    // Only a move the validator accepts is planned,
                                                    // together with the attach to r.
                                                    if (this.parentBot.ActionValidator.Visit(testRun, gameState) == ActionValidity.Ok)
                                                    {
                                                        retActions.Add(new MakeRun { PlayerId = gameState.CurrentPlayerId, SelectedCards = selectedCards, AttachTo = r, JokerReplaces = null });
                                                        retActions.Add(testRun);

                                                        AILogger.Log("Attaching jolly {0} to run {1} and going for closure! ", freedJolly, gameState.Giochi.Runs[i]);
                                                        return retActions;
                                                    }
                                                    // A rejected pair resets the flag, so the search
                                                    // goes on with the next card and run.
                                                    jollyPivotSuccedeed = false;
                                                }
                                            }
                                        }
                                    }
                                }

                                // boh, drop jolly away with first possibility:
                                int[,] matrix = null;
                                foreach (Run r2 in gameState.Giochi.Runs)
                                {
                                    if (parentBot.RunValidator.CanAttach(new List<Card>() { freedJolly }, r2))
                                    {
                                        if (matrix == null)
                                        {
                                            // Built once, on the first run that fits: a
                                            // suit-by-rank matrix of the discards plus every table
                                            // run card, indexed [suit, rank - 1] below.
                                            List<Card> discardedCards = new List<Card>(gameState.Scarti.Cards);
                                            foreach (Run allRuns in gameState.Giochi.Runs)
                                                discardedCards.AddRange(allRuns.Cards);

                                            matrix = CardsMatrix.GetMatrixFromCardsList(discardedCards);
                                        }

                                        Card jolReplacePosition = AIFitnessCalculator.GetBestJokerPosition_AttachToRun(r2,
                                                                                                                parentBot.RunValidator,
                                                                                                                gameState, null);

                                        if (matrix[(int)jolReplacePosition.Suit, jolReplacePosition.Rank - 1] >= 2)
                                        {
                                            retActions.Add(new MakeRun { PlayerId = gameState.CurrentPlayerId, SelectedCards = selectedCards, AttachTo = r, JokerReplaces = null });
                                            retActions.Add(new MakeRun { PlayerId = gameState.CurrentPlayerId, SelectedCards = new List<Card>() { freedJolly },
                                                AttachTo = r2,
                                                JokerReplaces = jolReplacePosition });

                                            // run is complete, we can drop this card:
                                            return retActions;
                                        }
                                    }
                                }


                                // boh, if jolly pickup is not disabled yet ... retry the whole algorithm disabling jolly pickup
                                if (!jollyPivotSuccedeed && !avoidJollysPickup)
                                {
                                    AILogger.Log("Retrying attach avoiding jolly pickup");
                                    // Restarts the whole evaluation on the same state with a new
                                    // instance that has avoidJollysPickup set and no
                                    // fallbackPolicy. That instance never frees a jolly, so this
                                    // retry happens at most once, and the actions planned so far
                                    // here are dropped.
                                    return new PlayPolicy_AttachASAP(parentBot, true).Evaluate(gameState, prevActions);                                    
                                }                                
                            }
                        }
                    }


                    // Reached after every run was visited; holds each plain attach that was
                    // planned, and is empty when nothing could be attached.
                    return retActions;

                }
            }
            else
            {
                // Records the reason for the one-card-or-fewer case; like the not-opened case, it
                // yields null.
                this.lastException = new Scala40IAException("[IA] Player has empty hand or only one card (Discard to close)!");
            }

            return null;
        }
    }
}
