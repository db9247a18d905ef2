namespace VelteVio.Scala40
{
    /// <summary>
    /// Draws the top card of the stock.
    /// </summary>
    public class Draw : GameAction
    {
        public override TResult Accept<TState, TResult>(IActionVisitor<TState, TResult> visitor, TState state)
        {
            return visitor.Visit(this, state);
        }

        public override string ToString()
        {
            return string.Format("Draw (player {0})", PlayerId);
        }
    }
}
