/*
 * Lists the cards a joker in a run could stand for. The injected validator decides first: a valid
 * run yields its recorded replacement, any result other than NeedsJokerReplacement throws, and
 * only that case goes on to guess group or sequence from the real cards.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace VelteVio.Scala40
{
    public partial class JokerPositionSelector : IJokerPositionSelector
    {
		readonly IRunValidator RunValidator;

	    public JokerPositionSelector(IRunValidator runValidator)
	    {
		    if (runValidator == null)
			    throw new ArgumentNullException("runValidator");
		    RunValidator = runValidator;
	    }

	    public IList<Card> GetJokerPositionAlternatives(Run run)
        {
	        if (run == null)
		        throw new ArgumentNullException("run");
	        RunValidity runValidity = RunValidator.Validate(run);
	        // A valid run gives a one-card list when JokerReplacement is set, otherwise an empty
	        // array.
	        if (runValidity.Valid()) 
				return run.JokerReplacement == null ? new Card[0] : new Card[] { run.JokerReplacement };
			if (runValidity != RunValidity.NeedsJokerReplacement)
				throw new InvalidRunException(runValidity.ToString());
			Card[] nonJollies = run.Cards.Where(c => !c.Jolly).ToArray();
			if (nonJollies.Length < 2)
				throw new InvalidRunException("not enough non-joker cards");
			// Only the first two non-joker cards decide the kind, so the order of cards in the run
			// matters.
			if (nonJollies[0].Rank == nonJollies[1].Rank)
				//guess it is group
				return GetGroupReplacements(run, nonJollies[0].Rank);
			else if (nonJollies[0].Suit == nonJollies[1].Suit)
				//guess it is sequence
				return GetSequenceReplacements(run, nonJollies[0].Suit);
			else
				throw new InvalidRunException("not group nor sequence");
        }

		IList<Card> GetSequenceReplacements(Run run, Suit pivot)
		{
			int minRank = 666;
			int maxRank = -1;
			foreach (int rank in run.Cards.Where(c => !c.Jolly).Select(c => c.Rank))
			{
				if (rank < minRank)
					minRank = rank;
				if (rank > maxRank)
					maxRank = rank;
			}
			Console.WriteLine("{2} Min {0} Max {1}", minRank, maxRank, run);
			var candidateValues = new List<Card>(2);
			// Candidates are the neighbours just outside the real cards: ranks 4 and 5 give 3 and
			// 6, while an ace (rank 1) at the bottom adds no lower card.
			if (minRank > 1)
				candidateValues.Add(Card.Get(minRank - 1, pivot, 0));
			// A king at the top wraps round to the ace, so ranks 12 and 13 give 11 and 1.
			if (maxRank < 13)
				candidateValues.Add(Card.Get(maxRank + 1, pivot, 0));
			else if (maxRank == 13)
				candidateValues.Add(Card.Get(1, pivot, 0));
			return candidateValues;
		}

    }
}
