using System.Collections.Generic;
using System.Linq;

namespace VelteVio.Scala40
{
    /// <summary>
    /// Lays cards from the hand as a new run, or attaches them to the run AttachTo names.
    /// JokerReplaces says which card a joker stands for when its place is ambiguous.
    /// </summary>
    public class MakeRun : GameAction
    {
        public IList<Card> SelectedCards { get; set; }
        public RunId AttachTo { get; set; }
        public Card JokerReplaces { get; set; }

        public override TResult Accept<TState, TResult>(IActionVisitor<TState, TResult> visitor, TState state)
        {
            return visitor.Visit(this, state);
        }

        public override string ToString()
        {
            return string.Format("MakeRun [{0}]{1}{2} (player {3})",
                SelectedCards == null ? "" : string.Join(", ", SelectedCards.Select(c => c.ToString())),
                AttachTo == null ? "" : " on run " + AttachTo,
                JokerReplaces == null ? "" : ", joker as " + JokerReplaces,
                PlayerId);
        }
    }
}
