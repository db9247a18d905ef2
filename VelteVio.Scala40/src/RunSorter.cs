/*
 * Puts a run's cards into play order after validating it, and validating may also set the run's
 * joker replacement. Groups are ordered by suit and sequences by rank, through comparers that
 * first swap the joker for that replacement. Any other validity raises InvalidRunException with
 * the validity's name.
 */
using System;
using System.Collections.Generic;

namespace VelteVio.Scala40
{
	public partial class RunSorter : IRunSorter
	{
		private readonly IRunValidator RunValidator;
		public RunSorter(IRunValidator runValidator)
		{
			if (runValidator == null) throw new ArgumentNullException("runValidator");
			RunValidator = runValidator;
		}
		public void Sort(Run run)
		{
			RunValidity validity = RunValidator.Validate(run);
			switch (validity)
			{
				case RunValidity.ValidGroup:
					run.Cards.Sort(new GroupComparer(run.JokerReplacement, GetMissingSuit(run)));
					break;
				case RunValidity.ValidSequence:
					// Fourteen or more cards make a full sequence, in which the replaced card
					// sorts last as rank 14.
					run.Cards.Sort(new SequenceComparer(run.JokerReplacement, false, run.Cards.Count>=14));
					break;
				case RunValidity.ValidSequenceFromAce:
					run.Cards.Sort(new SequenceComparer(run.JokerReplacement, true, run.Cards.Count >= 14));
					break;
				default:
					throw new InvalidRunException(validity.ToString());
			}
		}


		private abstract class CardComparer : IComparer<Card>
		{
			protected readonly Card JokerReplacement;
			protected abstract int DoCompare(Card x, Card y);
			public CardComparer(Card jokerReplacement)
			{
				 this.JokerReplacement = jokerReplacement;
			}
			public int Compare(Card x, Card y)
			{
				// An element compared with itself gives 0 before the joker checks, so a lone joker
				// never throws on that comparison.
				if (Object.ReferenceEquals(x, y)) return 0;
				// Two jokers, or a joker with no replacement, cannot be ordered.
				if (x.Jolly && y.Jolly)
				{
					throw new CardSortException("Two Jokers");
				}
				else if (JokerReplacement != null)
				{
					if (x.Jolly)	x = JokerReplacement;
					if (y.Jolly)	y = JokerReplacement;
				}
				else if (x.Jolly || y.Jolly)
				{
					throw new CardSortException("Joker with no replacement");
				}
				return DoCompare(x, y);
			}
		}
		private class GroupComparer : CardComparer
		{
			private readonly Suit? Missing;

			public GroupComparer(Card jokerReplacement, Suit? missing)
				: base(jokerReplacement)
			{
				this.Missing = missing;
			}
			protected override int DoCompare(Card x, Card y)
			{
				Suit xSuit = x.Suit;
				Suit ySuit = y.Suit;
				if (Missing != null)
				{
					if ((x.Suit == Missing.Value) || (y.Suit == Missing.Value))
					{
						throw new CardSortException("Missing Seed is Present");
					}
					// Suits below the missing one move up by 4, so the order wraps and starts just
					// after it: for suit values 0 to 3 with Missing 2, the order is 3, 0, 1.
					if (xSuit < Missing.Value)
					{
						xSuit = (Suit)(((int)xSuit) + 4);
					}
					if (ySuit < Missing.Value)
					{
						ySuit = (Suit)(((int)ySuit) + 4);
					}
				}
				return xSuit.CompareTo(ySuit);
			}
		}
		private class SequenceComparer : CardComparer
		{
			private readonly bool FromAce;
			private readonly bool FullSequrence;
			public SequenceComparer(Card jokerReplacement, bool fromAce, bool fullSequrence)
				: base(jokerReplacement)
			{
				this.FromAce = fromAce;
				this.FullSequrence = fullSequrence;
			}

			protected override int DoCompare(Card x, Card y)
			{
				// An ace counts as 14 when the sequence is ace-high, so Q, K, A compare as 12, 13,
				// 14; in a full sequence the joker's replacement also takes 14.
				int xRank = (this.FullSequrence && x == this.JokerReplacement) ? 14 : (FromAce && x.Rank == 1) ? 14 : x.Rank;
				int yRank = (this.FullSequrence && y == this.JokerReplacement) ? 14 : (FromAce && y.Rank == 1) ? 14 : y.Rank;
				return xRank.CompareTo(yRank);
			}
		}
	}
}
