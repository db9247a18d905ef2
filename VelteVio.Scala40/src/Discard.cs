namespace VelteVio.Scala40
{
    /// <summary>
    /// Discards a card, which ends the turn, or the game when it was the last card in hand.
    /// </summary>
    public class Discard : GameAction
    {
        public Card SelectedCard { get; set; }

        public override TResult Accept<TState, TResult>(IActionVisitor<TState, TResult> visitor, TState state)
        {
            return visitor.Visit(this, state);
        }

        public override string ToString()
        {
            return string.Format("Discard {0} (player {1})", SelectedCard, PlayerId);
        }
    }
}
