/*
 * Outcome of a match for one player, as GetMatchResult reports it.
 */
namespace VelteVio.Scala40
{
    public enum MatchResult
    {
		Unfinished,
		Lost,
		Won
    }
}
