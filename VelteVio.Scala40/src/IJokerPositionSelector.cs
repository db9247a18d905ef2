/*
 * Contract for listing the cards a run's joker could stand for.
 */
using System.Collections.Generic;

namespace VelteVio.Scala40
{
    public interface IJokerPositionSelector 
    {
        IList<Card> GetJokerPositionAlternatives(Run run);
    }
}
