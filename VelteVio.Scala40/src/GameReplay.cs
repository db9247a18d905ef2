using System.Collections.Generic;

namespace VelteVio.Scala40
{
    /// <summary>
    /// A game as it was played: how it started and every action accepted.
    /// </summary>
    public class GameReplay
    {
        public GameInitializer GameInitializer { get; set; }
        public List<GameAction> Actions { get; set; }
    }
}
