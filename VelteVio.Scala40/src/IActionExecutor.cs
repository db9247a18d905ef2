using System.Collections.Generic;

namespace VelteVio.Scala40
{
    /// <summary>
    /// Turns an action into the changes that play it on a game state.
    /// </summary>
    public interface IActionExecutor : IActionVisitor<GameState, IEnumerable<IGameStateChange>>
    {
    }
}
