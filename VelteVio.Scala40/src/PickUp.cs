namespace VelteVio.Scala40
{
    /// <summary>
    /// Picks up the top discard, which must be played in the same turn.
    /// </summary>
    public class PickUp : GameAction
    {
        public override TResult Accept<TState, TResult>(IActionVisitor<TState, TResult> visitor, TState state)
        {
            return visitor.Visit(this, state);
        }

        public override string ToString()
        {
            return string.Format("PickUp (player {0})", PlayerId);
        }
    }
}
