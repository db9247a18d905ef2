using System.Collections.Generic;
using System.Linq;

namespace VelteVio.Scala40
{
    public static class RunScoreCalculatorExtension
    {
        /// <summary>
        /// The points of several runs together.
        /// </summary>
        public static int GetScore(this IRunScoreCalculator calculator, IEnumerable<Run> runs)
        {
            return runs.Sum(r => calculator.GetScore(r));
        }
    }
}
