/*
 * Groups several actions into one, and visitors receive the whole group through their own Visit
 * overload.
 */
using System.Collections.Generic;
using System.Linq;

namespace VelteVio.Scala40
{
    /// <summary>
    /// Several actions played together, judged as one.
    /// </summary>
    public class CompositeAction : GameAction
    {
        public List<GameAction> Actions { get; set; }

        public override TResult Accept<TState, TResult>(IActionVisitor<TState, TResult> visitor, TState state)
        {
            return visitor.Visit(this, state);
        }

        public override string ToString()
        {
            // For two steps whose texts are A and B this gives "CompositeAction { A; B }".
            return "CompositeAction { " + string.Join("; ", Actions.Select(a => a.ToString())) + " }";
        }
    }
}
