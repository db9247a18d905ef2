/*
 * Outcomes of checking a run of cards, from accepted groups and sequences to each specific state a
 * check can report.
 */
namespace VelteVio.Scala40
{
	public enum RunValidity
	{
		ValidGroup,
		ValidSequence,
		ValidSequenceFromAce,
		LessThanThreeCards,
		AllJokers,
		NotChecked,
		MultipleJokers,
		NeedsJokerReplacement,
		JokerUsed,
		RankNotMatch,
		SuitNotMatch,
		NotEnoughJokers,
		GapTooLong,
		TooMuchCards,
		DuplicateRank,
		DuplicateCard,
		DuplicateSuit,
		NotFound,
		Unknown
	}
}
