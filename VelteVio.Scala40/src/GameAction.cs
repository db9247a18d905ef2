namespace VelteVio.Scala40
{
    /// <summary>
    /// A move by a player; visitors validate it or turn it into state changes.
    /// </summary>
    public abstract class GameAction
    {
        public int PlayerId { get; set; }

        public abstract TResult Accept<TState, TResult>(IActionVisitor<TState, TResult> visitor, TState state);
    }
}
