/*
 * Searches a hand for one, two or three runs that together reach a minimum value, and makes yes/no
 * choices that can be random. GetRunsOfValue turns the hand into a suit-by-rank grid through
 * CardsMatrix and gets the candidate single runs as masks. It tries single runs first, then
 * compatible pairs, then triples grown from pairs that fell short. Every combination it accepts
 * must pass CanDiscardAfterPlay, which uses CanAttach against the runs already on the table. A
 * single static Random drives GetRandomFloat, which MakeNonDeterministicDecision uses.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace VelteVio.Scala40.AI
{
    public static class AIHelper
    {
        /// <summary>
        /// Seeded from the current tick count cast to int, so sequences differ between runs instead
        /// of repeating. Shared by every caller of GetRandomFloat.
        /// </summary>
        private static Random rand = new Random((int)DateTime.Now.Ticks);

        /// <summary>
        /// Returns true as soon as any run on the table accepts this one card alone, as judged by
        /// the validator. An empty run list gives false.
        /// </summary>
        public static bool CanAttach(Card card, List<Run> playedRuns, IRunValidator rv)
        {
            foreach (var run in playedRuns)
            {
                if (rv.CanAttach(new List<Card> { card }, run))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns a value in [0, 1).
        /// </summary>
        public static float GetRandomFloat()
        {
            return (float)rand.NextDouble();
        }

        /// <summary>
        /// Builds a zone from the player's Mano cards and then removes cardsToUse from that zone.
        /// The result is the set of cards that would stay in hand.
        /// </summary>
        public static SimpleZone GetRemainingHand(Player player, List<Card> cardsToUse)
        {
            var zone = new SimpleZone(player.Mano.Cards);

            zone.RemoveCards(cardsToUse);

            return zone;
        }

        /// <summary>
        /// Runs the same search as GetRunsOfValue with the threshold fixed at 40.
        /// </summary>
        public static List<List<Run>> GetOpeningRuns(List<Card> hand, int searchDepth, int resultsLimit,  GameState gameState, IRunValidator runValidator, Card mustContainThisCard = null)
        {
            return GetRunsOfValue(hand, searchDepth, resultsLimit, 40, gameState, runValidator, mustContainThisCard);           
        }

        /// <summary>
        /// Returns up to resultsLimit combinations whose summed mask value is at least minValue.
        /// Each combination must leave a discard possible and, when mustContainThisCard is given,
        /// must hold that card. Single runs are always tried. Pairs are tried when searchDepth is
        /// at least 2 and the hand has more than 6 cards. Triples are tried when searchDepth is at
        /// least 3 and the hand has at least 10 cards.
        /// </summary>
        public static List<List<Run>> GetRunsOfValue(List<Card> hand, int searchDepth, int resultsLimit, int minValue, GameState gameState, IRunValidator runValidator, Card mustContainThisCard = null)
        {
            List<List<Run>> results = new List<List<Run>>();
            // Created only when needed. It maps a compatible pair whose sum fell below minValue to
            // that sum, keyed as firstIndex * 1000 + secondIndex, so the decoding below only works
            // for indices under 1000.
            Dictionary<int, int> topValue = null;            

            bool isJollyInUse = false;
            int jollyCount = 0;
            int currentValue = 0;

            for(int i = 0; i < hand.Count; i++)
                if (hand[i].Jolly)
                    jollyCount++;

            // A single Jolly in hand lets GetValidMatrices fill one gap in each scanned sequence.
            isJollyInUse = jollyCount>0;

            // Each candidate is a 0/1 mask over the suit-by-rank grid built from the hand.
            List<int[,]> matrix = CardsMatrix.GetValidMatrices(CardsMatrix.GetMatrixFromCardsList(hand), isJollyInUse);

            // Maps each value to how many candidates have it. Only the three top values are read
            // later, for the bound.
            var matrixDicValue = new Dictionary<int, int>();
            var matrixValues = new Dictionary<int, List<int>>();

            // These track the top three values. A repeat of the current second value can land in
            // third, which is why the bound below checks for equal slots.
            int maxValue = int.MinValue, secMaxValue = int.MinValue, thirdMaxValue = int.MinValue;

            // With no candidates, the pair and triple loops find nothing and an empty list comes
            // back.
            if (matrix.Count > 0)
            {
                // Walks backwards so that RemoveAt(i) on an accepted single run does not shift the
                // indices still to be visited.
                for (int i = matrix.Count - 1; i >= 0; i--)
                {
                    int value = CardsMatrix.GetMatrixValue(matrix[i]);
                    // Example: values 18, 31, 18, 24 in visit order end as max 31, second 24 and
                    // third 18.
                    if (value > maxValue)
                    {
                        thirdMaxValue = secMaxValue;
                        secMaxValue = maxValue;
                        maxValue = value;
                    }
                    else if (value > secMaxValue)
                    {
                        thirdMaxValue = secMaxValue;
                        secMaxValue = value;
                    }
                    else if (value > thirdMaxValue)
                        thirdMaxValue = value;
                    if (matrixDicValue.ContainsKey(value))
                        matrixDicValue[value]++;
                    else matrixDicValue[value] = 1;
                    if (matrixValues.ContainsKey(value)) matrixValues[value].Add(i); else matrixValues[value] = new List<int>();
                    // A single run that already meets the threshold becomes a one-run result. It
                    // is removed from matrix only when it is actually added, so it then takes no
                    // part in the pair or triple search.
                    if (value >= minValue)
                    {
                        Card jReplace;
                        // jReplace receives the card a Jolly stands for in this run, or null.
                        List<Card> cardList = CardsMatrix.GetCardsListFromMatrix(matrix[i], hand, out jReplace);
                        if (CanDiscardAfterPlay(hand, cardList, gameState, runValidator))
                            if (mustContainThisCard == null || cardList.Contains(mustContainThisCard))
                            {
                                var run = new Run { Cards = cardList, JokerReplacement = jReplace };

                                if (results.Count < resultsLimit)
                                {
                                    results.Add(new List<Run>() { run });
                                    matrix.RemoveAt(i);
                                }
                            }
                    }
                }
                // Rough upper bound from the counts of the three highest values. If even this falls
                // below minValue, the pair and triple search is skipped.
                var r = matrixDicValue[maxValue] * maxValue;

                // Each distinct value adds its count times itself. Slots that were never filled,
                // or that repeat a higher slot, are skipped.
                if (secMaxValue != int.MinValue && secMaxValue != maxValue)
                    r += matrixDicValue[secMaxValue] * secMaxValue;

                if (thirdMaxValue != int.MinValue && thirdMaxValue != secMaxValue && thirdMaxValue != maxValue)
                    r += matrixDicValue[thirdMaxValue] * thirdMaxValue;

                // Example: with minValue 40 and only one candidate, of value 18, r is 18 and the
                // search ends here.
                if (r < minValue)
                {
                    return results;
                }
            }
            
            // The pair search is skipped for hands of 6 cards or fewer.
            if (searchDepth >= 2 && hand.Count > 6)
            {
                for (int m1Index = 0; m1Index < matrix.Count; m1Index++)
                {
                    for (int m2index = m1Index + 1; m2index < matrix.Count; m2index++)
                    {
                        Card j;
                        // Writes every pair considered to the console before it is tested; j is
                        // not used afterwards.
                        Console.WriteLine("RUN A: " + new Run { Cards = CardsMatrix.GetCardsListFromMatrix(matrix[m1Index], hand, out j), JokerReplacement = null});
                        Console.WriteLine("RUN B: " + new Run { Cards = CardsMatrix.GetCardsListFromMatrix(matrix[m2index], hand, out j), JokerReplacement = null });
                        // Rejects a pair that marks the same cell with equal counts, that uses the
                        // same ace through its low and high columns, or that needs more Jolly
                        // fills than the hand holds.
                        bool areCompatible = CardsMatrix.AreRunsCompatible(CardsMatrix.GetMatrixFromCardsList(hand), matrix[m1Index], matrix[m2index], jollyCount);
                        if (areCompatible)
                        {
                            int totalValueFor2 = CardsMatrix.GetMatrixValue(matrix[m1Index]) + CardsMatrix.GetMatrixValue(matrix[m2index]);
                            Console.WriteLine("COMPATIBLE: " + areCompatible + " WITH RUN VALUE: "+ totalValueFor2);
                            Console.WriteLine(" ");
                            if (totalValueFor2 >= minValue)
                            {
                                Card jReplaceA, jReplaceB;
                                // The first run draws its cards from the whole hand and the second
                                // only from what remains, so one physical card never goes into
                                // both.
                                List<Card> cardList = CardsMatrix.GetCardsListFromMatrix(matrix[m1Index], hand, out jReplaceA);

                                List<Card> remainingHand = new List<Card>();
                                for (int i = 0; i < hand.Count; i++)
                                    if (!cardList.Contains(hand[i]))
                                        remainingHand.Add(hand[i]);

                                List<Card> cardList2 = CardsMatrix.GetCardsListFromMatrix(matrix[m2index], remainingHand, out jReplaceB);

                                List<Card> discardCheckList = new List<Card>(cardList);
                                discardCheckList.AddRange(cardList2);

                                if (jReplaceA != null)
                                    currentValue++;

                                if (jReplaceB != null)
                                    currentValue++;


                                // The discard rule is checked against both runs played together.
                                if (CanDiscardAfterPlay(hand, discardCheckList, gameState, runValidator))
                                    if (mustContainThisCard == null || cardList.Contains(mustContainThisCard) || cardList2.Contains(mustContainThisCard))
                                    {
                                        // Once resultsLimit is reached, later matches are still
                                        // computed but dropped.
                                        if (results.Count < resultsLimit)
                                        {
                                            results.Add(new List<Run>() 
                                            {
                                                new Run{ Cards = cardList, JokerReplacement = jReplaceA},
                                                new Run{ Cards = cardList2, JokerReplacement = jReplaceB},
                                            });
                                        }
                                    }
                            }
                            /* For value lower than minValue we analize the third matrix */
                            else if (searchDepth >= 3 && hand.Count > 9)
                            {
                                // Pairs that fall below the threshold become seeds for the triple
                                // search.
                                if (topValue == null)
                                    topValue = new Dictionary<int, int>();
                                // Example: the pair 4 and 17 is stored under 4017, which decodes
                                // below as 4017 / 1000 = 4 and 4017 % 1000 = 17.
                                topValue[m1Index * 1000 + m2index] = totalValueFor2;
                            }
                        }
                    }
                }
            }

            if (searchDepth >= 3 && hand.Count > 9 && topValue != null)
            {
                AILogger.Log("Trying to find runs of depth 3");
                // Each triple is tried once, whichever of its stored pairs reaches it first.
                var triplesTried = new HashSet<long>();

                foreach (var pair in topValue)
                {
                    int runIndexA = pair.Key / 1000;
                    int runIndexB = pair.Key % 1000;
                    AILogger.Log("Prev score {0},{1} = {2}", runIndexA, runIndexB, pair.Value);
                    // The triple's indices are sorted and packed in base 1000; for example {17, 4,
                    // 9} becomes 4009017. This way, three candidates reached from different seed
                    // pairs are tested only once.
                    for (int p = 0; p < matrix.Count; p++)
                        if (p != runIndexA && p != runIndexB && triplesTried.Add(new[] { runIndexA, runIndexB, p }.OrderBy(x => x).Aggregate(0L, (k, x) => k * 1000 + x)))
                        {
                            // The third run is tested against the cell-wise union of the seed
                            // pair. Only compatible pairs were stored as seeds, so this covers all
                            // three runs.
                            bool isThirdRunCompatible = CardsMatrix.AreRunsCompatible(
                                CardsMatrix.GetMatrixFromCardsList(hand), 
                                matrix[p],
                                CardsMatrix.OpMAX(matrix[runIndexA], matrix[runIndexB]),
                                jollyCount);
                            if (isThirdRunCompatible)
                            {
                                int totalValueFor3 = CardsMatrix.GetMatrixValue(matrix[runIndexA]) + CardsMatrix.GetMatrixValue(matrix[runIndexB]) + CardsMatrix.GetMatrixValue(matrix[p]);
                                Console.WriteLine("COMPATIBLE: " + isThirdRunCompatible + " WITH RUN VALUE: " + 
                                    totalValueFor3 + "AND 3 RUNS!");
                                Console.WriteLine(" ");
                                if (totalValueFor3 >= minValue)
                                {
                                    Card jReplaceA, jReplaceB, jReplaceC;
                                    // Cards are drawn in the order A, B, C, each from what the
                                    // earlier runs left in the hand.
                                    List<Card> cardListA = CardsMatrix.GetCardsListFromMatrix(matrix[runIndexA], hand, out jReplaceA);

                                    List<Card> remainingHand = new List<Card>();
                                    for (int i = 0; i < hand.Count; i++)
                                        if (!cardListA.Contains(hand[i]))
                                            remainingHand.Add(hand[i]);

                                    List<Card> cardListB = CardsMatrix.GetCardsListFromMatrix(matrix[runIndexB], remainingHand, out jReplaceB);

                                    List<Card> discardCheckList = new List<Card>(cardListA);
                                    discardCheckList.AddRange(cardListB);

                                    remainingHand = new List<Card>();
                                    for (int i = 0; i < hand.Count; i++)
                                        if (!cardListA.Contains(hand[i]) && !cardListB.Contains(hand[i]))
                                            remainingHand.Add(hand[i]);


                                    List<Card> cardListC = CardsMatrix.GetCardsListFromMatrix(matrix[p], remainingHand, out jReplaceC);

                                    discardCheckList.AddRange(cardListC);

                                    if (jReplaceC != null)
                                        currentValue++;

                                    // All three runs are checked together against the discard
                                    // rule.
                                    if (CanDiscardAfterPlay(hand, discardCheckList, gameState, runValidator))
                                        if (mustContainThisCard == null || cardListA.Contains(mustContainThisCard) || cardListB.Contains(mustContainThisCard) || cardListC.Contains(mustContainThisCard))
                                        {
                                            if (results.Count < resultsLimit)
                                            {
                                                results.Add(new List<Run>() 
                                                {
                                                    new Run{ Cards = cardListA, JokerReplacement = jReplaceA},
                                                    new Run{ Cards = cardListB, JokerReplacement = jReplaceB},
                                                    new Run{ Cards = cardListC, JokerReplacement = jReplaceC},
                                                });
                                            }
                                        }
                                }
                            }
                        }
                }
            }

            return results;
        }

        /// <summary>
        /// Returns true only if at least one card stays in hand after the play and at least one of
        /// those cards cannot be attached to any run in Giochi.Runs. Cards are matched by Id.
        /// </summary>
        public static bool CanDiscardAfterPlay(List<Card> currentHand, List<Card> playedCards, GameState gameState, IRunValidator runValidator)
        {
            // Playing as many cards as the hand holds, or more, leaves nothing to discard.
            if (playedCards.Count >= currentHand.Count)
                return false;

            bool canDiscard = false;
            List<Card> remainingCards = new List<Card>();
            for (int i = 0; i < currentHand.Count; i++)
            {
                bool shouldAdd = false;
                for (int j = 0; j < playedCards.Count; j++)
                    if (currentHand[i].Id == playedCards[j].Id)
                        shouldAdd = true;
                if (!shouldAdd)
                    remainingCards.Add(currentHand[i]);
            }

            // The loop stops at the first remaining card that cannot be attached.
            for (int j = 0; j < remainingCards.Count && !canDiscard; j++)
            {
                if (!AIHelper.CanAttach(remainingCards[j], gameState.Giochi.Runs, runValidator))
                {
                    canDiscard = true;
                }
            }

            return canDiscard;
        }

        /// <summary>
        /// When AlwaysDeterministic is set, returns deterministicDecision. Otherwise returns true
        /// with probability probabilityToTakeDecision and ignores deterministicDecision. Example:
        /// 0.3 gives true whenever the random draw is at most 0.3, about 30% of the time, and 1.0
        /// always gives true.
        /// </summary>
        public static bool MakeNonDeterministicDecision(float probabilityToTakeDecision, bool deterministicDecision)
        {
            AILogger.Log("Taking non deterministic decision ({0}),with probability: {1} and default decision: {2}", !Scala40AIConfig.AlwaysDeterministic ? "ALLOWED" : "NOT ALLOWED", probabilityToTakeDecision, deterministicDecision);
            bool result;
            if (Scala40AIConfig.AlwaysDeterministic)
            {
                result = deterministicDecision;
            }
            else
            {
                result = probabilityToTakeDecision >= AIHelper.GetRandomFloat();
                AILogger.Log("Decision result: {0}", result);
            }

            return result;
        }
    }
}
