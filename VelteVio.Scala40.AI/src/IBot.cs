/*
 * The contract a bot meets: take game state changes, compute a turn's actions, and shut down.
 */
using System.Collections.Generic;

namespace VelteVio.Scala40.AI
{
    public interface IBot
    {
        void OnGameStateChange(IGameStateChange change);

        IEnumerable<GameAction> CalculatePlay(GameState gameState);

        void Kill();
    }
}
