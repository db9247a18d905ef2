namespace VelteVio.Scala40
{
    /// <summary>
    /// Deals the cards and starts the first turn.
    /// </summary>
    public class StartGame : GameAction
    {
        public override TResult Accept<TState, TResult>(IActionVisitor<TState, TResult> visitor, TState state)
        {
            return visitor.Visit(this, state);
        }

        public override string ToString()
        {
            return string.Format("StartGame (player {0})", PlayerId);
        }
    }
}
