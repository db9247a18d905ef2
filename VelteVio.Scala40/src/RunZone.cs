using System.Collections.Generic;
using System.Linq;

namespace VelteVio.Scala40
{
    /// <summary>
    /// The runs on the table.
    /// </summary>
    public class RunZone
    {
        public List<Run> Runs { get; set; }

        public RunZone()
        {
            Runs = new List<Run>();
        }

        /// <summary>
        /// The run with that id, or null.
        /// </summary>
        public Run GetRun(RunId id)
        {
            return id == null ? null : Runs.FirstOrDefault(r => r.Id == id.Value);
        }

        /// <summary>
        /// The run that holds that card, or null.
        /// </summary>
        public Run GetRun(Card card)
        {
            return Runs.FirstOrDefault(r => r.Cards.Contains(card));
        }
    }
}
