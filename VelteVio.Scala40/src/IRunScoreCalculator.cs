/*
 * Contract for scoring a single run as an integer.
 */
namespace VelteVio.Scala40
{
    public interface IRunScoreCalculator
    {
		int GetScore(Run runs);
    }
}
