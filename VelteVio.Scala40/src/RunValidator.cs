/*
 * Classifies a run as a group, a sequence or one of the invalid cases, and records in the run
 * which card its joker stands for. Validate first rejects runs of the wrong size and runs with
 * duplicate cards. It then takes the first non-joker as pivot, tries a group of that rank, and
 * falls back to a sequence of its suit. Both checks take run.JokerReplacement by reference, so
 * validating can set, clear or change it. FillJoker infers the replacement when a sequence leaves
 * a single choice.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace VelteVio.Scala40
{
	public partial class RunValidator : IRunValidator
	{
		public RunValidator()
		{
		}
		
		public RunValidity Validate(Run run)
		{
			if (run.Cards == null || run.Cards.Count < 3) return RunValidity.LessThanThreeCards;
			if (run.Cards.Count > 14) return RunValidity.TooMuchCards;
			var cards = new List<Card>(run.Cards.Count);
			foreach (var c in run.Cards)
			{
				if (cards.Contains(c))
				{
					return RunValidity.DuplicateCard;
				}
				else
					cards.Add(c);
			}
			Card pivot = null;
			foreach (Card c in run.Cards)
			{
				if (!c.Jolly)
				{
					pivot = c;
					break;
				}
			}
			if (pivot == null) return RunValidity.AllJokers;
			RunValidity group = CheckGroup(run.Cards, pivot.Rank, ref run.JokerReplacement);
			if (group.Valid() || group == RunValidity.NeedsJokerReplacement)
			{
				return group;
			}
			else
			{
				return CheckSequence(run.Cards, pivot.Suit, ref run.JokerReplacement);
			}
		}



		private RunValidity CheckGroup(IList<Card> cards, int pivotRank, ref Card jokerReplacement) 
		{
			if (cards.Count > 4) return RunValidity.TooMuchCards;
			var suits = new HashSet<Suit>();
			foreach (var c in cards)
			{
				if (suits.Contains(c.Suit))
				{
					return RunValidity.DuplicateSuit;
				}
				else if (!c.Jolly && c.Rank != pivotRank) return RunValidity.RankNotMatch;
				suits.Add(c.Suit);
			}
			// With 3 cards the joker could be either of two suits, so a replacement must be given;
			// with 4 cards it takes the one missing suit.
			if (suits.Contains(Suit.Jolly))
			{
				if (jokerReplacement == null)
				{
					switch (cards.Count)
					{
						case 3:
							return RunValidity.NeedsJokerReplacement;
						case 4:
							jokerReplacement = Card.Get(pivotRank, MissingSuit(suits), 0);
							break;
					}
				}
				else if (suits.Contains(jokerReplacement.Suit))
				{
					return RunValidity.DuplicateSuit;
				}
			}
			return RunValidity.ValidGroup;
		}

		private RunValidity CheckSequence(IList<Card> cards, Suit pivotSuit, ref Card jokerReplacement) 
		{
			if (cards.Count > 14) return RunValidity.TooMuchCards;
			// A replacement whose face is already in the run is dropped and worked out again
			// below.
			if (jokerReplacement != null && cards.Contains(jokerReplacement, Card.FaceEqualityComparer))
			{
				jokerReplacement = null;
			}
			if (jokerReplacement != null) 
			{
				// Verifica unicità del Jolly
				if (cards.Count(c => c.Jolly) != 1 || jokerReplacement.Jolly) return RunValidity.MultipleJokers;
				// A given replacement needs exactly one joker, which is swapped for it in a local
				// copy.
				cards = cards.Where(c => !c.Jolly).Concat(new[] { jokerReplacement }).ToList();
			}
			// Index 0 flags the joker; indexes 1 to 13 flag the ranks present.
			var ranks = new bool[14];
			foreach (var card in cards)
			{
				var ci = card.Jolly?0:card.Rank;
				if (ranks[ci])
				{
					return RunValidity.DuplicateRank;
				}
				else if (!card.Jolly && card.Suit != pivotSuit) return RunValidity.SuitNotMatch;
				ranks[ci] = true;
			}
			if (!ranks[0] && cards.Count > 13)
			{
				return RunValidity.TooMuchCards;
			}
			int state = 0;
			// An ace without a 2 plays high, after K; with a joker and a 3 but no K, the joker can
			// be the 2, so the ace stays low.
			bool fromAce = ranks[1] && !ranks[2];
			if (fromAce && ranks[0] && ranks[3] && !ranks[13]) { fromAce = false; }
			bool replacingJolly = false;
			int rankBeforeRun = 1;
			// States are 0 before the run, 1 inside it and 2 after it. The joker may bridge one
			// missing rank inside the run, and a given replacement must be that rank or the one
			// just before the run.
			for (int i = (fromAce?2:1); i <= 13; i++)
			{
				Console.WriteLine("Check {0} {1} {2}", i, state, ranks[i]);
				switch (state)
				{
					case 0:
						if (ranks[i])
						{
							state = 1;
						}
						else
						{
							rankBeforeRun = i;
						}
						break;
					case 1:
						if (!ranks[i])
						{
							if (!replacingJolly && ranks[0])
							{
								if (jokerReplacement != null && jokerReplacement.Rank != i && jokerReplacement.Rank != rankBeforeRun) return RunValidity.RankNotMatch;
								replacingJolly = true;
							}
							else
							{
								state = 2;
							}
						}
						break;
					case 2:
						if (ranks[i])
						{
							return RunValidity.GapTooLong;

						}
						break;
				}
			}
			Console.WriteLine("Fine {0} {1} {2}", state, fromAce, jokerReplacement);
			switch (state)
			{
				case 0:
					return RunValidity.NotFound;
				case 1:
					if (jokerReplacement == null && !FillJoker(ranks, fromAce, pivotSuit, ref jokerReplacement))
					{
						return RunValidity.NeedsJokerReplacement;
					}
					else
					{
						// Controllo del problema del Joker finale
						if (cards.Contains(jokerReplacement))
						{
							// Contains uses default equality here, so this fires whenever the
							// exact replacement is in the list, as after the substitution above.
							jokerReplacement = Card.Get((jokerReplacement.Id + 52) % 104);
						}
						return fromAce?RunValidity.ValidSequenceFromAce:RunValidity.ValidSequence;
					}
				case 2:
					if (fromAce) return RunValidity.GapTooLong;
					else if (jokerReplacement == null && !FillJoker(ranks, false, pivotSuit, ref jokerReplacement))
					{
						return RunValidity.NeedsJokerReplacement;
					}else{
						// Controllo del problema del Joker finale
						if (cards.Contains(jokerReplacement))
						{
							jokerReplacement = Card.Get((jokerReplacement.Id + 52) % 104);
						}
						return RunValidity.ValidSequence;
					}
				default:
					return RunValidity.Unknown;
			}
		}

		private bool FillJoker(bool[] ranks, bool ace, Suit pivot, ref Card replacement) 
		{
			if (!ranks[0])
			{
				return true;
			}
			if (ace)
			{
				// When the ace is high, the joker takes the highest missing rank: Q, K, A plus a
				// joker gives J.
				for (int r = 13; r > 1; r--)
				{
					if (!ranks[r])
					{
						replacement = Card.Get(r, pivot);
						return true;
					}
				}
			}
			else
			{
				if (ranks[1])
				{
					// An ace-low run with Q and no K is left undecided.
					if (ranks[12] && !ranks[13])
					{
						return false;
					}
					// Otherwise the joker takes the first missing rank from A up, so A, 2, 4 gives
					// 3; with all 13 ranks present it becomes the ace.
					for (int r = 1; r <= 13; r++)
					{
						if (!ranks[r])
						{
							replacement = Card.Get(r, pivot);
							return true;
						}
					}
					replacement = Card.Get(1, pivot);
					return true;
				}
				// Without an ace, a single gap inside the run is the joker's place, so 5, 6, 8
				// gives 7. A run with no gap, such as 5, 6, 7, stays undecided unless it runs from
				// 2 to K, where the joker becomes the ace.
				int state = 0;
				for (int r = 2; r <= 13; r++)
				{
					switch (state)
					{
						case 0:
							if (ranks[r])
							{
								state = 1;
							}
							break;
						case 1:
							if (!ranks[r])
							{
								state = 2;
							}
							break;
						case 2:
							if (ranks[r])
							{
								replacement = Card.Get(r - 1, pivot);
								return true;
							}
							state = 3;
							break;
					}
				}
				if (ranks[13] && ranks[2])
				{
					replacement = Card.Get(1, pivot);
					return true;
				}
			}
			return false;
		}
	}
}
