namespace VelteVio.Scala40
{
    /// <summary>
    /// Confirms the opening with the runs made in this turn.
    /// </summary>
    public class ConfirmOpen : GameAction
    {
        public override TResult Accept<TState, TResult>(IActionVisitor<TState, TResult> visitor, TState state)
        {
            return visitor.Visit(this, state);
        }

        public override string ToString()
        {
            return string.Format("ConfirmOpen (player {0})", PlayerId);
        }
    }
}
