namespace VelteVio.Scala40
{
    /// <summary>
    /// One step of an action, applied to the game state in the order the executor gives.
    /// </summary>
    public interface IGameStateChange
    {
        void Apply(GameState gameState);
    }
}
