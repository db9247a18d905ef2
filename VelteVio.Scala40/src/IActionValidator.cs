namespace VelteVio.Scala40
{
    /// <summary>
    /// Judges an action against a game state.
    /// </summary>
    public interface IActionValidator : IActionVisitor<GameState, ActionValidity>
    {
    }
}
