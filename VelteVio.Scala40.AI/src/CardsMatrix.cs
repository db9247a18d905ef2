/*
 * Stores a hand as a grid of suits by ranks and finds playable runs in it. A card list becomes a
 * count grid, and GetValidMatrices cuts that grid into candidate single runs. Each candidate is a
 * 0/1 mask of same-suit sequences along a row or same-rank groups down a column, where a Jolly may
 * fill one gap. Masks are scored by GetMatrixValue, checked pairwise against the hand by
 * AreRunsCompatible, and turned back into real cards by GetCardsListFromMatrix. Column c holds
 * rank c+1 for c 0 to 12, and column 13 repeats the ace as a high card, so the code treats columns
 * 0 and 13 of a row as one card.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace VelteVio.Scala40.AI
{
    public class CardsMatrix
    {
        /// <summary>
        /// Each cell counts the copies held of one suit and rank. Jolly cards are left out; callers
        /// track them through a separate count.
        /// </summary>
        public static int[,] GetMatrixFromCardsList(List<Card> cards)
        {
            // The last Suit name is left out, so the row count relies on Jolly being the final
            // enum member and the real suits being 0..n-2.
            int[,] matrix = new
            int[Enum.GetNames(typeof(Suit)).Length - 1,
            14];
            foreach (var card in cards)
            {
                if (card.Suit != Suit.Jolly)
                {
                    matrix[(int)card.Suit, card.Rank - 1]++;
                    // An ace is counted in both column 0 (low) and column 13 (high), so a run can
                    // end on either side. For example, the ace of suit 2 increments both [2,0] and
                    // [2,13].
                    if (card.Rank == 1)
                        matrix[(int)card.Suit, 13]++;
                }
            }
            return matrix;
        }
        /// <summary>
        /// Walks ranks, then suits, and takes a matching card from cardsSet for each marked cell. A
        /// cell worth 1 needs one card and a cell worth 2 needs two. Missing cards are made up with
        /// Jolly cards, and jokerReplacement keeps the last card a Jolly stood for. Throws
        /// Scala40IAException when neither the real card nor a Jolly is available.
        /// </summary>
        public static List<Card> GetCardsListFromMatrix(int[,] matrix, List<Card> cardsSet, out Card jokerReplacement)
        {
            List<Card> cards = new List<Card>();
            jokerReplacement = null;

            //Horizontal match, normal or with JOKER to switch with.
            for (int cardRank = 0; cardRank <
            matrix.GetLength(1); cardRank++)
            {
                for (int suit = 0; suit <
                matrix.GetLength(0); suit++)
                {
                    switch (matrix[suit, cardRank])
                    {
                        case 1:
                            // Converts a column to a rank as cardRank % 13 + 1, so column 13 maps
                            // back to rank 1, the ace.
                            Card searchedCard =
                                cardsSet.FirstOrDefault
                                (card => card.Rank == cardRank %
                            (matrix.GetLength(1) - 1) + 1 &&
                                card.Suit == (Suit)suit);
                            if (searchedCard != null)
                            {
                                cards.Add(searchedCard);
                            }
                            else
                            {
                                // the searched card is hidden by the JOKER
                                searchedCard =
                                    cardsSet.FirstOrDefault(card
                                => card.Jolly);
                                if (searchedCard != null)
                                {
                                    cards.Add(searchedCard);
                                    // set jolly replace
                                    jokerReplacement = Card.Get(cardRank % (matrix.
                                        GetLength(1) - 1) + 1, (Suit)suit);
                                }
                                else
                                    throw new
                                      Scala40IAException("Card not in hand!");
                            }
                            break;
                        case 2:
                            List<Card> copies =
                                cardsSet.Where(card
                            => card.Rank == cardRank %
                                (matrix.GetLength(1) - 1) + 1 &&
                                    card.Suit == (Suit)suit).ToList();
                            // Two real copies are taken as they are. Otherwise, one copy plus
                            // exactly one Jolly is used, or else exactly two Jolly cards stand for
                            // both copies.
                            if (copies.Count == 2)
                                cards.AddRange(copies);
                            else
                            { // the searched 2 cards are hidden by the 2 jokers
                                searchedCard = cardsSet.FirstOrDefault(card
                                => card.Rank == cardRank %
                                    (matrix.GetLength(1) - 1) + 1 &&
                                        card.Suit == (Suit)suit);
                                var jokerList =
                                    cardsSet.Where(card =>
                                    card.Jolly).ToList();
                                if (searchedCard != null && jokerList != null &&
                                    jokerList.Count == 1)
                                {
                                    cards.Add(searchedCard);
                                    cards.Add(jokerList[0]);
                                    // set jolly replace
                                    jokerReplacement = Card.Get(cardRank % (matrix.
                                        GetLength(1) - 1) + 1, (Suit)suit);
                                }
                                else if (jokerList != null && jokerList.Count == 2)
                                    cards.AddRange(jokerList);
                                else
                                    throw new
                                Scala40IAException("Cards not in hand!");
                            }
                            break;
                        // Zero, and any count above 2, adds no card.
                        default:
                            break;
                    }
                }
            }
            return cards;
        }
        /// <summary>
        /// Builds candidate runs in four passes. First, m gets one union mask per row of all
        /// same-suit sequences of at least 3 cells. Then m gets one union mask per column of
        /// same-rank groups of at least 3. Next, every contiguous window of length 3 to 13 is cut
        /// out of each row union. Last, same-rank groups are cut out of each column union. When
        /// hasJolly is true, each scan may fill one empty cell.
        /// </summary>
        public static List<int[,]> GetValidMatrices(int[,] inputM, bool hasJolly)
        {
            List<int[,]> m = new List<int[,]>();
            // j ends as the number of rows, which is the index in m where the column unions begin;
            // i walks the row unions.
            int i = 0, j = 0;
            //valid matrices are split by rows, first to compute horizontal matrices
            for (int row = 0; row < inputM.GetLength(0); row++)
            {
                // This is the union of all sequences found in the row, merged with OpMAX.
                m.Add(new int[inputM.GetLength(0), inputM.GetLength(1)]);
                for (int col = 0; col < inputM.GetLength(1); col++)
                {
                    int wcol = col;
                    int arrayI = 0;
                    int[,] M = new int[inputM.GetLength(0), inputM.GetLength(1)];
                    bool jInUse = false;
                    // Extends rightwards from col. When hasJolly is true, the first empty cell is
                    // filled by the Jolly and the next one ends the sequence.
                    for (int wcolC = 0; wcolC < inputM.GetLength(1) - wcol;
                    wcolC++)
                    {
                        // careful: wcol doesn't reset to 0 when a 10,j,q,k or
                        //an ace appears
                        if (inputM[row, col + wcolC] > 0 || (hasJolly && !jInUse))
                        {
                            if (inputM[row, col + wcolC] == 0)
                            {
                                if (hasJolly) jInUse = true;
                            }
                            M[row, col + wcolC] = 1;
                            arrayI++;
                            // break condition: [3 && endRow) || ARRAY.COUNT==13
                            if ((col + wcolC ==
                            inputM.GetLength(1) - 1 && arrayI >= 3) ||
                            (arrayI == 13))
                            {
                                m[m.Count -
                                1] = OpMAX(m[m.Count - 1], M);
                                break;
                            }
                        }
                        else
                        {
                            // break condition: [3 && endRow) || ARRAY.COUNT==13
                            if (arrayI >= 3)
                            {
                                m[m.Count -
                                1] = OpMAX(m[m.Count - 1], M);
                            }
                            break;
                        }
                    }
                }
                j++;
            }
            //then by columns to compute vertical matrices
            for (int col = 0; col < inputM.GetLength(1); col++)
            {
                // This is the union of the same-rank groups of at least 3 found down the column.
                m.Add(new int[inputM.GetLength(0), inputM.GetLength(1)]);
                for (int row = 0; row < inputM.GetLength(0); row++)
                {
                    int wrow = row;
                    int arrayI = 0;
                    int[,] M = new int[inputM.GetLength(0), inputM.GetLength(1)];
                    bool jInUse = false;
                    for (int wrowC = 0; wrowC < inputM.GetLength(0) - wrow;
                    wrowC++)
                    {
                        if (inputM[row + wrowC, col] > 0 || (hasJolly && !jInUse))
                        {
                            if (inputM[row + wrowC, col] == 0)
                            {
                                if (hasJolly) jInUse = true;
                            }
                            M[row + wrowC, col] = 1;
                            arrayI++;
                            if (row + wrowC == inputM.GetLength(0) - 1 && arrayI >=
                            3)
                                m[m.Count - 1] = OpMAX(m[m.Count -
                                1], M);
                        }
                        else
                        {
                            if (arrayI >= 3)
                                m[m.Count - 1] = OpMAX(m[m.Count -
                                1], M);
                        }
                    }
                }
            }
            //finally try to find a complete run  by merging horizontal and 
            //vertical run
            List<int[,]> fullLength = new List<int[,]>();
            // For each row union m[i], which was built from row i of inputM, a window of exactly
            // baseLenght cells starting at col is kept if each of its cells is in both the union
            // and the hand, allowing one Jolly fill. Example: a row holding ranks 5 to 8 with no
            // Jolly yields 5-6-7, 5-6-7-8 and 6-7-8.
            for (; i < j; i++)
            {
                int[,] M = m[i];
                for (int col = 0; col < inputM.GetLength(1); col++)
                {
                    for (int baseLenght = 3; baseLenght <=
                        Math.Min(13,
                        (M.GetLength(1) - col)); baseLenght++)
                    {
                        int wcol = col;
                        int arrayI = 0;
                        int[,] MA = new int[inputM.GetLength(0),
                        inputM.GetLength(1)];
                        bool jInUse = false;
                        for (int wcolC = 0; wcolC <
                           M.GetLength(1) - wcol;
                        wcolC++)
                        {
                            // careful: wcol doesn't reset to 0 when 
                            //a 10,j,q,k or an ace appears
                            if ((M[i, col + wcolC] > 0 && inputM[i, col +
                            wcolC] > 0) || (hasJolly && !jInUse))
                            {
                                MA[i, col + wcolC] = 1;
                                if (inputM[i, col + wcolC] == 0) jInUse = true;
                                arrayI++;
                                // This is parsed as (at the row end and the window reaches it and
                                // the length is at least 3) or the length equals baseLenght.
                                if (col + wcolC == inputM.GetLength(1) - 1 &&
                                    (arrayI == inputM.GetLength(1) - wcol) &&
                                        arrayI >= 3 || (arrayI == baseLenght))
                                {
                                    fullLength.Add(MA);
                                    break;
                                }
                            }
                            else
                            {
                                if (arrayI == baseLenght && arrayI >= 3)
                                    fullLength.Add(MA);
                                break;
                            }
                        }
                    }
                }
            }
            //let's try to expand vertical matrices, let's find a complete run 
            //(full lenght) between a horizontal and a vertical run
            int vStart = j;
            for (; j < m.Count; j++)
            {
                int[,] M = m[j];
                for (int row = 0; row < M.GetLength(0); row++)
                {
                    int maxBaseLenght = 3;
                    bool fillFlag = false;
                    for (; maxBaseLenght <= Math.Min(4,
                        (M.GetLength(0) -
                            row)) && M.GetLength(0) - row >= 3;
                                maxBaseLenght++)
                    {
                        int wrow = row;
                        int arrayI = 0;
                        int[,] MA = new int[inputM.GetLength(0),
                        inputM.GetLength(1)];
                        bool jInUse = false;
                        // Scans every row of the column, wrapping from the start row, so arrayI
                        // ends as the total number of usable cells. The mask is kept only when
                        // that total equals maxBaseLenght.
                        for (int wrowC = 0; wrowC < M.GetLength(0);
                        wrowC++)
                        {
                            if ((M[(row + wrowC) % M.GetLength(0), j -
                            vStart] > 0 && inputM[(row + wrowC) % M.GetLength(0),
                                j - vStart] > 0) || (hasJolly
                                && !jInUse))
                            {
                                MA[(row + wrowC) % M.GetLength(0), j - vStart] = 1;
                                if (inputM[(row + wrowC) % M.GetLength(0), j - vStart] == 0) jInUse = true;
                                arrayI++;
                            }
                        }
                        if (arrayI == maxBaseLenght && arrayI >= 3)
                        {
                            fullLength.Add(MA);
                            fillFlag = true;
                            // When every row of the column is usable, one extra mask per row is
                            // added, each leaving that row out. With four rows, for example, this
                            // adds four three-cell groups beside the four-cell one.
                            if (arrayI == M.GetLength(0))
                            {
                                for (int i2 = 0; i2 < M.GetLength(0); i2++)
                                {
                                    fullLength.Add(new int[inputM.GetLength(0),
                                    inputM.GetLength(1)]);
                                    for (int i3 = 0; i3 < M.GetLength(0); i3++)
                                        if (i2 != i3) fullLength[fullLength.Count -
                                        1][i3, j - vStart] = 1;
                                }
                            }
                        }
                    }
                    // Stops at the first start row that produced any mask; the wrap-around scan
                    // already covers all rows.
                    if (fillFlag)
                    {
                        break;
                    }
                }
            }
            // Removes masks with no marked cell. It walks backwards so that RemoveAt does not
            // shift the entries still to be checked.
            for (int i2 = fullLength.Count - 1; i2 >= 0; i2--) if (GetMatrixValue(fullLength[i2]) == 0) fullLength.RemoveAt(i2);
            return fullLength;
        }
        /// <summary>
        /// Counts each marked cell once, whatever its count. Columns 0-9 score their rank (a low
        /// ace scores 1), columns 10-12 score 10 each, and column 13 (the high ace) scores 11.
        /// Example: 5-6-7 scores 18, and Q-K-A high scores 31.
        /// </summary>
        public static int GetMatrixValue(int[,] matrix)
        {
            int result = 0;
            for (int row = 0; row < matrix.GetLength(0); row++)
            {
                for (int col = 0; col < matrix.GetLength(1);
                col++)
                {
                    if (matrix[row, col] != 0)
                    {
                        if (col < 10)
                            result += col + 1;
                        else if (col != 13)
                            result += 10;
                        else
                            result += 11;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns false if a cell marked by either mask is missing from playerHandMatrix once all
        /// Jolly cards are used up. It also returns false if both masks mark the same cell with
        /// equal counts. Each missing cell uses up one Jolly.
        /// </summary>
        public static bool AreRunsCompatible(int[,] playerHandMatrix, int[,] matrixA, int[,] matrixB, int jollyCount)
        {            
            int localJollyCount = 0;

            for (int row = 0; row < matrixA.GetLength(0); row++)
            {
                for (int col = 0; col < matrixA.GetLength(1); col++)
                {
                    if(matrixA[row,col] > 0 || matrixB[row, col] > 0)
                        if (playerHandMatrix[row, col] == 0)
                        {
                            if (localJollyCount < jollyCount)
                                localJollyCount++;
                            else
                                return false;
                        }
                    if (matrixA[row, col] > 0 && matrixB[row, col] > 0 && matrixA[row, col] - matrixB[row, col] == 0)
                    {
                        return false;
                    }
                }
                // Columns 0 and 13 of a row are the same ace, so the low ace in one mask and the
                // high ace in the other count as a shared card.
                if ((matrixA[row, 0] > 0 && matrixB[row, matrixA.GetLength(1) - 1] > 0 && matrixA[row, 0] - matrixB[row, matrixA.GetLength(1) - 1] == 0) ||
                    (matrixA[row, matrixA.GetLength(1) - 1] > 0 && matrixB[row, 0] > 0 && matrixA[row, matrixA.GetLength(1) - 1] - matrixB[row, 0] == 0))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Writes the cell-wise maximum into a new matrix shaped like a; b must be at least that
        /// size. On 0/1 masks the result is the union of the two.
        /// </summary>
        public static int[,] OpMAX(int[,] a, int[,] b)
        {
            int[,] m = new int[a.GetLength(0), a.GetLength(1)];
            for (int i = 0; i < a.GetLength(1); i++)
            {
                for (int j = 0; j < a.GetLength(0); j++)
                    m[j, i] = Math.Max(a[j, i], b[j, i]);
            }
            return m;
        }
    }
}
