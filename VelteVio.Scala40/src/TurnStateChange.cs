namespace VelteVio.Scala40
{
    /// <summary>
    /// Sets whose turn it is, its phase and the turn count.
    /// </summary>
    public class TurnStateChange : IGameStateChange
    {
        public int PreviousPlayerId { get; set; }
        public int NextPlayerId { get; set; }
        public TurnPhase PreviousPhase { get; set; }
        public TurnPhase NextPhase { get; set; }
        public int PreviousTurn { get; set; }
        public int NextTurn { get; set; }

        public void Apply(GameState gameState)
        {
            gameState.CurrentPlayerId = NextPlayerId;
            gameState.TurnPhase = NextPhase;
            gameState.CumulatedTurn = NextTurn;
        }
    }
}
