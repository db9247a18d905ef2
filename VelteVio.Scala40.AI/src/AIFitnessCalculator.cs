/*
 * Scores choices for an AI player in a card game with runs and jollies. It picks the best
 * combination of opening runs by summed score or by card count, rates how useful a card in hand is
 * as a float, and chooses which card a jolly should stand for when attached to a run. The last two
 * methods turn card lists into CardsMatrix suit-by-rank count grids and read the shared GameState:
 * the discard pile Scarti, the table runs in Giochi, and the players. The class has no fields, so
 * nothing carries over between calls.
 */
using System;
using System.Collections.Generic;

namespace VelteVio.Scala40.AI
{
    public static class AIFitnessCalculator
    {
        /// <summary>
        /// Selects which of the two rankings GetMostValuableOpeningRun returns.
        /// </summary>
        public enum EvaluationMode
        {
            MostScore,
            MostUsedCards
        }

        /// <summary>
        /// A first pass sums card count and ScoreCalculator score for each combination. A second
        /// pass tracks the maximum of each. The comparisons are strict, so on a tie the earliest
        /// combination wins. If possibleRuns is empty, both indices stay 0 and possibleRuns[0]
        /// throws. Example: combinations (10 cards, 40 points) and (12 cards, 35 points) return the
        /// first under MostScore and the second under MostUsedCards.
        /// </summary>
        public static List<Run> GetMostValuableOpeningRun(GameState gamestate, IRunValidator runValidator, List<List<Run>> possibleRuns, EvaluationMode evalMode = EvaluationMode.MostScore)
        {
            ScoreCalculator sc = new ScoreCalculator(runValidator);

            List<int> cardsPerCombo = new List<int>();
            List<int> scorePerCombo = new List<int>();

            foreach (List<Run> combo in possibleRuns)
            {
                int totalUsedCards = 0;
                int totalConbinationScore = 0;
                foreach (Run run in combo)
                {
                    totalUsedCards += run.Cards.Count;
                    totalConbinationScore += sc.GetScore(run);
                }

                cardsPerCombo.Add(totalUsedCards);
                scorePerCombo.Add(totalConbinationScore);
            }

            // Starting at int.MinValue lets the first combination always replace the start value,
            // even when its total is zero.
            int highestUsedCards = int.MinValue;
            int highestUsedCardsComboIndex = 0;

            int highestComboScore = int.MinValue;
            int highestScoringComboIndex = 0;

            for (int i = 0; i < cardsPerCombo.Count; i++)
            {
                if (cardsPerCombo[i] > highestUsedCards)
                {
                    highestUsedCards = cardsPerCombo[i];
                    highestUsedCardsComboIndex = i;
                }

                if (scorePerCombo[i] > highestComboScore)
                {
                    highestComboScore = scorePerCombo[i];
                    highestScoringComboIndex = i;
                }
            }

            switch (evalMode)
            {
                case EvaluationMode.MostScore:
                    return possibleRuns[highestScoringComboIndex];
                case EvaluationMode.MostUsedCards:
                    return possibleRuns[highestUsedCardsComboIndex];
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Rates the card for whichever player gameState marks as current.
        /// </summary>
        public static float CalculateUsefulnessForMe_CardInHand(Card card, GameState gameState)
        {
            return CalculateUsefulnessForPlayer_CardInHand(gameState.CurrentPlayer, card, gameState);
        }

        /// <summary>
        /// Builds the rating in stages. It starts from a base value by rank, rises to 1.0 if the
        /// card already fits a valid matrix of the hand, or to 0.8 if it fits once the jolly flag
        /// is forced on. Hand neighbours nudge it, duplicates cut it, and same-rank and same-suit
        /// cards adjust it. A final weighting by rank depends on who is aperto. A jolly returns 2
        /// at once.
        /// </summary>
        public static float CalculateUsefulnessForPlayer_CardInHand(Player player, Card card, GameState gameState)
        {
            if (card.Jolly)
                return 2f;

            float usefulness = 0;

            switch (card.Rank)
            {
                // An ace gets 0.2 unless the player is aperto with two or fewer cards, in which
                // case it gets 0.1.
                case 1:
                    if (!player.Aperto || player.Mano.Cards.Count > 2)
                        usefulness = 0.2f;
                    else
                        usefulness = 0.1f;
                    break;
                case 6:
                case 8:
                    usefulness = 0.15f;
                    break;
                case 7:
                    usefulness = 0.175f;
                    break;
                default:
                    usefulness = 0.1f;
                    break;
            }

            // hasJolly lets GetValidMatrices use jollies, and jollyCount later enlarges a divisor.
            // hasA is set only in the matrix loops below.
            bool hasJolly = false;
            int jollyCount = 0;
            bool hasA = false;
            for (int i = 0; i < player.Mano.Cards.Count; i++)
            {
                if (player.Mano.Cards[i].Jolly)
                {
                    hasJolly = true;
                    jollyCount++;
                } 
            }

            // Cells are indexed [suit, rank - 1]. An ace also counts as fitting when it sits in
            // the last column of a matrix.
            int[,] currentMatrix = CardsMatrix.GetMatrixFromCardsList(player.Mano.Cards);
            List<int[,]> currentPossibleMatrices = CardsMatrix.GetValidMatrices(currentMatrix, hasJolly);

            bool hasCurrentCard = false;
            foreach (int[,] matrix in currentPossibleMatrices)
            {
                // A cell of 1 in any valid matrix means the card takes part in a valid arrangement
                // of the current hand.
                if (matrix[(int) card.Suit, card.Rank - 1] == 1 ||
                    card.Rank == 1 && matrix[(int) card.Suit, matrix.GetLength(1) - 1] == 1)
                {
                    usefulness = 1.0f;
                    hasCurrentCard = true;

                    // hasA records the ace being used in the last column, which later raises
                    // betweenTen from 10 to 11.
                    if (card.Rank == 1 && matrix[(int) card.Suit, matrix.GetLength(1) - 1] == 1)
                        hasA = true;

                    break;
                }
            }

            bool hasPotentialCard = false;
            if (!hasCurrentCard)
            {
                // Remove drops only the first equal card, so any duplicate of it stays in the
                // list. The matrices are then rebuilt with the jolly flag forced on.
                List<Card> allCardsButThis = new List<Card>(player.Mano.Cards);
                allCardsButThis.Remove(card);
                List<int[,]> potentialPossibleMatrices = CardsMatrix.GetValidMatrices(CardsMatrix.GetMatrixFromCardsList(allCardsButThis), true);

                foreach (int[,] matrix in potentialPossibleMatrices)
                {
                    if (matrix[(int) card.Suit, card.Rank - 1] == 1 ||
                        card.Rank == 1 && matrix[(int) card.Suit, matrix.GetLength(1) - 1] == 1)
                    {
                        usefulness = 0.8f;
                        hasPotentialCard = true;

                        if (card.Rank == 1 && matrix[(int) card.Suit, matrix.GetLength(1) - 1] == 1)
                            hasA = true;

                        break;
                    }
                }
            }

            bool hasPlusOne = false;
            // When the card fits nothing, each hand neighbour multiplies the rating by 1.1, capped
            // at 1. Neighbours are the same suit one rank above or below, and each other suit at
            // the same rank. Example: a 7 at 0.175 with the 6 and 8 of its suit gives 0.175 × 1.1
            // × 1.1 ≈ 0.212.
            if (!hasCurrentCard && !hasPotentialCard)
            {
                if (card.Rank < currentMatrix.GetLength(1) && currentMatrix[(int) card.Suit, card.Rank] == 1)
                {
                    usefulness = Math.Min(usefulness * 1.1f, 1f);
                    hasPlusOne = true;
                }
                if (card.Rank - 2 >= 0 && currentMatrix[(int) card.Suit, card.Rank - 2] == 1)
                {
                    usefulness = Math.Min(usefulness * 1.1f, 1f);
                    hasPlusOne = true;
                }
                for (int i = 0; i < currentMatrix.GetLength(0); i++)
                {
                    if (i != (int) card.Suit && currentMatrix[i, card.Rank - 1] == 1)
                    {
                        usefulness = Math.Min(usefulness * 1.1f, 1f);
                        hasPlusOne = true;
                    }
                }
            }

            //calc dups
            if (currentMatrix[(int) card.Suit, card.Rank - 1] > 1)
            {
                // A count above 1 means the hand holds more than one copy of this card. The rating
                // then drops to 5% of its value when aperto and to 15% otherwise.
                if (player.Aperto)
                    usefulness *= 0.05f;
                else
                    usefulness *= 0.15f;
            }


            //calc cards in other player hands
            float othersUsefulPercentage = 0;
            // cardsInOtherHands counts the other suits of this rank present in the player's own
            // hand. The second counter sums how many of those other-suit cards of this rank are
            // visible in discards and table runs.
            int cardsInOtherHands = 0;
            int cardsInOtherHandsPlusCountDuplicate = 0;

            // Collects every visible card: the discard pile plus all runs on the table.
            List<Card> otherCards = new List<Card>(gameState.Scarti.Cards);
            foreach (Run run in gameState.Giochi.Runs)
                otherCards.AddRange(run.Cards);

            int[,] otherCardsMatrix = CardsMatrix.GetMatrixFromCardsList(otherCards);
            for (int i = 0; i < currentMatrix.GetLength(0); i++)
            {
                if (i != (int) card.Suit)
                {
                    if (currentMatrix[i, card.Rank - 1] > 0)
                    {
                        cardsInOtherHands++;
                    }
                    cardsInOtherHandsPlusCountDuplicate += otherCardsMatrix[i, card.Rank - 1];
                }
            }
            
            // Example: two other suits of the rank in hand, one copy visible, no jollies gives 2 ×
            // 1.66 × (1 − 1/6) ≈ 2.77.
            othersUsefulPercentage = (cardsInOtherHands) * 1.66f * (1 - ((float)cardsInOtherHandsPlusCountDuplicate) / (6 + jollyCount));

            // Each other rank of the same suit in hand adds 0.416. The last column is not scanned.
            for (int i = 0; i < currentMatrix.GetLength(1) - 1; i++)
            {
                if (i != card.Rank - 1 && currentMatrix[(int) card.Suit, i] > 0)
                    othersUsefulPercentage += 0.416f;
            }
            // The total works as a percentage: 3.0 raises the rating by 3%.
            usefulness += usefulness*(othersUsefulPercentage/100);

            //special case: player has three cards left
            if (player.Mano.Cards.Count == 3)
            {
                // With exactly three cards left, holding any other suit of this rank cuts the
                // rating to a tenth.
                if (cardsInOtherHands >= 1)
                {
                    usefulness *= 0.1f;
                }
            }

            //special case: rank is 2..9, weighted against A depending on who is aperto
            float betweenTen = 0f;
            // betweenTen is the rank for 2 to 9. It is 10 for a 10, for higher ranks, and for an
            // ace not placed in the last column. It is 11 for an ace that was.
            if (card.Rank < 10 && card.Rank > 1)
                betweenTen = card.Rank;
            else if (!hasA)
                betweenTen = 10;
            else
                betweenTen = 11;

            // When not aperto, higher ranks keep more: 70% fixed plus 30% scaled by betweenTen/11.
            // Example: rating 1.0 and rank 5 give 0.7 + 0.3 × 5/11 ≈ 0.836.
            if (!player.Aperto)
                usefulness = (usefulness * 0.7f) + (usefulness*0.3f*(betweenTen/11f));
            else
            {
                bool hasSomeoneAperto = false;
                // The first aperto player in gameState.Players decides the weighting, and here
                // lower ranks keep more. That player holding more than two cards scales 20% of the
                // rating, otherwise 40%.
                foreach (Player p in gameState.Players)
                {
                    if (p.Aperto && p.Mano.Cards.Count > 2)
                    {
                        usefulness = (usefulness * 0.8f) + (usefulness*0.2f*(1 - (betweenTen/11f)));
                        hasSomeoneAperto = true;
                        break;
                    }
                    if (p.Aperto)
                    {
                        usefulness = (usefulness * 0.6f) + (usefulness * 0.4f * (1 - (betweenTen / 11f)));
                        hasSomeoneAperto = true;
                        break;
                    }
                }

                // Used only when no listed player is aperto.
                if (!hasSomeoneAperto)
                    usefulness = (usefulness*0.75f) + (usefulness*0.25f*(betweenTen/11f));
            }

            return usefulness;
        }

        /// <summary>
        /// Returns the card a jolly should represent when attached to a group or sequence
        /// </summary>
        /// <param name="attachToRun">The run we calculate the jolly position for</param>
        /// <param name="runValidator">The validator used to classify the run</param>
        /// <param name="gameState">The current game state</param>
        /// <param name="forbiddenPositions">Cards the jolly must not represent</param>
        /// <returns></returns>
        public static Card GetBestJokerPosition_AttachToRun(Run attachToRun, IRunValidator runValidator, GameState gameState, List<Card> forbiddenPositions = null)
        {
            // Null inputs return null instead of throwing.
            if (attachToRun == null || attachToRun.Cards == null || runValidator == null || gameState == null)
                return null;
            List<Card> possiblePositionCards = new List<Card>();

            int[,] matrixAttach = CardsMatrix.GetMatrixFromCardsList(attachToRun.Cards);

            // A group offers every free suit at its rank. A sequence offers at most one free slot
            // on each side. Any other validity returns null.
            switch (runValidator.Validate(attachToRun))
            {
                case RunValidity.ValidGroup:
                    AILogger.Log("GetBestJokerPos group");
                    //every suit can be used => just check which suit has no entry on the exact rank
                    for (int suit = 0; suit < matrixAttach.GetLength(0); suit++)
                    {
                        // A 0 cell means the group has no card of this suit at its rank, so the
                        // jolly may stand for it unless forbiddenPositions lists it.
                        if (matrixAttach[suit, attachToRun.Cards[0].Rank - 1] == 0)
                        {
                            bool forbidden = false;
                            if (forbiddenPositions != null)
                            {
                                foreach (Card forbiddenPosition in forbiddenPositions)
                                {
                                    if (forbiddenPosition.Rank == attachToRun.Cards[0].Rank &&
                                        (int) forbiddenPosition.Suit == suit)
                                        forbidden = true;
                                }
                            }
                            if (!forbidden)
                                possiblePositionCards.Add(Card.Get(attachToRun.Cards[0].Rank, (Suit) suit, 0));
                        }
                    }
                    break;
                case RunValidity.ValidSequenceFromAce:
                case RunValidity.ValidSequence:
                    AILogger.Log("GetBestJokerPos sequence");

                    bool foundLeft = false;
                    bool foundRight = false;
                    // Scans the first card's suit once. Left is an empty cell followed by an
                    // occupied one, right an empty cell after an occupied one, and each side keeps
                    // only its first hit. Example: 5-6-7 occupies columns 4 to 6, so the left hit
                    // is column 3 (card 4) and the right hit is column 7 (card 8).
                    for (int rank = 0; rank < matrixAttach.GetLength(1); rank++)
                    {
                        //is rank free and can be used left
                        if (!foundLeft &&
                            rank < matrixAttach.GetLength(1) - 3 &&
                            matrixAttach[(int)attachToRun.Cards[0].Suit, rank] == 0 &&
                            rank + 1 < matrixAttach.GetLength(1) && matrixAttach[(int) attachToRun.Cards[0].Suit, rank + 1] > 0)
                        {
                            bool forbidden = false;
                            int positionRank = rank + 1;
                            if (positionRank >= 14)
                                positionRank = 1;
                            if (forbiddenPositions != null)
                            {
                                foreach (Card forbiddenPosition in forbiddenPositions)
                                {
                                    if (forbiddenPosition.Rank == positionRank &&
                                        forbiddenPosition.Suit == attachToRun.Cards[0].Suit)
                                        forbidden = true;
                                }
                            }
                            if (!forbidden)
                            {
                                Console.WriteLine("found left " + Card.Get(rank + 1, attachToRun.Cards[0].Suit, 0));
                                possiblePositionCards.Add(Card.Get(positionRank, attachToRun.Cards[0].Suit, 0));
                                foundLeft = true;
                            }
                        }
                        //is rank free and can be used right
                        if (!foundRight &&
                            rank >= 2 &&
                            matrixAttach[(int)attachToRun.Cards[0].Suit, rank] == 0 &&
                            rank - 1 >= 0 && matrixAttach[(int)attachToRun.Cards[0].Suit, rank - 1] > 0)
                        {
                            bool forbidden = false;
                            // Column 13 would give rank 14, which is written as the ace, rank 1.
                            int positionRank = rank + 1;
                            if (positionRank >= 14)
                                positionRank = 1;
                            if (forbiddenPositions != null)
                            {
                                foreach (Card forbiddenPosition in forbiddenPositions)
                                {
                                    if (forbiddenPosition.Rank == positionRank &&
                                        forbiddenPosition.Suit == attachToRun.Cards[0].Suit)
                                        forbidden = true;
                                }
                            }
                            if (!forbidden)
                            {
                                Console.WriteLine("found right " + Card.Get(positionRank, attachToRun.Cards[0].Suit, 0));
                                possiblePositionCards.Add(Card.Get(positionRank, attachToRun.Cards[0].Suit, 0));
                                foundRight = true;
                            }
                        }
                    }
                    break;
                default:
                    return null;
            }

            // A single candidate returns directly. Several candidates, such as two free suits or
            // both ends of a sequence, are ranked by how many copies are already visible.
            if (possiblePositionCards.Count > 0)
            {
                if (possiblePositionCards.Count == 1)
                    return possiblePositionCards[0];

                //position cards => check dups
                int dups = int.MinValue;
                Card posCard = null;
                foreach (Card card in possiblePositionCards)
                {
                    int dups2 = 0;
                    int cardIndex = -1;
                    bool isLastOrSeconLastDiscarded = false;
                    if (gameState.Scarti != null && gameState.Scarti.Cards != null)
                    {
                        foreach (Card scartoCard in gameState.Scarti.Cards)
                        {
                            cardIndex++;
                            if (card.Suit == scartoCard.Suit && card.Rank == scartoCard.Rank)
                            {
                                //check if discarded card is among the last two discards
                                if (cardIndex >= gameState.Scarti.Cards.Count - 2)
                                {
                                    // A match among the two newest discards resets the count to 0
                                    // and also skips the table runs.
                                    dups2 = 0;
                                    isLastOrSeconLastDiscarded = true;
                                    break;
                                }
                                dups2++;
                            }
                        }
                    }

                    // Table runs add one per matching card only when the card was not among the
                    // last two discards.
                    if (!isLastOrSeconLastDiscarded)
                    { 
                        if (gameState.Giochi != null && gameState.Giochi.Runs != null)
                        {
                            foreach (Run run in gameState.Giochi.Runs)
                            {
                                if (run.Cards != null)
                                {
                                    foreach (Card runCard in run.Cards)
                                    {
                                        if (card.Suit == runCard.Suit && card.Rank == runCard.Rank)
                                            dups2++;
                                    }
                                }
                            }
                        }
                    }

                    if (dups2 > dups)
                    {
                        dups = dups2;
                        posCard = card;
                    }
                }

                if (posCard != null)
                    return posCard;
                throw new Scala40IAException("(AIFitnessCalculator.GetBestJockerPosition) Wasn't able to determine jolly replacement!");
            }
            // No free slot, for instance when every candidate is forbidden, gives null.
            return null;
        }
    }
}
